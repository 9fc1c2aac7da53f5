/*
 * Handles clicks in the main menu. Each left click casts a ray through whichever of the three
 * cameras is enabled, and the tag of the hit collider picks the action: start the game, switch
 * camera views, show or hide the info background, or quit. LateUpdate notices a camera switch and
 * turns off the collider of the block that belongs to the new view while turning the other two
 * back on.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonPresses : MonoBehaviour {

	public Camera mainView;
	public Camera Abilities;
	public Camera Options;
	private GameObject infoBkButton;
	private GameObject abilityPanel;
	private Ray ray;
	private RaycastHit hit;
	private GameObject optionBlock;
	private GameObject mainBlock;
	private GameObject upgradesBlock;
	private Camera currentCam;
	
	// Use this for initialization
	void Start () {
	
		// FindWithTag only finds active objects, so these must be active when Start runs. The info
		// background is later toggled through its components, not with SetActive.
		infoBkButton = GameObject.FindWithTag("btnInfoBk");
		optionBlock = GameObject.FindWithTag("optionsBlock");
		mainBlock = GameObject.FindWithTag("mainBlock");
		upgradesBlock = GameObject.FindWithTag("upgradeBlock");
		currentCam = mainView;

	
	}
	
	// Update is called once per frame
	void Update () {
	
		// If none of the cameras is enabled, the ray from the previous click is used again.
		if(Input.GetMouseButtonDown(0)){
			if(mainView.enabled){
				ray = mainView.ScreenPointToRay(Input.mousePosition);
			}else if(Abilities.enabled){
				ray = Abilities.ScreenPointToRay(Input.mousePosition);
			}else if (Options.enabled){
				ray = Options.ScreenPointToRay(Input.mousePosition);
			}

			if(Physics.Raycast(ray,out hit)){
				if(hit.collider.tag == "btnNewGame"){
					// Loads build index 1, the scene that Enemy checks for with loadedLevel == 1.
					Application.LoadLevel(1);
				}else if(hit.collider.tag == "btnTutorial"){
				}else if(hit.collider.tag == "btnUpgrade"){
					mainView.enabled = false;
					Abilities.enabled = true;
					Options.enabled = false;
				}else if(hit.collider.tag == "btnOptions"){
					mainView.enabled = false;
					Abilities.enabled = false;
					Options.enabled = true;
				}else if(hit.collider.tag == "btnBack"){		// generic camera back 
					Abilities.enabled = false;
					Options.enabled = false;
					mainView.enabled = true;
				}else if(hit.collider.tag == "btnInfo"){		// Background for the info
					infoBkButton.GetComponent<MeshCollider>().enabled = true;
					infoBkButton.GetComponent<MeshRenderer>().enabled = true;
				}else if(hit.collider.tag == "btnInfoBk"){		// Background of the info disappear when clicked
					infoBkButton.GetComponent<MeshCollider>().enabled = false;
					infoBkButton.GetComponent<MeshRenderer>().enabled = false;
				}else if(hit.collider.tag == "btQuit"){
					Application.Quit();
				}
			}

		}
	}

	void LateUpdate(){
		// currentCam starts as mainView, so the block colliders are only set after the first
		// camera switch away from it.
		if(!currentCam.enabled){
			updateBlocks();
		}
	}

	void updateBlocks(){
		// If more than one camera is enabled, mainView takes priority, then Options, then
		// Abilities.
		if(mainView.enabled){
			mainBlock.GetComponent<Collider>().enabled = false;
			optionBlock.GetComponent<Collider>().enabled = true;
			upgradesBlock.GetComponent<Collider>().enabled = true;
			currentCam = mainView;
		}else if(Options.enabled){
			mainBlock.GetComponent<Collider>().enabled = true;
			optionBlock.GetComponent<Collider>().enabled = false;
			upgradesBlock.GetComponent<Collider>().enabled = true;
			currentCam = Options;
		}else if(Abilities.enabled){
			mainBlock.GetComponent<Collider>().enabled = true;
			optionBlock.GetComponent<Collider>().enabled = true;
			upgradesBlock.GetComponent<Collider>().enabled = false;
			currentCam = Abilities;
		}
	}

	void FixedUpdate(){
	}
}
