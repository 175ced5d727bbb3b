/*
 * Drives a parking level. Start points the RCC camera at this vehicle and types the objective, and
 * keeping the vehicle inside a level_end trigger drains parking_image until Ending freezes it and
 * asks Level_Manager to end the level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level_Two : MonoBehaviour {
	RCC_Camera cam_config;
	public Level_Manager lmg;
	public GameObject test;
	public Image parking_image;
	public GameObject msg_box;
    public Text msg_txt;
    public AudioSource txt_sound;
    public AudioClip txt_clip;
    bool check_end;
    // Use this for initialization
    void Start ()
    {
		parking_image.gameObject.SetActive (false);
		parking_image = parking_image.GetComponent<Image> ();
		parking_image.fillAmount = 1;
		cam_config = FindObjectOfType (typeof(RCC_Camera)) as RCC_Camera;
		cam_config.playerCar = gameObject.transform;
		gameObject.GetComponent <Rigidbody> ().isKinematic = false;
		check_end = false;
		objective_text();
    }
	
	// Update is called once per frame
	void Update () {
	}
	public void OnTriggerEnter (Collider other){
		if (other.gameObject.tag == "level_end") {
			parking_image.gameObject.SetActive (true);
		}
	}
	public void OnTriggerStay (Collider other){
		if(other.gameObject.tag == "level_end"){
			// fillAmount is clamped at 0, so about 200 stays of 0.005 reach exactly 0.
			parking_image.fillAmount -= 0.005f;
		}
		// This check runs for any collider that stays, not just level_end, but the fill only
		// reaches 0 after a continuous stay in the lot, since OnTriggerExit refills it.
		if (parking_image.fillAmount == 0 && !check_end) {
			test.SetActive (false);
			Ending ();
		}
	}
	public void OnTriggerExit (Collider other){
		if (other.gameObject.tag == "level_end") {
			// Resets the countdown whenever the vehicle leaves the lot.
			parking_image.fillAmount = 1;
			parking_image.gameObject.SetActive (false);
		}
	}
	public void Ending(){
		gameObject.GetComponent <Rigidbody> ().isKinematic = true;
		GameObject.FindGameObjectWithTag ("PS").SetActive (false);
		lmg.End_Level ();
		// Set last. OnTriggerStay checks check_end, so Ending runs only once.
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
            // Realtime wait, so one character is typed every 0.1 seconds even when Time.timeScale
            // is 0.
            yield return new WaitForSecondsRealtime(0.1f);
            txt_sound.PlayOneShot(txt_clip);
            msg_txt.text = msg_txt.text + objectiveText[i];
        }
    }
}
