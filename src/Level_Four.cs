/*
 * Runs a two-stage parking objective for the level. Start points the RCC camera at mine_truck,
 * hides part_2 and the parking gauge, and types out the objective. While a "Player" or "trolly"
 * collider stays in this trigger, the parking gauge drains. When it empties, Ending fades the
 * screen in and, after 4 s, part1_fading swaps part_1 for part_2 and moves the truck to
 * Changed_Transform. End_Fading then hides the fade through Level_Manager. The timer image and
 * fading image belong to lmg.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level_Four : MonoBehaviour
{
    public GameObject part_1;
    public GameObject part_2;
    RCC_Camera cam_config;
    public GameObject mine_truck;
    public GameObject mine_trolly;
    public GameObject Showing_Trolly;
    public GameObject trolly_deattatch;
    public GameObject test;
    public Level_Manager lmg;
    public GameObject msg_box;
    public Text msg_txt;
    public Image parking_image;
    /// <summary>
    /// Set once Ending runs, so the zero-fill check in OnTriggerStay starts the stage change only
    /// one time.
    /// </summary>
    bool EndChecking;
    public Transform Changed_Transform;
    public AudioClip  txt_clip;
    public AudioSource txt_sound;


    private void Start()
    {
        EndChecking = false;
        parking_image.gameObject.SetActive(false);
        // The gauge starts full. Every exit from the trigger refills it to 1, so the player has to
        // stay inside without a break.
        parking_image = parking_image.GetComponent<Image>();
        parking_image.fillAmount = 1;

        cam_config = FindObjectOfType(typeof(RCC_Camera)) as RCC_Camera;
        cam_config.playerCar = mine_truck.transform;
        mine_truck.GetComponent<Rigidbody>().isKinematic = false;
        Showing_Trolly.SetActive(false);
        part_2.SetActive(false);
        objective_text();

    }

    private void Update()
    {


    }
    public void OnTriggerEnter(Collider other)
    {

        // Either tag shows the gauge, so the truck or its trolley entering the zone is enough.
        if (other.gameObject.tag == "Player" | other.gameObject.tag == "trolly")
        {
            parking_image.gameObject.SetActive(true);

        }

    }

    public void part1_fading()
    {


        part_1.SetActive(false);
        part_2.SetActive(true);
        Showing_Trolly.SetActive(true);
        mine_trolly.SetActive(false);
        // Teleports the truck to the start of the second stage while the screen is faded in. Its
        // Rigidbody is made non-kinematic again further down.
        mine_truck.transform.position = Changed_Transform.position;
        mine_truck.transform.rotation = Changed_Transform.rotation;
        // The minimap marker for this trigger is hidden once its stage is done.
        gameObject.GetComponent<bl_MiniMapItem>().HideItem();
        // Refills the shared level timer, so part_2 gets a full countdown of its own.
        lmg.timer_img.fillAmount = 1f;
        cam_config.TPSDistance = 3f;
        cam_config.TPSHeight=3.5f;
        lmg.fading_Image.GetComponent<Animation>().CrossFade("Fading_out");
        // Hides the fading image 4 s later, after the fade-out started just above.
        Invoke("End_Fading", 4);
        trolly_deattatch.SetActive(false);
        mine_truck.GetComponent<Rigidbody>().isKinematic = false;



    }


    public void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Player" | other.gameObject.tag == "trolly")
        {
            // Runs once per physics step for each matching collider. Image.fillAmount is clamped
            // to 0..1, so from 1 it takes 200 steps to reach exactly 0. At Unity's default 0.02 s
            // fixed step that is about 4 s, and less if the truck and trolley are both inside.
            parking_image.fillAmount -= 0.005f;
        }
        // This check sits outside the tag test, so once the fill is 0 any collider still in the
        // trigger calls Ending. EndChecking stops a second call.
        if (parking_image.fillAmount == 0 & !EndChecking)
        {
            Ending();
        }


    }
    public void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player" | other.gameObject.tag == "trolly")
        {
            parking_image.fillAmount = 1;
            parking_image.gameObject.SetActive(false);

        }


    }
    public void Ending()
    {
        mine_truck.GetComponent<Rigidbody>().isKinematic = true;
        // Deactivates the first object found with tag "PS". FindGameObjectWithTag returns null if
        // there is none, and SetActive would then throw.
        GameObject.FindGameObjectWithTag("PS").SetActive(false);
        test.SetActive(false);
        lmg.fading_Image.SetActive(true);
        lmg.fading_Image.GetComponent<Animation>().CrossFade("Fading_In");
        // part1_fading runs 4 s later, giving the "Fading_In" animation time to cover the screen
        // before the scene is rearranged.
        Invoke("part1_fading", 4f);
        EndChecking = true;

    }
    public void End_Fading()
    {
        lmg.Fading_False();

    }

    public void objective_text()
    {
        msg_txt.text = string.Empty;
        msg_box.SetActive(true);
        StartCoroutine(WriteObjectiveText("Park Trolly then, Park Tractor !!!"));



    }
    IEnumerator WriteObjectiveText(string GivenText)
    {
        for (int i = 0; i < GivenText.Length; i++)
        {
            // WaitForSecondsRealtime keeps the text typing even when Time.timeScale is 0. Each
            // character plays the click and appears 0.1 s apart, so a 30-character message takes
            // about 3 s.
            yield return new WaitForSecondsRealtime(0.1f);
            txt_sound.PlayOneShot(txt_clip);
            msg_txt.text = msg_txt.text + GivenText[i];
        }


    }


}
