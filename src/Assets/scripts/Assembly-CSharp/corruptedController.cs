using UnityEngine;
using UnityEngine.UI;

public class corruptedController : MonoBehaviour {
	[SerializeField]
	private Image cor1;
	[SerializeField]
	private Image cor2;
	private Color c_cor1;
	private Color c_cor2;
	private Color temp;
	private float lerper;
	private bool dir;
	private float amount = 0.01f;

	// Use this for initialization
	void Start () {
		c_cor1 = cor1.color;
		c_cor2 = cor2.color;
	}
		
	void Lerpit(){
		
		cor1.color = Color.Lerp (c_cor1, Color.black, lerper);
		cor2.color = Color.Lerp (c_cor2, Color.black, lerper);

		//do we decrement or increment lerper
		if (!dir) {
			lerper += amount;
			//if at the end of the colour state colours so the alternate and change state
			if (lerper >= 1) {
				temp = c_cor1;
				c_cor1 = c_cor2;
				c_cor2 = temp;
				dir = true;
			}
		} else if (dir) {
			lerper -= amount;
			//if at the end of the colour state change state
			if (lerper <= 0) {
				dir = false;
			}
		}
	}

	void FixedUpdate () {
		Lerpit ();	
	}
}
