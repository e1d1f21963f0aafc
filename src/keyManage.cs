/*
 * Maps joystick buttons 0 to 14 onto five shared action flags in btlUImanage each frame, using the
 * button index stored for each action in config. Each button block writes only the flags whose
 * configured index equals that button: true while it is held and false otherwise. Because a flag
 * matches a single index, it is written at most once per frame, so the order of the blocks does
 * not change the result. A flag whose index lies outside 0 to 14 is never written here and keeps
 * its previous value.
 */
using UnityEngine;

public class keyManage : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// With config.myKeyLarm = 0, holding JoystickButton0 sets myGPbtnLarm true; on the first
		// Update after release it is set false. The flag therefore mirrors the held state rather
		// than marking a single press.
		if (Input.GetKey (KeyCode.JoystickButton0)) {
			if (config.myKeyLarm == 0) {
				btlUImanage.myGPbtnLarm = true;
			}
			if (config.myKeyRarm == 0) {
				btlUImanage.myGPbtnRarm = true;
			}
			if (config.myKeyAssist == 0) {
				btlUImanage.myGPbtnAssist = true;
			}
			if (config.myKeyOR == 0) {
				btlUImanage.myGPbtnOR = true;
			}
			if (config.myKeySelfBreak == 0) {
				btlUImanage.myGPbtnSelfBreak = true;
			}
		} else {
			// The release branch clears only the flags mapped to button 0, so a flag mapped to
			// another button is left to that button's block even while button 0 is up.
			if (config.myKeyLarm == 0) {
				btlUImanage.myGPbtnLarm = false;
			}
			if (config.myKeyRarm == 0) {
				btlUImanage.myGPbtnRarm = false;
			}
			if (config.myKeyAssist == 0) {
				btlUImanage.myGPbtnAssist = false;
			}
			if (config.myKeyOR == 0) {
				btlUImanage.myGPbtnOR = false;
			}
			if (config.myKeySelfBreak == 0) {
				btlUImanage.myGPbtnSelfBreak = false;
			}
		}
		
		// If two actions share an index, such as myKeyLarm and myKeyRarm both set to 1, this one
		// button sets and clears both flags together.
		if (Input.GetKey (KeyCode.JoystickButton1)) {
			if (config.myKeyLarm == 1) {
				btlUImanage.myGPbtnLarm = true;
			}
			if (config.myKeyRarm == 1) {
				btlUImanage.myGPbtnRarm = true;
			}
			if (config.myKeyAssist == 1) {
				btlUImanage.myGPbtnAssist = true;
			}
			if (config.myKeyOR == 1) {
				btlUImanage.myGPbtnOR = true;
			}
			if (config.myKeySelfBreak == 1) {
				btlUImanage.myGPbtnSelfBreak = true;
			}
		} else {
			if (config.myKeyLarm == 1) {
				btlUImanage.myGPbtnLarm = false;
			}
			if (config.myKeyRarm == 1) {
				btlUImanage.myGPbtnRarm = false;
			}
			if (config.myKeyAssist == 1) {
				btlUImanage.myGPbtnAssist = false;
			}
			if (config.myKeyOR == 1) {
				btlUImanage.myGPbtnOR = false;
			}
			if (config.myKeySelfBreak == 1) {
				btlUImanage.myGPbtnSelfBreak = false;
			}
		}
		
		// KeyCode.JoystickButtonN without a joystick number reads that button from any connected
		// joystick, so every pad drives the same flags.
		if (Input.GetKey (KeyCode.JoystickButton2)) {
			if (config.myKeyLarm == 2) {
				btlUImanage.myGPbtnLarm = true;
			}
			if (config.myKeyRarm == 2) {
				btlUImanage.myGPbtnRarm = true;
			}
			if (config.myKeyAssist == 2) {
				btlUImanage.myGPbtnAssist = true;
			}
			if (config.myKeyOR == 2) {
				btlUImanage.myGPbtnOR = true;
			}
			if (config.myKeySelfBreak == 2) {
				btlUImanage.myGPbtnSelfBreak = true;
			}
		} else {
			if (config.myKeyLarm == 2) {
				btlUImanage.myGPbtnLarm = false;
			}
			if (config.myKeyRarm == 2) {
				btlUImanage.myGPbtnRarm = false;
			}
			if (config.myKeyAssist == 2) {
				btlUImanage.myGPbtnAssist = false;
			}
			if (config.myKeyOR == 2) {
				btlUImanage.myGPbtnOR = false;
			}
			if (config.myKeySelfBreak == 2) {
				btlUImanage.myGPbtnSelfBreak = false;
			}
		}
		
		if (Input.GetKey (KeyCode.JoystickButton3)) {
			if (config.myKeyLarm == 3) {
				btlUImanage.myGPbtnLarm = true;
			}
			if (config.myKeyRarm == 3) {
				btlUImanage.myGPbtnRarm = true;
			}
			// Changing an index takes effect on the next Update. For example, if myKeyAssist moves
			// from 3 to 5 while button 3 is held, this block stops writing the flag, and block 5
			// sets it false because button 5 is up.
			if (config.myKeyAssist == 3) {
				btlUImanage.myGPbtnAssist = true;
			}
			if (config.myKeyOR == 3) {
				btlUImanage.myGPbtnOR = true;
			}
			if (config.myKeySelfBreak == 3) {
				btlUImanage.myGPbtnSelfBreak = true;
			}
		} else {
			if (config.myKeyLarm == 3) {
				btlUImanage.myGPbtnLarm = false;
			}
			if (config.myKeyRarm == 3) {
				btlUImanage.myGPbtnRarm = false;
			}
			if (config.myKeyAssist == 3) {
				btlUImanage.myGPbtnAssist = false;
			}
			if (config.myKeyOR == 3) {
				btlUImanage.myGPbtnOR = false;
			}
			if (config.myKeySelfBreak == 3) {
				btlUImanage.myGPbtnSelfBreak = false;
			}
		}
		
		if (Input.GetKey (KeyCode.JoystickButton4)) {
			if (config.myKeyLarm == 4) {
				btlUImanage.myGPbtnLarm = true;
			}
			if (config.myKeyRarm == 4) {
				btlUImanage.myGPbtnRarm = true;
			}
			// Holding several buttons does not merge them: with myKeyAssist = 4, only button 4
			// affects myGPbtnAssist, whatever else is pressed.
			if (config.myKeyAssist == 4) {
				btlUImanage.myGPbtnAssist = true;
			}
			if (config.myKeyOR == 4) {
				btlUImanage.myGPbtnOR = true;
			}
			if (config.myKeySelfBreak == 4) {
				btlUImanage.myGPbtnSelfBreak = true;
			}
		} else {
			if (config.myKeyLarm == 4) {
				btlUImanage.myGPbtnLarm = false;
			}
			if (config.myKeyRarm == 4) {
				btlUImanage.myGPbtnRarm = false;
			}
			if (config.myKeyAssist == 4) {
				btlUImanage.myGPbtnAssist = false;
			}
			if (config.myKeyOR == 4) {
				btlUImanage.myGPbtnOR = false;
			}
			if (config.myKeySelfBreak == 4) {
				btlUImanage.myGPbtnSelfBreak = false;
			}
		}
		
		if (Input.GetKey (KeyCode.JoystickButton5)) {
			if (config.myKeyLarm == 5) {
				btlUImanage.myGPbtnLarm = true;
			}
			if (config.myKeyRarm == 5) {
				btlUImanage.myGPbtnRarm = true;
			}
			if (config.myKeyAssist == 5) {
				btlUImanage.myGPbtnAssist = true;
			}
			if (config.myKeyOR == 5) {
				btlUImanage.myGPbtnOR = true;
			}
			if (config.myKeySelfBreak == 5) {
				btlUImanage.myGPbtnSelfBreak = true;
			}
		} else {
			if (config.myKeyLarm == 5) {
				btlUImanage.myGPbtnLarm = false;
			}
			if (config.myKeyRarm == 5) {
				btlUImanage.myGPbtnRarm = false;
			}
			if (config.myKeyAssist == 5) {
				btlUImanage.myGPbtnAssist = false;
			}
			if (config.myKeyOR == 5) {
				btlUImanage.myGPbtnOR = false;
			}
			if (config.myKeySelfBreak == 5) {
				btlUImanage.myGPbtnSelfBreak = false;
			}
		}
		
		if (Input.GetKey (KeyCode.JoystickButton6)) {
			if (config.myKeyLarm == 6) {
				btlUImanage.myGPbtnLarm = true;
			}
			if (config.myKeyRarm == 6) {
				btlUImanage.myGPbtnRarm = true;
			}
			if (config.myKeyAssist == 6) {
				btlUImanage.myGPbtnAssist = true;
			}
			if (config.myKeyOR == 6) {
				btlUImanage.myGPbtnOR = true;
			}
			if (config.myKeySelfBreak == 6) {
				btlUImanage.myGPbtnSelfBreak = true;
			}
		} else {
			if (config.myKeyLarm == 6) {
				btlUImanage.myGPbtnLarm = false;
			}
			if (config.myKeyRarm == 6) {
				btlUImanage.myGPbtnRarm = false;
			}
			if (config.myKeyAssist == 6) {
				btlUImanage.myGPbtnAssist = false;
			}
			if (config.myKeyOR == 6) {
				btlUImanage.myGPbtnOR = false;
			}
			if (config.myKeySelfBreak == 6) {
				btlUImanage.myGPbtnSelfBreak = false;
			}
		}
		
		// Trace with config.myKeyOR = 7: holding button 7 sets myGPbtnOR true here, and no other
		// block touches it, so it stays true for the rest of the frame.
		if (Input.GetKey (KeyCode.JoystickButton7)) {
			if (config.myKeyLarm == 7) {
				btlUImanage.myGPbtnLarm = true;
			}
			if (config.myKeyRarm == 7) {
				btlUImanage.myGPbtnRarm = true;
			}
			if (config.myKeyAssist == 7) {
				btlUImanage.myGPbtnAssist = true;
			}
			if (config.myKeyOR == 7) {
				btlUImanage.myGPbtnOR = true;
			}
			if (config.myKeySelfBreak == 7) {
				btlUImanage.myGPbtnSelfBreak = true;
			}
		} else {
			if (config.myKeyLarm == 7) {
				btlUImanage.myGPbtnLarm = false;
			}
			if (config.myKeyRarm == 7) {
				btlUImanage.myGPbtnRarm = false;
			}
			if (config.myKeyAssist == 7) {
				btlUImanage.myGPbtnAssist = false;
			}
			if (config.myKeyOR == 7) {
				btlUImanage.myGPbtnOR = false;
			}
			if (config.myKeySelfBreak == 7) {
				btlUImanage.myGPbtnSelfBreak = false;
			}
		}
		
		if (Input.GetKey (KeyCode.JoystickButton8)) {
			if (config.myKeyLarm == 8) {
				btlUImanage.myGPbtnLarm = true;
			}
			if (config.myKeyRarm == 8) {
				btlUImanage.myGPbtnRarm = true;
			}
			if (config.myKeyAssist == 8) {
				btlUImanage.myGPbtnAssist = true;
			}
			if (config.myKeyOR == 8) {
				btlUImanage.myGPbtnOR = true;
			}
			if (config.myKeySelfBreak == 8) {
				// The flags are static fields on btlUImanage, so every reader shares this one set
				// of values, written once per frame by this Update.
				btlUImanage.myGPbtnSelfBreak = true;
			}
		} else {
			if (config.myKeyLarm == 8) {
				btlUImanage.myGPbtnLarm = false;
			}
			if (config.myKeyRarm == 8) {
				btlUImanage.myGPbtnRarm = false;
			}
			if (config.myKeyAssist == 8) {
				btlUImanage.myGPbtnAssist = false;
			}
			if (config.myKeyOR == 8) {
				btlUImanage.myGPbtnOR = false;
			}
			if (config.myKeySelfBreak == 8) {
				btlUImanage.myGPbtnSelfBreak = false;
			}
		}
		
		if (Input.GetKey (KeyCode.JoystickButton9)) {
			if (config.myKeyLarm == 9) {
				btlUImanage.myGPbtnLarm = true;
			}
			if (config.myKeyRarm == 9) {
				btlUImanage.myGPbtnRarm = true;
			}
			if (config.myKeyAssist == 9) {
				btlUImanage.myGPbtnAssist = true;
			}
			if (config.myKeyOR == 9) {
				btlUImanage.myGPbtnOR = true;
			}
			if (config.myKeySelfBreak == 9) {
				btlUImanage.myGPbtnSelfBreak = true;
			}
		} else {
			if (config.myKeyLarm == 9) {
				btlUImanage.myGPbtnLarm = false;
			}
			if (config.myKeyRarm == 9) {
				btlUImanage.myGPbtnRarm = false;
			}
			if (config.myKeyAssist == 9) {
				btlUImanage.myGPbtnAssist = false;
			}
			if (config.myKeyOR == 9) {
				btlUImanage.myGPbtnOR = false;
			}
			if (config.myKeySelfBreak == 9) {
				btlUImanage.myGPbtnSelfBreak = false;
			}
		}
		
		if (Input.GetKey (KeyCode.JoystickButton10)) {
			if (config.myKeyLarm == 10) {
				btlUImanage.myGPbtnLarm = true;
			}
			if (config.myKeyRarm == 10) {
				btlUImanage.myGPbtnRarm = true;
			}
			if (config.myKeyAssist == 10) {
				btlUImanage.myGPbtnAssist = true;
			}
			if (config.myKeyOR == 10) {
				btlUImanage.myGPbtnOR = true;
			}
			if (config.myKeySelfBreak == 10) {
				btlUImanage.myGPbtnSelfBreak = true;
			}
		} else {
			if (config.myKeyLarm == 10) {
				btlUImanage.myGPbtnLarm = false;
			}
			if (config.myKeyRarm == 10) {
				btlUImanage.myGPbtnRarm = false;
			}
			if (config.myKeyAssist == 10) {
				btlUImanage.myGPbtnAssist = false;
			}
			if (config.myKeyOR == 10) {
				btlUImanage.myGPbtnOR = false;
			}
			if (config.myKeySelfBreak == 10) {
				btlUImanage.myGPbtnSelfBreak = false;
			}
		}
		
		if (Input.GetKey (KeyCode.JoystickButton11)) {
			if (config.myKeyLarm == 11) {
				btlUImanage.myGPbtnLarm = true;
			}
			if (config.myKeyRarm == 11) {
				btlUImanage.myGPbtnRarm = true;
			}
			if (config.myKeyAssist == 11) {
				btlUImanage.myGPbtnAssist = true;
			}
			if (config.myKeyOR == 11) {
				btlUImanage.myGPbtnOR = true;
			}
			if (config.myKeySelfBreak == 11) {
				btlUImanage.myGPbtnSelfBreak = true;
			}
		} else {
			if (config.myKeyLarm == 11) {
				btlUImanage.myGPbtnLarm = false;
			}
			if (config.myKeyRarm == 11) {
				btlUImanage.myGPbtnRarm = false;
			}
			if (config.myKeyAssist == 11) {
				btlUImanage.myGPbtnAssist = false;
			}
			if (config.myKeyOR == 11) {
				btlUImanage.myGPbtnOR = false;
			}
			if (config.myKeySelfBreak == 11) {
				btlUImanage.myGPbtnSelfBreak = false;
			}
		}
		
		if (Input.GetKey (KeyCode.JoystickButton12)) {
			if (config.myKeyLarm == 12) {
				btlUImanage.myGPbtnLarm = true;
			}
			if (config.myKeyRarm == 12) {
				btlUImanage.myGPbtnRarm = true;
			}
			if (config.myKeyAssist == 12) {
				btlUImanage.myGPbtnAssist = true;
			}
			if (config.myKeyOR == 12) {
				btlUImanage.myGPbtnOR = true;
			}
			if (config.myKeySelfBreak == 12) {
				btlUImanage.myGPbtnSelfBreak = true;
			}
		} else {
			if (config.myKeyLarm == 12) {
				btlUImanage.myGPbtnLarm = false;
			}
			if (config.myKeyRarm == 12) {
				btlUImanage.myGPbtnRarm = false;
			}
			if (config.myKeyAssist == 12) {
				btlUImanage.myGPbtnAssist = false;
			}
			if (config.myKeyOR == 12) {
				btlUImanage.myGPbtnOR = false;
			}
			if (config.myKeySelfBreak == 12) {
				btlUImanage.myGPbtnSelfBreak = false;
			}
		}
		
		if (Input.GetKey (KeyCode.JoystickButton13)) {
			if (config.myKeyLarm == 13) {
				btlUImanage.myGPbtnLarm = true;
			}
			if (config.myKeyRarm == 13) {
				btlUImanage.myGPbtnRarm = true;
			}
			if (config.myKeyAssist == 13) {
				btlUImanage.myGPbtnAssist = true;
			}
			if (config.myKeyOR == 13) {
				btlUImanage.myGPbtnOR = true;
			}
			if (config.myKeySelfBreak == 13) {
				btlUImanage.myGPbtnSelfBreak = true;
			}
		} else {
			if (config.myKeyLarm == 13) {
				btlUImanage.myGPbtnLarm = false;
			}
			if (config.myKeyRarm == 13) {
				btlUImanage.myGPbtnRarm = false;
			}
			if (config.myKeyAssist == 13) {
				btlUImanage.myGPbtnAssist = false;
			}
			if (config.myKeyOR == 13) {
				btlUImanage.myGPbtnOR = false;
			}
			if (config.myKeySelfBreak == 13) {
				btlUImanage.myGPbtnSelfBreak = false;
			}
		}
		
		if (Input.GetKey (KeyCode.JoystickButton14)) {
			if (config.myKeyLarm == 14) {
				btlUImanage.myGPbtnLarm = true;
			}
			if (config.myKeyRarm == 14) {
				btlUImanage.myGPbtnRarm = true;
			}
			if (config.myKeyAssist == 14) {
				btlUImanage.myGPbtnAssist = true;
			}
			if (config.myKeyOR == 14) {
				btlUImanage.myGPbtnOR = true;
			}
			if (config.myKeySelfBreak == 14) {
				btlUImanage.myGPbtnSelfBreak = true;
			}
		} else {
			if (config.myKeyLarm == 14) {
				btlUImanage.myGPbtnLarm = false;
			}
			if (config.myKeyRarm == 14) {
				btlUImanage.myGPbtnRarm = false;
			}
			if (config.myKeyAssist == 14) {
				btlUImanage.myGPbtnAssist = false;
			}
			if (config.myKeyOR == 14) {
				btlUImanage.myGPbtnOR = false;
			}
			// Button 14 is the highest index read, so an index of 14 is the last one that updates
			// each flag in this method.
			if (config.myKeySelfBreak == 14) {
				btlUImanage.myGPbtnSelfBreak = false;
			}
		}
	}
}
