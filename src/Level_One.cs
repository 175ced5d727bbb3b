/*
 * Runs the first level's hook-up objective. Start frees the tractor, points the RCC camera at it,
 * hides this trigger's mesh and the parking gauge, and types out the objective. Once test is
 * active, Update shows this object's mesh as a marker. A "player_truck" collider staying in the
 * trigger drains the gauge. When the gauge is empty, the tractor is frozen and Ending hands the
 * win to Level_Manager.End_Level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level_One : MonoBehaviour
{
    public GameObject myTractor;
    public GameObject Attatched_Trailer;
    public GameObject test;
    public GameObject back_camera;
    /// <summary>
    /// Latch so the marker mesh is enabled only on the first frame test is found active.
    /// </summary>
    bool backcube;
    public Image parking_Image;
    bool level_complt;
    /// <summary>
    /// Guards the completion steps so Ending runs once, although the tractor keeps being set
    /// kinematic on every later stay at zero fill.
    /// </summary>
    bool check_end;
    public GameObject trailer_cube;
    public Level_Manager lmg;
    RCC_Camera cam_config;
    public GameObject msg_box;
    public Text msg_txt;
    public AudioSource txt_sound;
    public AudioClip type_clip; 


    private void Start()
    {
        backcube = false;
        parking_Image.gameObject.SetActive(false);
        parking_Image = parking_Image.GetComponent<Image>();
        parking_Image.fillAmount = 1;
        cam_config = FindObjectOfType(typeof(RCC_Camera)) as RCC_Camera;

        Attatched_Trailer.SetActive(false);

        GetComponent<MeshRenderer>().enabled = false;
        cam_config.playerCar = myTractor.transform;
        myTractor.GetComponent<Rigidbody>().isKinematic = false;
      objective_text();
  

    }

    private void Update()
    {
        // Uses activeInHierarchy, so test counts only when it and all its parents are active.
        if (test.activeInHierarchy & !backcube)
        {
            GetComponent<MeshRenderer>().enabled = true;

            backcube = true;
        }
    }
    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "player_truck")
        {
            parking_Image.gameObject.SetActive(true);
        }
    }
    public void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "player_truck")
        {
            // Image.fillAmount is clamped to 0..1, so after 200 physics steps inside (about 4 s at
            // the default 0.02 s step) the fill reaches exactly 0.
            parking_Image.fillAmount -= 0.005f;
            if (parking_Image.fillAmount == 0)
            {


                myTractor.GetComponent<Rigidbody>().isKinematic = true;

                if (!check_end)
                {
                    test.SetActive(false);
                    back_camera.SetActive(false);
                    Ending();
                    check_end = true;
                }

            }
        }


    }
    public void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "player_truck")
        {
            // Leaving the zone refills the gauge, so parking has to be one unbroken stay.
            parking_Image.fillAmount = 1;
            parking_Image.gameObject.SetActive(false);
        }
    }

    public void Ending()
    {
        // Pulls the third-person camera back and up, presumably to frame the tractor and trailer
        // for the end fade.
        cam_config.TPSDistance = 14f;
        cam_config.TPSHeight = 4f;
        trailer_cube.SetActive(false);

       // FindGameObjectWithTag returns null when nothing carries "PS", and SetActive would then
       // throw.
       GameObject.FindGameObjectWithTag("PS").SetActive(false);
        GetComponent<MeshRenderer>().enabled = false;
        level_complt = true;
        lmg.End_Level();
    }
     public void objective_text()
    {
        msg_txt.text = string.Empty;
        msg_box.SetActive(true);
        StartCoroutine(WriteObjectiveText("Attach Trolly with Hook from the Parking Lot !!!"));



    }
    IEnumerator WriteObjectiveText(string GivenText)
    {
        for (int i = 0; i < GivenText.Length; i++)
        {
            // WaitForSecondsRealtime keeps typing while Time.timeScale is 0. Each character plays
            // type_clip and appears 0.1 s apart.
            yield return new WaitForSecondsRealtime(0.1f);
            txt_sound.PlayOneShot(type_clip);
            msg_txt.text = msg_txt.text + GivenText[i];
        }


    }


}
