/*
 * Drives the garage through its column openers, named UIButtons and slot methods, and the BaCoin
 * shop through its tab and purchase methods, then checks varMan's statics, the Kii buckets
 * myBasicData and myPartsData, and the purchase stub on varMan.appCCloud. Player, Garage and Shop
 * each begin with TestGame.Fresh, so every test builds its own player before loading its scene.
 * Most tests end by checking that Engine.Errors stayed empty.
 */
using System;
using System.Linq;
using KiiCorp.Cloud.Storage;
using UnityEngine;
using Xunit;

// The garage (scene 5) and the BaCoin shop (scene 8) as play/ builds them: what each offers the player, then the rules they rest on.
public class GarageShopTests
{
	// a player with the starter parts and the parts given as (type, code) pairs the way savePartsData takes them
	static void Player(params string[] parts)
	{
		TestGame.Fresh();
		varMan.basicPartsAdd();
		// Arguments are read in pairs, type at i and code at i + 1, so ("leg", "070", "left",
		// "120") saves two parts.
		for (int i = 0; i < parts.Length; i += 2) varMan.savePartsData(parts[i], parts[i + 1]);
	}

	static assemMain Garage(params string[] parts)
	{
		Player(parts);
		Engine.LoadScene(5);
		TestGame.Frames(2);
		return TestGame.Find<assemMain>();
	}

	static shopManage2 Shop(int coins)
	{
		TestGame.Fresh();
		varMan.numOfTicket = coins;
		Engine.LoadScene(8);
		TestGame.Frames(1);
		return TestGame.Find<shopManage2>();
	}

	// what the main menu's button opens
	static void FromMenu(Action<mainMenu> button)
	{
		Engine.LoadScene(6);
		TestGame.Frames(1);
		button(TestGame.Find<mainMenu>());
		TestGame.Frames(2);
	}

	/// <summary>
	/// GameObject.Find only sees active objects, so the list entry to press must be shown, which is
	/// why Column runs a frame after opening.
	/// </summary>
	static void Press(string name) { GameObject.Find(name).GetComponent<UIButton>().OnClick(); TestGame.Frames(1); }
	static void Column(Action open) { open(); TestGame.Frames(1); }
	/// <summary>
	/// Names come in sibling order, so the assertions also check the order in which the column
	/// lists the parts.
	/// </summary>
	static string[] Listed(assemMain m) { return m.parentObj.transform.Cast<Transform>().Select(t => t.name).ToArray(); }
	static string Text(GameObject g) { return g.transform.Find("Label").GetComponent<UILabel>().text; }
	/// <summary>
	/// Single throws unless the bucket holds exactly one object, so a save that added a second
	/// record would also fail these tests.
	/// </summary>
	static KiiObject Saved() { return KiiUser.CurrentUser.Bucket("myBasicData").Query(new KiiQuery()).Single(); }
	static KiiObject Parts(string type) { return KiiUser.CurrentUser.Bucket("myPartsData").Query(new KiiQuery(KiiClause.Equals("name", type))).Single(); }
	static bool Fires(string slot) { return GameObject.Find(slot).transform.GetChild(0).GetComponent<Animator>().GetBool("fire"); }

