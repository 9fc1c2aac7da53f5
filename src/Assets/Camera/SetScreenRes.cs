/*
 * Fits two orthographic cameras to the screen's aspect ratio and supplies per-aspect offsets to
 * other code. Awake reduces the pixel size to a small whole-number ratio, setCam matches that
 * ratio to a camera size and records it in currentAspect, and getOverrideCoordinates later reads
 * currentAspect to pick coordinates. The first instance is kept in the static _rez field.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

public class SetScreenRes : MonoBehaviour
{
	[SerializeField] private Camera c;
	[SerializeField] private Camera c2;
	private Vector2 aspectRatio;
	public static SetScreenRes _rez;
	/// <summary>
	/// Remains at its default, the enum's first member A4_3, until setCam matches a ratio.
	/// </summary>
	private aspect currentAspect;

	private enum aspect { A4_3, A5_4, A3_2, A2_1, A16_10, A16_9 };

	float f_16_9 = 5f;
	float f_5_4 = 6.48f;
	float f_4_3 = 6.43f;
	float f_3_2 = 6.2f;
	float f_16_10 = 5.8f;
	float f_2_1 = 5.5f;

	void Start ()
	{
		
	}

	void Awake()
	{
		if (_rez == null) {
			_rez = this;
		} else if (_rez != null) {
			Destroy (this.gameObject);
		}
		// Runs every time, so the cameras are sized before any Start method reads currentAspect.
		setCam (GetAspectRatio (Screen.width, Screen.height));
	}

	/// <summary>
	/// Slot 0 and slot 1 each hold their own offsets for the 2:1, 3:2, 4:3 and 5:4 aspects; 16:9,
	/// 16:10 and any other slot number return (0,0).
	/// </summary>
	public Vector2 getOverrideCoordinates(int overRideNo){
		Vector2 vector2 = new Vector2 (0, 0);
		if (overRideNo == 0) {
			switch (currentAspect) {
			case aspect.A2_1:
				vector2.x = -164f;
				vector2.y = 36f;
				break;
			case aspect.A3_2:
				vector2.x = -139f;
				vector2.y = 22f;
				break;
			case aspect.A4_3:
				vector2.x = -127f;
				vector2.y = 19f;
				break;
			case aspect.A5_4:
				vector2.x = -124f;
				vector2.y = 14f;
				break;
			}


		} else if (overRideNo == 1) {
			switch (currentAspect) {
			case aspect.A2_1: 
				vector2.x = 210f;
				vector2.y = 60f;
				break;
			case aspect.A3_2:
				vector2.x = 186f;
				vector2.y = 60f;
				 
				break;
			case aspect.A4_3:
				vector2.x = 174f;
				vector2.y = 60f;
				break;
			case aspect.A5_4:
				vector2.x = 170.5f;
				vector2.y = 60f;
				break;
			}
		}
		return vector2;
	}

		

	/// <summary>
	/// Screen ratios that match none of these branches leave both cameras' sizes and currentAspect
	/// unchanged.
	/// </summary>
	private void setCam(Vector2 ratio){
		if (ratio.x == 16f && ratio.y == 9f) {
			c.orthographicSize = f_16_9;
			c2.orthographicSize = f_16_9;
			currentAspect = aspect.A16_9;
		} else if (ratio.x == 5f && ratio.y == 4f) {
			c.orthographicSize = f_5_4;
			c2.orthographicSize = f_5_4;
			currentAspect = aspect.A5_4;
		} else if (ratio.x == 4f && ratio.y == 3f) {
			c.orthographicSize = f_4_3;
			c2.orthographicSize = f_4_3;
			currentAspect = aspect.A4_3;
		} else if (ratio.x == 3f && ratio.y == 2f) {
			c.orthographicSize = f_3_2;
			c2.orthographicSize = f_3_2;
			currentAspect = aspect.A3_2;
		} else if (ratio.x == 8f && ratio.y == 5f) {
			c.orthographicSize = f_16_10;
			c2.orthographicSize = f_16_10;
			currentAspect = aspect.A16_10;
		} else if (ratio.x == 2f && ratio.y == 1f) {
			c.orthographicSize = f_2_1;
			c2.orthographicSize = f_2_1;
			currentAspect = aspect.A2_1;
		}
	}
	/// <summary>
	/// Finds the smallest multiplier j that makes width/height a whole number to two decimals. For
	/// 1920x1080, r is 1.777…, and j = 9 gives 16.00, so the result is (16, 9). For 1280x800, r is
	/// 1.6, and j = 5 gives (8, 5).
	/// </summary>
	private Vector2 GetAspectRatio(int x, int y)
	{
		float r = (float)x / y;

		int j = 0;
		while (true)
		{
			j++;
			if (Math.Round(r * j, 2) == Mathf.RoundToInt(r * j))
			break;
		}

		return new Vector2((float)Math.Round(r * j, 2), j);
	}
}
