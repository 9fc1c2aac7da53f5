using UnityEngine;

public class wavecomplete : MonoBehaviour {
	
	private Ray ray;
	private RaycastHit hit;
	
	private Camera mainView;
	
	// Use this for initialization
	void Start () {
		mainView = GetComponent<Camera> ();
	}
	
	// Update is called once per frame
	void Update () {
		// The buttons respond only after staticStatus.remaining reaches 0.
		if (Input.GetMouseButtonDown (0) && staticStatus.remaining == 0)
		{
			ray = mainView.ScreenPointToRay(Input.mousePosition);//raycast point
			if(Physics.Raycast(ray, out hit))
			{
				if(hit.collider.tag=="btnSaveandQuit")
				{
					Application.Quit();
				}
				else if(hit.collider.tag=="btnContinue")
				{
					// The scene swap does not happen until the frame ends, so the next line still
					// disables this camera.
					Application.LoadLevel(1);
					GetComponent<Camera>().enabled = false;//turns off the overlay
				}
				else if(hit.collider.tag == "btnSpendPoints")
				{
				}
			}
		}
	}
}
