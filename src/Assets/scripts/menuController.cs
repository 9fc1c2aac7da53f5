/*
 * On a primary-button press, casts a ray from the tap point and writes a log line when the game
 * isn't paused and the hit object is the newgame object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class menuController : MonoBehaviour
{

    public GameObject newgame;
    public GameObject upgrades;
    public GameObject settings;
    public GameObject exit;
    public Camera mainView;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void FixedUpdate()
    {

        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit hit;
            Ray ray = mainView.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(ray, out hit))
            {

                // Comparing with newgame's collider's gameObject amounts to checking that the hit
                // object is newgame itself.
                if (!staticStatus.ispaused() && hit.collider.gameObject == newgame.GetComponent<Collider>().gameObject)
                {
                    Debug.Log("NEw Gamew");
                }

            }
        }

    }
}
