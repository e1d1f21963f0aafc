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
	public const float Step = 1f / 30f;

	// "object[#tag]:Script,Script" — a script written "-Script" starts disabled, an object written "!object" starts inactive
	public static readonly Dictionary<int, string[]> Scenes = new Dictionary<int, string[]>
	{
		{ 1, new[] { "lobbyMain:lobbyMain,PhotonView" } },
		{ 2, new[] { "gameSys:connects,PhotonView,-scManager,-racingManage,-UISc" } },
		{ 3, new[] { "gameSys:connects,PhotonView,-scManager,-racingManage,-UISc" } },
		{ 5, new[] { "gameSys:assemMain" } },
		{ 6, new[] { "mainMenu:mainMenu" } },
		{ 8, new[] { "shopManage:shopManage" } },
		{ 10, new[] { "gameSys:dictionaryMain" } },
		{ 12, new[] { "preLoadSc:preLoadSc" } },
	};

	// the scene names that the scripts compare
	public static readonly Dictionary<int, string> SceneNames = new Dictionary<int, string> { { 5, "assemble" } };

	// Resources path (or its folder) → the game scripts that the code reads from what it loads
	public static readonly Dictionary<string, string[]> Prefabs = new Dictionary<string, string[]>
	{
	};

	public static Type Script(string name)
	{
		return Type.GetType(name + ", Assembly-CSharp") ?? Type.GetType(name + ", Stubs") ?? Type.GetType("UnityEngine." + name + ", Stubs");
	}

	static GameObject Make(string entry)
	{
		string[] parts = entry.Split(':');
		string[] head = parts[0].TrimStart('!').Split('#');
		GameObject g = new GameObject(head[0]);
		if (head.Length > 1) g.tag = head[1];
		if (parts.Length > 1)
			foreach (string s in parts[1].Split(',').Where(s => s != ""))
			{
				Type t = Script(s.TrimStart('-'));
				if (t == null) { Debug.Log("no script " + s); continue; }
				Component c = g.AddComponent(t);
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
		if (SceneNames.TryGetValue(level, out sceneName)) Application.loadedLevelName = sceneName;
		if (Scenes.TryGetValue(level, out entries)) foreach (string e in entries) Make(e);
	}

	public static void Setup()
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.Reset();
		Engine.SceneLoader = Build;
		foreach (var p in Prefabs) Engine.Register(p.Key, p.Value.Select(Script).Where(t => t != null).ToArray());
	}

	public static void Start(int level = 6)
	{
		Setup();
		Engine.LoadScene(level);
	}

	public static void Frames(int n) { for (int i = 0; i < n && !Engine.quit; i++) Engine.Frame(Step); }

	// one typed line: click Component.method | key KeyCode down|up | frames N | quit
	public static bool Run(string line)
	{
		string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		switch (w[0])
		{
			case "click":
				string[] cm = w[1].Split('.');
				Type t = Script(cm[0]);
				Component target = t == null ? null : (Component)UnityEngine.Object.FindObjectOfType(t);
				MethodInfo m = t == null ? null : t.GetMethod(cm[1], BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null);
				if (target == null || m == null) Console.WriteLine("nothing to click: " + w[1]);
				else m.Invoke(target, null);
				Frames(1);
				break;
			case "key": Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1]), w.Length < 3 || w[2] == "down"); Frames(1); break;
			case "frames": Frames(int.Parse(w[1])); break;
			case "quit": return false;
			default: Console.WriteLine("click Component.method | key KeyCode down|up | frames N | quit"); break;
		}
		return !Engine.quit;
	}

	public static void Main(string[] args)
	{
		Start(args.Length > 0 ? int.Parse(args[0]) : 6);
		Frames(1);
		string line;
		while ((line = Console.ReadLine()) != null && Run(line)) { }
	}
}
