/*
 * Disables the stage objects that don't match the current map name and leaves the matching one as
 * the scene set it. Unknown maps disable all three.
 */
using UnityEngine;

public class courseSelecter : MonoBehaviour {

	public GameObject stg04;
	public GameObject stg04a;
	public GameObject stg07;

	// Use this for initialization
	void Start () {

		if(btlUImanage.mapName == "course/stage04"){
			stg04a.SetActive(false);
			stg07.SetActive(false);
		}

		if(btlUImanage.mapName == "course/stage04a"){
			stg04.SetActive(false);
			stg07.SetActive(false);
		}

		if(btlUImanage.mapName == "course/stage07"){
			stg04a.SetActive(false);
			stg04.SetActive(false);
		}

		// Catches every map name not matched above, so none of the stage objects stays active.
		if(btlUImanage.mapName != "course/stage04" && btlUImanage.mapName != "course/stage04a" && btlUImanage.mapName != "course/stage07"){
			stg04a.SetActive(false);
			stg04.SetActive(false);
			stg07.SetActive(false);
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
