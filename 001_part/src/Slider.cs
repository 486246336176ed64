/*
 * Sensitivity slider. The knob starts at the saved percentage, defaulting to 50. While the mouse
 * is held over the slider, the knob eases toward the pointer's x, and the label and PlayerPrefs
 * get the percentage, kept between 5 and 100.
 */
using UnityEngine;

public class Slider : MonoBehaviour {
    public Transform knob;
    private Vector3 targetPos;
    private GameObject slider;
    public TextMesh percent;
    private float sliderPercent;
    private float sliderLength;
    private bool changeValue = false;

    void Start() {
        if(!PlayerPrefs.HasKey("sensitivity"))
            PlayerPrefs.SetInt("sensitivity",50);
        slider = GameObject.Find("Slider");
        sliderLength = GetComponent<BoxCollider>().size.x-0.2f;
        sliderPercent = PlayerPrefs.GetInt("sensitivity");
        // Maps the stored value to the knob's local x, from 1 at 0% to -1 at 100%, with 50% at 0.
        float dx = (((1f-((sliderPercent/100)*2)))/1);
        knob.localPosition = new Vector3(dx,0f,0f);
        targetPos = knob.position;
        percent.text = sliderPercent + "%";
    }

    void Update() {
        if(Input.GetKey("mouse 0")) {
            // Projects the pointer at a fixed depth of 9.4 from the camera so the point can be
            // tested against the slider's bounds.
            Vector3 worldPoint = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,9.4f));
            if(slider.GetComponent<Collider>().bounds.Contains(worldPoint)) {
                targetPos = new Vector3(worldPoint.x,targetPos.y,targetPos.z);
                changeValue = true;
            }
        }
        // Once set, changeValue stays true, so from then on the value is computed and saved every
        // frame.
        if(changeValue==true) {
            knob.position = Vector3.Lerp(knob.position,targetPos,Time.deltaTime*10f);
            // Inverts the knob's position along the track: with sliderLength 2, local x of -1
            // gives 100% and x of 0 gives 50%.
            sliderPercent = ((knob.localPosition.x+(sliderLength/2))/sliderLength);
            sliderPercent = 1 - sliderPercent;
            int newSliderPercent = (int)(sliderPercent*100);
            if(newSliderPercent>100)
                newSliderPercent = 100;
            else if(newSliderPercent<5)
                newSliderPercent = 5;
            percent.text = newSliderPercent + "%";
            PlayerPrefs.SetInt("sensitivity",newSliderPercent);
        }
    }
}
