/*
 * Runs a step-by-step joystick button assignment for five actions, driven by the static
 * assignState counter. States 0 to 4 each show a prompt, in Japanese when config.gameLang is 0 and
 * in English otherwise, and wait for a press of one of joystick 1's buttons 0 to 14. The pressed
 * button's number is written to the matching config.myKey field and the state advances by one.
 * State 5 writes all five numbers to PlayerPrefs, hides the window and returns to 6, which means
 * idle; cancelWindow leaves the sequence at any point without saving.
 */
using UnityEngine;

public class keyConfig : MonoBehaviour {

	/// <summary>
	/// Static, so every instance shares it and it keeps its value across scene loads; 6 is idle, 0
	/// to 4 pick the action being assigned, and 5 triggers the save. It starts at 6, so nothing is
	/// prompted until it is set to 0.
	/// </summary>
	public static int assignState = 6;
	/// <summary>
	/// Receives the prompt text every frame while the state is 0 to 5.
	/// </summary>
	public UILabel assigningText;
	/// <summary>
	/// Hidden after saving and on cancel.
	/// </summary>
	public GameObject keyAsgnWindow;

	/// <summary>
	/// Seconds since the last accepted press or since Start; a press counts only after this passes
	/// 0.6, so a held button is not assigned to several actions in successive frames.
	/// </summary>
	private float inputWait;


