/*
 * Drives a course-selection screen whose layout depends on the shared static varMan.playMode, set
 * before this scene loads. Each course button writes the chosen map code and match type into
 * varMan, closes any open Photon connection when config.roomInfoOpen is set, then opens one of two
 * panels. The pg1CF panel confirms an online match. The pg2 panel shows this season's record from
 * preLoadSc and the varMan course times. The normal, friend and decide buttons load scene 1, which
 * reads those varMan values, while returnBtn loads scene 6.
 */
using UnityEngine;




public class rsOnline : MonoBehaviour {

	public GameObject sideTitleOnline;

	public GameObject sideTitleTatk;

	/// <summary>
	/// Set to 0 in Start for playMode 2 and to 1 whenever a course opens the pg2 panel.
	/// </summary>
	private int currentState;

	public GameObject courseButton12;

	public GameObject courseButton11;

	public TweenAlpha pg1CFmainTween;

	public TweenAlpha pg2mainTween;

	public UILabel pg2courseName;

	public UILabel pg2detail;

	public GameObject playerModel;

	public Camera mainCam;

	// Use this for initialization

	void Start () {

		if (varMan.playMode == 0) {

			sideTitleOnline.SetActive (true);

		} else if (varMan.playMode == 2) {

			courseButton12.SetActive (false);

			courseButton11.SetActive (false);

			sideTitleTatk.SetActive (true);

			// Only playMode 2 hides the two course buttons and resizes the camera; other modes
			// keep the full list and the default viewport.
			currentState = 0;



			//カメラサイズ調整

			float screenHeight = Screen.height;

			float screenWidth = Screen.width;

			// The viewport widens as the screen's height/width ratio rises above 0.525. At
			// 1920x1080 the ratio is 0.5625, so newTrim = 0.0375 * 0.3 = 0.01125, giving x =
			// 0.16875 and width = 0.36125. Because x falls by exactly what width gains, the right
			// edge stays at 0.53.
			float newTrim = (screenHeight / screenWidth - 0.525f) * 0.3f;

			mainCam.rect = new Rect (0.18f - newTrim, 0.18f, 0.35f + newTrim, 0.5f);

		}

	}

	

	// Update is called once per frame

	void Update () {

	

	}

	



	/// <summary>
	/// Shared pattern for btacCourse01 to 11: reset onlineMatchType to 0 and store the map code as
	/// a string. Disconnect from Photon if config.roomInfoOpen is set. Then show the pg2 detail
	/// panel in playMode 2, or play the pg1CF confirm tween otherwise.
	/// </summary>
	public void btacCourse01(){

		varMan.onlineMatchType = 0;

		varMan.selectMapCode = "1";

		if (config.roomInfoOpen) {

			PhotonNetwork.Disconnect();

		}

		if (varMan.playMode == 2) {

			currentState = 1;

			pg2show ();

		} else {

			SoundManager.Instance.PlaySE(1);

			pg1CFmainTween.PlayForward();

		}

	}



	public void btacCourse02(){

		varMan.onlineMatchType = 0;

		varMan.selectMapCode = "2";

		if (config.roomInfoOpen) {

			PhotonNetwork.Disconnect();

		}

		if (varMan.playMode == 2) {

			currentState = 1;

			pg2show ();

		} else {

			SoundManager.Instance.PlaySE(1);

			pg1CFmainTween.PlayForward();

		}

	}



	public void btacCourse03(){

		varMan.onlineMatchType = 0;

		varMan.selectMapCode = "3";

		if (config.roomInfoOpen) {

			PhotonNetwork.Disconnect();

		}

		if (varMan.playMode == 2) {

			currentState = 1;

			pg2show ();

		} else {

			SoundManager.Instance.PlaySE(1);

			pg1CFmainTween.PlayForward();

		}

	}



	public void btacCourse04(){

		varMan.onlineMatchType = 0;

		varMan.selectMapCode = "4";

		if (config.roomInfoOpen) {

			PhotonNetwork.Disconnect();

		}

		if (varMan.playMode == 2) {

			currentState = 1;

			pg2show ();

		} else {

			SoundManager.Instance.PlaySE(1);

			pg1CFmainTween.PlayForward();

		}

	}



	public void btacCourse05(){

		varMan.onlineMatchType = 0;

		varMan.selectMapCode = "5";

		if (config.roomInfoOpen) {

			PhotonNetwork.Disconnect();

		}

		if (varMan.playMode == 2) {

			currentState = 1;

			pg2show ();

		} else {

			SoundManager.Instance.PlaySE(1);

			pg1CFmainTween.PlayForward();

		}

	}



