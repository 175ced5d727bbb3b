/*
 * Runs a two-phase level. The player drives the mine truck, and when its hook stays in this
 * object's trigger long enough, the screen fades, part 1 is swapped for part 2 with the car
 * attached, and the truck is moved to Changed_Transform. The trigger handlers drain Parking_image
 * and call Ending. Ending schedules part1_fading after 4 seconds, and part1_fading schedules
 * fading_false after 5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level_Six : MonoBehaviour
{
    public GameObject part_1;
    public GameObject part_2;

    RCC_Camera cam_config;

    public Level_Manager lmg;
    public GameObject mine_truck;
    public GameObject attatched_car;
    public GameObject hook;
    public GameObject test;
    public GameObject back_camera;
    public GameObject back_cube;

    /// <summary>
    /// Makes Update show back_cube only the first time test becomes active.
    /// </summary>
    bool back_cube_shown;
    public GameObject car_attatching;

    public Image Parking_image;

    /// <summary>
    /// Set by Ending and never cleared, so the parking countdown can finish the phase only once.
    /// </summary>
    bool parking;
    public GameObject msg_box;
    public Text msg_txt;
    public AudioSource txt_sound;
    public AudioClip txt_clip;
    public Transform Changed_Transform;
    // Use this for initialization
    void Start()
    {
        back_cube_shown = false;
        back_cube.SetActive(false);

        Parking_image = Parking_image.GetComponent<Image>();
        parking = false;
        Parking_image.gameObject.SetActive(false);

        cam_config = FindObjectOfType(typeof(RCC_Camera)) as RCC_Camera;
        cam_config.playerCar = mine_truck.transform;
        gameObject.GetComponent<bl_MiniMapItem>().enabled = true;

        attatched_car.SetActive(false);
        part_2.SetActive(false);
        mine_truck.GetComponent<Rigidbody>().isKinematic = false;
        objective_text();
    }

    // Update is called once per frame
    void Update()
    {
        if (test.activeInHierarchy && !back_cube_shown)
        {
            back_cube.SetActive(true);
            back_cube_shown = true;
        }
    }
    /// <summary>
    /// Called by Invoke from Ending once the fade-in has played; the truck is teleported so part 2
    /// starts from Changed_Transform wherever it parked.
    /// </summary>
    public void part1_fading()
    {
        part_1.SetActive(false);
        hook.SetActive(false);
        part_2.SetActive(true);
        attatched_car.SetActive(true);
        mine_truck.transform.position = Changed_Transform.position; 
        mine_truck.transform.rotation = Changed_Transform.rotation;
        gameObject.GetComponent<bl_MiniMapItem>().HideItem();
        cam_config.TPSDistance = 10f;
        cam_config.TPSHeight = 4f;
        lmg.timer_img.fillAmount = 1f;
        car_attatching.SetActive(false);
        lmg.fading_Image.GetComponent<Animation>().CrossFade("Fading_out");
        mine_truck.GetComponent<Rigidbody>().isKinematic = false;
        // The fade image stays active 5 seconds so Fading_out can play before fading_false hides
        // it.
        Invoke("fading_false", 5f);
    }
    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "hook")
        {
            Parking_image.gameObject.SetActive(true);
        }
    }
    public void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "hook")
        {
            // fillAmount is clamped to 0..1, so about 200 stays of 0.005 bring it to exactly 0 and
            // the equality test can succeed.
            Parking_image.fillAmount -= 0.005f;
            if(Parking_image.fillAmount == 0 && !parking)
            {
                Ending();
            }
        }
    }
    public void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "hook")
        {
            // Leaving the trigger resets the countdown, so the hook must stay inside continuously.
            Parking_image.fillAmount = 1;
            Parking_image.gameObject.SetActive(false);
        }
    }
    public void Ending()
    {
        // Freezes the truck during the fade so it cannot drive off before it is repositioned.
        mine_truck.GetComponent<Rigidbody>().isKinematic = true;
        GameObject.FindGameObjectWithTag("PS").SetActive(false);
        back_cube.SetActive(false);
        Parking_image.gameObject.SetActive(false);
        // Hides this marker's mesh; its trigger stays, but parking blocks a second Ending.
        gameObject.GetComponent<MeshRenderer>().enabled = false;

        test.SetActive(false);
        back_camera.SetActive(false);
        lmg.fading_Image.SetActive(true);
        lmg.fading_Image.GetComponent<Animation>().CrossFade("Fading_In");
        Invoke("part1_fading", 4f);
        parking = true;
    }
    public void fading_false()
    {
        lmg.fading_Image.SetActive(false);
    }
    public void objective_text()
    {
        msg_txt.text = string.Empty;
        msg_box.SetActive(true);
        StartCoroutine(WriteObjectiveText("Attach Car then, Park It !!!"));
    }

    IEnumerator WriteObjectiveText(string objectiveText)
    {
        for (int i = 0; i < objectiveText.Length; i++)
        {
            // Unscaled wait, so the text keeps typing even if Time.timeScale is 0; the
            // 28-character objective takes 2.8 seconds.
            yield return new WaitForSecondsRealtime(0.1f);
            txt_sound.PlayOneShot(txt_clip);
            msg_txt.text = msg_txt.text + objectiveText[i];
        }
    }
}
