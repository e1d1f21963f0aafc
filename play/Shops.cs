// The garage (scene 5) and the shop (scene 8) beyond the scene table: what their scene files link (the machine frame, the
// status bars, the option slots, the buttons inside their windows, the shop's item buttons) and the prefabs they load
// (the list blocks under GUI/ and the machine parts under parts/).
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Shops
{
	// a list block: sprite, button, assemBtnParam, its "Label" and one more label ("breakLabel", shown for a broken part, or "category")
	public static void Block(GameObject g, string second)
	{
		g.AddComponent<UISprite>();
		g.AddComponent<UIButton>();
		g.AddComponent<assemBtnParam>();
		Host.Child(g, "Label", typeof(UILabel));
		Host.Child(g, second, typeof(UILabel)).GetComponent<UILabel>().enabled = second != "breakLabel";
	}

	// a machine part; a back unit turns its rolling piece, the arm weapons play their fire animation as the machine's
	// demo goes
	public static void Part(GameObject g)
	{
		if (g.name.EndsWith("_B")) Host.Child(g, "rolling", typeof(backRolling));
		bool left = g.name.EndsWith("_L"), right = g.name.EndsWith("_R");
		if (!left && !right) return;
		g.AddComponent<Animator>();
		partsAnim p = g.AddComponent<partsAnim>();
		p.fireActL = left;
		p.fireActR = right;
	}

	// a machine's part slots sit in its "inner" frame, which the parts' scripts climb to
	public static Transform Frame(assemBuild b)
	{
		Transform inner = b.transform.Find("inner") ?? Host.Child(b.gameObject, "inner").transform;
		foreach (FieldInfo f in typeof(assemBuild).GetFields().Where(f => f.FieldType == typeof(GameObject)))
			((GameObject)f.GetValue(b)).transform.SetParent(inner, false);
		return inner;
	}

	// the garage: the player's machine with the light trails of its back, one for each light colour (trail01..08, of which
	// offTrail lets the player's burn as it boosts), the status bars (a tweened sprite and its "Label"), the column
	// buttons, the option slots op01..op10 and the buttons of the repair and unlock windows
	public static void LinkGarage()
	{
		assemMain m = Host.Live<assemMain>();
		assemBuild b = Host.Live<assemBuild>();
		Frame(b);
		for (int i = 1; i <= 8; i++)
		{
			partsAnim trail = Host.Child(b.myBack, "trail0" + i, typeof(TrailRenderer), typeof(partsAnim), typeof(offTrail)).GetComponent<partsAnim>();
			trail.trailRen = trail.boostAct = true;
		}
		foreach (FieldInfo f in typeof(assemMain).GetFields().Where(f => f.Name.EndsWith("Bar")))
		{
			GameObject bar = (GameObject)f.GetValue(m);
			bar.AddComponent<UISprite>();
			bar.AddComponent<TweenWidth>();
			Host.Child(bar, "Label", typeof(UILabel));
		}
		foreach (string n in new[] { "01body", "01leg", "01back", "01left", "01right", "01assist", "01op" }) new GameObject(n, typeof(UISprite), typeof(UIButton));
		m.opPanelMain.AddComponent<TweenPosition>();
		for (int i = 1; i <= 10; i++)
		{
			GameObject op = Host.Child(m.opPanelMain, "op" + i.ToString("00"), typeof(UISprite), typeof(UIButton));
			Host.Child(op, "Label", typeof(UILabel));
			Host.Child(op, "batsu", typeof(UISprite));
		}
		m.breakPanelBtnMoney.transform.SetParent(m.breakPanel.transform, false);
		m.breakPanelBtnCoin.transform.SetParent(m.breakPanel.transform, false);
		m.unlockBtn.transform.SetParent(m.lockConfirmUIObj.transform, false);
		EventDelegate.Add(m.breakPanelBtnMoney.onClick, m.repearMoney);
		EventDelegate.Add(m.breakPanelBtnCoin.onClick, m.repearCoin);
		EventDelegate.Add(m.unlockBtn.onClick, m.unlockConfirmDecide);
	}

	// the shop: the item buttons 1..11 of the BaCoin list
	public static void LinkShop()
	{
		shopManage2 s = Host.Live<shopManage2>();
		for (int i = 1; i <= 11; i++)
		{
			GameObject item = Host.Child(s.itemGameObject, i.ToString(), typeof(UISprite), typeof(UIButton), typeof(shopButton));
			EventDelegate.Add(item.GetComponent<UIButton>().onClick, item.GetComponent<shopButton>().buttonAction);
		}
	}
}
