/*
 * Fades this object's alpha in while the tagged player's bstSw flag is set, and back out when it
 * clears.
 */
using UnityEngine;

public class bstEffMng : MonoBehaviour
{
	private playerMove pmSc;
	private TweenAlpha myTween;
	/// <summary>
	/// Last flag state acted on, so each tween plays only on a change.
	/// </summary>
	private bool sw;
	
	void Start()
	{
		pmSc = GameObject.FindGameObjectWithTag( "myPlayer" ).gameObject.GetComponent<playerMove>();
		myTween = gameObject.GetComponent<TweenAlpha>();
		
		sw = false;
	}
	
	void Update()
	{
		if( pmSc.bstSw )
		{
			if( !sw )
			{
				myTween.PlayForward();
				sw = true;
			}
		}
		else
		{
			if( sw )
			{
				myTween.PlayReverse();
				sw = false;
			}
		}
	}
}
