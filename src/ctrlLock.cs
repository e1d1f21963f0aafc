/*
 * Disables buttons in three inspector-set groups once in Start, based on tutorial flag strings and
 * pollution level. In admin mode Awake disables the component, so Start never runs and no button
 * is locked.
 */
using UnityEngine;

public class ctrlLock : MonoBehaviour {

	public UIButton[] group00 = new UIButton[6];
	public UIButton[] group01 = new UIButton[5];
	public UIButton[] group02 = new UIButton[7];

	// Use this for initialization
	void Awake () {
		if (config.adminMode) this.enabled = false;
	}
	
	void Start () {
		//チュートリアルメール
		if (varMan.tutorialFlag [0] == "0" || varMan.tutorialFlag [1] == "1") {
			// Earlier tutorial stage; the else branch is tested only when this one fails.
			group00 [2].isEnabled = false;
			group00 [4].isEnabled = false;
			group00 [5].isEnabled = false;
			group01 [2].isEnabled = false;
			group01 [4].isEnabled = false;
		} else if (varMan.tutorialFlag [1] == "0" || varMan.tutorialFlag [1] == "2") {
			group00 [1].isEnabled = false;
			group00 [4].isEnabled = false;
			group00 [5].isEnabled = false;
			group02 [3].isEnabled = false;
			group02 [4].isEnabled = false;
			group02 [5].isEnabled = false;
			group02 [6].isEnabled = false;
		}
		//環境汚染警報
		if (varMan.polutionLv >= 90) group01 [3].isEnabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
