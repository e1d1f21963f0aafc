// The friends, mail and tutorial messages of the main menu (scene 6) and the glossary (scene 10) beyond the scene table:
// what their scene files link, the rows and blocks they load, and the sound player's prefab with its numbered clips.
using System;
using System.Linq;
using UnityEngine;

public static class Social
{
	// a friend (2) or mail (1) row: sprite, button, the singleBtn that tells the list its row, the labels "name" and "detail"
	public static Action<GameObject> Row(int type)
	{
		return g =>
		{
			g.AddComponent<UISprite>();
			g.AddComponent<UIButton>();
			g.AddComponent<singleBtn>().type = type;
			g.AddComponent<RowClick>();
			Host.Child(g, "name", typeof(UILabel));
			Host.Child(g, "detail", typeof(UILabel));
		};
	}

	// the prefab's onClick: singleBtn.btnAction comes before what the list adds
	class RowClick : MonoBehaviour
	{
		void Awake() { EventDelegate.Add(GetComponent<UIButton>().onClick, GetComponent<singleBtn>().btnAction); }
	}

	// a glossary block: sprite, button, dicBtn, its "Label" and, for a title, the "category" label
	public static void Block(GameObject g, bool title)
	{
		g.AddComponent<UISprite>();
		g.AddComponent<UIButton>();
		g.AddComponent<dicBtn>();
		Host.Child(g, "Label", typeof(UILabel));
		if (title) Host.Child(g, "category", typeof(UILabel));
	}

	// the sound player: the clips by number, as many as the scripts ask for
	public static void Sound(GameObject g)
	{
		SoundManager s = g.AddComponent<SoundManager>();
		s.seArray = Clips("se", 25);
		s.voiceArray = Clips("voice", 78);
		s.bgmArray = Clips("bgm", 7);
	}

	static AudioClip[] Clips(string kind, int n) { return Enumerable.Range(0, n).Select(i => new AudioClip { name = kind + i }).ToArray(); }

	// the main menu: the lists' sliding panels
	public static void LinkMenu()
	{
		Host.Live<menuFriend>().mainPanel.AddComponent<TweenPosition>();
		Host.Live<menuMail>().mainPanel.AddComponent<TweenPosition>();
	}

	// the tutorial's message window (race, garage, main menu, shop, glossary): its text "back/Label" and its next button
	public static void LinkMessage()
	{
		GameObject window = Host.Live<showMessage>().messageGo;
		Host.Child(Host.Child(window, "back"), "Label", typeof(UILabel));
		Host.Child(window, "next", typeof(messageBtn));
	}

	// the glossary: its sample machine (built from dicPartsCode, its legs posed for the machine shown), the machine buttons
	// 1..23 on the first panel, three features and their buttons on the third
	public static void LinkGlossary()
	{
		dictionaryMain d = Host.Live<dictionaryMain>();
		d.buildSc.rank = 7;
		Host.Live<menuPlayerAnim>().dictSw = true;
		for (int i = 1; i <= 23; i++)
		{
			dicBtn b = Host.Child(d.panel01, i.ToString(), typeof(UISprite), typeof(UIButton), typeof(dicBtn)).GetComponent<dicBtn>();
			EventDelegate.Add(b.GetComponent<UIButton>().onClick, b.dicMachineBtn);
		}
		d.p3Contents = new GameObject[3];
		for (int i = 1; i <= 3; i++)
		{
			Host.Child(d.panel03, i.ToString(), typeof(UISprite), typeof(UIButton), typeof(dicBtn));
			d.p3Contents[i - 1] = Host.Child(d.panel03, "feature" + i);
		}
	}
}
