/*
 * Drives the main menu, its friend and mail panels and the glossary scene through TestGame, then
 * checks labels, saved cloud records and varMan state. Each test starts from TestGame.Fresh,
 * directly or through Menu or Start, so game statics and Kii are reset between tests. Menu sets
 * level and tutorial flags after that reset and before scene 6 loads, so the scene starts with
 * them. Records written by Friend and Save are read by the panels on loadData, and Frames or
 * Seconds must run before rows are checked. Most tests end by asserting that Engine.Errors stayed
 * empty.
 */
using System.Linq;
using KiiCorp.Cloud.Storage;
using UnityEngine;
using Xunit;

// Friends, mail and the tutorial messages of the main menu (scene 6) and the glossary (scene 10), as play/ builds them.
public class SocialTests
{
	// the main menu of a player as the test set it, its first frame run
	static void Menu(int lv = 1, string flags = "000000")
	{
		// Fresh resets every static to its default and reruns static initializers, so the varMan
		// assignments below must come after it or they would be wiped.
		TestGame.Fresh();
		varMan.playerLv = lv;
		// Splits the flag string into one string per character, e.g. "140000" becomes
		// {"1","4","0","0","0","0"}, which is the array form tutorialFlag is indexed in
		// (tutorialFlag[3] below).
		varMan.tutorialFlag = flags.Select(c => c.ToString()).ToArray();
		Engine.LoadScene(6);
		TestGame.Frames(1);
	}

	static void Save(KiiBucket bucket, params object[] fields)
	{
		KiiObject o = bucket.NewKiiObject();
		// Fields alternate key and value, so the count must be even: with ("a", 1, "b") the loop
		// reaches i = 2 and reads fields[3], which throws.
		for (int i = 0; i < fields.Length; i += 2) o[(string)fields[i]] = fields[i + 1];
		o.Save();
	}

	static void Friend(string id, string name, int lv, int prize)
	{
		Save(KiiUser.CurrentUser.Bucket("myFriendData"), "friendid", id, "friendName", name);
		Save(Kii.Bucket("userData"), "userID", id, "name", name, "lv", lv, "smoney", prize);
	}

	static string Text(Transform t, string child) { return t.Find(child).GetComponent<UILabel>().text; }
	/// <summary>
	/// Names of the singleBtn children in hierarchy order, which is the on-screen row order the
	/// assertions compare against.
	/// </summary>
	static string[] Rows(Component list) { return list.GetComponentsInChildren<singleBtn>().Select(b => b.name).ToArray(); }
	static void Click(Transform t, string child) { t.Find(child).GetComponent<UIButton>().OnClick(); }
	/// <summary>
	/// The 0.2 second wait lets the window show the next message before the caller reads it.
	/// </summary>
	static void Next() { TestGame.Find<messageBtn>().nextMessage(); TestGame.Seconds(0.2f); }
	/// <summary>
	/// Single throws when the part bucket has zero or several records of that type, so each call
	/// also checks there is exactly one.
	/// </summary>
	static string Part(string type, string no) { return (string)KiiUser.CurrentUser.Bucket("myPartsData").Query(new KiiQuery(KiiClause.Equals("name", type))).Single()[no]; }