	[Fact]
	public void GarageFromTheMenuEquipsAPartNamesTheMachineAndSavesIt()
	{
		TestGame.Fresh();
		Host.Launch(6);	// the start that play/ takes, with the starter parts
		varMan.savePartsData("body", "050");
		Host.Run("click mainMenu.btacRoom01");
		TestGame.Frames(1);
		Assert.Equal("Message 38", TestGame.Message());	// the garage's first opening
		assemMain m = TestGame.Find<assemMain>();
		Column(m.btacBodyMain);
		Press("5");
		m.machineName.text = "Falcon";
		m.btacBack();
		TestGame.Frames(1);
		Assert.Equal(6, Application.loadedLevel);
		// Equipping body 5 gives prtsBody "0500"; btacBack saves it both as prtsBody and as the
		// start of slot 0's parts code, next to the name typed into machineName.
		Assert.Equal("0500", varMan.prtsBody);
		Assert.Equal("Falcon", varMan.machineName);
		Assert.Equal("0500", Saved()["prtsBody"]);
		Assert.StartsWith("0500", ((string[])Saved()["slotPartsCode"])[0]);
		Assert.Equal("Falcon", ((string[])Saved()["slotMachineName"])[0]);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void GarageListsThePartsThatSavePartsDataSaved()
	{
		assemMain m = Garage("leg", "070", "left", "120");
		Column(m.btacLegMain);
		Assert.Equal(new[] { "1", "7" }, Listed(m));
		Column(m.btacLeftMain);
		Assert.Equal("01", Text(GameObject.Find("2title")));
		// Left arms are grouped under title rows; "2title" reads "01", and pressing it inserts
		// part "12" directly after it, ahead of "3title".
		Press("2title");
		Assert.Equal(new[] { "1title", "2title", "12", "3title" }, Listed(m).Take(4));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void GarageShowsAPartsNameAndWeightFromTheDataFile()
	{
		assemMain m = Garage("body", "230");
		Column(m.btacBodyMain);
		Press("23");
		Assert.Equal("Body 23", m.nameGo.text);
		Assert.Equal("データ重量：515", Text(m.DataLoadBar));
		Assert.Equal("データ重量：1315/1520", Text(m.TotalDataLoadBar));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void GarageBuildsTheMachineFromItsPartsAndItsWeaponsFollowTheDemo()
	{
		assemMain m = Garage("right", "120");
		TestGame.Frames(15);
		Assert.NotNull(GameObject.Find("assemFrame/inner/myBody/01_BO(Clone)"));
		Assert.NotNull(GameObject.Find("myRweapon/01_R(Clone)"));
		Column(m.btacRightMain);
		Press("2title");
		Press("12");
		TestGame.Frames(15);
		Assert.Equal(new[] { "12_R(Clone)" }, GameObject.Find("myRweapon").transform.Cast<Transform>().Select(t => t.name));
		assemAnim demo = TestGame.Find<assemAnim>();
		// Each wait is capped at 300 frames, so a demo that never reaches state 5 fails the
		// asserts instead of hanging; in the second stage only the left weapon fires, in the third
		// only the right.
		for (int i = 0; i < 300 && demo.moveStateTwo != 5; i++) TestGame.Frames(1);
		Assert.True(Fires("myLweapon"));
		Assert.False(Fires("myRweapon"));
		for (int i = 0; i < 300 && demo.moveStateThree != 5; i++) TestGame.Frames(1);
		Assert.False(Fires("myLweapon"));
		Assert.True(Fires("myRweapon"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void BaCoinShopFromTheMenuOpensThePurchaseWindowAndAddsOnlyCoinsThatWereBought()
	{
		TestGame.Fresh();
		FromMenu(menu => menu.btacRoom02());
		Assert.Equal("Message 62", TestGame.Message());	// the shop's first opening
		shopManage2 s = TestGame.Find<shopManage2>();
		s.showPurchaseWindow();
		Assert.True(varMan.appCCloud.Purchase.viewOpened);
		// Six seconds with nothing bought leave the count at 0; once the stub reports 9 BACOINS,
		// the next six seconds move them into numOfTicket, zero the store's count and save them.
		TestGame.Seconds(6);
		Assert.Equal(0, varMan.numOfTicket);
		varMan.appCCloud.Purchase.SetItemCount("BACOINS", 9);
		TestGame.Seconds(6);
		Assert.Equal(9, varMan.numOfTicket);
		Assert.Equal(0, varMan.appCCloud.Purchase.GetItemCount("BACOINS"));
		Assert.Equal(9, Saved()["numOfTicket"]);
		s.btacParts();
		TestGame.Frames(1);
		Assert.True(s.machineGameObject.activeSelf);
		Assert.False(s.itemGameObject.activeSelf);
		s.btacMisc();
		TestGame.Frames(1);
		Assert.True(s.itemGameObject.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	// the legs carry a data weight up to their limit; over it the garage shows it, and going back asks first
	[Theory]
	[InlineData(1, true)]
	[InlineData(23, false)]
	public void HeavyWeaponOverloadsWeakLegsAndBackAsksBeforeLeaving(int leg, bool over)
	{
		assemMain m = Garage("left", "730", "leg", "230");
		Column(m.btacLeftMain);
		Press("9title");
		Press("73");
		Column(m.btacLegMain);
		Press(leg.ToString());
		// Left arm 73 is fitted from its group "9title"; on the starter leg 1 the load is 185 over
		// the limit and overWeight shows, while leg 23 carries it with 0 over.
		Assert.Equal(over, m.overWeight.activeSelf);
		Assert.Equal(over ? 185 : 0, varMan.overWeightValueArray[0]);
		m.btacBack();
		TestGame.Frames(1);
		// Over the limit btacBack keeps the garage (scene 5) and shows the alert, and
		// overWeightAlertEnter leaves anyway; in both cases the arm is saved as "7300".
		Assert.Equal(over ? 5 : 6, Application.loadedLevel);
		if (over)
		{
			Assert.True(m.overWeightAlertMain.activeSelf);
			m.overWeightAlertEnter();
			TestGame.Frames(1);
			Assert.Equal(6, Application.loadedLevel);
		}
		Assert.Equal("7300", Saved()["prtsLarm"]);
		Assert.Empty(Engine.Errors);
	}

	// a broken part is repaired for 10000 money or 2 BaCoin from the break window; a player short of either is refused
	[Theory]
	[InlineData(false, 10000, 0, true)]
	[InlineData(false, 9999, 2, false)]
	[InlineData(true, 0, 2, true)]
	[InlineData(true, 10000, 1, false)]
	public void BrokenPartIsRepairedOnlyForWhatThePlayerCanPay(bool coin, int money, int coins, bool repaired)
	{
		// The cases sit on each side of the price: 10000 money repairs and 9999 does not, 2 BaCoin
		// repair and 1 does not; the currency not used is left as it was.
		assemMain m = Garage("body", "05bk");
		varMan.playerMoney = money;
		varMan.numOfTicket = coins;
		Column(m.btacBodyMain);
		Press("5");
		Assert.True(m.breakPanel.activeSelf);
		(coin ? m.breakPanelBtnCoin : m.breakPanelBtnMoney).OnClick();
		TestGame.Frames(1);
		// The repair state lives in myPartsData under the body record's key "5": "bk" while
		// broken, "00" once repaired.
		Assert.Equal(repaired ? "00" : "bk", Parts("body")["5"]);
		Assert.Equal(repaired && !coin ? 0 : money, varMan.playerMoney);
		Assert.Equal(repaired && coin ? 0 : coins, varMan.numOfTicket);
		Assert.Empty(Engine.Errors);
	}

	// slots 1 and 2 are open; each further slot opens for 2 BaCoin
	[Theory]
	[InlineData(2, true)]
	[InlineData(1, false)]
	public void LockedSlotOpensForTwoBaCoin(int coins, bool opens)
	{
		assemMain m = Garage();
		varMan.numOfTicket = coins;
		m.changeSlotUp();
		Assert.False(m.lockUIobj.activeSelf);
		m.changeSlotUp();
		Assert.Equal("DATA03", m.nowSelectDataName.text);
		Assert.True(m.lockUIobj.activeSelf);
		m.unlockConfirmShow();
		m.unlockBtn.OnClick();
		TestGame.Frames(1);
		// Opening DATA03 costs both coins and makes openSlot 1; with one coin nothing changes and
		// the lock stays shown.
		Assert.Equal(opens ? 1 : 0, varMan.openSlot);
		Assert.Equal(opens ? 0 : coins, varMan.numOfTicket);
		Assert.Equal(!opens, m.lockUIobj.activeSelf);
		if (opens) Assert.Equal(1, Saved()["openSlot"]);
		Assert.Empty(Engine.Errors);
	}

	// each slot keeps its own machine and name
	[Fact]
	public void SlotsKeepTheirOwnMachines()
	{
		assemMain m = Garage("body", "050");
		Column(m.btacBodyMain);
		Press("5");
		m.machineName.text = "Falcon";
		// Slot 2 holds the starter body "0100" and no name; changing back restores slot 1's body
		// and name.
		m.changeSlotUp();
		Assert.Equal("0100", varMan.prtsBody);
		Assert.Equal("", m.machineName.text);
		m.changeSlotDown();
		Assert.Equal("0500", varMan.prtsBody);
		Assert.Equal("Falcon", m.machineName.text);
		Assert.Empty(Engine.Errors);
	}

	// options go into the first free slot; the player's level opens one slot every 4 levels
	[Fact]
	public void OptionsFillTheSlotsThatThePlayersLevelOpens()
	{
		assemMain m = Garage("op", "030", "op", "050");
		varMan.playerLv = 8;
		Column(m.btacOpMain);
		Assert.Equal(new[] { "3", "5" }, Listed(m));
		// Level 8 opens two option slots, one per 4 levels; pressing 5 again fills no second slot,
		// so 3 lands in the second and op03 stays disabled.
		Press("5");
		Press("5");
		Press("3");
		Assert.Equal(new[] { 5, 3, 0 }, varMan.prtsOpt.Take(3));
		Assert.Equal("Option 05", Text(m.opPanelMain.transform.Find("op01").gameObject));
		Assert.False(m.opPanelMain.transform.Find("op03").GetComponent<UIButton>().isEnabled);
		Assert.Empty(Engine.Errors);
	}

	// a BaCoin item sells for its price when the player has enough; short, or once had, it can't be bought
	[Theory]
	[InlineData(9, 24, "")]
	[InlineData(9, 23, "BCが足りません")]
	[InlineData(10, 40, "購入済み")]
	public void BaCoinItemsSellOnlyForEnoughCoins(int item, int coins, string refused)
	{
		shopManage2 s = Shop(coins);
		// openJKR marks item 10 as already had, so the shop refuses it even at 40 coins.
		varMan.openJKR = item == 10;
		Press(item.ToString());
		Assert.Equal(refused == "", s.buyBtnGo.activeSelf);
		Assert.Equal(refused != "", s.cantBuyBtnGo.activeSelf);
		if (refused != "") Assert.Equal(refused, s.uiNotAvailable.text);
		else
		{
			// Item 9 costs 24: 24 coins buy it and leave 0, 23 are refused; the purchase sets
			// bstPlanDate and saves the new count.
			s.purchaseOtherContent();
			Assert.Equal(0, varMan.numOfTicket);
			Assert.NotEqual("0", varMan.bstPlanDate);
			Assert.Equal(0, Saved()["numOfTicket"]);
		}
		Assert.Empty(Engine.Errors);
	}

	// BaCoin expire when the last order is more than 180 days before today's server date
	[Theory]
	[InlineData("201601011200", 10)]
	[InlineData("201506011200", 0)]
	public void BaCoinExpireHalfAYearAfterTheLastOrder(string lastOrder, int left)
	{
		TestGame.Fresh();
		varMan.lastOrderCoinDate = lastOrder;
		varMan.bonusDataServer = "201603101200";
		varMan.numOfTicket = 10;
		Engine.LoadScene(8);
		TestGame.Frames(1);
		// Against this server time the first order lies 69 days back and the coins stay; the
		// second lies 283 days back, past 180, and the coins drop to 0.
		Assert.Equal(left, varMan.numOfTicket);
		Assert.Empty(Engine.Errors);
	}
}
