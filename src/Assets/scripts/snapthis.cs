/*
 * Rounds a slider to 0 or 1 and stores it in the staticStatus flag chosen by the object's tag.
 */
using UnityEngine;
using UnityEngine.UI;

public class snapthis : MonoBehaviour {

	Slider slide;
	string thisTag;
	
	void Start () {
		slide= GetComponent<Slider>();
		thisTag=gameObject.tag;
	}
	
	public void snapit(){
		// Exactly 0.5 goes to 0, while e.g. 0.7 becomes 1.
		if(slide.value>.5f){
			slide.value =1f;
			
		}else if(slide.value <=.5f){
			slide.value=0f;
		}
		
		// Any other tag only snaps the slider.
		switch(thisTag){
		
			case "sldMusic":
				staticStatus.music = (int)slide.value;
			break;
			
			case "sldFXSlider":
				staticStatus.soundfx = (int)slide.value;
			break;	
			
			case "sldVibrate":
				staticStatus.vibrate = (int)slide.value;
			break;	
			
		}
		
	}
}