	public void btacCourse06(){

		varMan.onlineMatchType = 0;

		varMan.selectMapCode = "6";

		if (config.roomInfoOpen) {

			PhotonNetwork.Disconnect();

		}

		if (varMan.playMode == 2) {

			currentState = 1;

			pg2show ();

		} else {

			SoundManager.Instance.PlaySE(1);

			pg1CFmainTween.PlayForward();

		}

	}



	public void btacCourse07(){

		varMan.onlineMatchType = 0;

		varMan.selectMapCode = "7";

		if (config.roomInfoOpen) {

			PhotonNetwork.Disconnect();

		}

		if (varMan.playMode == 2) {

			currentState = 1;

			pg2show ();

		} else {

			SoundManager.Instance.PlaySE(1);

			pg1CFmainTween.PlayForward();

		}

	}



	public void btacCourse08(){

		varMan.onlineMatchType = 0;

		varMan.selectMapCode = "8";

		if (config.roomInfoOpen) {

			PhotonNetwork.Disconnect();

		}

		if (varMan.playMode == 2) {

			currentState = 1;

			pg2show ();

		} else {

			SoundManager.Instance.PlaySE(1);

			pg1CFmainTween.PlayForward();

		}

	}



	public void btacCourse09(){

		varMan.onlineMatchType = 0;

		varMan.selectMapCode = "9";

		if (config.roomInfoOpen) {

			PhotonNetwork.Disconnect();

		}

		if (varMan.playMode == 2) {

			currentState = 1;

			pg2show ();

		} else {

			SoundManager.Instance.PlaySE(1);

			pg1CFmainTween.PlayForward();

		}

	}



	/// <summary>
	/// This button stores code "11" and btacCourse11 stores "10"; pg2show has name and time
	/// branches for "11" but not "10".
	/// </summary>
	public void btacCourse10(){

		varMan.onlineMatchType = 0;

		varMan.selectMapCode = "11";

		if (config.roomInfoOpen) {

			PhotonNetwork.Disconnect();

		}

		if (varMan.playMode == 2) {

			currentState = 1;

			pg2show ();

		} else {

			SoundManager.Instance.PlaySE(1);

			pg1CFmainTween.PlayForward();

		}

	}



	public void btacCourse11(){

		varMan.onlineMatchType = 0;

		varMan.selectMapCode = "10";

		if (config.roomInfoOpen) {

			PhotonNetwork.Disconnect();

		}

		if (varMan.playMode == 2) {

			currentState = 1;

			pg2show ();

		} else {

			SoundManager.Instance.PlaySE(1);

			pg1CFmainTween.PlayForward();

		}

	}



	public void btacCourse12(){

		varMan.onlineMatchType = 0;

		// Random.Range with int bounds excludes the upper one, so the code is "1" to "11". This
		// button skips the playMode check and opens only the pg1CF panel.
		varMan.selectMapCode = Random.Range(1,12).ToString();

		if (config.roomInfoOpen) {

			PhotonNetwork.Disconnect();

		}

		SoundManager.Instance.PlaySE(1);

		pg1CFmainTween.PlayForward();

	}

	/// <summary>
	/// Reversing the tween hides the confirm panel; varMan keeps the code chosen last.
	/// </summary>
	public void pg1CFclose(){

		SoundManager.Instance.PlaySE(2);

		pg1CFmainTween.PlayReverse();

	}

	/// <summary>
	/// Loads scene 1 with onlineMatchType still 0, as the course button set it.
	/// </summary>
	public void pg1CFnormal(){

		SoundManager.Instance.PlaySE(0);

		Application.LoadLevel(1);

	}

	/// <summary>
	/// The same as pg1CFnormal, except onlineMatchType becomes 1 before the scene loads.
	/// </summary>
	public void pg1CFfriend(){

		varMan.onlineMatchType = 1;

		SoundManager.Instance.PlaySE(0);

		Application.LoadLevel(1);

	}



	/// <summary>
	/// Hides playerModel, which pg2show makes visible.
	/// </summary>
	public void pg2close(){

		SoundManager.Instance.PlaySE(2);

		pg2mainTween.PlayReverse();

		playerModel.SetActive (false);

	}

