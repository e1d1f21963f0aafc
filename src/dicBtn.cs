/*
 * A button on the dictionary screen that sets itself up in Start according to which page the
 * static dictionaryMain.nowSelected says is open. On page 1 it only takes its number from the
 * object name. On page 2 it attaches the title, normal or option click handler and builds its
 * sprite and label from type and number. On page 3 it attaches the content handler or disables
 * itself. Each handler plays the decide sound and passes btnNo to the dictionaryMain found on
 * gameSys.
 */
using UnityEngine;

public class dicBtn : MonoBehaviour {

	public int btnNo;

	dictionaryMain dmSC;

	public bool titleSw;
	public int type;
	public int nop;

	int nowEquiped = 1;
	int nowEquipNum;

	UIButton myBtn;

	/// <summary>
	/// Static, so one flag is shared by every instance; title buttons clear it in Update.
	/// </summary>
	public static bool titleBlockColorUpdate = false;

	bool titleBlockColorUpdatePrivate = false;

	public bool disabledBtn;

	void Start () {
		// Every click handler forwards to this component, so the scene needs an object named
		// gameSys that carries dictionaryMain.
		dmSC = GameObject.Find("gameSys").GetComponent<dictionaryMain>();
		if (dictionaryMain.nowSelected == 1)
		{
			// The object name must be a plain integer, for example "7" gives btnNo 7; any other
			// name makes int.Parse throw.
			btnNo = int.Parse(gameObject.name);
		}
		else if (dictionaryMain.nowSelected == 2)
		{
			myBtn = GetComponent<UIButton>();
			UISprite mySprite = GetComponent<UISprite>();
			if (titleSw)
			{
				// Title buttons go to btacTitle, any type other than option goes to btacNormal,
				// and option goes to btacOptionBtn.
				EventDelegate.Add(myBtn.onClick, btacTitleBtn);
				
			}
			else if (type != (int)dictionaryMain.btnType.option)
			{
				EventDelegate.Add(myBtn.onClick, btacNormalBtn);

			}
			else
			{
				EventDelegate.Add(myBtn.onClick, btacOptionBtn);
			}


			UILabel myLabel = transform.FindChild("Label").gameObject.GetComponent<UILabel>();
			if (titleSw)
			{
				UILabel myLabel01 = transform.FindChild("category").gameObject.GetComponent<UILabel>();
				// Pads to two digits, so nop 5 shows "05" and nop 12 shows "12".
				if (nop <= 9)
				{
					myLabel.text = "0" + nop.ToString();
				}
				else
				{
					myLabel.text = nop.ToString();
				}
				if (type == (int)dictionaryMain.btnType.wep)
				{
					// Only btnNo 1 to 8 is matched; any other number keeps the existing sprite and
					// category text.
					if (btnNo == 1)
					{
						mySprite.spriteName = "w01";
						myLabel01.text = "RFL";
					}
					else if (btnNo == 2)
					{
						mySprite.spriteName = "w10";
						myLabel01.text = "SMG";
					}
					else if (btnNo == 3)
					{
						mySprite.spriteName = "w19";
						myLabel01.text = "CNN";
					}
					else if (btnNo == 4)
					{
						mySprite.spriteName = "w28";
						myLabel01.text = "GRD";
					}
					else if (btnNo == 5)
					{
						mySprite.spriteName = "w37";
						myLabel01.text = "SCN";
					}
					else if (btnNo == 6)
					{
						mySprite.spriteName = "w46";
						myLabel01.text = "BLD";
					}
					else if (btnNo == 7)
					{
						mySprite.spriteName = "w55";
						myLabel01.text = "TRP";
					}
					else if (btnNo == 8)
					{
						mySprite.spriteName = "w64";
						myLabel01.text = "ETC";
					}
					// Makes the chosen sprite the resting sprite, so the UIButton shows it when
					// not hovered or pressed.
					myBtn.normalSprite = mySprite.spriteName;
				}
				else if (type == (int)dictionaryMain.btnType.sub)
				{
					if (btnNo == 1)
					{
						mySprite.spriteName = "msl";
						myLabel01.text = "MSL";
					}
					else if (btnNo == 2)
					{
						mySprite.spriteName = "rkt";
						myLabel01.text = "RKT";
					}
					else if (btnNo == 3)
					{
						mySprite.spriteName = "trp";
						myLabel01.text = "TRP";
					}
					else if (btnNo == 4)
					{
						mySprite.spriteName = "etc";
						myLabel01.text = "ETC";
					}
					myBtn.normalSprite = mySprite.spriteName;
				}
			}
			else
			{
				if (btnNo <= 9)
				{
					myLabel.text = "0" + btnNo.ToString();
				}
				else
				{
					myLabel.text = btnNo.ToString();
				}
				if (type == (int)dictionaryMain.btnType.wep)
				{
					// The padded label becomes part of the sprite name, so btnNo 7 gives "w07",
					// and on the sub and option branches "s07" and "o07".
					mySprite.spriteName = "w" + myLabel.text;
					
					// Column 4 reads the left arm part string and column 5 the right one, parsing
					// its first two characters, so "03..." gives 3; other columns leave
					// nowEquipNum at 0.
					if (dmSC.nowSelectColumn == 4)
					{
						nowEquipNum = int.Parse(varMan.prtsLarm.Substring(0, 2));
					}
					else if (dmSC.nowSelectColumn == 5)
					{
						nowEquipNum = int.Parse(varMan.prtsRarm.Substring(0, 2));
					}
				}
				else if (type == (int)dictionaryMain.btnType.sub)
				{
					nowEquipNum = int.Parse(varMan.prtsSub.Substring(0, 2));
					mySprite.spriteName = "s" + myLabel.text;
				}
				else if (type == (int)dictionaryMain.btnType.option)
				{
					mySprite.spriteName = "o" + myLabel.text;
				}
				myBtn.normalSprite = mySprite.spriteName;
				// The label is only needed to build the sprite name, so it is blanked and no
				// number shows.
				myLabel.text = string.Empty;
			}
		}
		else if (dictionaryMain.nowSelected == 3)
		{
			btnNo = int.Parse(gameObject.name);
			myBtn = GetComponent<UIButton>();
			// A disabled button gets no click handler and is greyed out through isEnabled.
			if (!disabledBtn)
			{
				EventDelegate.Add(myBtn.onClick, btacSpcontentBtn);
			}
			else 
			{
				myBtn.isEnabled = false;
			}
		}

	}

