/*
 * Runs a three-tab shop screen (parts, items, salvage) whose state is the tab number nowSelect,
 * the 1-based row nowNum and the public redraw flag refreshSw. Start picks a database path per
 * platform, and detailsLoad caches description texts from it. Update then runs refreshInfo once
 * per raised flag to show the row's name, description and price, and to pick the preview object
 * and buy buttons. Prices are read back from the shop list's own labels. Confirming a purchase or
 * a salvage draw saves parts through varMan.savePartsData, adjusts varMan.playerMoney and persists
 * it with varMan.saveBasicData.
 */
using System;
using UnityEngine;

public class shopManage : MonoBehaviour
{
	private void Awake()
	{
		UnityEngine.Object.Destroy(this);
	}

	private void Start()
	{
		this.nowSelect = 1;
		this.nowPrice = 0;
		this.refreshSw = false;
		this.db = new SQLiteDB();
		// On iOS the database is opened from the persistent data folder under another file name;
		// on every other platform it is opened from streaming assets.
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			this.dbPath = Application.persistentDataPath + "/gameDataCopyed.db";
		}
		else
		{
			this.dbPath = Application.streamingAssetsPath + "/gameData.db";
		}
		this.mesText.text = string.Empty;
		this.currentMoney.text = string.Empty;
		this.goodsName.text = string.Empty;
		this.goodsPrice.text = string.Empty;
		this.kkCheckSw = false;
		this.kkCheckTimer = 0f;
		this.getRare = 0;
		this.autoSellPrice = 0;
		// detailsLoad opens dbPath, so it must run after the path is chosen above.
		this.detailsLoad();
	}

	private void Update()
	{
		// refreshSw is one-shot: it is cleared after one redraw, so each new selection must raise
		// it again.
		if (this.refreshSw)
		{
			this.refreshInfo();
			this.refreshSw = false;
		}
		// kkCheckSw is raised by buttonBuyAd on the items tab. Time.deltaTime is scaled by
		// Time.timeScale, so the 3.5 second wait is in game time. After the wait,
		// bstPlanBoughtCheck runs, the flag is cleared and loadingGo is hidden.
		if (this.kkCheckSw)
		{
			this.kkCheckTimer += Time.deltaTime;
			if (this.kkCheckTimer >= 3.5f)
			{
				if (this.nowSelect == 3)
				{
				}
				else if (this.nowSelect == 2)
				{
					shopManage.bstPlanBoughtCheck();
				}
				this.kkCheckTimer = 0f;
				this.kkCheckSw = false;
				this.loadingGo.SetActive(false);
			}
		}
	}

	/// <summary>
	/// On the parts tab this also sets partsCode and (except for weapon rows) currentSelectType,
	/// which normalConfirmDecide consumes. A purchase therefore reflects the last refreshed row.
	/// </summary>
	private void refreshInfo()
	{
		this.currentMoney.text = "所持金 $" + varMan.playerMoney;
		if (this.nowSelect == 1)
		{
			// Rows 1-15 come in five groups of three that share one partsCode and one partsDetails
			// entry. For example, nowNum 8 falls in 7..9, giving "0404040404" and partsDetails[4].
			if (this.nowNum >= 1 && this.nowNum <= 3)
			{
				this.partsCode = "0202020202";
				this.mesText.text = this.partsDetails[2];
			}
			else if (this.nowNum >= 4 && this.nowNum <= 6)
			{
				this.partsCode = "0303030303";
				this.mesText.text = this.partsDetails[3];
			}
			else if (this.nowNum >= 7 && this.nowNum <= 9)
			{
				this.partsCode = "0404040404";
				this.mesText.text = this.partsDetails[4];
			}
			else if (this.nowNum >= 10 && this.nowNum <= 12)
			{
				this.partsCode = "0505050505";
				this.mesText.text = this.partsDetails[5];
			}
			else if (this.nowNum >= 13 && this.nowNum <= 15)
			{
				this.partsCode = "0808080808";
				this.mesText.text = this.partsDetails[8];
			}
			else if (this.nowNum == 16)
			{
				// Weapon rows 16-26 index weaponDetails by the number in the last two digits of
				// partsCode. For example, row 17 gets "0202021010" and weaponDetails[10].
				this.partsCode = "0202020202";
				this.mesText.text = this.weaponDetails[2];
			}
			else if (this.nowNum == 17)
			{
				this.partsCode = "0202021010";
				this.mesText.text = this.weaponDetails[10];
			}
			else if (this.nowNum == 18)
			{
				this.partsCode = "0202021111";
				this.mesText.text = this.weaponDetails[11];
			}
			else if (this.nowNum == 19)
			{
				this.partsCode = "0202021919";
				this.mesText.text = this.weaponDetails[19];
			}
			else if (this.nowNum == 20)
			{
				this.partsCode = "0202022020";
				this.mesText.text = this.weaponDetails[20];
			}
			else if (this.nowNum == 21)
			{
				this.partsCode = "0202022828";
				this.mesText.text = this.weaponDetails[28];
			}
			else if (this.nowNum == 22)
			{
				this.partsCode = "0202022929";
				this.mesText.text = this.weaponDetails[29];
			}
			else if (this.nowNum == 23)
			{
				this.partsCode = "0202025555";
				this.mesText.text = this.weaponDetails[55];
			}
			else if (this.nowNum == 24)
			{
				this.partsCode = "0202025656";
				this.mesText.text = this.weaponDetails[56];
			}
			else if (this.nowNum == 25)
			{
				this.partsCode = "0202024646";
				this.mesText.text = this.weaponDetails[46];
			}
			else if (this.nowNum == 26)
			{
				this.partsCode = "0202023737";
				this.mesText.text = this.weaponDetails[37];
			}
			else if (this.nowNum == 27)
			{
				// Assist rows 27-31 follow the same pairing with assistDetails, for example
				// "0202020204" with assistDetails[4].
				this.partsCode = "0202020202";
				this.mesText.text = this.assistDetails[2];
			}
			else if (this.nowNum == 28)
			{
				this.partsCode = "0202020204";
				this.mesText.text = this.assistDetails[4];
			}
			else if (this.nowNum == 29)
			{
				this.partsCode = "0202020220";
				this.mesText.text = this.assistDetails[20];
			}
			else if (this.nowNum == 30)
			{
				this.partsCode = "0202020221";
				this.mesText.text = this.assistDetails[21];
			}
			else if (this.nowNum == 31)
			{
				this.partsCode = "0202020229";
				this.mesText.text = this.assistDetails[29];
			}
			else if (this.nowNum == 32)
			{
				// Rows 32-34 read goodsDetail04[1..3] in order, so here the partsCode tail (01,
				// 03, 06) does not match the array index.
				this.partsCode = "0202020201";
				this.mesText.text = this.goodsDetail04[1];
			}
			else if (this.nowNum == 33)
			{
				this.partsCode = "0202020203";
				this.mesText.text = this.goodsDetail04[2];
			}
			else if (this.nowNum == 34)
			{
				this.partsCode = "0202020206";
				this.mesText.text = this.goodsDetail04[3];
			}
			// Within rows 1-15 the preview follows nowNum mod 3: a remainder of 1 means body (type
			// 0), 2 means leg (type 1) and 0 means back (type 2). For example, 14 mod 3 = 2
			// selects the leg preview.
			if (this.nowNum == 1 || this.nowNum == 4 || this.nowNum == 7 || this.nowNum == 10 || this.nowNum == 13)
			{
				this.maneBody.SetActive(true);
				this.maneLeg.SetActive(false);
				this.maneBack.SetActive(false);
				this.maneArm.SetActive(false);
				this.maneAssist.SetActive(false);
				this.maneOP.SetActive(false);
				this.maneBody.GetComponent<assemBuild>().reBuildSw = false;
				this.buyNormal.SetActive(true);
				this.buyRight.SetActive(false);
				this.buyLeft.SetActive(false);
				this.currentSelectType = 0;
			}
			else if (this.nowNum == 2 || this.nowNum == 5 || this.nowNum == 8 || this.nowNum == 11 || this.nowNum == 14)
			{
				this.maneLeg.SetActive(true);
				this.maneBody.SetActive(false);
				this.maneBack.SetActive(false);
				this.maneArm.SetActive(false);
				this.maneAssist.SetActive(false);
				this.maneOP.SetActive(false);
				this.maneLeg.GetComponent<assemBuild>().reBuildSw = false;
				this.buyNormal.SetActive(true);
				this.buyRight.SetActive(false);
				this.buyLeft.SetActive(false);
				this.currentSelectType = 1;
			}
			else if (this.nowNum == 3 || this.nowNum == 6 || this.nowNum == 9 || this.nowNum == 12 || this.nowNum == 15)
			{
				this.maneBack.SetActive(true);
				this.maneBody.SetActive(false);
				this.maneLeg.SetActive(false);
				this.maneArm.SetActive(false);
				this.maneAssist.SetActive(false);
				this.maneOP.SetActive(false);
				this.maneBack.GetComponent<assemBuild>().reBuildSw = false;
				this.buyNormal.SetActive(true);
				this.buyRight.SetActive(false);
				this.buyLeft.SetActive(false);
				this.currentSelectType = 2;
			}
			else if (this.nowNum >= 16 && this.nowNum <= 26)
			{
				this.maneBack.SetActive(false);
				this.maneBody.SetActive(false);
				this.maneLeg.SetActive(false);
				this.maneArm.SetActive(true);
				this.maneAssist.SetActive(false);
				this.maneOP.SetActive(false);
				this.maneArm.GetComponent<assemBuild>().reBuildSw = false;
				this.buyNormal.SetActive(false);
				this.buyRight.SetActive(true);
				this.buyLeft.SetActive(true);
			}
			else if (this.nowNum >= 27 && this.nowNum <= 31)
			{
				this.maneBack.SetActive(false);
				this.maneBody.SetActive(false);
				this.maneLeg.SetActive(false);
				this.maneArm.SetActive(false);
				this.maneAssist.SetActive(true);
				this.maneOP.SetActive(false);
				this.buyNormal.SetActive(true);
				this.buyRight.SetActive(false);
				this.buyLeft.SetActive(false);
				this.currentSelectType = 5;
			}
			else if (this.nowNum >= 32 && this.nowNum <= 34)
			{
				this.maneBack.SetActive(false);
				this.maneBody.SetActive(false);
				this.maneLeg.SetActive(false);
				this.maneArm.SetActive(false);
				this.maneAssist.SetActive(false);
				this.maneOP.SetActive(true);
				this.buyNormal.SetActive(true);
				this.buyRight.SetActive(false);
				this.buyLeft.SetActive(false);
				this.currentSelectType = 6;
			}
			// goodsName01 is indexed directly by nowNum. Its slot 0 is empty, and any nowNum above
			// 34 throws IndexOutOfRangeException.
			this.goodsName.text = this.goodsName01[this.nowNum];
			// The price comes from the list UI: the child of "parts01" named after the row number,
			// then its "prise" label. The first character is dropped and the rest parsed, so
			// "$1500" gives 1500; int.Parse throws if the remainder is not a plain integer.
			GameObject goodsRow = GameObject.Find("parts01").gameObject.transform.FindChild(this.nowNum.ToString()).gameObject;
			UILabel priceLabel = goodsRow.transform.FindChild("prise").gameObject.GetComponent<UILabel>();
			this.nowPrice = int.Parse(priceLabel.text.Substring(1));
			this.goodsPrice.text = "$" + this.nowPrice;
		}
		else if (this.nowSelect == 2)
		{
			// On the items tab the price is read the same way from "items02" but displayed with a
			// yen sign, and the ad-style buy button is shown.
			this.maneTicketSP.SetActive(true);
			GameObject gameObject2 = GameObject.Find("items02").gameObject.transform.FindChild(this.nowNum.ToString()).gameObject;
			UILabel component2 = gameObject2.transform.FindChild("prise").gameObject.GetComponent<UILabel>();
			this.nowPrice = int.Parse(component2.text.Substring(1));
			this.goodsPrice.text = "￥" + this.nowPrice;
			this.mesText.text = this.goodsDetail02[this.nowNum];
			this.goodsName.text = this.goodsName02[this.nowNum];
			this.buyAd.SetActive(true);
			this.buyAdLabel.text = "商品一覧を開く";
		}
		else if (this.nowSelect == 3)
		{
			// Salvage rows 1-4 use the normal buy button with a dollar price. Rows 5-15 use the SP
			// preview and the ad-style button with a yen price.
			if (this.nowNum >= 1 && this.nowNum <= 4)
			{
				this.maneSalva.SetActive(true);
				this.maneSalvaSP.SetActive(false);
				GameObject goodsRow = GameObject.Find("salve03").gameObject.transform.FindChild(this.nowNum.ToString()).gameObject;
				UILabel priceLabel = goodsRow.transform.FindChild("prise").gameObject.GetComponent<UILabel>();
				this.nowPrice = int.Parse(priceLabel.text.Substring(1));
				this.goodsPrice.text = "$" + this.nowPrice;
				this.buyNormal.SetActive(true);
				this.buyAd.SetActive(false);
			}
			else if (this.nowNum >= 5 && this.nowNum <= 15)
			{
				this.maneSalva.SetActive(false);
				this.maneSalvaSP.SetActive(true);
				this.nowPrice = int.Parse(GameObject.Find("salve03").gameObject.transform.FindChild(this.nowNum.ToString()).gameObject.transform.FindChild("prise").gameObject.GetComponent<UILabel>().text.Substring(1));
				this.goodsPrice.text = "￥" + this.nowPrice;
				this.buyNormal.SetActive(false);
				this.buyAd.SetActive(true);
			}
			// goodsName03 and goodsDetail03 hold 16 entries, so valid salvage rows are 1-15.
			this.mesText.text = this.goodsDetail03[this.nowNum];
			this.goodsName.text = this.goodsName03[this.nowNum];
		}
	}

	/// <summary>
	/// Fills the three detail arrays from the "detail" column with one query per number. The loop
	/// index equals the queried id or no, so slot 0 and any number without a row stay null.
	/// </summary>
	private void detailsLoad()
	{
		int rowNo = 1;
		this.db.Open(this.dbPath);
		// When the database is encrypted, the key is applied right after Open and before any
		// query. checkPartsName repeats this order.
		if (config.encryptedDB)
		{
			this.db.Key(config.wbduabia);
		}
		for (int i = 1; i < 24; i++)
		{
			string query = "SELECT * FROM body WHERE id = " + rowNo;
			SQLiteQuery sqliteQuery = new SQLiteQuery(this.db, query);
			while (sqliteQuery.Step())
			{
				this.partsDetails[i] = sqliteQuery.GetString("detail");
			}
			rowNo++;
		}
		rowNo = 1;
		for (int j = 1; j < 73; j++)
		{
			string query = "SELECT * FROM weapon WHERE no = " + rowNo;
			SQLiteQuery sqliteQuery = new SQLiteQuery(this.db, query);
			while (sqliteQuery.Step())
			{
				this.weaponDetails[j] = sqliteQuery.GetString("detail");
			}
			rowNo++;
		}
		rowNo = 1;
		for (int k = 1; k < 43; k++)
		{
			string query = "SELECT * FROM subunit WHERE no = " + rowNo;
			SQLiteQuery sqliteQuery = new SQLiteQuery(this.db, query);
			while (sqliteQuery.Step())
			{
				this.assistDetails[k] = sqliteQuery.GetString("detail");
			}
			rowNo++;
		}
		// A single Close after all three loops; every query above shares the open connection.
		this.db.Close();
	}

	/// <summary>
	/// Switches to the parts tab. view01 fades in and the others fade out, the scroll resets, buy
	/// buttons and salvage/item previews are hidden, and the selection returns to row 1. The
	/// body/leg/back previews are left for refreshInfo to set.
	/// </summary>
	public void buttonParts()
	{
		this.title01.SetActive(true);
		this.title02.SetActive(false);
		this.title03.SetActive(false);
		this.view01.GetComponent<TweenAlpha>().PlayForward();
		this.view02.GetComponent<TweenAlpha>().PlayReverse();
		this.view03.GetComponent<TweenAlpha>().PlayReverse();
		this.myScroll.ResetPosition();
		this.maneSalva.SetActive(false);
		this.maneSalvaSP.SetActive(false);
		this.maneTicket.SetActive(false);
		this.maneTicketSP.SetActive(false);
		this.buyNormal.SetActive(false);
		this.buyLeft.SetActive(false);
		this.buyRight.SetActive(false);
		this.buyAd.SetActive(false);
		this.nowSelect = 1;
		this.nowNum = 1;
	}

	public void buttonItems()
	{
		this.title01.SetActive(false);
		this.title02.SetActive(true);
		this.title03.SetActive(false);
		this.view02.GetComponent<TweenAlpha>().PlayForward();
		this.view01.GetComponent<TweenAlpha>().PlayReverse();
		this.view03.GetComponent<TweenAlpha>().PlayReverse();
		this.myScroll.ResetPosition();
		this.maneSalva.SetActive(false);
		this.maneSalvaSP.SetActive(false);
		this.maneAssist.SetActive(false);
		this.maneOP.SetActive(false);
		this.maneBody.SetActive(false);
		this.maneLeg.SetActive(false);
		this.maneBack.SetActive(false);
		this.maneArm.SetActive(false);
		this.buyNormal.SetActive(false);
		this.buyLeft.SetActive(false);
		this.buyRight.SetActive(false);
		this.buyAd.SetActive(false);
		this.nowSelect = 2;
		this.nowNum = 1;
	}

	/// <summary>
	/// Besides switching to the salvage tab, this sets two static fields on showMessage.
	/// </summary>
	public void buttonSalvege()
	{
		this.title01.SetActive(false);
		this.title02.SetActive(false);
		this.title03.SetActive(true);
		this.view03.GetComponent<TweenAlpha>().PlayForward();
		this.view02.GetComponent<TweenAlpha>().PlayReverse();
		this.view01.GetComponent<TweenAlpha>().PlayReverse();
		this.myScroll.ResetPosition();
		this.maneTicket.SetActive(false);
		this.maneTicketSP.SetActive(false);
		this.maneAssist.SetActive(false);
		this.maneOP.SetActive(false);
		this.maneBody.SetActive(false);
		this.maneLeg.SetActive(false);
		this.maneBack.SetActive(false);
		this.maneArm.SetActive(false);
		this.buyNormal.SetActive(false);
		this.buyLeft.SetActive(false);
		this.buyRight.SetActive(false);
		this.buyAd.SetActive(false);
		this.nowSelect = 3;
		this.nowNum = 1;
		showMessage.tmpSw = true;
		showMessage.tmpNum = 1;
	}

	public void buttonBuyNormal()
	{
		SoundManager.Instance.PlaySE(1);
	}

	public void buttonBuyLeft()
	{
		// Marks a left-arm purchase; normalConfirmDecide maps 3 to the "left" part type.
		this.currentSelectType = 3;
		SoundManager.Instance.PlaySE(1);
	}

	public void buttonBuyRight()
	{
		// Marks a right-arm purchase; 4 maps to "right".
		this.currentSelectType = 4;
		SoundManager.Instance.PlaySE(1);
	}

	public void buttonBuyAd()
	{
		// While the timed check in Update is pending, further presses do nothing, not even the
		// sound.
		if (!this.kkCheckSw)
		{
			if (this.nowSelect == 3)
			{
			}
			else if (this.nowSelect == 2)
			{
				this.kkCheckSw = true;
				this.loadingGo.SetActive(true);
			}
			SoundManager.Instance.PlaySE(1);
		}
	}

	public void finishedTween()
	{
		// Activates only the view matching nowSelect and deactivates the other two. A nowSelect
		// outside 1-3 leaves all views unchanged.
		if (this.nowSelect == 1)
		{
			this.view01.SetActive(true);
			this.view02.SetActive(false);
			this.view03.SetActive(false);
		}
		else if (this.nowSelect == 2)
		{
			this.view03.SetActive(false);
			this.view02.SetActive(true);
			this.view01.SetActive(false);
		}
		else if (this.nowSelect == 3)
		{
			this.view01.SetActive(false);
			this.view02.SetActive(false);
			this.view03.SetActive(true);
		}
	}

	public void returnMain()
	{
		SoundManager.Instance.PlaySE(2);
		// Loads scene build index 6 after the cancel sound (2); moveAssemble below loads index 5.
		Application.LoadLevel(6);
	}

	public void moveAssemble()
	{
		SoundManager.Instance.PlaySE(1);
		Application.LoadLevel(5);
	}

	public void showNormalConfirm()
	{
		// The button is re-enabled on each opening because normalConfirmDecide disables it after a
		// successful submit.
		this.confirmBtn.isEnabled = true;
		// The same before/after text is shown either way, only coloured red when money would go
		// negative. For example, 3000 with a price of 5000 shows -2000 in red.
		if (varMan.playerMoney - this.nowPrice < 0)
		{
			this.confirmText.color = new Color(1f, 0f, 0f);
			this.confirmText.text = "購入前の所持金 # $" + varMan.playerMoney + "\n商品の金額 # $" + this.nowPrice + "\n\n↓\n\n購入後の所持金 # $" + (varMan.playerMoney - this.nowPrice);
		}
		else
		{
			this.confirmText.color = new Color(0.1f, 0.1f, 0.1f);
			this.confirmText.text = "購入前の所持金 # $" + varMan.playerMoney + "\n商品の金額 # $" + this.nowPrice + "\n\n↓\n\n購入後の所持金 # $" + (varMan.playerMoney - this.nowPrice);
		}
	}

	public void confirmReturn()
	{
		SoundManager.Instance.PlaySE(2);
	}

	public void normalConfirmDecide()
	{
		// One slot per possible draw (at most five). Unused slots keep a single space, so the
		// joined result still has five lines.
		string[] partsList = new string[]
		{
			" ",
			" ",
			" ",
			" ",
			" "
		};
		// Funds are checked again here; if short, only the cancel sound plays and nothing is saved
		// or charged.
		if (varMan.playerMoney - this.nowPrice < 0)
		{
			SoundManager.Instance.PlaySE(2);
		}
		else
		{
			this.confirmBtn.isEnabled = false;
			SoundManager.Instance.PlaySE(1);
			// saveResult stays 0 on any path that does not assign it, which leads to the error
			// text with money unchanged.
			int saveResult = 0;
			string saveCode = string.Empty;
			string partsType = string.Empty;
			if (this.nowSelect == 1)
			{
				// The save code is the last two characters of partsCode plus "0". For example,
				// "0202021010" gives "100" and "0202020202" gives "020".
				saveCode = this.partsCode.Substring(8, 2) + "0";
				if (this.currentSelectType == 0)
				{
					partsType = "body";
				}
				else if (this.currentSelectType == 1)
				{
					partsType = "leg";
				}
				else if (this.currentSelectType == 2)
				{
					partsType = "back";
				}
				else if (this.currentSelectType == 3)
				{
					partsType = "left";
				}
				else if (this.currentSelectType == 4)
				{
					partsType = "right";
				}
				else if (this.currentSelectType == 5)
				{
					partsType = "sub";
				}
				else if (this.currentSelectType == 6)
				{
					partsType = "op";
				}
				saveResult = varMan.savePartsData(partsType, saveCode);
			}
			else if (this.nowSelect == 3)
			{
				this.autoSellPrice = 0;
				// Rows 3 and 4 (and the listed 10-14) draw five times; other rows draw once.
				int drawCount = 1;
				if (this.nowNum == 3 || this.nowNum == 4 || this.nowNum == 10 || this.nowNum == 11 || this.nowNum == 12 || this.nowNum == 13 || this.nowNum == 14)
				{
					drawCount = 5;
				}
				for (int i = 0; i < drawCount; i++)
				{
					string salvaged = string.Empty;
					// Rows 1 and 3 draw from pool 0, and rows 2 and 4 from pool 1.
					if (this.nowNum == 1 || this.nowNum == 3)
					{
						salvaged = shopSalve.salvegeParts(0);
					}
					else if (this.nowNum == 2 || this.nowNum == 4)
					{
						salvaged = shopSalve.salvegeParts(1);
					}
					// The two-letter prefix of the draw picks the part type. An unrecognised
					// prefix keeps the type from the previous draw, or empty on the first draw.
					if (salvaged.Substring(0, 2) != "bo")
					{
						if (salvaged.Substring(0, 2) == "lg")
						{
							partsType = "leg";
						}
						else if (salvaged.Substring(0, 2) == "bk")
						{
							partsType = "back";
						}
						else if (salvaged.Substring(0, 2) == "la")
						{
							partsType = "left";
						}
						else if (salvaged.Substring(0, 2) == "ra")
						{
							partsType = "right";
						}
						else if (salvaged.Substring(0, 2) == "as")
						{
							partsType = "sub";
						}
						else if (salvaged.Substring(0, 2) == "op")
						{
							partsType = "op";
						}
					}
					else
					{
						partsType = "body";
					}
					// Characters 2-4 form the save code, 2-3 the number used for the name lookup,
					// and 4 the rarity digit. For example, "lg054" gives leg, save code "054",
					// name lookup of number 5 and rarity 4+1 = 5.
					saveCode = salvaged.Substring(2, 3);
					string categoryLabel = string.Empty;
					if (salvaged.Substring(0, 2) == "bo")
					{
						categoryLabel = "【胴体】";
					}
					else if (salvaged.Substring(0, 2) == "lg")
					{
						categoryLabel = "【脚部】";
					}
					else if (salvaged.Substring(0, 2) == "bk")
					{
						categoryLabel = "【背部】";
					}
					else if (salvaged.Substring(0, 2) == "la")
					{
						categoryLabel = "【左腕武器】";
					}
					else if (salvaged.Substring(0, 2) == "ra")
					{
						categoryLabel = "【右腕武器】";
					}
					else if (salvaged.Substring(0, 2) == "as")
					{
						categoryLabel = "【アシスト】";
					}
					else if (salvaged.Substring(0, 2) == "op")
					{
						categoryLabel = "【オプション】";
					}
					string partsName = this.checkPartsName(salvaged.Substring(2, 2), partsType);
					// Rarity is the digit plus one, so 1-10; 9 or more sets getRare.
					int rarity = int.Parse(salvaged.Substring(4, 1)) + 1;
					if (rarity >= 9)
					{
						this.getRare = 1;
					}
					// Option parts are listed without the star rarity.
					if (categoryLabel != "【オプション】")
					{
						partsList[i] = categoryLabel + "★" + rarity + " " + partsName;
					}
					else
					{
						partsList[i] = categoryLabel + partsName;
					}
					// A result of 2 adds rarity × 1000 to autoSellPrice (★6 adds 6000), paid out
					// with this purchase. A result of 0 stops further draws.
					saveResult = varMan.savePartsData(partsType, saveCode);
					if (saveResult == 2)
					{
						this.autoSellPrice += rarity * 1000;
					}
					if (saveResult == 0)
					{
						break;
					}
				}
			}
			bool saved = false;
			// Only the last save result is checked. When it is nonzero, the price is deducted,
			// autoSellPrice is added and the basic data is saved, with one retry before the error
			// text is shown.
			if (saveResult != 0)
			{
				varMan.playerMoney -= this.nowPrice;
				varMan.playerMoney += this.autoSellPrice;
				saved = varMan.saveBasicData();
				if (saved)
				{
					this.getPartsListText.text = partsList[0] + "\n" + partsList[1] + "\n" + partsList[2] + "\n" + partsList[3] + "\n" + partsList[4];
				}
				else
				{
					saved = varMan.saveBasicData();
					if (saved)
					{
						this.getPartsListText.text = partsList[0] + "\n" + partsList[1] + "\n" + partsList[2] + "\n" + partsList[3] + "\n" + partsList[4];
					}
					else
					{
						this.getPartsListText.text = "通信エラーです\n電波が不安定か、サーバー障害の可能性があります\nしばらく時間を置いてからお試し下さい";
					}
				}
			}
			else
			{
				this.getPartsListText.text = "通信エラーです\n電波が不安定か、サーバー障害の可能性があります\nしばらく時間を置いてからお試し下さい";
			}
			// The confirm panel closes and the money label refreshes whatever the outcome.
			this.confirmTween.PlayReverse();
			this.currentMoney.text = "所持金 $" + varMan.playerMoney;
			// The result list is shown only on the salvage tab.
			if (this.nowSelect == 3)
			{
				if (this.getRare == 1)
				{
					Time.timeScale = 0.1f;
					this.getRare = 0;
				}
				this.getPartsListTween.PlayForward();
				Time.timeScale = 1f;
			}
		}
	}

	/// <summary>
	/// Runs the same draw-and-save loop as the salvage branch of normalConfirmDecide, but for rows
	/// 5-14 and pools 2-6. It charges no price, only adds autoSellPrice, and does not retry
	/// saveBasicData.
	/// </summary>
	private void spSalvage()
	{
		this.autoSellPrice = 0;
		string[] partsList = new string[]
		{
			" ",
			" ",
			" ",
			" ",
			" "
		};
		int saveResult = 0;
		string saveCode = string.Empty;
		string partsType = string.Empty;
		int drawCount = 1;
		// Rows pair up on one pool, a single draw and a five-draw row: 5/10 use pool 2, 6/11 pool
		// 3, 7/12 pool 4, 8/13 pool 5 and 9/14 pool 6.
		if (this.nowNum == 10 || this.nowNum == 11 || this.nowNum == 12 || this.nowNum == 13 || this.nowNum == 14)
		{
			drawCount = 5;
		}
		for (int i = 0; i < drawCount; i++)
		{
			string salvaged = string.Empty;
			if (this.nowNum == 5 || this.nowNum == 10)
			{
				salvaged = shopSalve.salvegeParts(2);
			}
			else if (this.nowNum == 6 || this.nowNum == 11)
			{
				salvaged = shopSalve.salvegeParts(3);
			}
			else if (this.nowNum == 7 || this.nowNum == 12)
			{
				salvaged = shopSalve.salvegeParts(4);
			}
			else if (this.nowNum == 8 || this.nowNum == 13)
			{
				salvaged = shopSalve.salvegeParts(5);
			}
			else if (this.nowNum == 9 || this.nowNum == 14)
			{
				salvaged = shopSalve.salvegeParts(6);
			}
			if (salvaged.Substring(0, 2) != "bo")
			{
				if (salvaged.Substring(0, 2) == "lg")
				{
					partsType = "leg";
				}
				else if (salvaged.Substring(0, 2) == "bk")
				{
					partsType = "back";
				}
				else if (salvaged.Substring(0, 2) == "la")
				{
					partsType = "left";
				}
				else if (salvaged.Substring(0, 2) == "ra")
				{
					partsType = "right";
				}
				else if (salvaged.Substring(0, 2) == "as")
				{
					partsType = "sub";
				}
				else if (salvaged.Substring(0, 2) == "op")
				{
					partsType = "op";
				}
			}
			else
			{
				partsType = "body";
			}
			saveCode = salvaged.Substring(2, 3);
			string categoryLabel = string.Empty;
			if (salvaged.Substring(0, 2) == "bo")
			{
				categoryLabel = "【胴体】";
			}
			else if (salvaged.Substring(0, 2) == "lg")
			{
				categoryLabel = "【脚部】";
			}
			else if (salvaged.Substring(0, 2) == "bk")
			{
				categoryLabel = "【背部】";
			}
			else if (salvaged.Substring(0, 2) == "la")
			{
				categoryLabel = "【左腕武器】";
			}
			else if (salvaged.Substring(0, 2) == "ra")
			{
				categoryLabel = "【右腕武器】";
			}
			else if (salvaged.Substring(0, 2) == "as")
			{
				categoryLabel = "【アシスト】";
			}
			else if (salvaged.Substring(0, 2) == "op")
			{
				categoryLabel = "【オプション】";
			}
			string partsName = this.checkPartsName(salvaged.Substring(2, 2), partsType);
			int rarity = int.Parse(salvaged.Substring(4, 1)) + 1;
			if (rarity >= 9)
			{
				this.getRare = 1;
			}
			if (categoryLabel != "【オプション】")
			{
				partsList[i] = categoryLabel + "★" + rarity + " " + partsName;
			}
			else
			{
				partsList[i] = categoryLabel + partsName;
			}
			saveResult = varMan.savePartsData(partsType, saveCode);
			if (saveResult == 2)
			{
				this.autoSellPrice += rarity * 1000;
			}
			if (saveResult == 0)
			{
				break;
			}
		}
		bool saved = false;
		if (saveResult != 0)
		{
			varMan.playerMoney += this.autoSellPrice;
			saved = varMan.saveBasicData();
			if (saved)
			{
				this.getPartsListText.text = partsList[0] + "\n" + partsList[1] + "\n" + partsList[2] + "\n" + partsList[3] + "\n" + partsList[4];
			}
			else
			{
				this.getPartsListText.text = "通信エラーです\n電波が不安定か、サーバー障害の可能性があります\nしばらく時間を置いてからお試し下さい";
			}
		}
		else
		{
			this.getPartsListText.text = "通信エラーです\n電波が不安定か、サーバー障害の可能性があります\nしばらく時間を置いてからお試し下さい";
		}
		this.confirmTween.PlayReverse();
		this.currentMoney.text = "所持金 $" + varMan.playerMoney;
		if (this.nowSelect == 3)
		{
			if (this.getRare == 1)
			{
				Time.timeScale = 0.1f;
				this.getRare = 0;
			}
			this.getPartsListTween.PlayForward();
			Time.timeScale = 1f;
		}
	}

	/// <summary>
	/// Maps the part type to a table and key column. body, leg and back use their own table keyed
	/// by id; left and right use weapon keyed by no; sub uses subunit keyed by no; op uses option
	/// keyed by id. partsCode is parsed as an int, so "05" queries 5.
	/// </summary>
	private string checkPartsName(string partsCode, string partsType)
	{
		string result = string.Empty;
		int partsNo = int.Parse(partsCode);
		string tableName = string.Empty;
		string keyColumn = "id";
		if (partsType == "body" || partsType == "leg" || partsType == "back")
		{
			tableName = partsType;
		}
		else if (partsType == "left" || partsType == "right")
		{
			tableName = "weapon";
			keyColumn = "no";
		}
		else if (partsType == "sub")
		{
			tableName = "subunit";
			keyColumn = "no";
		}
		else if (partsType == "op")
		{
			tableName = "option";
		}
		// The database is opened and closed on every call, so a five-draw salvage opens it five
		// times.
		this.db.Open(this.dbPath);
		if (config.encryptedDB)
		{
			this.db.Key(config.wbduabia);
		}
		string query = "SELECT * FROM " + tableName + " WHERE " + keyColumn + " = " + partsNo;
		SQLiteQuery sqliteQuery = new SQLiteQuery(this.db, query);
		// Returns the name of the last matching row, or an empty string when no row matches.
		while (sqliteQuery.Step())
		{
			result = sqliteQuery.GetString("name");
		}
		this.db.Close();
		return result;
	}

	public static void bstPlanBoughtCheck()
	{
	}

	public void showAutoSellWindow()
	{
		// A zero total shows nothing. The value stays from the last draw until the next salvage
		// resets it.
		if (this.autoSellPrice != 0)
		{
			this.autoSellText.text = "所持金 # +$" + this.autoSellPrice;
			this.autoSellTween.PlayForward();
		}
	}

	public void closeAutoSellWindow()
	{
		SoundManager.Instance.PlaySE(1);
	}

	public GameObject view01;

	public GameObject view02;

	public GameObject view03;

	public GameObject title01;

	public GameObject title02;

	public GameObject title03;

	public UIScrollView myScroll;

	public GameObject maneBody;

	public GameObject maneLeg;

	public GameObject maneBack;

	public GameObject maneArm;

	public GameObject maneAssist;

	public GameObject maneOP;

	public GameObject maneSalva;

	public GameObject maneSalvaSP;

	public GameObject maneTicket;

	public GameObject maneTicketSP;

	public GameObject buyNormal;

	public GameObject buyLeft;

	public GameObject buyRight;

	public GameObject buyAd;

	public UILabel buyAdLabel;

	public UIButton confirmBtn;

	/// <summary>
	/// 1 = parts, 2 = items, 3 = salvage. The tab buttons set it, and refreshInfo, finishedTween
	/// and the confirm methods branch on it.
	/// </summary>
	public int nowSelect;

	/// <summary>
	/// 1-based row within the current tab. It indexes the name and detail arrays and names the list
	/// row object whose price label is read; the tab buttons reset it to 1.
	/// </summary>
	public int nowNum;

	/// <summary>
	/// Set by refreshInfo on the parts tab; normalConfirmDecide takes its characters 8-9 as the
	/// save code stem.
	/// </summary>
	public string partsCode;

	/// <summary>
	/// Public redraw request; Update calls refreshInfo once and clears it.
	/// </summary>
	public bool refreshSw;

	private SQLiteDB db;

	private string dbPath;

	/// <summary>
	/// Slot 0 is empty so that the index equals nowNum on the parts tab (1-34).
	/// </summary>
	private string[] goodsName01 = new string[]
	{
		string.Empty,
		"★１ ノーマライザー【胴体】",
		"★１ ノーマライザー【脚部】",
		"★１ ノーマライザー【背部】",
		"★１ ノーマライザーヘヴィ【胴体】",
		"★１ ノーマライザーヘヴィ【脚部】",
		"★１ ノーマライザーヘヴィ【背部】",
		"★１ ノーマライザーライト【胴体】",
		"★１ ノーマライザーライト【脚部】",
		"★１ ノーマライザーライト【背部】",
		"★１ アザレア【胴体】",
		"★１ アザレア【脚部】",
		"★１ アザレア【背部】",
		"★１ アゲート【胴体】",
		"★１ アゲート【脚部】",
		"★１ アゲート【背部】",
		"★１ RFL-02",
		"★１ SMG-01",
		"★１ SMG-02",
		"★１ CNN-01",
		"★１ CNN-02",
		"★１ GRD-01",
		"★１ GRD-02",
		"★１ TRP-01",
		"★１ TRP-02",
		"★１ BLD-01",
		"★１ SCN-01",
		"MSL-02",
		"POUND NAIL",
		"RKT-01",
		"RKT-02",
		"ATR-01",
		"OP-01",
		"OP-03",
		"OP-06"
	};

	/// <summary>
	/// The sizes give 1-based slots for body ids 1-23, weapon numbers 1-72 and subunit numbers
	/// 1-42, filled by detailsLoad.
	/// </summary>
	private string[] partsDetails = new string[24];

	private string[] weaponDetails = new string[73];

	private string[] assistDetails = new string[43];

	/// <summary>
	/// The items tab name and detail arrays are indexed by nowNum 1-5, with slot 0 empty.
	/// </summary>
	private string[] goodsName02 = new string[]
	{
		string.Empty,
		"解除チケット",
		"SPブースター【１日】",
		"SPブースター【７日】",
		"SPブースター【３０日】",
		"【限定】開発応援セット"
	};

	private string[] goodsDetail02 = new string[]
	{
		string.Empty,
		"ライトカラーの制限を解除するチケットです。",
		"購入後２４時間、オンライン対戦によって得られる経験値・資金が1.4倍になります。",
		"購入後７日間、オンライン対戦によって得られる経験値・資金が1.4倍になります。",
		"購入後３０日間、オンライン対戦によって得られる経験値・資金が1.4倍になります。",
		"お一人様一つのみ。解除チケット３つとゲーム内通貨$25000のセットです。"
	};

	/// <summary>
	/// The salvage tab name and detail arrays are indexed by nowNum 1-15, with slot 0 empty.
	/// </summary>
	private string[] goodsName03 = new string[]
	{
		string.Empty,
		"胴体・脚部・背部",
		"武器・アシスト・OP",
		"胴体・脚部・背部 × ５",
		"武器・アシスト・OP × ５",
		"【SP】胴体",
		"【SP】脚部",
		"【SP】背部",
		"【SP】武器",
		"【SP】アシスト・OP",
		"【SP】胴体 × ５",
		"【SP】脚部 × ５",
		"【SP】背部 × ５",
		"【SP】武器 × ５",
		"【SP】アシスト・OP × ５",
		"【SP】規定違反パーツ"
	};

	private string[] goodsDetail03 = new string[]
	{
		string.Empty,
		"胴体・脚部・背部の中からランダムでパーツを１つ獲得します。",
		"武器・アシスト・オプションの中からランダムでパーツを１つ獲得します。",
		"胴体・脚部・背部の中からランダムでパーツを５個獲得します。",
		"武器・アシスト・オプションの中からランダムでパーツを５個獲得します。",
		"★５以上の胴体パーツをランダムで１つ獲得します。",
		"★５以上の脚部パーツをランダムで１つ獲得します。",
		"★５以上の背部パーツをランダムで１つ獲得します。",
		"★５以上の武器パーツをランダムで１つ獲得します。",
		"★５以上のアシスト・オプションパーツをランダムで１つ獲得します。",
		"★５以上の胴体パーツをランダムで５つ獲得します。",
		"★５以上の脚部パーツをランダムで５つ獲得します。",
		"★５以上の背部パーツをランダムで５つ獲得します。",
		"★５以上の武器パーツをランダムで５つ獲得します。",
		"★５以上のアシスト・オプションパーツをランダムで５つ獲得します。",
		"何らかの規定違反パーツを獲得します。"
	};

	/// <summary>
	/// Descriptions for parts rows 32-34, in slots 1-3.
	/// </summary>
	private string[] goodsDetail04 = new string[]
	{
		string.Empty,
		"[OPパーツ]通常速度が上昇する",
		"[OPパーツ]加速力が上昇する",
		"[OPパーツ]エネルギー容量が増大する"
	};

	/// <summary>
	/// Parsed from the list's price label in refreshInfo; read by showNormalConfirm and
	/// normalConfirmDecide.
	/// </summary>
	private int nowPrice;

	/// <summary>
	/// 0 = body, 1 = leg, 2 = back, 3 = left, 4 = right, 5 = sub, 6 = op, turned into a part type
	/// string in normalConfirmDecide.
	/// </summary>
	private int currentSelectType;

	/// <summary>
	/// Set to 1 when a draw reaches rarity 9 or more, and cleared when the result list is next
	/// shown.
	/// </summary>
	private int getRare;

	public UILabel mesText;

	public UILabel goodsName;

	public UILabel goodsPrice;

	public UILabel currentMoney;

	public UILabel confirmText;

	public TweenAlpha confirmTween;

	public UILabel getPartsListText;

	public TweenAlpha getPartsListTween;

	public TweenAlpha autoSellTween;

	public UILabel autoSellText;

	/// <summary>
	/// Sum of rarity × 1000 for the current salvage's draws whose save returned 2; reset at the
	/// start of each salvage.
	/// </summary>
	private int autoSellPrice;

	/// <summary>
	/// True while buttonBuyAd's timed check runs; kkCheckTimer counts up to 3.5 seconds in Update.
	/// </summary>
	private bool kkCheckSw;

	private float kkCheckTimer;

	/// <summary>
	/// Shown by buttonBuyAd on the items tab and hidden when the timed check ends.
	/// </summary>
	public GameObject loadingGo;
}
