/*
 * Spins the object about its z axis at 30 degrees per second.
 */
using UnityEngine;

public class AbRot : MonoBehaviour
{
	void Start ()
	{
	
	}
	

	void Update ()
	{
        transform.Rotate(Vector3.forward * 0.3f * 100 * Time.deltaTime);	
	}
}
