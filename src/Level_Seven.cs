/*
 * Runs a two-stage car-towing objective. Start points the RCC camera at mine_truck, hides part_2,
 * the attached car, back_cube and the parking gauge, and types the objective. A "hook" collider
 * staying in this trigger drains the gauge. When the gauge is empty, Ending freezes the truck,
 * clears first-stage helpers and fades in. After 4 s, part1_fading activates part_2 with the car
 * attached and moves the truck to Changed_Transform. After 5 more seconds, fading_false hides the
 * fade image owned by lmg.
 */
using System.Collections; 
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class Level_Seven : MonoBehaviour
{
    public GameObject part_1;
    public GameObject part_2;
    RCC_Camera cam_config;
    public Level_Manager lmg;
    public GameObject mine_truck;
    public GameObject attatched_car;
    public GameObject hook;
    public GameObject back_cube;
    public GameObject test;
    public GameObject back_camera;
    bool back_cube_shown;
    public Image parking_image;

    /// <summary>
    /// Set by Ending so the zero-fill check in OnTriggerStay triggers the stage change only once.
    /// </summary>
    bool parking;
    public GameObject attatching_car;
    public Transform Changed_Transform;
    public GameObject msg_box;
    public Text msg_txt;
    public AudioClip txt_clip;
    public AudioSource txt_sound;


    // Start is called before the first frame update
    void Start()
    {
        back_cube_shown = false;
        back_cube.SetActive(false);
        parking_image = parking_image.GetComponent<Image>();
        parking = false;
        parking_image.gameObject.SetActive(false);
        // The minimap marker is enabled for the first stage; part1_fading hides it when the stage
        // is done.
        gameObject.GetComponent<bl_MiniMapItem>().enabled = true;

        cam_config = FindObjectOfType(typeof(RCC_Camera)) as RCC_Camera;
        cam_config.playerCar = mine_truck.transform;

        attatched_car.SetActive(false);
        part_2.SetActive(false);
        mine_truck.GetComponent<Rigidbody>().isKinematic = false;
        objective_text();

    }

    // Update is called once per frame
    void Update()
    {
        // back_cube_shown latches so back_cube is shown only once, the first frame test is
        // active.
        if (test.activeInHierarchy & !back_cube_shown)
        {
            back_cube.SetActive(true);
            back_cube_shown = true;
        }

    }
    public void OnTriggerEnter(Collider other)
    {

        // Only the collider tagged "hook" counts, so the truck body alone entering the zone does
        // not start the gauge.
        if (other.gameObject.tag == "hook")
        {
            parking_image.gameObject.SetActive(true);

        }

    }

    public void part1_fading()
    {

        part_1.SetActive(false);
        hook.SetActive(false);
        part_2.SetActive(true);
        attatched_car.SetActive(true);
        // Moves the truck while the screen is covered by the fade, then re-enables physics below.
        mine_truck.transform.position = Changed_Transform.position;
        mine_truck.transform.rotation =  Changed_Transform.rotation;
        cam_config.TPSDistance = 10f;
        cam_config.TPSHeight = 4;
        // Refills Level_Manager's shared timer, giving the second stage a full countdown.
        lmg.timer_img.fillAmount = 1f;
        gameObject.GetComponent<bl_MiniMapItem>().HideItem();
        // The free-standing car used for hooking is hidden because attatched_car now stands in for
        // it.
        attatching_car.SetActive(false);
        lmg.fading_Image.GetComponent<Animation>().CrossFade("Fading_out");

        mine_truck.GetComponent<Rigidbody>().isKinematic = false;
        // Five seconds gives the "Fading_out" animation started above time to finish before the
        // image is deactivated.
        Invoke("fading_false", 5f);

    }

    public void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "hook")
        {
            // Image.fillAmount is clamped to 0..1, so 200 physics steps with the hook inside bring
            // it to exactly 0. That is about 4 s at Unity's default 0.02 s fixed step.
            parking_image.fillAmount -= 0.005f;

            if (parking_image.fillAmount == 0 & !parking)
            {
                Ending();
            }
        }


    }
    public void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "hook")
        {
            // Any exit refills and hides the gauge, so hooking needs one continuous stay.
            parking_image.fillAmount = 1;
            parking_image.gameObject.SetActive(false);

        }


    }
    public void Ending()
    {
        mine_truck.GetComponent<Rigidbody>().isKinematic = true;
        // Disables the first object tagged "PS". FindGameObjectWithTag returns null if none
        // exists, and SetActive would then throw.
        GameObject.FindGameObjectWithTag("PS").SetActive(false);
        back_cube.SetActive(false);
        // Hides this trigger's own mesh along with the other first-stage guides before the fade
        // covers the screen.
        GetComponent<MeshRenderer>().enabled = false;
        parking_image.gameObject.SetActive(false);
        test.SetActive(false);
        back_camera.SetActive(false);
        lmg.fading_Image.SetActive(true);
        lmg.fading_Image.GetComponent<Animation>().CrossFade("Fading_In");
        parking = true;
        // part1_fading runs after the 4 s "Fading_In" animation, so the swap to part_2 happens out
        // of view.
        Invoke("part1_fading", 4f);


    }

    public void fading_false()
    {
        lmg.fading_Image.SetActive(false);
    }

    public void objective_text()
    {
        msg_txt.text = string.Empty;
        msg_box.SetActive(true);
        StartCoroutine(WriteObjectiveText("Attach Car then, Park IT !!!"));



    }
    IEnumerator WriteObjectiveText(string GivenText)
    {
        for (int i = 0; i < GivenText.Length; i++)
        {
            // Uses real time so the objective keeps typing even when Time.timeScale is 0.
            // Characters appear 0.1 s apart, each with txt_clip.
            yield return new WaitForSecondsRealtime(0.1f);
            txt_sound.PlayOneShot(txt_clip);
            msg_txt.text = msg_txt.text + GivenText[i];
        }


    }

   
}
