/*
 * On a left click, raycasts from mainView through the cursor. A collider tagged btnRestart loads
 * scene 1 and then calls GameTime.MasterReset, and one tagged btnQuit quits the application.
 */
using UnityEngine;

public class goverGUI : MonoBehaviour {

	public Camera mainView;
	private Ray ray;
	private RaycastHit hit;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetMouseButtonDown(0)) {
			ray = mainView.ScreenPointToRay(Input.mousePosition);
		
			if(Physics.Raycast(ray, out hit)) {
				if(hit.collider.tag=="btnRestart") {
					Application.LoadLevel(1);
					GameTime.MasterReset();
				}
				else if(hit.collider.tag=="btnQuit"){
					
					Application.Quit();
				}
			}
		}
	
	}
}
