/*
 * Each spawner instantiates one attacker at its own position and rotation when it starts,
 * registers it with EnemyController and adds one to staticStatus.remaining; tutorial spawners fix
 * its colour, and hard mode also adds it to ExpertControl.
 */
using UnityEngine;

public class spawner : MonoBehaviour {
	public Rigidbody attacker;
	public int colourNum = -1;
	public bool tutorialSpawner = false;


	static int enemiesSpawned =0;


	public static void Reset(){
		
	}	

	void Start () {
		// The shared static count is reset to zero when it equals 48 in hard mode or 28 otherwise.
		if (enemiesSpawned == 48 && Abilities.hardisinuse || enemiesSpawned == 28 && !Abilities.hardisinuse) {
			enemiesSpawned = 0;	
		}
		spawnEnemies ();

	}
	static void RefreshColor(){
		staticStatus.weaponColour = staticStatus.randomizeWeapon();
	}

	public void spawnEnemies(){
		Rigidbody bala =(Rigidbody) Instantiate (attacker,transform.position,transform.rotation);

		if (tutorialSpawner && TutorialMode.tutorialmode) {
			bala.GetComponent<Enemy>().colourSelector = colourNum;
		}else if (Abilities.hardisinuse) {
			ExpertControl.addArmy(bala.gameObject);		
		}	
		EnemyController.EC.addEnemy (bala.gameObject);
		staticStatus.remaining++;
	}
}
