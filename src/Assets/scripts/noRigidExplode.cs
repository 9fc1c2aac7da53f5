/*
 * Wobbles a piece with random rotation each fixed step until a particle hits it. It then moves it
 * away from mainCamLaser.sCic by 0.2 per step, the negative distance in MoveTowards giving the
 * outward direction, and about 2.5 seconds later calls death on the parent's killme.
 */
using UnityEngine;

public class noRigidExplode : MonoBehaviour {


	
	Vector3 pos,rot = new Vector3 (.2f,.2f,.2f);
	
	private float rand, x, y, z, t, tsnap;
	
	
	
	private float cut = 2.5f;
	
	
	private bool boom;
	
	public GameObject parent;
	
	private float speed= .002f;
	
	void intialize(){
		
		boom=false;
		pos = transform.position;
		
		tsnap=Time.fixedTime;
		
	}
	
	void FixedUpdate () {
		
		t = Time.fixedTime - tsnap;
		
		if(!boom){
			x = Random.Range(-2f,2f);
			y = Random.Range(-2f,2f);
			z = Random.Range(-2f,2f);
			
			rot.x = x;
			rot.y = y;
			rot.z = z;
			
			tsnap=Time.fixedTime;
			rand = Random.Range(0,speed);
			
			
			pos.y = pos.y + rand;
			
		
			
			transform.Rotate(rot * Time.deltaTime*(100f));
		}else if (boom){
			
			Vector3 go = Vector3.MoveTowards(transform.position,mainCamLaser.sCic.transform.position,-0.2f);
			
			transform.position = go;

			// tsnap stops updating once boom is set, so t counts from the last step before the
			// hit.
			if(t>cut){
				
			parent.GetComponent<killme>().death();	
			}
			
		}
		
	}
	void OnParticleCollision(){
		boom= true;
	}
	
}
