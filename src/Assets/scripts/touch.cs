/*
 * Handles one board tile. Its collisions record whether the cicada or an active enemy stands on
 * it, tint the tile, and pass the tile number to cicada.setXY or Enemy.setXY. Its other methods
 * flash the tile black for an attack, highlight it as a travel target, or return the point above
 * it for moving the cicada.
 */
using UnityEngine;

public class touch : MonoBehaviour {
	/// <summary>
	/// This tile's board number, which runs from 1 to 64 like staticStatus.gameGrid; the default is
	/// -1.
	/// </summary>
	public int cicadaonme=-1;
	public Color myDefault;
	private Color prevcolor;
	GameObject enemyOnMe;
	GameObject deadOnMe;
    public GameObject norigid;

	// Use this for initialization
	void Start () {
		myDefault = GetComponent<Renderer>().material.color;
	}

    public void removeEnemy()
    {
        enemyOnMe = null;
    }

    public bool isEnemyOnMe()
    {
        bool status = true;
        if (enemyOnMe == null)
        {
            status = false;
        }
        return status;
    }

	void OnCollisionEnter(Collision c)
	{
		enemyOnMe = null;

		if(c.collider.tag =="cicada")
		{

			GetComponent<Renderer>().material.color = staticStatus.greenTile;
			GetComponent<MeshRenderer>().enabled = true;
			staticStatus.currentPosition = cicadaonme;
			cicada.setXY(cicadaonme);
		}
		
		if(c.collider.tag =="enemy" && c.gameObject.GetComponent<Enemy>().activea == 1)
		{//the enemy is being moved to  the spot of cc

			c.gameObject.GetComponent<Enemy>().setXY(cicadaonme);
			enemyOnMe = c.gameObject;
        }

        if (c.collider.tag == "teleGate")
        {
            c.gameObject.GetComponent<Gate>().intiallight();
        }

        if (c.collider.tag == "teleGate2")
        {
            Debug.Log("done");
            c.gameObject.GetComponent<Gate>().intiallight();

        }
    } 
	//this going to be a static method so that we kill from any enemy
	public static void mineme(int pos)
	{
		// Only positions 1 to 64 are handled. Every enemy whose mypos equals pos and whose activea
		// is 1 is killed, and in shield mode with vision corrupted its shield is destroyed as
		// well.
		if (pos <= 64 && pos >= 1)
		{
			GameObject[] enemies = GameObject.FindGameObjectsWithTag("enemy");
			foreach (GameObject temp in enemies)
			{
				if(temp.GetComponent<Enemy>().mypos == pos)
				{
                    if (temp.GetComponent<Enemy>().activea == 1)
                    {
                        temp.GetComponent<Enemy>().killThis(false);
                        if(Abilities.visionCorrupted && ExpertControl.shieldMode()){
                            temp.GetComponentInChildren<shields>().destroyShield();
                        }
                    }
				}
			}
		}
	}

	void OnCollisionStay(Collision c)
	{
		if(c.collider.tag =="enemy" && c.collider.GetComponent<Enemy>().activea == 1)
		{
			enemyOnMe = c.collider.gameObject;
		}
	}

	public void setDeadOnMe(GameObject g){
		deadOnMe = g;
	}
	
	/// <summary>
	/// An enemy that leaves while inactive is kept as deadOnMe for Blackout. The tile returns to
	/// its default colour only when GameTime.halted() returns 0.
	/// </summary>
	void OnCollisionExit(Collision c)
	{
		if(enemyOnMe != null){
			if(enemyOnMe.GetComponent<Enemy>().activea == 0){
				deadOnMe = enemyOnMe;
			}
			enemyOnMe = null;
		}
		
		if (GameTime.halted () == 0)
		{
			GetComponent<Renderer>().material.color = myDefault;
			this.GetComponent<MeshRenderer>().enabled = false;
		}
	}

	/// <summary>
	/// Turns the tile black, and ReturnColor restores the saved colour 3 s later. Color.Lerp clamps
	/// t to 1, so c becomes the enemy's shade at 0.35 alpha. When earth is corrupted and no live
	/// enemy is on the tile, the recorded dead enemy is killed with true.
	/// </summary>
	public void Blackout()
	{
		prevcolor = GetComponent<Renderer> ().material.color;
		GetComponent<Renderer>().material.color = UnityEngine.Color.black;

		this.gameObject.GetComponent<MeshRenderer>().enabled = true;
		if (enemyOnMe != null && !Abilities.earthCorrupted)
		{
			bool found = false;
			Color c = Color.white;
			if (enemyOnMe.GetComponent<Enemy>().activea == 1 && !Abilities.earthCorrupted){
				c = Color.Lerp(Color.white , enemyOnMe.GetComponent<Enemy>().shade , 1.5f);
				found = true;
				c.a = 0.35f;
			}
			if(found){
				gameObject.GetComponent<ParticleSystem>().GetComponent<ParticleSystem>().startColor = c;
				this.gameObject.GetComponent<ParticleSystem>().Play();
			}
		}
		if (enemyOnMe == null && Abilities.earthCorrupted && deadOnMe != null)
		{
			deadOnMe.GetComponent<Enemy>().killThis(true);
		}

		Invoke ("ReturnColor", 3f);
	}
	public void ReturnColor()
	{
		mainCamLaser.cammy.GetComponent<mainCamLaser> ().EndQuake ();
		this.gameObject.GetComponent<MeshRenderer>().enabled = false;
		GetComponent<Renderer>().material.color = prevcolor;
	}
	public void callmeBlack(int pos)
	{
		
		if(pos == cicadaonme)
		{
			Blackout();
		}
	}
	/// <summary>
	/// Marks only empty tiles other than the cicada's own as travel targets in blue, saving the
	/// current colour into myDefault so that untravel can restore it.
	/// </summary>
	public void travelSpots(){
		if(enemyOnMe == null && cicadaonme != staticStatus.currentPosition){
			this.gameObject.GetComponent<MeshRenderer>().enabled = true;
			myDefault = GetComponent<Renderer> ().material.color;
			GetComponent<Renderer>().material.color = staticStatus.blueTile;
		}
	}
	public void untravel(){
		this.gameObject.GetComponent<MeshRenderer>().enabled = false;
		GetComponent<Renderer>().material.color = myDefault;
	}
	/// <summary>
	/// Returns a point one unit above the tile, after resuming the enemies and unburrowing.
	/// instantTravel returns the same point without those calls.
	/// </summary>
	public Vector3 travelToMe(){
		Vector3 mo = gameObject.transform.position;
		mo.y += 1.0f;
        GameTime.continueEnemies();
		Abilities.unburrow();
		return mo;
	}
	
	public Vector3 instantTravel(){
		Vector3 mo = gameObject.transform.position;
		mo.y += 1.0f;
		return mo;
	}
}
