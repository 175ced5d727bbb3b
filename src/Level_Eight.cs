/*
 * Runs a two-stage level. The hook must stay inside this trigger until a parking gauge empties,
 * then the screen fades, the truck is moved to a new start point, and stage two appears with the
 * car attached. Start points the follow camera at the truck, hides stage two and types out the
 * objective. The trigger callbacks drive the gauge, and Ending starts the fade. Two delayed Invoke
 * calls then chain part1_fading and fading_false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Level_Eight : MonoBehaviour {

    public GameObject part_1, part_2;
    RCC_Camera cam_config;
    public Level_Manager lmg;
    public GameObject mine_truck, attatched_car, hook;
    bool back_cube_shown;
    public GameObject test, back_camera, back_cube;
    public Image parking_image;
    bool parking;
    public GameObject msg_box;
    public Text msg_txt;
    public AudioClip txt_clip;
    public AudioSource txt_sound;
    public Transform Changed_Transform;
    // Use this for initialization
    void Start()
    {
        
        back_cube.SetActive(false);
        back_cube_shown = false;
        parking = false;
        parking_image = parking_image.GetComponent<Image>();
        parking_image.gameObject.SetActive(false);
        cam_config = FindObjectOfType(typeof(RCC_Camera)) as RCC_Camera;
        cam_config.playerCar = mine_truck.transform;
        attatched_car.SetActive(false); part_2.SetActive(false);
        mine_truck.GetComponent<Rigidbody>().isKinematic = false;
        objective_text();
        
    }

    // Update is called once per frame
    void Update()
    {
        // Shows back_cube the first time test becomes active. The flag makes this a one-time
        // reveal instead of a per-frame enable.
        if(test.activeInHierarchy & !back_cube_shown)
        {
            back_cube.SetActive(true);
            back_cube_shown = true;
        }
        
    }

    public void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.tag == "hook")
        {
            parking_image.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Called 4 s after Ending, while the screen is fully faded in, so the stage swap, teleport and
    /// truck retuning happen unseen. The fade image is cleared 5 s after Fading_out starts.
    /// </summary>
    public void part1_fading()
    {
        part_1.SetActive(false);
        hook.SetActive(false);
        part_2.SetActive(true); attatched_car.SetActive(true);
        mine_truck.transform.position = Changed_Transform.position;
        mine_truck.transform.rotation = Changed_Transform.rotation;
        cam_config.TPSDistance = 10; cam_config.TPSHeight = 4;
        gameObject.GetComponent<bl_MiniMapItem>().HideItem();
        lmg.timer_img.fillAmount = 1;
        mine_truck.GetComponent<Rigidbody>().mass = 10000;
        mine_truck.GetComponent<RCC_CarControllerV3>().engineTorque = 20000;
        mine_truck.GetComponent<RCC_CarControllerV3>().brakeTorque = 30000;
        lmg.fading_Image.GetComponent<Animation>().CrossFade("Fading_out");
        mine_truck.GetComponent<Rigidbody>().isKinematic = false;
        Invoke("fading_false", 5f);
    }
    public void OnTriggerStay(Collider other)
    {

        if (other.gameObject.tag == "hook")
        {
            // Each physics step with the hook inside drains 0.005, so about 200 steps take the
            // gauge from 1 to 0.
            parking_image.fillAmount -= 0.005f;
        }
        // This check runs for every staying collider, not only the hook. The parking flag stops
        // Ending from repeating once the gauge is empty.
        if(parking_image.fillAmount == 0 & !parking)
        {
            Ending();
        }
    }
    public void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "hook")
        {
            // Leaving resets progress, so the hook must be held inside continuously.
            parking_image.fillAmount = 1; parking_image.gameObject.SetActive(false);
        }
    }
    public void Ending()
    {
        mine_truck.GetComponent<Rigidbody>().isKinematic = true;
        lmg.fading_Image.SetActive(true);
        GameObject.FindGameObjectWithTag("PS").SetActive(false);
        back_cube.SetActive(false); test.SetActive(false); back_camera.SetActive(false);
        gameObject.GetComponent<MeshRenderer>().enabled = false;
        parking_image.gameObject.SetActive(false);
        lmg.fading_Image.GetComponent<Animation>().CrossFade("Fading_In");
        parking = true;
        // Invoke finds the method by its name string, so part1_fading must keep that exact name.
        Invoke("part1_fading", 4);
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
    /// <summary>
    /// Adds one character every 0.1 s of real time, ignoring the time scale. The 28-character
    /// objective takes about 2.8 s to finish.
    /// </summary>
    IEnumerator WriteObjectiveText(string objectiveText)
    {
        for (int i = 0; i < objectiveText.Length; i++)
        {
            yield return new WaitForSecondsRealtime(0.1f);
            txt_sound.PlayOneShot(txt_clip);
            msg_txt.text += objectiveText[i];
        }

    }
}
