/*
 * Runs a loading screen that swaps its sprite on request. Once more than three seconds of fixed
 * time have passed since Start, it activates the fade panel a single time and passes itself to
 * FadeCode.preloadFade. When readyToPreLoad becomes true, it lets the preloaded scene activate.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;

public class LoadRot : MonoBehaviour {

    float time;
    float timesnap;
    [SerializeField]
    Sprite[] pics;
    bool called;
    public GameObject fadepan;

    public bool readyToPreLoad;

	// Use this for initialization
	void Start () {
        time = Time.fixedTime;
        timesnap = Time.fixedTime;
	}

    public void switchImage(int imgNo)
    {
        GetComponent<Image>().sprite = pics[imgNo];
    }

	// Update is called once per frame
	void FixedUpdate () {

        time = (Time.fixedTime - timesnap);
        if(time > 3 && called == false)
        {
            called = true;//only do once
            fadepan.SetActive(true);
            fadepan.GetComponent<FadeCode>().preloadFade(GetComponent<LoadRot>());
        }
        if (readyToPreLoad)
        {
            // Set again on every fixed step while the flag is true, so preLoadMainGame.async must
            // already exist by then.
            preLoadMainGame.async.allowSceneActivation = true;
        }
	}
}
