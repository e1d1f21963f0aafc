/*
 * Keeps this camera enabled exactly when the parent object's camera is enabled, rechecked every
 * frame.
 */
using UnityEngine;

//t02 mirror
public class camMirror : MonoBehaviour
{
	private Camera mainCam;
	private Camera thisCam;
	
	void Start ()
	{
		thisCam = GetComponent<Camera>();
		mainCam = transform.parent.gameObject.GetComponent<Camera>();
	}
	
	void Update ()
	{
		if( mainCam.enabled )
		{
			thisCam.enabled = true;
		}
		else
		{
			thisCam.enabled = false;
		}
	}
}