	void Update () {
		if (titleSw)
		{
			// The first Update that sees the shared flag set only marks it here, and the next
			// Update of the same button clears both, so the flag stays true for a frame for other
			// readers.
			if (titleBlockColorUpdatePrivate)
			{
				titleBlockColorUpdate = false;
				titleBlockColorUpdatePrivate = false;
			}
			if (titleBlockColorUpdate)
			{
				titleBlockColorUpdatePrivate = true;
			}
		}
	}

	public void dicMachineBtn() {
		SoundManager.Instance.PlaySE((int)varMan.sfxList.deicide);
		dmSC.p2btnAction(btnNo);
	}

	public void btacNormalBtn()
	{
		SoundManager.Instance.PlaySE((int)varMan.sfxList.deicide);
		dmSC.btacNormal(btnNo);
	}

	public void btacTitleBtn()
	{
		SoundManager.Instance.PlaySE((int)varMan.sfxList.deicide);
		dmSC.btacTitle(btnNo);
	}

	public void btacOptionBtn()
	{
		SoundManager.Instance.PlaySE((int)varMan.sfxList.deicide);
		// Option buttons use the same dictionaryMain handler as normal buttons.
		dmSC.btacNormal(btnNo);
	}

	public void btacSpcontentBtn()
	{
		SoundManager.Instance.PlaySE((int)varMan.sfxList.deicide);
		dmSC.p3Show(btnNo);
	}
}
