/*
 * Checks Level_Manager, plus the Boundary hint zones, in the scene that Rally_Track_3 builds. Each
 * test loads or plays a level, then calls a manager method the way the UI would, or runs frames
 * until Invokes and coroutines fall due. It then reads the state that the manager left in objects,
 * PlayerPrefs, Time.timeScale and the active scene. The engine's state is static, so LevelNo and
 * timeScale carry over between steps. A test that changes timeScale by hand sets it back, or calls
 * a method that does.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ManagerTests : SceneTest
{
    [Fact] // job 1
    public void Starting_a_level_shows_only_its_objects_and_a_still_full_timer()
    {
        // LevelNo is saved before the scene is built, because the manager reads the level from it
        // when it starts.
        PlayerPrefs.SetInt("LevelNo", 3);
        scene = Rally_Track_3.Load();
        // Set to -1 so that the check below shows the manager itself resets the mode to 0 at
        // start.
        scene.buttons.controlMode = -1;
        // One frame runs Awake and Start for every object in the scene.
        Host.Frame(Frame);
        for (int i = 0; i < Rally_Track_3.Entries; i++)
        {
            // Index 2 is level 3, the saved level.
            Assert.Equal(i == 2, manager.Levels[i].activeSelf);
            Assert.Equal(i == 2, manager.Cameras_Buttons[i].activeSelf);
            Assert.Equal(i == 2, manager.Vehicles[i].activeSelf);
        }
        Assert.Same(manager.Vehicles[2], manager.map_vehicle.GetComponent<bl_MiniMap>().Target);
        Assert.Same(manager.Vehicles[2].transform, manager.map_vehicle.GetComponent<bl_MMCompass>().Target);
        Assert.Equal("Fading_out", Fade);
        Assert.False(manager.Next_LevelImg.activeSelf || manager.LevelFail_Image.activeSelf
            || manager.Game_End.activeSelf || manager.pause_Image.activeSelf);
        Assert.Equal(0, scene.buttons.controlMode);
        // The fading image is still shown at 4.9 s and gone by 5.1 s.
        Run(4.9f);
        Assert.True(manager.fading_Image.activeSelf);
        Run(0.2f);
        Assert.False(manager.fading_Image.activeSelf);
        // The timer is still full, because it waits for OK.
        Assert.Equal(1, manager.timer_img.fillAmount);
    }

    [Fact] // job 2
    public void The_objective_is_typed_a_letter_a_tenth_of_a_second_and_OK_starts_the_timer()
    {
        Load(2);
        var level = (Level_Two)scene.scripts[1];
        Assert.True(manager.objective_box.activeSelf);
        // Scaled time stands still, yet typing keeps going on real time: 1 s at a letter a tenth
        // gives the 10 letters checked below.
        Time.timeScale = 0; // typing goes by real time
        Run(1);
        Assert.Equal("Park Tract", manager.objtext.text);
        Assert.Same(level.txt_clip, level.txt_sound.lastPlayed);
        Time.timeScale = 1;
        // Another 3 s lets the typing finish before OK is pressed.
        Run(3);
        manager.false_objtxt();
        Assert.Equal("", manager.objtext.text);
        Assert.False(manager.objective_box.activeSelf);
        Assert.Same(manager.ok_button, manager.sound_source.lastPlayed);
        // Only after OK does a tenth of a second drain the timer.
        Run(0.1f);
        Assert.True(manager.timer_img.fillAmount < 1);
    }

    [Fact] // job 3
    public void An_empty_timer_stops_time_for_the_revive_dialogue_and_Revive_refills_it()
    {
        Play(1);
        manager.false_objtxt();
        // Nearly empty, so the 5 frames in 0.1 s run it out.
        manager.timer_img.fillAmount = 0.0005f;
        Run(0.1f);
        Assert.Equal(0, Time.timeScale);
        Assert.True(manager.ReviveDialogue_Image.activeSelf);
        manager.Revive();
        Assert.Equal(1, Time.timeScale);
        Assert.False(manager.ReviveDialogue_Image.activeSelf);
        Assert.Equal(1, manager.timer_img.fillAmount);
        Run(0.1f);
        Assert.True(manager.timer_img.fillAmount < 1);
    }

    [Fact] // rules of jobs 1, 3 and 4
    public void The_timer_holds_before_OK_while_paused_and_while_the_revive_dialogue_is_open()
    {
        Play(1);
        Assert.Equal(1, manager.timer_img.fillAmount);
        manager.false_objtxt();
        manager.On_PauseButton();
        Run(1);
        // A second of pause leaves the timer full.
        Assert.Equal(1, manager.timer_img.fillAmount);
        manager.On_ResumeButton();
        manager.timer_img.fillAmount = 0.0005f;
        Run(1);
        Assert.Equal(0, manager.timer_img.fillAmount);
        Assert.Equal(0, Time.timeScale);
        // While the revive dialogue is open, a refilled timer stays where it was set.
        manager.timer_img.fillAmount = 0.5f;
        Run(1);
        Assert.Equal(0.5f, manager.timer_img.fillAmount);
    }

    [Fact] // job 4
    public void Pause_stops_the_timer_audio_and_vehicle_and_resume_undoes_each()
    {
        Play(1);
        manager.false_objtxt();
        var vehicle = manager.Vehicles[0].GetComponent<RCC_CarControllerV3>();
        foreach (var paused in new[] { true, false })
        {
            if (paused) manager.On_PauseButton();
            else manager.On_ResumeButton();
            Assert.Equal(paused, manager.timer_pause);
            Assert.Equal(paused, manager.pause_Image.activeSelf);
            // This is the manager's own AudioSource, the one that Load gave it as sound_source.
            Assert.Equal(paused, !manager.GetComponent<AudioSource>().enabled);
            Assert.Equal(paused, !vehicle.engineRunning);
            Assert.Equal(paused, Truck(1).isKinematic);
        }
    }

    [Fact] // job 5
    public void Restart_saves_the_level_and_loads_the_track_again()
    {
        Load(2);
        manager.On_PauseButton();
        // LevelNo is changed first, so the check shows that restart writes back the level being
        // played, 2.
        PlayerPrefs.SetInt("LevelNo", 5);
        manager.On_ReStartButton();
        Assert.Equal(2, PlayerPrefs.GetInt("LevelNo"));
        Assert.False(manager.pause_Image.activeSelf);
        Assert.Equal("Rally_Track-3", SceneManager.GetActiveScene().name);
        // Loading the scene cleared every object, so no manager is found until the scene is built
        // again.
        Assert.Null(Object.FindObjectOfType(typeof(Level_Manager)));
    }

    [Fact] // job 6
    public void Home_and_level_select_restore_time_and_load_their_scenes()
    {
        Load(1);
        Time.timeScale = 0;
        manager.Home_Button();
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Load(1);
        Time.timeScale = 0;
        manager.Select_Level();
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("level_selectionkey", SceneManager.GetActiveScene().name);
    }

    [Fact] // job 7
    public void Change_control_goes_tilt_steering_wheel_buttons_and_round_again()
    {
        Load(1);
        // Each press moves to the next mode in the cycle 1, 2, 0 and then wraps to 1. Only the new
        // mode's button stays shown.
        foreach (var (mode, shown) in new[] { (1, manager.Tilt_Button), (2, manager.Steering_Button),
            (0, manager.LeftRight_Button), (1, manager.Tilt_Button) })
        {
            manager.Change_Control();
            Assert.Equal(mode, scene.buttons.controlMode);
            foreach (var button in new[] { manager.Tilt_Button, manager.Steering_Button, manager.LeftRight_Button })
                Assert.Equal(button == shown, button.activeSelf);
        }
    }

    [Fact] // job 8
    public void Completing_a_level_fades_in_and_shows_the_next_level_panel_4_s_later()
    {
        Play(1);
        manager.false_objtxt();
        manager.End_Level();
        Assert.True(manager.fading_Image.activeSelf);
        Assert.Same(manager.levelcom_Sound, manager.sound_source.lastPlayed);
        Assert.Equal("Fading_In", Fade);
        // The next-level panel is hidden at 3.9 s and shown by 4.1 s.
        Run(3.9f);
        Assert.False(manager.Next_LevelImg.activeSelf);
        Run(0.2f);
        Assert.True(manager.Next_LevelImg.activeSelf);
        Assert.False(manager.Vehicles[0].GetComponent<RCC_CarControllerV3>().engineRunning);
        Assert.True(Truck(1).isKinematic);
        Assert.True(manager.timer_pause);
        Assert.False(manager.Game_End.activeSelf);
    }

    [Fact] // rule of job 8
    public void Above_level_10_the_game_end_panel_shows_instead()
    {
        // Level 11 is above 10, so the game-end panel takes the place of the next-level panel.
        Play(11);
        manager.End_Level();
        Run(4.1f);
        Assert.True(manager.Game_End.activeSelf);
        Assert.False(manager.Next_LevelImg.activeSelf);
    }

    [Fact] // job 9
    public void Next_level_saves_the_next_LevelNo_and_the_reloaded_track_starts_it()
    {
        Load(2);
        manager.Next_Level();
        // From level 2, LevelNo becomes 3.
        Assert.Equal(3, PlayerPrefs.GetInt("LevelNo"));
        Assert.Null(Object.FindObjectOfType(typeof(Level_Manager)));
        // The test builds the scene again; one frame then starts level 3, at index 2.
        scene = Rally_Track_3.Load();
        Host.Frame(Frame);
        Assert.Equal(3, manager.Current_Level);
        Assert.Equal(2, manager.Levels.FindIndex(level => level.activeSelf));
    }

    [Fact] // job 10
    public void Failing_freezes_the_vehicle_and_shows_the_fail_panel()
    {
        Load(1);
        manager.Level_Fail();
        Assert.True(Truck(1).isKinematic);
        Assert.True(manager.LevelFail_Image.activeSelf);
        Assert.Same(manager.fail_sound, manager.sound_source.lastPlayed);
    }

    [Fact] // job 11
    public void Hint_zones_show_their_hint_and_the_attach_zones_the_rear_camera()
    {
        Load(1);
        var boundary = manager.Vehicles[0].GetComponent<Boundary>();
        // Each entry gives a hint object, the tag of its zone, and whether the rear camera should
        // show. Only the two attach zones turn the camera on.
        var hints = new[] { (boundary.trailer_attatch, "t_attatch", true), (boundary.car_attatch, "c_attatch", true),
            (boundary.trailer_deattatch, "t_deattatch", false), (boundary.car_deattatch, "c_deattatch", false),
            (boundary.tractor_park, "t_park", false) };
        Assert.False(boundary.back_camera.activeSelf);
        foreach (var (hint, tag, camera) in hints)
        {
            Assert.False(hint.activeSelf);
            // The trigger is called directly, as physics would call it.
            boundary.OnTriggerEnter(Zone(tag));
            Assert.True(hint.activeSelf);
            Assert.Equal(camera, boundary.back_camera.activeSelf);
            boundary.OnTriggerExit(Zone(tag));
            Assert.False(hint.activeSelf || boundary.back_camera.activeSelf);
        }
    }
}
