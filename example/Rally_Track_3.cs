using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The scene Rally_Track-3, built in code as Unity would load it from the scene file: the level
/// manager, eleven levels with their camera buttons and vehicles, and the eight level scripts, each
/// public field filled as the scene fills it.
/// </summary>
public class Rally_Track_3
{
    public const int Entries = 11;
    public Level_Manager manager;
    public RCC_Camera camera;
    public RCC_MobileButtons buttons;
    public GameObject ps;
    /// <summary>Level_One to Level_Eight.</summary>
    public MonoBehaviour[] scripts = new MonoBehaviour[8];
    /// <summary>For each level, the collider that its script checks.</summary>
    public Collider[] parkers = new Collider[8];

    static readonly Type[] levelTypes = { typeof(Level_One), typeof(Level_Two), typeof(Level_Three),
        typeof(Level_Four), typeof(Level_Five), typeof(Level_Six), typeof(Level_Seven), typeof(Level_Eight) };
    static readonly string[] parkerTags = { "player_truck", "level_end", "level_end", "trolly", "trolly",
        "hook", "hook", "hook" };

    public static Rally_Track_3 Load()
    {
        SceneManager.LoadScene("Rally_Track-3");
        var scene = new Rally_Track_3();
        scene.camera = new GameObject("RCC_Camera").AddComponent<RCC_Camera>();
        scene.buttons = new GameObject("RCC_MobileButtons").AddComponent<RCC_MobileButtons>();
        scene.ps = new GameObject("PS") { tag = "PS" };
        var rearCamera = new GameObject("rear camera");

        var managerObject = new GameObject("Level_Manager");
        var manager = scene.manager = managerObject.AddComponent<Level_Manager>();
        Fill(manager, new Dictionary<string, object>
        {
            ["sound_source"] = managerObject.AddComponent<AudioSource>(),
            ["rcc"] = scene.buttons,
        });
        manager.fading_Image.AddComponent<Animation>();
        manager.ReviveDialogue_Image.SetActive(false); // hidden in the scene until the timer runs out
        manager.map_vehicle.AddComponent<bl_MiniMap>();
        manager.map_vehicle.AddComponent<bl_MMCompass>();
        var hints = new Dictionary<string, object>();
        foreach (var hint in typeof(Boundary).GetFields()) hints[hint.Name] = new GameObject(hint.Name);
        hints["back_camera"] = rearCamera;

        for (int i = 0; i < Entries; i++)
        {
            var level = new GameObject("Level " + (i + 1));
            manager.Levels.Add(level);
            manager.Cameras_Buttons.Add(new GameObject("Camera and buttons " + (i + 1)));
            var vehicle = new GameObject("Vehicle " + (i + 1));
            vehicle.transform.position = new Vector3(10 * (i + 1), 0, 0);
            vehicle.AddComponent<Rigidbody>();
            vehicle.AddComponent<RCC_CarControllerV3>();
            Fill(vehicle.AddComponent<Boundary>(), hints);
            manager.Vehicles.Add(vehicle);
            if (i >= scene.scripts.Length) continue;

            // Level_Two and Level_Three move gameObject, so they sit on their tractor; the others on the lot.
            var holder = vehicle;
            if (i != 1 && i != 2)
            {
                holder = new GameObject("Lot " + (i + 1));
                holder.transform.parent = level.transform;
                holder.AddComponent<MeshRenderer>();
                holder.AddComponent<bl_MiniMapItem>();
            }
            var parker = i == 0 ? vehicle : new GameObject(parkerTags[i]);
            if (parker != vehicle) parker.transform.parent = level.transform;
            parker.tag = parkerTags[i];
            scene.parkers[i] = parker.AddComponent<Collider>();
            var script = scene.scripts[i] = (MonoBehaviour)typeof(GameObject).GetMethod("AddComponent")
                .MakeGenericMethod(levelTypes[i]).Invoke(holder, null);
            Fill(script, new Dictionary<string, object>
            {
                ["lmg"] = manager, ["msg_box"] = manager.objective_box, ["msg_txt"] = manager.objtext,
                ["myTractor"] = vehicle, ["mine_truck"] = vehicle, ["back_camera"] = rearCamera,
                ["hook"] = parker, ["mine_trolly"] = parker,
            });
        }
        return scene;
    }

    /// <summary>The parking gauge of a level (1 to 8).</summary>
    public Image Gauge(int level)
    {
        var script = scripts[level - 1];
        return (Image)script.GetType().GetField("parking_image", BindingFlags.Public | BindingFlags.Instance
            | BindingFlags.IgnoreCase).GetValue(script);
    }

    /// <summary>Sends a trigger message from its own collider to a level's script, as physics would.</summary>
    public void Send(int level, string message) =>
        scripts[level - 1].GetType().GetMethod(message).Invoke(scripts[level - 1], new object[] { parkers[level - 1] });

    /// <summary>Sets each public field of the component: a given value, else a new object under it.</summary>
    static void Fill(Component component, Dictionary<string, object> given)
    {
        foreach (var field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance
            | BindingFlags.DeclaredOnly))
        {
            if (given.TryGetValue(field.Name, out var value))
                field.SetValue(component, value);
            else if (field.GetValue(component) != null || field.FieldType.IsValueType)
                continue;
            else if (field.FieldType == typeof(AudioClip))
                field.SetValue(component, new AudioClip());
            else
            {
                var child = new GameObject(field.Name);
                child.transform.parent = component.transform;
                field.SetValue(component, field.FieldType == typeof(GameObject) ? child
                    : field.FieldType == typeof(Transform) ? child.transform
                    : typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(field.FieldType).Invoke(child, null));
            }
        }
    }
}
