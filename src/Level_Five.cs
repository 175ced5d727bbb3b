/*
 * Runs a two-stage level. The trolley must stay inside this trigger until a parking gauge empties.
 * The screen then fades, the truck is moved to Changed_Transform, and stage two appears with the
 * third trailer. Start sets the truck's torque and mass, aims the follow camera at it, hides stage
 * two and types out the objective. Ending freezes the truck and schedules part1_fading by name
 * five seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level_Five : MonoBehaviour
{
    public GameObject part_1, part_2;
    public Level_Manager lmg;
    public Transform Changed_Transform;
    RCC_Camera cam_config;
    public GameObject mine_truck, showed_trailer, third_trailer;
    bool parking, EndChecking;
    public Image parking_image, showing_text;
    public GameObject msg_box;
    public Text msg_txt;
    public AudioSource txt_sound;
    public AudioClip txt_clip;
    // Use this for initialization
    void Start()
    {

        parking_image.gameObject.SetActive(false);
        EndChecking = false;
        gameObject.GetComponent<bl_MiniMapItem>().enabled = true;
        parking = false;
        parking_image = parking_image.GetComponent<Image>();
        parking_image.fillAmount = 1;
        cam_config = FindObjectOfType(typeof(RCC_Camera)) as RCC_Camera;
        cam_config.playerCar = mine_truck.transform;
        mine_truck.GetComponent<RCC_CarControllerV3>().engineTorque = 15000;
        mine_truck.GetComponent<RCC_CarControllerV3>().brakeTorque = 20000;
        third_trailer.SetActive(false);
        part_2.SetActive(false); mine_truck.GetComponent<Rigidbody>().mass = 15000;
        mine_truck.GetComponent<Rigidbody>().isKinematic = false;
        objective_text();
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void OnTriggerEnter(Collider other)
    {

        // The gauge appears only before parking has finished, so a trolley entering again after
        // Ending shows nothing.
        if (other.gameObject.tag == "trolly" & !parking)
        {
            parking_image.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Runs while the screen is fully faded in, so the stage swap and truck teleport happen unseen
    /// before Fading_out plays.
    /// </summary>
    public void part1_fading()
    {
        part_1.SetActive(false);
        gameObject.GetComponent<MeshRenderer>().enabled = false;
        part_2.SetActive(true); showed_trailer.SetActive(true);
        mine_truck.transform.position = Changed_Transform.position;
        mine_truck.transform.rotation = Changed_Transform.rotation;
        lmg.timer_img.fillAmount = 1;
        gameObject.GetComponent<bl_MiniMapItem>().HideItem();
        cam_config.TPSDistance = 25; cam_config.TPSHeight = 5;
        third_trailer.SetActive(true);
        lmg.fading_Image.GetComponent<Animation>().CrossFade("Fading_out");
        mine_truck.GetComponent<Rigidbody>().isKinematic = false;
    }
    public void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "trolly")
        {
            parking_image.fillAmount -= 0.005f;
            // The empty check sits inside the trolly branch, and EndChecking lets Ending run only
            // once. At 0.005 per physics step, about 200 steps drain the gauge from 1.
            if (parking_image.fillAmount == 0 & !EndChecking)
            {
                showing_text.gameObject.SetActive(false);
                Ending();
            }
        }


    }
    public void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "trolly")
        {
            // Leaving resets the gauge to full, so the trolley must stay inside continuously.
            parking_image.fillAmount = 1; parking_image.gameObject.SetActive(false);
        }
    }
    public void Ending()
    {
        mine_truck.GetComponent<Rigidbody>().isKinematic = true;
        lmg.fading_Image.SetActive(true);
        lmg.fading_Image.GetComponent<Animation>().CrossFade("Fading_In");
        parking = true;
        Invoke("part1_fading", 5f);
        EndChecking = true;
    }
    public void objective_text()
    {
        msg_txt.text = string.Empty;
        msg_box.SetActive(true);
        StartCoroutine(WriteObjectiveText("Attach Trolly then, Park Tractor !!!"));
    }
    /// <summary>
    /// Adds one character per 0.1 s of real time. The 36-character objective takes about 3.6 s to
    /// finish.
    /// </summary>
    System.Collections.IEnumerator WriteObjectiveText(string objectiveText)
    {
        for (int i = 0; i < objectiveText.Length; i++)
        {
            yield return new WaitForSecondsRealtime(0.1f);
            txt_sound.PlayOneShot(txt_clip);
            msg_txt.text += objectiveText[i];
        }

    }
}