	/// <summary>
	/// The first press is accepted only 0.6 seconds after the component starts.
	/// </summary>
	void Start () {
		inputWait = 0;
	}
	// Update is called once per frame
	void Update () {
		// Accumulates even while idle, so after a long idle spell the first press is accepted at
		// once.
		inputWait += Time.deltaTime;
		// The prompt is rewritten every frame for the current state; only state 5 does anything
		// more.
		if (assignState == 0) {
			if (config.gameLang == 0) {
				assigningText.text = "左腕武器使用";
			} else {
				assigningText.text = "Use Left Weapon";
			}
		} else if (assignState == 1) {
			if (config.gameLang == 0) {
				assigningText.text = "右腕武器使用";
			} else {
				assigningText.text = "Use Right Weapon";
			}
		} else if (assignState == 2) {
			if (config.gameLang == 0) {
				assigningText.text = "アシスト装備使用";
			} else {
				assigningText.text = "Use Assist";
			}
		} else if (assignState == 3) {
			if (config.gameLang == 0) {
				assigningText.text = "オーバーライド";
			} else {
				assigningText.text = "Override";
			}
		} else if (assignState == 4) {
			if (config.gameLang == 0) {
				assigningText.text = "自爆";
			} else {
				assigningText.text = "Self-destruct";
			}
		} else if (assignState == 5) {
			// Reached one frame after the fifth action is assigned, because this check runs before
			// the input checks below.
			if (config.gameLang == 0) {
				assigningText.text = "保存中です";
			} else {
				assigningText.text = "Saving...";
			}
			// Saves the five numbers under the fixed keys key01 to key05; whatever loads them must
			// read the same keys.
			PlayerPrefs.SetInt("key01", config.myKeyLarm);
			PlayerPrefs.SetInt("key02", config.myKeyRarm);
			PlayerPrefs.SetInt("key03", config.myKeyAssist);
			PlayerPrefs.SetInt("key04", config.myKeyOR);
			PlayerPrefs.SetInt("key05", config.myKeySelfBreak);
			// Logs the left and right arm numbers joined by an underscore, for example 2_5.
			Debug.Log(config.myKeyLarm + "_" + config.myKeyRarm);
			keyAsgnWindow.SetActive(false);
			// Back to idle, so the save runs once per completed sequence.
			assignState = 6;
		}
		// Input is ignored while idle and until 0.6 seconds have passed. This gate is tested once
		// per frame, so if several buttons are held together, each later block in the same frame
		// sees the already advanced state and can assign the next action as well.
		if (assignState != 6 && inputWait > 0.6f) {
			// Each block tests one of joystick 1's buttons and stores that button's number in the
			// field for the current state: 0 myKeyLarm, 1 myKeyRarm, 2 myKeyAssist, 3 myKeyOR, 4
			// myKeySelfBreak, then moves to the next state. For example, with assignState 1,
			// holding button 3 sets myKeyRarm to 3 and assignState to 2.
			if (Input.GetKey(KeyCode.Joystick1Button0)) {
				if (assignState == 0) {
					config.myKeyLarm = 0;
					assignState = 1;
				} else if (assignState == 1) {
					config.myKeyRarm = 0;
					assignState = 2;
				} else if (assignState == 2) {
					config.myKeyAssist = 0;
					assignState = 3;
				} else if (assignState == 3) {
					config.myKeyOR = 0;
					assignState = 4;
				} else if (assignState == 4) {
					config.myKeySelfBreak = 0;
					assignState = 5;
				}
				// Restarts the 0.6 second gate, so the next action needs a fresh press after the
				// wait.
				inputWait = 0;
			}
			if (Input.GetKey(KeyCode.Joystick1Button1)) {
				if (assignState == 0) {
					config.myKeyLarm = 1;
					assignState = 1;
				} else if (assignState == 1) {
					config.myKeyRarm = 1;
					assignState = 2;
				} else if (assignState == 2) {
					config.myKeyAssist= 1;
					assignState = 3;
				} else if (assignState == 3) {
					config.myKeyOR = 1;
					assignState = 4;
				} else if (assignState == 4) {
					config.myKeySelfBreak = 1;
					assignState = 5;
				}
				inputWait = 0;
			}
			if (Input.GetKey(KeyCode.Joystick1Button2)) {
				if (assignState == 0) {
					config.myKeyLarm = 2;
					assignState = 1;
				} else if (assignState == 1) {
					config.myKeyRarm = 2;
					assignState = 2;
				} else if (assignState == 2) {
					config.myKeyAssist = 2;
					assignState = 3;
				} else if (assignState == 3) {
					config.myKeyOR = 2;
					assignState = 4;
				} else if (assignState == 4) {
					config.myKeySelfBreak = 2;
					assignState = 5;
				}
				inputWait = 0;
			}
			if (Input.GetKey(KeyCode.Joystick1Button3)) {
				if (assignState == 0) {
					config.myKeyLarm = 3;
					assignState = 1;
				} else if (assignState == 1) {
					config.myKeyRarm = 3;
					assignState = 2;
				} else if (assignState == 2) {
					config.myKeyAssist = 3;
					assignState = 3;
				} else if (assignState == 3) {
					config.myKeyOR = 3;
					assignState = 4;
				} else if (assignState == 4) {
					config.myKeySelfBreak = 3;
					assignState = 5;
				}
				inputWait = 0;
			}
			// Here, in state 4, button 4 sets myKeySelfBreak to 4 and moves to 5, so the save runs
			// on the next frame.
			if (Input.GetKey(KeyCode.Joystick1Button4)) {
				if (assignState == 0) {
					config.myKeyLarm = 4;
					assignState = 1;
				} else if (assignState == 1) {
					config.myKeyRarm = 4;
					assignState = 2;
				} else if (assignState == 2) {
					config.myKeyAssist = 4;
					assignState = 3;
				} else if (assignState == 3) {
					config.myKeyOR = 4;
					assignState = 4;
				} else if (assignState == 4) {
					config.myKeySelfBreak = 4;
					assignState = 5;
				}
				inputWait = 0;
			}
			if (Input.GetKey(KeyCode.Joystick1Button5)) {
				if (assignState == 0) {
					config.myKeyLarm = 5;
					assignState = 1;
				} else if (assignState == 1) {
					config.myKeyRarm = 5;
					assignState = 2;
				} else if (assignState == 2) {
					config.myKeyAssist = 5;
					assignState = 3;
				} else if (assignState == 3) {
					config.myKeyOR = 5;
					assignState = 4;
				} else if (assignState == 4) {
					config.myKeySelfBreak = 5;
					assignState = 5;
				}
				inputWait = 0;
			}
			if (Input.GetKey(KeyCode.Joystick1Button6)) {
				if (assignState == 0) {
					config.myKeyLarm = 6;
					assignState = 1;
				} else if (assignState == 1) {
					config.myKeyRarm = 6;
					assignState = 2;
				} else if (assignState == 2) {
					config.myKeyAssist = 6;
					assignState = 3;
				} else if (assignState == 3) {
					config.myKeyOR = 6;
					assignState = 4;
				} else if (assignState == 4) {
					config.myKeySelfBreak = 6;
					assignState = 5;
				}
				inputWait = 0;
			}
			if (Input.GetKey(KeyCode.Joystick1Button7)) {
				if (assignState == 0) {
					config.myKeyLarm = 7;
					assignState = 1;
				} else if (assignState == 1) {
					config.myKeyRarm = 7;
					assignState = 2;
				} else if (assignState == 2) {
					config.myKeyAssist = 7;
					assignState = 3;
				} else if (assignState == 3) {
					config.myKeyOR = 7;
					assignState = 4;
				} else if (assignState == 4) {
					config.myKeySelfBreak = 7;
					assignState = 5;
				}
				inputWait = 0;
			}
			if (Input.GetKey(KeyCode.Joystick1Button8)) {
				if (assignState == 0) {
					config.myKeyLarm = 8;
					assignState = 1;
				} else if (assignState == 1) {
					config.myKeyRarm = 8;
					assignState = 2;
				} else if (assignState == 2) {
					config.myKeyAssist = 8;
					assignState = 3;
				} else if (assignState == 3) {
					config.myKeyOR = 8;
					assignState = 4;
				} else if (assignState == 4) {
					config.myKeySelfBreak = 8;
					assignState = 5;
				}
				inputWait = 0;
			}
			if (Input.GetKey(KeyCode.Joystick1Button9)) {
				if (assignState == 0) {
					config.myKeyLarm = 9;
					assignState = 1;
				} else if (assignState == 1) {
					config.myKeyRarm = 9;
					assignState = 2;
				} else if (assignState == 2) {
					config.myKeyAssist = 9;
					assignState = 3;
				} else if (assignState == 3) {
					config.myKeyOR = 9;
					assignState = 4;
				} else if (assignState == 4) {
					config.myKeySelfBreak = 9;
					assignState = 5;
				}
				inputWait = 0;
			}
			if (Input.GetKey(KeyCode.Joystick1Button10)) {
				if (assignState == 0) {
					config.myKeyLarm = 10;
					assignState = 1;
				} else if (assignState == 1) {
					config.myKeyRarm = 10;
					assignState = 2;
				} else if (assignState == 2) {
					config.myKeyAssist = 10;
					assignState = 3;
				} else if (assignState == 3) {
					config.myKeyOR = 10;
					assignState = 4;
				} else if (assignState == 4) {
					config.myKeySelfBreak = 10;
					assignState = 5;
				}
				inputWait = 0;
			}
			if (Input.GetKey(KeyCode.Joystick1Button11)) {
				if (assignState == 0) {
					config.myKeyLarm = 11;
					assignState = 1;
				} else if (assignState == 1) {
					config.myKeyRarm = 11;
					assignState = 2;
				} else if (assignState == 2) {
					config.myKeyAssist = 11;
					assignState = 3;
				} else if (assignState == 3) {
					config.myKeyOR = 11;
					assignState = 4;
				} else if (assignState == 4) {
					config.myKeySelfBreak = 11;
					assignState = 5;
				}
				inputWait = 0;
			}
			if (Input.GetKey(KeyCode.Joystick1Button12)) {
				if (assignState == 0) {
					config.myKeyLarm = 12;
					assignState = 1;
				} else if (assignState == 1) {
					config.myKeyRarm = 12;
					assignState = 2;
				} else if (assignState == 2) {
					config.myKeyAssist = 12;
					assignState = 3;
				} else if (assignState == 3) {
					config.myKeyOR = 12;
					assignState = 4;
				} else if (assignState == 4) {
					config.myKeySelfBreak = 12;
					assignState = 5;
				}
				inputWait = 0;
			}
			if (Input.GetKey(KeyCode.Joystick1Button13)) {
				if (assignState == 0) {
					config.myKeyLarm = 13;
					assignState = 1;
				} else if (assignState == 1) {
					config.myKeyRarm = 13;
					assignState = 2;
				} else if (assignState == 2) {
					config.myKeyAssist = 13;
					assignState = 3;
				} else if (assignState == 3) {
					config.myKeyOR = 13;
					assignState = 4;
				} else if (assignState == 4) {
					config.myKeySelfBreak = 13;
					assignState = 5;
				}
				inputWait = 0;
			}
			// Button 14 is the highest one tested; buttons above it never advance the state.
			if (Input.GetKey(KeyCode.Joystick1Button14)) {
				if (assignState == 0) {
					config.myKeyLarm = 14;
					assignState = 1;
				} else if (assignState == 1) {
					config.myKeyRarm = 14;
					assignState = 2;
				} else if (assignState == 2) {
					config.myKeyAssist = 14;
					assignState = 3;
				} else if (assignState == 3) {
					config.myKeyOR = 14;
					assignState = 4;
				} else if (assignState == 4) {
					config.myKeySelfBreak = 14;
					assignState = 5;
				}
				inputWait = 0;
			}
		}
	}

	/// <summary>
	/// Stops the sequence at any state: it sets idle and hides the window without writing to
	/// PlayerPrefs, but any config.myKey fields already assigned in this sequence keep their new
	/// values.
	/// </summary>
	public void cancelWindow (){
		assignState = 6;
		keyAsgnWindow.SetActive(false);
	}

}
