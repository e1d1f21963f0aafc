/*
 * Lets a list button report its own index, parsed from its object name, to one of three scroll
 * menus chosen by type.
 */
using UnityEngine;

public class singleBtn : MonoBehaviour {
	private menuSingle singleSc;
	private menuMail mailSc;
	private menuFriend friendSc;

	/// <summary>
	/// Any other value finds no menu and makes btnAction do nothing.
	/// </summary>
	public int type; // 0:single / 1:mail / 2:friend

	/// <summary>
	/// Lookup happens once in Start, so the named scroll object must already exist then.
	/// </summary>
	void Start () {
		if(type == 0){
			singleSc = GameObject.Find("singleScroll").gameObject.GetComponent<menuSingle>();
		}else if(type == 1){
			mailSc = GameObject.Find("mailScroll").gameObject.GetComponent<menuMail>();
		}else if(type == 2){
			friendSc = GameObject.Find("friendScroll").gameObject.GetComponent<menuFriend>();
		}
	}
	
	void Update () {
	
	}

	public void btnAction(){
		if(type == 0){
			// The object's name must be an integer; int.Parse throws FormatException otherwise.
			singleSc.selectedNumber = int.Parse(this.gameObject.name);
		}else if(type == 1){
			mailSc.selectedNumber = int.Parse(this.gameObject.name);
		}else if(type == 2){
			friendSc.selectedNumber = int.Parse(this.gameObject.name);
		}
	}
}
