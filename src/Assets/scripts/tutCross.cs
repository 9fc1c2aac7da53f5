/*
 * Fades this sprite to transparent while moving it up to y 5. lerper grows by 0.02 each fixed
 * step, so after about 50 steps it reaches 1 and the object is destroyed.
 */
using UnityEngine;

public class tutCross : MonoBehaviour {
	private Color cDefault;
	private Color cAlpha;

	private Vector3 vDefault;
	private Vector3 vPosition;

	private SpriteRenderer sr;

	private float lerper;

	// Use this for initialization
	void Start () {
		sr = GetComponent<SpriteRenderer>();
		cDefault = sr.color;
		cAlpha = cDefault;
		cAlpha.a = 0;
		vDefault = gameObject.transform.position;
		vPosition = vDefault;
		vPosition.y = 5;
	}
	void move(){
		sr.color = Color.Lerp (cDefault, cAlpha, lerper);
		gameObject.transform.position = Vector3.Lerp (vDefault, vPosition, lerper);
		lerper += 0.02f;
		if (lerper >= 1) {
			Destroy(gameObject);		
		}
	}
	void FixedUpdate(){
		move ();
	}
}
