/*
 * On scene index 0, starts loading scene 1 in the background and holds its activation; the
 * operation is kept in the public static async.
 */
using UnityEngine;
using System.Collections;

public class preLoadMainGame : MonoBehaviour {
	
	public static AsyncOperation async;

void Start () {
		
		if(Application.loadedLevel==0){
			StartCoroutine(Loadsc());
		}
	
	}

		
	IEnumerator Loadsc(){
		async=Application.LoadLevelAsync(1);
		async.allowSceneActivation = false;
		yield return async;
	}
	
}
