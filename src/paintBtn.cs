/*
 * Writes a pressed colour button's name into the slot chosen by the menu's paintState and rebuilds
 * the global part colour string.
 */
using UnityEngine;

public class paintBtn : MonoBehaviour {
	public mainMenu MainMenuScript;

	void Start () {
	}
	
	void Update () {
	}

	public void SelectPaintColor(){
		SoundManager.Instance.PlaySE(1);
		// States 0 to 3 map to main, sub, frame and light; any other state changes no slot.
		if(MainMenuScript.paintState == 0){
			MainMenuScript.mainCol = this.gameObject.name;
		}else if(MainMenuScript.paintState == 1){
			MainMenuScript.subCol = this.gameObject.name;
		}else if(MainMenuScript.paintState == 2){
			MainMenuScript.frameCol = this.gameObject.name;
		}else if(MainMenuScript.paintState == 3){
			MainMenuScript.lightCol = this.gameObject.name;
		}
	
		// The string is rebuilt on every press in main, sub, frame, light order, so readers' fixed
		// offsets depend on the name lengths.
		varMan.prtsColor = MainMenuScript.mainCol + MainMenuScript.subCol + MainMenuScript.frameCol + MainMenuScript.lightCol;
	}
}
