/*
 * Spins the object about z at 15 degrees per second, opposite to AbRot.
 */
using UnityEngine;

public class AbRotRev : MonoBehaviour
{

	void Start ()
	{
	
	}
	

	void Update ()
	{
        transform.Rotate(-Vector3.forward * 0.3f * 0.5f * 100 * Time.deltaTime);	
	}
}