	[Fact]
	public void FriendListShowsASavedFriendAndItsDetailThenDeletesIt()
	{
		Menu();
		Friend("f1", "Rival", 7, 5000);
		menuFriend f = TestGame.Find<menuFriend>();
		f.loadData();
		TestGame.Frames(2);
		Assert.Equal(new[] { "1" }, Rows(f));
		Assert.Equal("Rival", Text(f.transform, "1/name"));
		Assert.False(f.nonFriendObj.activeSelf);
		Click(f.transform, "1");
		Assert.Equal(new[] { "Rival", "プレイヤーレベル # 7", "シーズン獲得賞金 # 5000bm", "シーズンランク # 4位" }, new[] { f.infoTitle.text, f.lvLabel.text, f.prizeLabel.text, f.devLavel.text });
		f.showDeleteConfirm();
		f.friendDelete();
		Assert.False(f.deleteConfirm.activeSelf);
		// The cloud record is gone right after friendDelete, before the panel is refreshed.
		Assert.Empty(KiiUser.CurrentUser.Bucket("myFriendData").Query(new KiiQuery()));
		TestGame.Seconds(4);
		f.deletePanel();
		f.loadData();
		TestGame.Seconds(4);
		Assert.Empty(Rows(f));
		Assert.True(f.nonFriendObj.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MailListShowsTheMailsOfThePlayersLevelAndOpensOne()
	{
		Menu(3);
		menuMail m = TestGame.Find<menuMail>();
		m.loadData();
		TestGame.Seconds(1.5f);
		// At level 3 exactly three mails are listed, newest number first.
		Assert.Equal(new[] { "3", "2", "1" }, Rows(m));
		Assert.Equal(new[] { "Mail 02", "B.A.S.C." }, new[] { Text(m.transform, "2/name"), Text(m.transform, "2/detail") });
		Click(m.transform, "2");
		Assert.Equal(2, m.selectedNumber);
		Assert.Equal(new[] { "Mail 02　from : B.A.S.C.", "Mail 02", "添付　＃　なし" }, new[] { m.infoTitle.text, m.infoLabel.text, m.prizeLabel.text });
		Assert.False(m.presentBtn.activeSelf);
		Assert.Equal("logoBasc", m.mapImage.spriteName);
		Click(m.transform, "3");	// every third mail carries an attachment
		Assert.Equal("添付　＃　あり", m.prizeLabel.text);
		Assert.True(m.presentBtn.activeSelf);
		varMan.playerExp = 1000000;
		m.getPresent();
		// Receiving the present with enough experience raises the level from 3 to 4.
		Assert.Equal(4, varMan.playerLv);
		varMan.playerLv = config.levelCap;	// every mail, the 39th row too
		m.deletePanel();
		m.loadData();
		TestGame.Seconds(3.5f);
		// At the level cap the list holds rows 39 down to 1.
		Assert.Equal(Enumerable.Range(1, 39).Reverse().Select(n => n.ToString()), Rows(m));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void StarterPartsComeWithTheMessageAfterTheFirstLocalRace()
	{
		Menu(3, "140000");
		Assert.Equal("Message 64", TestGame.Message());
		Next();
		Assert.Equal("Message 65", TestGame.Message());
		Next();
		Assert.Null(TestGame.Message());
		// Reading both starter messages sets the fourth flag character to "1" and fills slot 1 of
		// every part type with "00".
		Assert.Equal("1", varMan.tutorialFlag[3]);
		foreach (string type in new[] { "body", "leg", "back", "left", "right", "sub" }) Assert.Equal("00", Part(type, "1"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void GlossaryOpenedFromTheMenuShowsAMachineAndAWeaponEntry()
	{
		Menu();
		TestGame.Find<mainMenu>().loadDictionary();
		TestGame.Frames(2);
		Assert.Equal(10, Application.loadedLevel);
		Assert.Equal("Message 92", TestGame.Message());	// the glossary's first opening
		dictionaryMain d = TestGame.Find<dictionaryMain>();
		Click(d.panel01.transform, "3");
		Assert.Equal(new[] { "Body 03", "Body 03", "0303030101" }, new[] { d.nameGo.text, d.detailGo.text, d.buildSc.dicPartsCode });
		d.btacWepMain();
		TestGame.Frames(1);
		// Before a category is chosen the weapon list holds 8 rows; after row 2 is clicked it
		// holds 17.
		Assert.Equal(8, d.parentObj.transform.childCount);
		Assert.Equal("SMG", Text(d.parentObj.transform, "2/category"));
		Click(d.parentObj.transform, "2");
		TestGame.Frames(1);
		Assert.Equal(17, d.parentObj.transform.childCount);
		Assert.Equal("w12", d.parentObj.transform.Find("12").GetComponent<UISprite>().spriteName);
		Click(d.parentObj.transform, "12");
		Assert.Equal("Weapon 12", d.nameGo.text);
		Assert.Equal("0303031212", d.buildSc.dicPartsCode);
		d.btacBack();
		TestGame.Frames(1);
		Assert.Equal(6, Application.loadedLevel);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AnInvitationBecomesAFriendOnceAndACampaignInvitationPays()
	{
		TestGame.Fresh();
		// The stamp is the current minute in yyyyMMddHHmm form.
		varMan.bonusData = System.DateTime.Now.ToString("yyyyMMddHHmm");
		for (int i = 0; i < 2; i++) Save(Kii.Bucket("friendData"), "myid", varMan.kiiUserName, "friendid", "f2", "friendName", "Host", "campain", "1");
		Engine.LoadScene(6);
		TestGame.Frames(1);
		int money = varMan.playerMoney;
		Engine.LoadScene(6);
		TestGame.Frames(1);
		Assert.Equal("Host", KiiUser.CurrentUser.Bucket("myFriendData").Query(new KiiQuery()).Single()["friendName"]);
		Assert.Empty(Kii.Bucket("friendData").Query(new KiiQuery()));
		Assert.Equal(money, varMan.playerMoney);
		Assert.Equal(10000 + 20000, money);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FriendMatchTakesTheSelectedFriendToTheLobby()
	{
		Menu();
		Friend("f1", "Rival", 7, 5000);
		Friend("f2", "Other", 2, 100);
		menuFriend f = TestGame.Find<menuFriend>();
		f.loadData();
		TestGame.Seconds(1);
		Assert.Equal(new[] { "Rival", "Other" }, new[] { Text(f.transform, "1/name"), Text(f.transform, "2/name") });
		Click(f.transform, "2");
		Assert.Equal("Other", f.infoTitle.text);
		f.decideMission();
		TestGame.Frames(1);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(2, varMan.onlineMatchType);
		Assert.Equal("f2", btlUImanage.friendID);
	}

	// the first message that the main menu shows for the tutorial state; null: none
	[Theory]
	[InlineData("000000", 1, "Message 09")]
	[InlineData("100000", 1, "Message 34")]
	[InlineData("110000", 1, "Message 42")]
	[InlineData("140100", 4, "Message 67")]
	[InlineData("140100", 3, null)]
	public void TheMenuShowsTheMessagesOfTheTutorialStep(string flags, int lv, string first)
	{
		// Menu runs one frame, so the message checked is the first one the window shows for these
		// flags and level.
		Menu(lv, flags);
		Assert.Equal(first, TestGame.Message());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void NewPlayerMessagesRunToTheEndAndTheMailTutorialShowsTheLast()
	{
		Menu();
		Next();
		Next();
		Assert.Equal("Message 11", TestGame.Message());
		Next();
		Assert.Null(TestGame.Message());
		TestGame.Find<mainMenu>().btacRaceMain();
		TestGame.Seconds(0.2f);
		Assert.Equal("Message 12", TestGame.Message());
		Next();
		Assert.Null(TestGame.Message());
		TestGame.Find<menuMail>().canselMail();
		// Cancelling the mail panel after the last tutorial message leaves showMessage.tmpNum at
		// 2.
		Assert.Equal(2, showMessage.tmpNum);
	}

	[Fact]
	public void TheLastMessageAfterTheFirstRequestSwapsALeg()
	{
		Menu(1, "100000");
		// Three Next calls go past the last message, which closes the window and writes "90" to
		// slot 2 of the leg record.
		for (int i = 0; i < 3; i++) Next();
		Assert.Null(TestGame.Message());
		Assert.Equal("90", Part("leg", "2"));
	}

	[Fact]
	public void GlossaryListsAssistsByKindOptionsAndFeatures()
	{
		TestGame.Start(10);
		TestGame.Frames(1);
		dictionaryMain d = TestGame.Find<dictionaryMain>();
		d.btacSubMain();
		TestGame.Frames(1);
		// The Label texts of the first four assist kind rows, in row order.
		Assert.Equal(new[] { "19", "09", "09", "05" }, Enumerable.Range(1, 4).Select(i => Text(d.parentObj.transform, i + "/Label")));
		Click(d.parentObj.transform, "4");
		TestGame.Frames(1);
		Click(d.parentObj.transform, "40");
		Assert.Equal("Assist 40", d.nameGo.text);
		d.btacOpMain();
		TestGame.Frames(1);
		Assert.Equal(28, d.parentObj.transform.childCount);
		Click(d.parentObj.transform, "5");
		Assert.Equal("Option 05", d.nameGo.text);
		d.btacSpMain();
		TestGame.Frames(1);
		Assert.False(d.panel02.activeSelf);
		Click(d.panel03.transform, "2");
		// After row 2 of panel 3 is clicked, only the second content object is active.
		Assert.Equal(new[] { false, true, false }, d.p3Contents.Select(g => g.activeSelf));
		Assert.Empty(Engine.Errors);
	}
}
