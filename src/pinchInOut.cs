/*
 * Pinch zooms and drags scroll a camera, once per frame. With exactly two touches, the finger gap
 * recorded when the pinch starts is compared with the current gap, and zoomValue moves toward
 * maxZoom or minZoom at 10 degrees per second. Dragging right of the leftmost 20% of the screen
 * (mouse on desktop, first touch on Android or iPhone) moves the camera up or down. Q and E change
 * fieldOfView directly, and the next pinch frame overwrites that with zoomValue.
 */
using UnityEngine;

public class pinchInOut : MonoBehaviour {
	public Camera myCam;
	public float minZoom;
	public float maxZoom;

	private bool isPinched;
	private float touchDist;
	private float touchDistCurret = 0.0f;

	private float zoomValue;
	
	void Start(){
		zoomValue = myCam.fieldOfView;
	}

	void Update () {
		//get pinch distance------------------------------
		if(Input.touchCount == 2)
		{
			if(!isPinched)
			{
				touchDist = Vector2.Distance(Input.GetTouch(0).position,Input.GetTouch(1).position);
			}
			isPinched = true;
			// Positive once fingers move closer than at the start: starting at 300 px and now at
			// 250 gives 50, which widens the view.
			touchDistCurret = touchDist - Vector2.Distance(Input.GetTouch(0).position,Input.GetTouch(1).position);
			if(maxZoom > zoomValue && touchDistCurret > 0.0f){	zoomValue += Time.deltaTime * 10.0f;}
			if(minZoom < zoomValue && touchDistCurret < 0.0f){	zoomValue -= Time.deltaTime * 10.0f;	}


			myCam.fieldOfView = zoomValue;
		}
		else
		{
			isPinched = false;
		}

		//debug keyboard
		if(Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
		{
			if(Input.GetMouseButton(0))
			{
				if(Input.mousePosition.x >(Screen.width *0.2f))
				{
					float tempMY;
					tempMY = Input.GetAxis("Mouse Y") * -0.025f;
					// x is held at 0 and z at -8, so only the height keeps changing.
					myCam.transform.localPosition = new Vector3(0.0f, tempMY + myCam.transform.localPosition.y, -8.0f);
				}
			}
		}
		else
		{
			if(Input.touchCount > 0)
			{
				if(Input.GetTouch(0).phase == TouchPhase.Moved)
				{
					if(Input.GetTouch(0).position.x >(Screen.width *0.2f))
					{
						Vector2 touchDeltaPosition = Input.GetTouch(0).deltaPosition;
						float tempTMY;
						tempTMY = touchDeltaPosition.y * -0.005f;
						myCam.transform.localPosition = new Vector3(0.0f, tempTMY + myCam.transform.localPosition.y, -8.0f);
					}
				}

			}
		}


		if(Input.GetKey(KeyCode.Q))
		{
			myCam.fieldOfView ++;
		}
		else if(Input.GetKey(KeyCode.E))
		{
			myCam.fieldOfView --;
		}
	}
}
