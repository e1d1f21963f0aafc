using UnityEngine;

public class starBtn : MonoBehaviour {

	public int myNumber;

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void starBtnAct(){
	    
		rsSalve.selectClass = myNumber;
		
	}
	
	public void cardBtnAct(){
		rsSalve.currentSelectNum = myNumber;
	}
}
