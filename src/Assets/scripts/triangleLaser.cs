/*
 * Shows the three ability cooldown counters on text meshes. When the screen is clicked while the
 * game is not paused, it casts a ray from this camera and fires the ability whose button the ray
 * hits. Start also publishes the text objects as statics.
 */
using UnityEngine;

public class triangleLaser : MonoBehaviour {
    public GameObject vision3d;
    public GameObject earth3d;
    public GameObject burrow3d;
    
    public static GameObject svision3d;
    public static GameObject searth3d;
    public static GameObject sburrow3d;
	// Use this for initialization
	void Start () {
        vision3d.GetComponent<TextMesh>().text = Abilities.vision_current.ToString();
        earth3d.GetComponent<TextMesh>().text = Abilities.ultrasonic_Shot_current.ToString();
        burrow3d.GetComponent<TextMesh>().text = Abilities.burrow_current.ToString();
        svision3d = vision3d;
        searth3d = earth3d;
        sburrow3d = burrow3d;
	}

    /// <summary>
    /// The counters are rewritten every frame so that they follow Abilities values changed
    /// elsewhere.
    /// </summary>
    void Update()
    {
        vision3d.GetComponent<TextMesh>().text = Abilities.vision_current.ToString();
        earth3d.GetComponent<TextMesh>().text = Abilities.ultrasonic_Shot_current.ToString();
        burrow3d.GetComponent<TextMesh>().text = Abilities.burrow_current.ToString();
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit hit;
            Ray ray = this.gameObject.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
			Debug.DrawRay(ray.origin, ray.direction);
			if(Physics.Raycast(ray, out hit ) && !staticStatus.ispaused())
            {
                // Each ability fires only when its counter is 0 and its active flag is set, and
                // firing resets the counter to the full cooldown. Vision, earthquake and burrow
                // use activations entries 1, 3 and 2; earthquake also disconnects the TickTock
                // shock link.
                if (hit.collider.tag == "triVision" && Abilities.vision_current == 0 && Abilities.visionActive)
                {
                    Abilities.activations[1]();
                    Debug.Log("lol");
                    Abilities.vision_current = Abilities.d_visionshot;
                }
                else if (hit.collider.tag == "triEarthQuake" && Abilities.ultrasonic_Shot_current == 0 && Abilities.earthActive)
                {
                    Abilities.activations[3]();
					GameTime.sTickTockCube.GetComponent<TickTock>().disconnect(GameTime.sTickTockCube.GetComponent<TickTock>().shock);
                    Abilities.ultrasonic_Shot_current = Abilities.ultrasonic_Shot_CD;
                }
                else if (hit.collider.tag == "triBurrow" && Abilities.burrow_current == 0 && Abilities.teleportActive)
                {
                    // Burrow also disconnects the TickTock teleport link and, after the cooldown
                    // is set, calls cicada.setOldPos.
                    Abilities.activations[2]();
					GameTime.sTickTockCube.GetComponent<TickTock>().disconnect(GameTime.sTickTockCube.GetComponent<TickTock>().teleport);
                    Abilities.burrow_current = Abilities.burrow_CD;
                    cicada.setOldPos();
                }
            }
        }
    }
}
