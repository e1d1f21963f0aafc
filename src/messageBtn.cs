/*
 * On press, plays sound effect 1 and raises the shared static nextMesSw flag.
 */
using UnityEngine;

// メッセージ送りのボタン：押すと次のメッセージへ（showMessageが読んで戻す）
public class messageBtn : MonoBehaviour {

	public static bool nextMesSw = false;

	public void nextMessage () {
		SoundManager.Instance.PlaySE(1);
		nextMesSw = true;
	}
}
