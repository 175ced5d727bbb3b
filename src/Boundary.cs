/*
 * Shows a prompt object while a collider carrying one of five tags is inside this trigger, and
 * hides it again when that collider leaves. Start hides all five prompts and the rear camera, so
 * each one becomes visible only through OnTriggerEnter. Tags are compared one at a time, and each
 * branch also requires show_text to be false, which Start sets.
 */
using UnityEngine;

public class Boundary : MonoBehaviour
{
    private bool show_text;
    public GameObject car_attatch, trailer_attatch, car_deattatch, trailer_deattatch;
    public GameObject tractor_park, back_camera;
    // Use this for initialization
    void Start()
    {
        show_text = false;
       
        back_camera.SetActive(false);
        car_attatch.SetActive(false); trailer_attatch.SetActive(false);
        trailer_deattatch.SetActive(false); car_deattatch.SetActive(false);
        tractor_park.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Only the two attach zones turn the rear camera on. The detach and park zones show their
    /// prompt alone.
    /// </summary>
    public void OnTriggerEnter(Collider other)
    {
        
        if (other.gameObject.tag == "t_attatch" & !show_text)
        {
            trailer_attatch.SetActive(true);
            back_camera.SetActive(true);
        }
        if (other.gameObject.tag == "t_deattatch" & !show_text)
        {
            trailer_deattatch.SetActive(true);
           
        }
        if (other.gameObject.tag == "c_attatch" & !show_text)
        {
            car_attatch.SetActive(true);
            back_camera.SetActive(true);
        }
        if (other.gameObject.tag == "c_deattatch" & !show_text)
        {
            car_deattatch.SetActive(true);
        }
        if (other.gameObject.tag == "t_park" & !show_text)
        {
            tractor_park.SetActive(true);
        }
    }
    /// <summary>
    /// Leaving any of the five zones turns the rear camera off, including the zones whose entry
    /// never turned it on.
    /// </summary>
    public void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "t_attatch" & !show_text)
        {
            trailer_attatch.SetActive(false); back_camera.SetActive(false);
        }
        if (other.gameObject.tag == "t_deattatch" & !show_text)
        {
            trailer_deattatch.SetActive(false); back_camera.SetActive(false);
        }
        if (other.gameObject.tag == "c_attatch" & !show_text)
        {
            car_attatch.SetActive(false); back_camera.SetActive(false);
        }
        if (other.gameObject.tag == "c_deattatch" & !show_text)
        {
            car_deattatch.SetActive(false); back_camera.SetActive(false);
        }
        if (other.gameObject.tag == "t_park" & !show_text)
        {
            tractor_park.SetActive(false); back_camera.SetActive(false);
        }
    }
}
