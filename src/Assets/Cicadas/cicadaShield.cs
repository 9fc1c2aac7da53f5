/*
 * Blends this object's shared material between two colours, blue and orange from Start. Each
 * FixedUpdate moves the blend 0.02 and swaps the two ends once it passes 1, so one sweep takes
 * about fifty fixed steps.
 */
using UnityEngine;

public class cicadaShield : MonoBehaviour {
	private int colorloop = 0;
	private float mylerp = 0;
	private Color a;
	private Color b;
	private Color orange = new Color(1f,0.65f,0f); 

	// Use this for initialization
	void Start () {
		a = Color.blue;
		b = orange;
	}

	void FixedUpdate () {
		lerper();
	}

	private void lerper(){
			this.GetComponent<Renderer>().sharedMaterial.color = Color.Lerp(a,b,mylerp);
			mylerp += 0.02f;
			if (mylerp > 1.0f) {
				mylerp = 0f;
				colourSwitch ();
			}
	}

	private void colourSwitch(){
		Color c = b;
		b = a;
		a = c;
	}

	/// <summary>
	/// Moves the colour pair along staticStatus.allColors, wrapping from index 5 back to 0.
	/// </summary>
	private void startloop(){
		if (colorloop < 5) {
			a = staticStatus.allColors [colorloop];
			b = staticStatus.allColors [colorloop + 1];
			colorloop++;
		} else if (colorloop == 5) {
			a = staticStatus.allColors [colorloop];
			b = staticStatus.allColors [0];
			colorloop = 0;
		}
	}
}
