/*
 * Manages one gameplay scene that holds every level. Awake reads the 1-based level number saved
 * under PlayerPrefs "LevelNo". It enables only the matching entries of Levels, Cameras_Buttons and
 * Vehicles, and points the minimap and compass at that vehicle. Update drains a countdown image
 * while the timer is unpaused and opens a revive dialogue at zero. Level scripts call End_Level,
 * Level_Fail and Fading_False, and read timer_img and fading_Image. Next_Level and restart save a
 * level number and reload the scene, so the next Awake sets up that level.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Level_Manager : MonoBehaviour
{

    public List<GameObject> Levels = new List<GameObject>();
    public List<GameObject> Cameras_Buttons = new List<GameObject>();
    public List<GameObject> Vehicles = new List<GameObject>();

    public float fade_speed;
    public GameObject fading_Image;
    Animation img_anim;
    public AudioClip fail_sound;
    public AudioSource sound_source;
    public AudioClip levelcom_Sound;
    public AudioClip ok_button;
    public Text objtext;
    public RCC_MobileButtons rcc;
    /// <summary>
    /// 1-based: level N uses index N-1 in all three lists. It must be between 1 and Levels.Count,
    /// or Awake indexes outside the list.
    /// </summary>
    public int Current_Level;
    /// <summary>
    /// Starts true, so the countdown does not run until false_objtxt or On_ResumeButton clears it.
    /// </summary>
    public bool timer_pause;
    public GameObject Next_LevelImg;
    /// <summary>
    /// A copy of Current_Level that Next_Level increments and saves.
    /// </summary>
    int level_number;
    public GameObject Steering_Button;
    public GameObject LeftRight_Button;
    public GameObject Tilt_Button;
    public GameObject Game_End;
    public Image timer_img;
    public GameObject pause_Image;
    public GameObject LevelFail_Image;
    public GameObject ReviveDialogue_Image;
    public GameObject map_vehicle;
    /// <summary>
    /// Control scheme passed to RCC_MobileButtons.ChangeController. Change_Control cycles it
    /// through 0, 1, 2.
    /// </summary>
    int index;
    public GameObject objective_box;

    void Awake()
    {
        timer_pause = true;
        // Time.timeScale is global and can still be 0 from a revive dialogue in the previous
        // scene, so it is reset here.
        Time.timeScale = 1;
        fading_Image.SetActive(true);
        img_anim = fading_Image.GetComponent<Animation>();
        img_anim.CrossFade("Fading_out");
        Invoke("Fading_False",5f);
        Current_Level = PlayerPrefs.GetInt("LevelNo");

        // Cameras_Buttons and Vehicles must have at least as many entries as Levels, since all
        // three are indexed by the same counter.
        for (int a = 0; a< Levels.Count;a++)
        {
            Levels[a].SetActive(false);
            Cameras_Buttons[a].SetActive(false);
            Vehicles[a].SetActive(false);
        }

        Levels[Current_Level - 1].SetActive(true);
        Cameras_Buttons[Current_Level - 1].SetActive(true);
        Vehicles[Current_Level - 1].SetActive(true);
        map_vehicle.GetComponent<bl_MiniMap>().SetTarget(Vehicles[Current_Level - 1]);
        map_vehicle.GetComponent<bl_MMCompass>().Target = Vehicles[Current_Level - 1].transform;

    }

    void Start()
    {
        rcc = FindObjectOfType(typeof(RCC_MobileButtons)) as RCC_MobileButtons;
        index = 0;
        rcc.ChangeController(index);
        timer_img = timer_img.GetComponent<Image>();
        timer_img.fillAmount = 1;
        Next_LevelImg.SetActive(false);
        LevelFail_Image.SetActive(false);
        level_number = Current_Level;
        Game_End.SetActive(false);
        pause_Image.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {


        // The timer only runs while time is flowing and nothing has paused it. Setting timeScale
        // to 0 at the end of the countdown stops further ticks until Revive restores it.
        if (Time.timeScale != 0 && !timer_pause)
        {

            Mine_Timer();
            if (timer_img.fillAmount == 0)
            {
                Time.timeScale = 0;
                ReviveDialogue_Image.SetActive(true);
            }
        }
    }
    public void Revive()
    {
        Time.timeScale = 1;
        ReviveDialogue_Image.SetActive(false);
        // A fresh full countdown after reviving.
        timer_img.fillAmount = 1;

    }
    public void End_Level()
    {
        fading_Image.SetActive(true);
        timer_pause = true;
        sound_source.PlayOneShot(levelcom_Sound);
        img_anim.CrossFade("Fading_In");
        // End_Help runs after the 4 s fade-in, so the result panels appear over a covered screen.
        Invoke("End_Help",4f);
       
    }

    public void Select_Level()
    {

        Time.timeScale = 1f;
        SceneManager.LoadScene("level_selectionkey");
    }


   // Next level function
    public void Next_Level()
    {
        Next_LevelImg.SetActive(false);
        Time.timeScale = 1f;
        timer_img.fillAmount = 1;
        img_anim.CrossFade("Fading_out");
        // Swaps the current level's objects for the next index and saves level_number + 1. For
        // example, from level 3 Levels[2] goes off, Levels[3] on, and "LevelNo" becomes 4. The
        // scene reload then lets Awake rebuild level 4. An entry at index Current_Level must exist
        // in each list.
        Vehicles[Current_Level - 1].GetComponent<RCC_CarControllerV3>().engineRunning = true;
        Levels[level_number - 1].SetActive(false);
        Levels[level_number].SetActive(true);
        Cameras_Buttons[Current_Level - 1].SetActive(false);
        Cameras_Buttons[Current_Level].SetActive(true);
        Vehicles[Current_Level - 1].SetActive(false);
        Vehicles[Current_Level].SetActive(true);
        level_number += 1;
        Invoke("Fading_False", 4f);
        PlayerPrefs.SetInt("LevelNo", level_number);
        SceneManager.LoadScene("Rally_Track-3");
    }
    public void End_Help()
    {
        Vehicles[Current_Level - 1].GetComponent<RCC_CarControllerV3>().engineRunning = false;
        timer_pause = true;
        Vehicles[Current_Level - 1].GetComponent<Rigidbody>().isKinematic = true;
        // Levels up to 10 offer a next level; beyond 10 the game-end panel is shown instead.
        if (Current_Level <= 10)
        {
            Next_LevelImg.SetActive(true);
        }
        if (Current_Level > 10)
        {
            Game_End.SetActive(true);
        }

    }


    // change controls of the vehicles via button's

    public void Change_Control()
    {
        index += 1;
        // Wrapping back to 0 calls ChangeController here and again in case 0 below. The three
        // cases map scheme 0 to the left/right buttons, 1 to tilt and 2 to the steering wheel.
        if (index >= 3)
        {
            index = 0;
            rcc.ChangeController(index);
        }
        switch (index)
        {
            case 0:
                Steering_Button.SetActive(false);
                LeftRight_Button.SetActive(true);
                Tilt_Button.SetActive(false);
                rcc.ChangeController(index);
                break;
            case 1:
                Steering_Button.SetActive(false);
                LeftRight_Button.SetActive(false);
                Tilt_Button.SetActive(true);
                rcc.ChangeController(index);
                break;
            case 2:
                Steering_Button.SetActive(true);
                LeftRight_Button.SetActive(false);
                Tilt_Button.SetActive(false);
                rcc.ChangeController(index);
                break;
            case 3:
                LeftRight_Button.SetActive(true);
                Tilt_Button.SetActive(false);
                Steering_Button.SetActive(false);
                rcc.ChangeController(index);
                break;
        }
    }


   // timer function
    public void Mine_Timer()
    {
        // Subtracts a fixed amount per frame, so the countdown length depends on frame rate. From
        // full that is about 3334 frames, roughly 56 s at 60 fps.
        timer_img.fillAmount -= .0003f;
    }
    //pause button
    public void On_PauseButton()
    {
        // Pausing does not change Time.timeScale. It stops the timer, mutes this object's
        // AudioSource, shuts the engine and freezes the vehicle's Rigidbody. On_ResumeButton
        // reverses each step.
        timer_pause = true;
        pause_Image.SetActive(true);
        gameObject.GetComponent<AudioSource>().enabled = false;
        Vehicles[Current_Level - 1].GetComponent<RCC_CarControllerV3>().engineRunning = false;
        Vehicles[Current_Level - 1].GetComponent<Rigidbody>().isKinematic = true;

    }
    public void On_ResumeButton()
    {
        timer_pause = false;
        pause_Image.SetActive(false);
        gameObject.GetComponent<AudioSource>().enabled = true;
        Vehicles[Current_Level - 1].GetComponent<RCC_CarControllerV3>().engineRunning = true;
        Vehicles[Current_Level - 1].GetComponent<Rigidbody>().isKinematic = false;
    }

    public void On_ReStartButton()
    {
        Time.timeScale = 1;
        pause_Image.SetActive(false);
        // Saves the current number so the reloaded scene's Awake rebuilds the same level.
        PlayerPrefs.SetInt("LevelNo", Current_Level);
        SceneManager.LoadScene("Rally_Track-3");

    }

    public void Home_Button()
    {
        Time.timeScale = 1;
        pause_Image.SetActive(false);
        SceneManager.LoadScene("MainMenu");
    }

    // function for objective failure
    public void Level_Fail()
    {
        Vehicles[Current_Level - 1].GetComponent<Rigidbody>().isKinematic = true;
        timer_pause = true;
        LevelFail_Image.SetActive(true);
        sound_source.PlayOneShot(fail_sound);

    }

    public void Fading_False()
    {
        fading_Image.SetActive(false);
    }
    public void false_objtxt()
    {
        objtext.text = string.Empty;
        // Dismissing the objective box is what starts the countdown for the level.
        timer_pause = false;
        objective_box.SetActive(false);
        sound_source.PlayOneShot(ok_button);
    }
}
