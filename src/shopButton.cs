using UnityEngine;

public class shopButton : MonoBehaviour {
	
	shopManage2 smSc;
	
	// Use this for initialization
	void Start () {
		smSc = GameObject.Find("gameSys").GetComponent<shopManage2>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void buttonAction(){
		
		smSc.nowNum = int.Parse(this.gameObject.name);
		smSc.refreshSw = true;
		
	}
	
}
