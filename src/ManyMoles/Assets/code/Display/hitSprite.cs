/*
 * Flashes a sprite on hit. beenHit shows the sprite and starts a fade. Update then calls colorLerp
 * whenever more than 0.025 seconds have passed. Each call moves the blend 0.1 up toward the
 * default colour, then back down to transparent, and finally hides the sprite.
 */
using UnityEngine;

public class hitSprite : MonoBehaviour {

	Color defaultC;
	Color alphaC;

	private SpriteRenderer sr;
	private float alphaF;

	private bool fadeColour = true;

	private float timer;
	private float timesnap;

	private bool reverseLerp;

	public static hitSprite _hitpSprite;
	// Use this for initialization
	void Start () {

		sr = this.GetComponent<SpriteRenderer>();
		_hitpSprite = GetComponent<hitSprite>();
		sr.enabled = false;

		defaultC = sr.color;

		alphaC = defaultC;
		// The start colour with alpha set to 0 forms the transparent end of the lerp.
		alphaC.a=0;

		timer = Time.fixedTime;
		timesnap = Time.fixedTime;
	
		
	}


	public void beenHit(){
		sr.enabled = true;
		
		timer = Time.fixedTime;
		timesnap = Time.fixedTime;
		fadeColour = true;
		reverseLerp = false;
		alphaF = 0;
		
	}

	private void stopLerp(){
		fadeColour = false;
		sr.enabled = false;
	}


	private void colorLerp(){
	
		if (!reverseLerp && alphaF < 1){
			alphaF += 0.1f;
		}

		else if(!reverseLerp && alphaF >=1){
			reverseLerp= true;
		}

		else if(reverseLerp && alphaF > 0){
			alphaF -= 0.1f;

		}

		else if (reverseLerp && alphaF <= 0)
			stopLerp();

		sr.color = Color.Lerp (alphaC, defaultC, alphaF);
	}


	void Update () {

		if (fadeColour) {
						timer = Time.fixedTime - timesnap;
						if (timer > 0.025f) {
								timesnap = Time.fixedTime;
								colorLerp ();
						}
				}
	}
}
