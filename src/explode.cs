/*
 * Hides a mesh, and can also break it apart, once its owning player has been down for 0.8 seconds,
 * then shows it again when the player recovers. Start keeps the component only in scene 3 and
 * caches the exploder and renderer. The first Update walks up the hierarchy to an object named
 * inner and reads state either from a networked animation state on it or from a CPU script on its
 * parent. Later Updates advance breakTimer while the player is down, and onceSw latches the break.
 */
using UnityEngine;

public class explode : Photon.MonoBehaviour
{
	private MeshExploder myExp;
	/// <summary>
	/// Set when the break fires and cleared only when the player leaves the down state, so each
	/// down period breaks the mesh at most once.
	/// </summary>
	private bool onceSw = false;
	private MeshRenderer myRenderer;

	void Start ()
	{
		if (Application.loadedLevel != 3) {
			Destroy (this);
		} else {
			myExp = GetComponent<MeshExploder> ();
			myRenderer = GetComponent<MeshRenderer> ();
			breakTimer = 0.0f;
		}
	}

	private float breakTimer;
	private ntPlayerAnimState myNtAnim;
	private string tempID;
	private GameObject tempGo;
	private basicCPU mainSc;

	void Update ()
	{
		//ブレーキ情報を取ってくる
		if (tempGo == null) {
			// Starts at the grandparent and climbs one parent per failed name test, up to fourteen
			// more steps; if no ancestor in that range is named inner, tempGo ends on the last
			// ancestor reached.
			tempGo = transform.parent.gameObject.transform.parent.gameObject;
			if (tempGo.name != "inner") {
				tempGo = tempGo.transform.parent.gameObject;
				if (tempGo.name != "inner") {
					tempGo = tempGo.transform.parent.gameObject;
					if (tempGo.name != "inner") {
						tempGo = tempGo.transform.parent.gameObject;
						if (tempGo.name != "inner") {
							tempGo = tempGo.transform.parent.gameObject;
							if (tempGo.name != "inner") {
								tempGo = tempGo.transform.parent.gameObject;
								if (tempGo.name != "inner") {
									tempGo = tempGo.transform.parent.gameObject;
									if (tempGo.name != "inner") {
										tempGo = tempGo.transform.parent.gameObject;
										if (tempGo.name != "inner") {
											tempGo = tempGo.transform.parent.gameObject;
											if (tempGo.name != "inner") {
												tempGo = tempGo.transform.parent.gameObject;
												if (tempGo.name != "inner") {
													tempGo = tempGo.transform.parent.gameObject;
													if (tempGo.name != "inner") {
														tempGo = tempGo.transform.parent.gameObject;
														if (tempGo.name != "inner") {
															tempGo = tempGo.transform.parent.gameObject;
															if (tempGo.name != "inner") {
																tempGo = tempGo.transform.parent.gameObject;
																if (tempGo.name != "inner") {
																	tempGo = tempGo.transform.parent.gameObject;
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}

			if (tempGo.GetComponent<ntPlayerAnimState> () != null) {
				myNtAnim = tempGo.GetComponent<ntPlayerAnimState> ();
			} else {
				mainSc = tempGo.transform.parent.gameObject.GetComponent<basicCPU> ();
			}
		}

		if (myNtAnim != null) {
			// State 9 counts as down; at 60 frames per second breakTimer passes 0.8 after about 48
			// frames.
			if (myNtAnim.moveStateFour == 9) {
				breakTimer += Time.deltaTime;
				if (!onceSw && breakTimer >= 0.8f) {
					if (myExp != null && config.breakEffect) {
						// Only this path raises the shared flashEff flag; the CPU path below
						// explodes without the flash.
						flashEff.callEff = true;
						myExp.Explode ();
					}
					onceSw = true;
					myRenderer.enabled = false;
				}
			} else {
				onceSw = false;
				myRenderer.enabled = true;
				breakTimer = 0.0f;
			}
		} else {
			//プレイヤーのHPが0になったら
			if (mainSc.health <= 0) {
				// Zero or negative health counts as down for CPU-driven objects, with the same 0.8
				// second delay and latch.
				breakTimer += Time.deltaTime;
				if (!onceSw && breakTimer >= 0.8f) {

					if (myExp != null && config.breakEffect) {
						myExp.Explode ();
					}
					onceSw = true;
					myRenderer.enabled = false;
				}
			} else {
				onceSw = false;
				myRenderer.enabled = true;
				breakTimer = 0.0f;
			}
		}
	}
}
