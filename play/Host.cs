// The start: plays Unity's part for the game's scripts, and no more. It holds the scene table (scene number → the
// objects and the game scripts that the code puts in them) and the prefab table for Resources, runs frames at a fixed
// step and turns typed lines into what a player does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// Every frame advances game time by this step, so 30 frames make one second and a 3.5 s timer
	/// needs about 105 frames.
	/// </summary>
	public const float Step = 1f / 30f;

	// "object[#tag]:Script,Script" — a script written "-Script" starts disabled, an object written "!object" starts inactive,
	// "parent/object" is a child of an object built before it; a GameObject or Transform field named like an object of the
	// scene points at it (a scene file's reference)
	public static readonly Dictionary<int, string[]> Scenes = new Dictionary<int, string[]>
	{
		{ 1, new[] { "lobbyMain:lobbyMain,PhotonView" } },
		{ 2, new[] { "photonPrefabLoader:photonPrefabLoader" } },
		{ 3, Race.Scene },
		{ 5, new[] {
			"gameSys:assemMain",
			"assemFrame:assemBuild",
			"assemFrame/inner:assemAnim",
			"parentObj:UIScrollView",
			"opPanelMain",
			"MainPanelTwo",
			"MainPanelTwo/leftArea",
			"!breakPanel",
			"!breakFailedPanel",
			"!overWeightAlertMain",
			"!lockUIobj",
			"!controlLockObj",
			"!lockConfirmUIObj",
			"viewCamera:Camera,pinchInOut",
			"showMessage:showMessage",
			"!messageGo",
		} },
		{ 6, new[] {
			"gameSys:mainMenu",
			"!keyAsgnWindow:keyConfig",
			"basicColObject",
			"basicColObject/01:paintBtn",
			"basicColObject/02:paintBtn",
			"basicColObject/03:paintBtn",
			"!lightColObject",
			"lightColObject/1:paintBtn",
			"lightColObject/2:paintBtn",
			"lightColObject/3:paintBtn",
			"lightColObject/4:paintBtn",
			"lightColObject/5:paintBtn",
			"lightColObject/6:paintBtn",
			"lightColObject/7:paintBtn",
			"lightColObject/8:paintBtn",
			"!messageGoMain",
			"!updataObj",
			"!endGameObj",
			"!loginBonusObj",
			"!polutionAlert",
			"!seazonResetAlert",
			"!breakAlert",
			"singleScroll:menuSingle",
			"friendScroll:menuFriend",
			"mailScroll:menuMail",
			"showMessage:showMessage",
			"!messageGo",
			"!machineFrame",
			"machineFrame/inner:Animator,menuPlayerAnim",
			"!mainUI",
			"ctrlLock:ctrlLock",
			"ads:adsController",
		} },
		{ 8, new[] {
			"gameSys:shopManage2",
			"shopManage:shopManage",	// the old parts shop, which takes itself out on Awake
			"itemGameObject",
			"itemTitle",
			"!machineGameObject",
			"!machineTitle",
			"showMessage:showMessage",
			"!messageGo",
		} },
		{ 10, new[] { "gameSys:dictionaryMain", "buildSc:assemBuild", "buildSc/inner:Animator,menuPlayerAnim", "showMessage:showMessage", "!messageGo" } },
		{ 12, new[] {
			"preLoadSc:preLoadSc",
			"!loadTextSalve:TweenAlpha,TweenPosition",
			"!loadTextOnline:TweenAlpha,TweenPosition",
			"!mainPanelSalvege:rsSalve",
			"!mainPanelOnline:rsOnline",
			"!machineSelectGo",
			"!playerModel:assemBuild",
		} },
	};

	// the scene names that the scripts compare
	public static readonly Dictionary<int, string> SceneNames = new Dictionary<int, string> { { 5, "assemble" } };

	// Resources path (or its folder) → a prefab with its children and the game scripts that the code reads from it
	public static readonly Dictionary<string, Action<GameObject>> Builders = new Dictionary<string, Action<GameObject>>
	{
		{ "gui/singleRowBack", g => Row(g, typeof(singleBtn)) },
		{ "GUI/commonBlock", g => Shops.Block(g, "breakLabel") },
		{ "GUI/titleBlock", g => Shops.Block(g, "category") },
		{ "GUI/titleBlockJkr", g => Shops.Block(g, "category") },
		{ "parts", Shops.Part },
		{ "gui/friendRow", Social.Row(2) },
		{ "gui/mailRowBack", Social.Row(1) },
		{ "GUI/dicBlock", g => Social.Block(g, false) },
		{ "GUI/dicTitleBlock", g => Social.Block(g, true) },
		{ "SoundManager", Social.Sound },
	};

	// what a scene file links and the table can't say (array elements, components on the objects that fields point at),
	// made when the scene wakes, after the engine has filled the fields
	public static readonly List<KeyValuePair<int, Action>> Links = new List<KeyValuePair<int, Action>>
	{
		new KeyValuePair<int, Action>(12, LinkPreLoad),
		new KeyValuePair<int, Action>(3, Race.SceneMap),
		new KeyValuePair<int, Action>(3, () => Live<physicsTest>().baseCoe = 1f),
		new KeyValuePair<int, Action>(6, () => Live<menuSingle>().mainPanel.AddComponent<TweenPosition>()),
		new KeyValuePair<int, Action>(6, () => Elements(Live<ctrlLock>())),
		new KeyValuePair<int, Action>(6, () => { mainMenu m = Live<mainMenu>(); EventDelegate.Add(m.clkUnlockBtn.onClick, m.paintUnlock); }),
		new KeyValuePair<int, Action>(5, Shops.LinkGarage),
		new KeyValuePair<int, Action>(8, Shops.LinkShop),
		new KeyValuePair<int, Action>(10, () => Shops.Frame(Live<assemBuild>())),
		new KeyValuePair<int, Action>(12, () => Shops.Frame(Live<assemBuild>())),
		new KeyValuePair<int, Action>(6, Social.LinkMenu),
		new KeyValuePair<int, Action>(10, Social.LinkGlossary),
		new KeyValuePair<int, Action>(3, Social.LinkMessage),
		new KeyValuePair<int, Action>(5, Social.LinkMessage),
		new KeyValuePair<int, Action>(6, Social.LinkMessage),
		new KeyValuePair<int, Action>(8, Social.LinkMessage),
		new KeyValuePair<int, Action>(10, Social.LinkMessage),
	};

	class Linker : MonoBehaviour
	{
		/// <summary>
		/// Build sets this right after AddComponent, and Awake runs the Links entries with this
		/// key.
		/// </summary>
		public int level;
		/// <summary>
		/// Entries run in list order, so on level 12 LinkPreLoad runs before Shops.Frame.
		/// </summary>
		void Awake() { foreach (var l in Links.Where(l => l.Key == level)) l.Value(); }
	}

	// a child object of a prefab or a scene object, with its scripts
	public static GameObject Child(GameObject parent, string name, params Type[] types)
	{
		GameObject g = new GameObject(name, types);
		// With worldPositionStays false, the child keeps its local position, rotation and scale
		// relative to the parent.
		g.transform.SetParent(parent.transform, false);
		return g;
	}

	/// <summary>
	/// Returns the first component of type T, or null. There is no activeness filter, so
	/// LinkPreLoad still finds rsSalve, which scene 12 builds inactive.
	/// </summary>
	public static T Live<T>() where T : Component { return Engine.AllObjects().Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null); }

	// a list row: sprite, button, its script and the labels "name" and "detail"
	static void Row(GameObject g, Type script)
	{
		g.AddComponent<UISprite>();
		g.AddComponent<UIButton>();
		g.AddComponent(script);
		foreach (string n in new[] { "name", "detail" }) Child(g, n, typeof(UILabel));
	}

	// each element of the arrays that are still empty gets an object of its own, named after the field
	static void Elements(Component c)
	{
		// Only public fields are used. An array field must already be allocated, because its
		// length decides how many objects are made; elements that are already set are kept.
		foreach (FieldInfo f in c.GetType().GetFields().Where(f => f.FieldType.IsArray && typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType.GetElementType())))
		{
			Array a = (Array)f.GetValue(c);
			for (int i = 0; i < a.Length; i++)
				if (a.GetValue(i) == null)
				{
					// The name is the field name plus the index, e.g. "tutorialLockBtn0", and the
					// object has no parent.
					GameObject g = new GameObject(f.Name + i);
					// A GameObject element takes the object itself; any other element type gets a
					// new component of that type on it.
					a.SetValue(f.FieldType.GetElementType() == typeof(GameObject) ? g : (object)g.AddComponent(f.FieldType.GetElementType()), i);
				}
		}
	}

	// the pre-race load: the mission select's class cards (selectClass01..15, selectClassJKR), stars and mission cards,
	// each button calling what its scene file names
	static void LinkPreLoad()
	{
		rsSalve s = Live<rsSalve>();
		// This is allocated before Elements so that Elements fills four buttons.
		s.tutorialLockBtn = new UIButton[4];
		Elements(s);
		for (int i = 0; i < s.classCard.Length; i++)
			EventDelegate.Add(s.classCard[i].onClick, (Action)Delegate.CreateDelegate(typeof(Action), s, i < 15 ? "selectClass" + (i + 1).ToString("00") : "selectClassJKR"));
		foreach (GameObject g in s.leftCard)
		{
			UIButton b = g.AddComponent<UIButton>();
			// This is added before refreshCardDetail, so the card's own action comes first in
			// onClick.
			EventDelegate.Add(b.onClick, g.AddComponent<starBtn>().cardBtnAct);
			EventDelegate.Add(b.onClick, s.refreshCardDetail);
		}
		for (int i = 0; i < s.starContainer.Length; i++)
		{
			starBtn b = s.starContainer[i].gameObject.AddComponent<starBtn>();
			// Star numbers start at 1: starContainer[0] gets 1.
			b.myNumber = i + 1;
			EventDelegate.Add(s.starContainer[i].onClick, b.starBtnAct);
		}
	}

	public static Type Script(string name)
	{
		// The game assembly is searched first, so a game class hides a stub of the same name;
		// "Camera" falls through to UnityEngine.Camera in Stubs. Returns null when nothing
		// matches.
		return Type.GetType(name + ", Assembly-CSharp") ?? Type.GetType(name + ", Stubs") ?? Type.GetType("UnityEngine." + name + ", Stubs");
	}

	static GameObject Make(string entry, Dictionary<string, GameObject> built)
	{
		string[] parts = entry.Split(':');
		// The "!" is stripped before the tag split, so "!name#tag" works; the inactive check reads
		// the untrimmed entry.
		string[] head = parts[0].TrimStart('!').Split('#');
		string[] path = head[0].Split('/');
		GameObject g = new GameObject(path[path.Length - 1]);
		// Only the first path segment is looked up. That object must come earlier in the list, or
		// this throws KeyNotFoundException.
		if (path.Length > 1) g.transform.SetParent(built[path[0]].transform, false);
		// Objects are keyed by the last segment, so a later object of the same name replaces an
		// earlier one for parent lookup and field linking.
		built[g.name] = g;
		if (head.Length > 1) g.tag = head[1];
		if (parts.Length > 1)
			foreach (string s in parts[1].Split(',').Where(s => s != ""))
			{
				Type t = Script(s.TrimStart('-'));
				// An unknown script is logged and skipped; the object is still built.
				if (t == null) { Debug.Log("no script " + s); continue; }
				Component c = g.AddComponent(t);
				// A script written with "-" must be a Behaviour, or the cast throws.
				if (s.StartsWith("-")) ((Behaviour)c).enabled = false;
			}
		if (parts[0].StartsWith("!")) g.SetActive(false);
		return g;
	}

	public static void Build(int level)
	{
		Console.WriteLine("== scene " + level);
		string[] entries;
		string sceneName;
		// Levels without a name leave loadedLevelName as it was.
		if (SceneNames.TryGetValue(level, out sceneName)) Application.loadedLevelName = sceneName;
		// The Linker is made before the scene's objects, and only when the level has Links.
		if (Links.Any(l => l.Key == level)) new GameObject("links").AddComponent<Linker>().level = level;
		Dictionary<string, GameObject> built = new Dictionary<string, GameObject>();
		// An unknown level builds nothing beyond the Linker.
		if (Scenes.TryGetValue(level, out entries)) foreach (string e in entries) Make(e, built);
		GameObject o;
		// This fills public or [SerializeField] GameObject and Transform fields that are still
		// null and whose name matches a built object. Other field types and fields already set
		// stay as they are. Private fields declared in a base class are not listed by GetFields.
		foreach (Component c in built.Values.SelectMany(x => x.GetComponents<Component>()))
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && f.GetValue(c) == null && built.TryGetValue(f.Name, out o))
					if (f.FieldType == typeof(GameObject)) f.SetValue(c, o);
					else if (f.FieldType == typeof(Transform)) f.SetValue(c, o.transform);
	}

	public static void Setup()
	{
		// Invariant culture makes float.Parse and ToString use "." on any machine, so a saved time
		// like "12.5" reads back the same.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Reset comes first so that a second Setup starts from empty tables.
		Engine.Reset();
		Engine.SceneLoader = Build;
		Drones.Register();
		Race.Register();
		foreach (var b in Builders) Engine.Register(b.Key, b.Value);
	}

	public static void Start(int level = 6)
	{
		Setup();
		Engine.LoadScene(level);
	}

	/// <summary>
	/// Stops early once the game asks to quit.
	/// </summary>
	public static void Frames(int n) { for (int i = 0; i < n && !Engine.quit; i++) Engine.Frame(Step); }

	// what physics sends to A's scripts when the live objects A and B meet: OnTriggerEnter with B's collider where either is
	// a trigger, else OnCollisionEnter
	public static void Touch(GameObject a, GameObject b)
	{
		Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
		// The contact is a trigger if either collider is one; a missing collider on B is passed on
		// as null.
		bool trigger = (ca != null && ca.isTrigger) || (cb != null && cb.isTrigger);
		// Only A's scripts are told; call again with A and B swapped to reach the other side.
		foreach (MonoBehaviour c in a.GetComponents<MonoBehaviour>())
			if (trigger) Engine.Send(c, "OnTriggerEnter", cb);
			else Engine.Send(c, "OnCollisionEnter", new Collision { gameObject = b });
	}

	// the screen: active labels that hold text, the clips that play, the machines in the race
	static void Show()
	{
		// Labels are shown only for active objects, while sounds are listed whether or not their
		// object is active.
		foreach (UILabel l in Engine.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<UILabel>()).Where(l => l.enabled && l.text != ""))
			Console.WriteLine(l.name + ": " + l.text);
		foreach (AudioSource a in Engine.AllObjects().SelectMany(g => g.GetComponents<AudioSource>()).Where(a => a.isPlaying && a.clip != null))
			Console.WriteLine("sound " + a.clip.name);
		foreach (string tag in new[] { "myPlayer", "Player", "drone", "boss" })
			foreach (GameObject g in GameObject.FindGameObjectsWithTag(tag)) Console.WriteLine(tag + " " + g.name);
	}

	/// <summary>
	/// Gives a path with a slash before each segment, e.g. "/assemFrame/inner"; null gives "".
	/// </summary>
	static string PathOf(Transform t) { return t == null ? "" : PathOf(t.parent) + "/" + t.name; }

	// the live object of that name or path's end, the newest first (a shot just fired is named after its machine)
	static GameObject Named(string name)
	{
		// The leading slash makes matches cover whole segments: "inner" finds "/buildSc/inner",
		// but "Frame/inner" does not find "/assemFrame/inner".
		GameObject g = Engine.AllObjects().Reverse().FirstOrDefault(x => x.activeInHierarchy && PathOf(x.transform).EndsWith("/" + name));
		if (g == null) Console.WriteLine("no live object " + name);
		return g;
	}

	// one typed line: click Component.method [OBJECT] | type OBJECT TEXT | show | touch A B | key KeyCode down|up | frames N | quit
	public static bool Run(string line)
	{
		// Runs of spaces count as one separator.
		string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// A blank line is ignored and keeps the session going.
		if (w.Length == 0) return true;
		KeyCode key = KeyCode.None;
		int n = 0;
		// a line short of its words, a click with no method, an unknown key or a count that is no number gets the list of lines
		if (w.Length < (w[0] == "touch" ? 3 : w[0] == "show" || w[0] == "quit" ? 1 : 2) || (w[0] == "click" && w[1].Split('.').Length < 2)
			|| (w[0] == "key" && !Enum.TryParse(w[1], out key)) || (w[0] == "frames" && !int.TryParse(w[1], out n))) w = new[] { "?" };
		switch (w[0])
		{
			case "click":
				string[] cm = w[1].Split('.');
				Type t = Script(cm[0]);
				GameObject on = w.Length > 2 ? Named(w[2]) : null;
				// When an object is named, only its component counts, and an unknown name clicks
				// nothing. Without a name, the first object of the type is used.
				Component target = t == null ? null : on != null ? on.GetComponent(t) : w.Length > 2 ? null : (Component)UnityEngine.Object.FindObjectOfType(t);
				// Only public, parameterless instance methods can be clicked.
				MethodInfo m = t == null ? null : t.GetMethod(cm[1], BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null);
				if (target == null || m == null) Console.WriteLine("nothing to click: " + w[1]);
				else
					try { m.Invoke(target, null); }
					catch (TargetInvocationException e) { Engine.Errors.Add(e.InnerException); Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
				// A frame runs even when nothing was clicked.
				Frames(1);
				break;
			case "type":
				GameObject field = Named(w[1]);
				// Words are rejoined with single spaces; "type OBJECT" with no text sets "".
				string text = string.Join(" ", w.Skip(2));
				// Both components are set when the object has both.
				if (field != null && field.GetComponent<UIInput>() != null) field.GetComponent<UIInput>().value = text;
				if (field != null && field.GetComponent<UILabel>() != null) field.GetComponent<UILabel>().text = text;
				Frames(1);
				break;
			case "show": Show(); break;
			case "touch":
				GameObject a = Named(w[1]), b = Named(w[2]);
				if (a != null && b != null) Touch(a, b);
				Frames(1);
				break;
			// Without "down" or "up", the key is pressed.
			case "key": Input.SetKey(key, w.Length < 3 || w[2] == "down"); Frames(1); break;
			case "frames": Frames(n); break;
			case "quit": return false;
			default: Console.WriteLine("click Component.method [OBJECT] | type OBJECT TEXT | show | touch A B | key KeyCode down|up | frames N | quit"); break;
		}
		// Returning false ends Main's loop once the game quits.
		return !Engine.quit;
	}

	// the account that the title scene (not in the sources) signs up holds the starter parts
	public static void Launch(int level)
	{
		// Starter parts are written before the first scene's scripts read them.
		varMan.basicPartsAdd();
		Start(level);
		// One frame runs so that the scene's Start and first Update have happened before the first
		// typed line.
		Frames(1);
	}

	public static void Main(string[] args)
	{
		// A non-numeric argument makes int.Parse throw; with no argument, scene 6 starts.
		Launch(args.Length > 0 ? int.Parse(args[0]) : 6);
		string line;
		// The loop ends at end of input or when Run returns false.
		while ((line = Console.ReadLine()) != null && Run(line)) { }
	}
}