	/// <summary>
	/// Fills the detail panel for varMan.selectMapCode. It reads the season value at index
	/// int.Parse(code) in preLoadSc.currentSeazonRecord. A value of 0 gives the "no record" text.
	/// </summary>
	public void pg2show(){

		SoundManager.Instance.PlaySE(1);

		//TA記録



		if (preLoadSc.currentSeazonRecord [int.Parse (varMan.selectMapCode)] == 0) {

			if (config.gameLang == 0) {

				pg2detail.text = "[シーズン最高記録]\n記録なし\n\n[シーズン順位/偏差値]\n記録なし";

			} else {

				pg2detail.text = "[BestSeasonRecords]\nno record\n\n[SeasonRank/Deviation]\nno record";

			}

		} else {

			// Picks the stored time string for the code; codes with no branch leave it empty.
			string getTime = string.Empty;



			if (varMan.selectMapCode == "1") {getTime = varMan.c01myTime;

			} else if (varMan.selectMapCode == "2") {getTime = varMan.c02myTime;

			} else if (varMan.selectMapCode == "3") {getTime = varMan.c03myTime;

			} else if (varMan.selectMapCode == "4") {getTime = varMan.c04myTime;

			} else if (varMan.selectMapCode == "5") {getTime = varMan.c05myTime;

			} else if (varMan.selectMapCode == "6") {getTime = varMan.c06myTime;

			} else if (varMan.selectMapCode == "7") {getTime = varMan.c07myTime;

			} else if (varMan.selectMapCode == "8") {getTime = varMan.c08myTime;

			} else if (varMan.selectMapCode == "9") {getTime = varMan.c09myTime;

			} else if (varMan.selectMapCode == "11") {getTime = varMan.c10myTime;}



			float getSeazon = preLoadSc.currentSeazonRecord [int.Parse (varMan.selectMapCode)];

			// Rounds to one decimal place, for example "12.34" becomes 123.4, then 123, then shown
			// as 12.3.
			getTime = ((Mathf.RoundToInt (float.Parse (getTime) * 10)) * 0.1f).ToString ();

			// Values of 90000 and above carry a deviation score offset by 90000, so 90085 is shown
			// as 85 pts. Lower values are shown as a rank.
			if (getSeazon >= 90000) {

				getSeazon = getSeazon - 90000;

				if (config.gameLang == 0) {

					pg2detail.text = "[シーズン最高記録]\n"+ getTime + "秒\n\n[シーズン偏差値]\n" + getSeazon + "pts\n\n※偏差値とは、ランキング10位を100とした場合の割合です。";

				} else {

					pg2detail.text = "[BestSeasonRecords]\n"+ getTime + "Sec\n\n[SeasonDeviation]\n" + getSeazon + "pts\n\n※偏差値とは、ランキング10位を100とした場合の割合です。";

				}

			} else {

				if (config.gameLang == 0) {

					pg2detail.text = "[シーズン最高記録]\n"+ getTime + "秒\n\n[シーズン順位]\n" + getSeazon + "位";

				} else {

					pg2detail.text = "[BestSeasonRecords]\n"+ getTime + "Sec\n\n[SeasonRank]\n" + getSeazon + "th";

				}

			}

		}

		// Codes with no branch here leave the previous course name in the label.
		if (varMan.selectMapCode == "1") {

			pg2courseName.text = "The Beginning";

		} else if (varMan.selectMapCode == "2") {

			pg2courseName.text = "For Racer";

		} else if (varMan.selectMapCode == "3") {

			pg2courseName.text = "For Racer(MRR)";

		} else if (varMan.selectMapCode == "4") {

			pg2courseName.text = "Fly me to the sky";

		} else if (varMan.selectMapCode == "5") {

			pg2courseName.text = "Fly me to the sky(MRR)";

		} else if (varMan.selectMapCode == "6") {

			pg2courseName.text = "Basc Arena";

		} else if (varMan.selectMapCode == "7") {

			pg2courseName.text = "Gear Fortress";

		} else if (varMan.selectMapCode == "8") {

			pg2courseName.text = "Gear Fortress(MRR)";

		} else if (varMan.selectMapCode == "9") {

			pg2courseName.text = "Overflow";

		} else if (varMan.selectMapCode == "11") {

			pg2courseName.text = "T.T.H.";

		}

		pg2mainTween.PlayForward ();

		playerModel.SetActive (true);

	}

	/// <summary>
	/// Loads scene 1 with the code chosen for the panel.
	/// </summary>
	public void pg2decide(){

		SoundManager.Instance.PlaySE(0);

		Application.LoadLevel(1);

	}

	/// <summary>
	/// Scene 6 is loaded without changing any varMan values.
	/// </summary>
	public void returnBtn(){

		SoundManager.Instance.PlaySE(2);

		Application.LoadLevel (6);

	}

}
