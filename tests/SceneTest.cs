using UnityEngine;
using Xunit;

/// <summary>Plays the example's scene Rally_Track-3 as the host does, frame by frame.</summary>
public abstract class SceneTest
{
    protected const float Frame = 0.02f;
    protected Rally_Track_3 scene;
    protected Level_Manager manager => scene.manager;
    protected string Fade => manager.fading_Image.GetComponent<Animation>().playing;

    /// <summary>Saves LevelNo, as the level selection does, builds the scene and runs one frame.</summary>
    protected void Load(int level)
    {
        PlayerPrefs.SetInt("LevelNo", level);
        scene = Rally_Track_3.Load();
        Host.Frame(Frame);
    }

    /// <summary>Loads a level and lets its opening fade and objective run out.</summary>
    protected void Play(int level)
    {
        Load(level);
        Run(5);
    }

    protected static void Run(float seconds)
    {
        for (float t = 0; t < seconds; t += Frame) Host.Frame(Frame);
    }

    protected Rigidbody Truck(int level) => manager.Vehicles[level - 1].GetComponent<Rigidbody>();

    protected void Stay(int level, int steps)
    {
        for (int i = 0; i < steps; i++)
        {
            Host.Frame(Frame);
            scene.Send(level, "OnTriggerStay");
        }
    }

    /// <summary>Holds the level's collider in its zone until its script freezes the truck.</summary>
    protected void Park(int level)
    {
        scene.Send(level, "OnTriggerEnter");
        for (int i = 0; i < 300 && !Truck(level).isKinematic; i++) Stay(level, 1);
        Assert.True(Truck(level).isKinematic);
    }

    protected static Collider Zone(string tag) => new GameObject(tag) { tag = tag }.AddComponent<Collider>();
}
