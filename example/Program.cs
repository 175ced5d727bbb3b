// Does Unity's part for one level: saves LevelNo as the level selection does, builds the scene
// Rally_Track-3, runs it frame by frame and plays the level as a player would, printing what the
// player sees.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

// The level comes from the first argument, or 1 if there is none. It must be 1 to 8, since scripts
// and parkers hold eight entries.
int level = args.Length > 0 ? int.Parse(args[0]) : 1;
const float frame = 0.02f;
void Run(float seconds)
{
    // With 0.02 s frames, Run(6) is about 300 frames, so Invokes and coroutines due within that
    // time fire.
    for (float t = 0; t < seconds; t += frame) Host.Frame(frame);
}

PlayerPrefs.SetInt("LevelNo", level);
var scene = Rally_Track_3.Load();
var manager = scene.manager;
Run(6);
Console.WriteLine($"Level {manager.Current_Level}, objective: {manager.objtext.text}");
manager.false_objtxt();
Console.WriteLine($"OK: objective box shown {manager.objective_box.activeSelf}, timer running {!manager.timer_pause}");

var truck = manager.Vehicles[level - 1].GetComponent<Rigidbody>();
var start = truck.transform.position;
Console.WriteLine($"{scene.parkers[level - 1].gameObject.tag} enters the zone");
scene.Send(level, "OnTriggerEnter");
// Each frame stands for the truck staying in its zone. The loop ends when the level script freezes
// the truck as the gauge empties, about 200 frames in.
for (int stay = 1; !truck.isKinematic; stay++)
{
    Host.Frame(frame);
    scene.Send(level, "OnTriggerStay");
    if (stay % 50 == 0) Console.WriteLine($"gauge {scene.Gauge(level).fillAmount:0.00}");
}
Console.WriteLine($"Gauge empty: truck frozen {truck.isKinematic}, fading image plays {manager.fading_Image.GetComponent<Animation>().playing}");
Run(10);
Console.WriteLine($"Fading image shown {manager.fading_Image.activeSelf}, timer {manager.timer_img.fillAmount:0.00}");

if (level <= 3)
{
    Console.WriteLine($"Next-level panel shown {manager.Next_LevelImg.activeSelf}");
    manager.Next_Level();
    Console.WriteLine($"Next: LevelNo saved {PlayerPrefs.GetInt("LevelNo")}, scene loaded {SceneManager.GetActiveScene().name}");
    // Next_Level only cleared the scene, so it is built again. One frame then runs Awake and
    // Start, which activate the saved level.
    manager = Rally_Track_3.Load().manager;
    Host.Frame(frame);
    Console.WriteLine($"Reloaded: level {manager.Levels.FindIndex(l => l.activeSelf) + 1} is active");
}
else
{
    // dynamic, because each level's script is its own type; part_1, part_2 and Changed_Transform
    // are read by name.
    dynamic script = scene.scripts[level - 1];
    Console.WriteLine($"Part 1 shown {script.part_1.activeSelf}, part 2 shown {script.part_2.activeSelf}");
    Console.WriteLine($"Truck moved from {start} to {truck.transform.position}, Changed_Transform at {script.Changed_Transform.position}");
}
