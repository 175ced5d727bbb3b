using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level_Three : MonoBehaviour {
	RCC_Camera cam_config;
	public Level_Manager lmg;

	bool check_end;
	public Image parking_image;
	public GameObject test;
	public GameObject msg_box;
    public Text msg_txt;
    public AudioClip txt_clip;
    public AudioSource txt_sound;
    // Use this for initialization
    void Start () {
		parking_image.gameObject.SetActive (false);
		parking_image = parking_image.GetComponent<Image> ();
		parking_image.fillAmount = 1;
		check_end = false;
		cam_config = FindObjectOfType (typeof(RCC_Camera)) as RCC_Camera;
		cam_config.playerCar = gameObject.transform;
		gameObject.GetComponent <Rigidbody> ().isKinematic = false;
		objective_text();
    }
	
	// Update is called once per frame
	void Update () {
	}
	public void OnTriggerEnter (Collider other){
		// check_end keeps the timer hidden once the level has ended.
		if (other.gameObject.tag == "level_end" && !check_end) {
			parking_image.gameObject.SetActive (true);
		}
	}
	public void OnTriggerStay (Collider other){
		if(other.gameObject.tag == "level_end"){
			parking_image.fillAmount -= 0.005f;
			// The clamped fill reaches exactly 0 after 200 stays of 0.005. check_end makes
			// Ending run only once.
			if (parking_image.fillAmount == 0 && !check_end) {
				Ending ();
			}
		}
	}
	public void OnTriggerExit (Collider other){
		if (other.gameObject.tag == "level_end") {
			// Leaving the lot restarts the count from full.
			parking_image.fillAmount = 1;
			parking_image.gameObject.SetActive (false);
		}
	}
	public void Ending(){
		gameObject.GetComponent <Rigidbody> ().isKinematic = true;
		test.SetActive (false);
       
        GameObject.FindGameObjectWithTag("PS").SetActive(false);
        lmg.End_Level ();
		// Set after End_Level. Both trigger handlers read check_end to ignore the lot afterwards.
		check_end = true;
	}
	public void objective_text()
    {
        msg_txt.text = string.Empty;
        msg_box.SetActive(true);
        StartCoroutine(WriteObjectiveText("Park Tractor in Parking Lot !!!"));
	}
	IEnumerator WriteObjectiveText(string objectiveText)
    {
        for (int i = 0; i < objectiveText.Length; i++)
        {
            // 31 characters at 0.1 s each, not scaled by timeScale, so about 3.1 seconds.
            yield return new WaitForSecondsRealtime(0.1f);
            txt_sound.PlayOneShot(txt_clip);
            msg_txt.text = msg_txt.text + objectiveText[i];
        }
    }
}
