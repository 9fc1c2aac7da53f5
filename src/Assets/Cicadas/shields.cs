/*
 * Scrolls a shield's texture and gives it a random colour that differs from its parent Enemy's
 * outColor. Whether the MeshRenderer is enabled is the shield's on/off state, and the public
 * methods read or toggle it.
 */
using UnityEngine;

public class shields : MonoBehaviour {

	private float speed;
	private ParticleSystem ps;
	private Color shieldColor;
	MeshRenderer mr;

	// Use this for initialization
	void Start () {
		mr = GetComponent<MeshRenderer>();
		ps = GetComponentInChildren<ParticleSystem>();

		bool b = randomize();
		notmyColour();
		if (b) {
			// The coin flip only decides the scroll direction. Negative speeds scroll the texture
			// the other way.
			speed = Random.Range(0.3f, 0.7f);
		} else if (!b) {
			speed = Random.Range(-0.3f, -0.7f);

		}
	}


	// Update is called once per frame
	void Update () {
		// Uses the offset from time zero, not an accumulated one, so the scroll position depends
		// only on elapsed time and speed.
		float offset = Time.time * speed;
		GetComponent<Renderer>().material.SetTextureOffset ("_MainTex", new Vector2(offset,0));	
	}

	public Color checkShieldColor(){
		Color c = shieldColor;
		// A hidden shield reports cyan instead of its real colour.
		if (!mr.enabled) {
			c = Color.cyan;
		}
		return c;
	}

	public void destroyShield(){
		mr.enabled = false;
		ps.Play();
	}

	public bool isShieldOn(){
		return mr.enabled;
	}

	public void deactivateShield(){
		mr.enabled = false;
	}

	public void activateShield(){
		mr.enabled = true;
	}

	private bool randomize(){
		bool b = false;
		// The integer overload excludes the upper bound, so i is 1 or 2.
		int i = Random.Range(1,3);
		if(i == 1){
			b = true;
		}else if( i ==2){
			b = false;
		}
		return b;
	}

	public Color getShieldColor(){
		return this.GetComponent<Renderer>().material.color;
	}

	private void notmyColour(){
		// Starting at -1 forces at least one roll. Rolls 0–5 repeat until one differs from the
		// parent's outColor.
		int j = -1;

		while(j == -1 || j == GetComponentInParent<Enemy>().outColor){
			j = Random.Range (0, 6);
		}
		shieldColor = staticStatus.allColors [j];
		Color a = shieldColor;
		// The particles use the shield colour at 0.2 alpha.
		a.a = 0.2f;
		GetComponent<Renderer>().material.color = shieldColor;
		ps.startColor = a;
	}

}
