/*
 * Swings the shared material's colour between blue and orange. Each fixed step adds 0.05 to the
 * blend from a to b. Once the blend passes 1, it restarts at 0 with the two colours swapped, so
 * the colour moves back and forth.
 */
using UnityEngine;

public class lifecolorShield : MonoBehaviour {



	private Color orange = new Color (1f, 0.65f, 0.0f);
	
	private int colorloop;
	private float mylerp;

	private Color a;
	private Color b;

	// Use this for initialization
	void Start () {

		a = Color.blue;
		b = orange;
	}
	
	void FixedUpdate () {
	
		lerper();
	}

	private void lerper(){

		this.GetComponent<Renderer>().sharedMaterial.color = Color.Lerp(a, b ,mylerp);
		mylerp +=0.05f;
		if(mylerp > 1){
			mylerp=0;
			colourSwitch();

		}
	}


	private void colourSwitch(){
		Color hold = b;
		b= a;
		a = hold;

	}



	private void startloop(){

		if(colorloop <5){
			a = staticStatus.allColors[colorloop];
			b = staticStatus.allColors[colorloop+1];
			colorloop++;
		}

		else if (colorloop == 5){

			a = staticStatus.allColors[colorloop];
			b = staticStatus.allColors[0];
			colorloop =0;
		}
	}


}
