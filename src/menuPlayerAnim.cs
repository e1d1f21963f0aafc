using UnityEngine;

public class menuPlayerAnim : MonoBehaviour {
	public Animator myAnim;
	public bool dictSw;		//true=get from dictionary
	public dictionaryMain dictSc;
	

	void Start () {
	}
	
	void Update () {
		if(dictSw)
		{
			switch(dictSc.nowSelectNum)
			{
			case "09"://mantis leg
				myAnim.SetLayerWeight(2, 0.4f);
				myAnim.SetLayerWeight(3, 0.0f);
				break;
			case "11":case "14":case "19"://dragon leg
				myAnim.SetLayerWeight(2, 0.5f);
				myAnim.SetLayerWeight(3, 0.0f);
				break;
			case "10":case "12":case "17"://bird leg
				myAnim.SetLayerWeight(2, 0.25f);
				myAnim.SetLayerWeight(3, 0.0f);
				break;
			case "22"://jump lifted up head and tail
				myAnim.SetLayerWeight(3, 1.0f);
				break;
			default:
				myAnim.SetLayerWeight(2, 0.0f);
				myAnim.SetLayerWeight(3, 0.0f);
				break;
			}
		}
		else
		{
			switch(varMan.prtsLeg.Substring(0,2))
			{
			case "09"://mantis leg
				myAnim.SetLayerWeight(2, 0.4f);
				myAnim.SetLayerWeight(3, 0.0f);
				break;
			case "11":case "14":case "19"://dragon leg
				myAnim.SetLayerWeight(2, 0.5f);
				myAnim.SetLayerWeight(3, 0.0f);
				break;
			case "10":case "12":case "17"://bird leg
				myAnim.SetLayerWeight(2, 0.25f);
				myAnim.SetLayerWeight(3, 0.0f);
				break;
			case "22"://jump lifted up head and tail
				myAnim.SetLayerWeight(3, 1.0f);
				break;
			default:
				myAnim.SetLayerWeight(2, 0.0f);
				myAnim.SetLayerWeight(3, 0.0f);
				break;
			}
		}
	}
}
