using UnityEngine;
using UnityEngine.UI;

public class complete : MonoBehaviour {
	public Text txt;

	// Use this for initialization
	void Start () {
		if(Abilities.hardisinuse){
			changeText ();
		}
	}

	private void changeText(){
		txt.text = "Outstanding!\nBiolith Expert Mode Complete!";
	}
		
	
	// Update is called once per frame
	void Update () {
	
	}
}
