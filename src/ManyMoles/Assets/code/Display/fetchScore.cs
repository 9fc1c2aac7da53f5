using UnityEngine;
using UnityEngine.UI;

public class fetchScore : MonoBehaviour {

	// Use this for initialization
	void Start () {

		this.GetComponent<Text> ().text = "<b>" + staticStatus.score + "</b>";
	}

}
