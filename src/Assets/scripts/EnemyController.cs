/*
 * Keeps the list of spawned enemies and tells whether a tile is fully surrounded. Awake sizes the
 * list for the mode (48 in hard mode, 28 in normal play, 16 in the tutorial), and addEnemy fills
 * it in spawn order, so spawning more than that size throws.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour {

	public static EnemyController EC;
	public GameObject[] Enemies = new GameObject[48];
	public static int spawned = 0;

	void Awake(){
		EC = GetComponent<EnemyController>();
		spawned = 0;

		if(!Abilities.hardisinuse && !TutorialMode.tutorialmode){
			System.Array.Resize(ref Enemies,28);
		}else if (TutorialMode.tutorialmode){
			System.Array.Resize(ref Enemies,16);
		}
	}

	public void addEnemy(GameObject g){
		Enemies[spawned] = g;
		spawned++;
	}

	/// <summary>
	/// Returns true only when all four neighbours lie on the board and in the same row, and each
	/// neighbour's tile reports an enemy.
	/// </summary>
	public bool getSurrounded(int position){

		bool rval = true;

		int left = position - 1;
		int right = position + 1;
		int up = position + 8;
		int down = position - 8;
		
		if(right > 64 || up > 64 || down < 1 || left < 1){
			rval = false;
		}
		
		if(!rval){
			return rval;
		}
		
		// A left neighbour at a multiple of 8 means the position starts a row, so the left tile
		// belongs to the row below. Example: position 9 gives left 8, which is rejected.
		switch(left){
			case 8: rval = false;	
				break;
			case 16: rval = false;	
				break;
			case 24: rval = false;	
				break;
			case 32: rval = false;	
				break;
			case 40: rval = false;	
				break;
			case 48: rval = false;	
				break;
			case 56: rval = false;	
				break;
			case 64: rval = false;	
				break;
		}
		
		if(!rval){
			return rval;
		}
		
		// A right neighbour of the form 8k+1 means the position ends a row. Example: position 16
		// gives right 17, which is rejected.
		switch(right){
			case 1: rval = false;	
				break;
			case 9: rval = false;
				break;
			case 17: rval = false;
				break;
			case 25: rval = false;	
				break;
			case 33: rval = false;
				break;
			case 41: rval = false;	
				break;
			case 49: rval = false;
				break;
			case 57: rval = false;
				break;
		}
		
		if(!rval){
			return rval;
		}
		
		GameObject L = gameBoardManager.GBM.getTile(left);
		GameObject R = gameBoardManager.GBM.getTile(right);
		GameObject U = gameBoardManager.GBM.getTile(up);
		GameObject D = gameBoardManager.GBM.getTile(down);

		rval = enemyOnMe(L,R,U,D);				// check if there is an enemy on every direction

		return rval;
	}

	private bool enemyOnMe(GameObject L, GameObject R, GameObject U, GameObject D){
	
		bool a = false;			 

		if(L.GetComponent<touch>().isEnemyOnMe() && R.GetComponent<touch>().isEnemyOnMe() && U.GetComponent<touch>().isEnemyOnMe() && D.GetComponent<touch>().isEnemyOnMe()){
			a = true;
		}

		return a;
	}

}
