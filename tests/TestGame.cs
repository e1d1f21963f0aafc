using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using KiiCorp.Cloud.Storage;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as play/ does, on a new player: own PlayerPrefs folder, the cloud holding the server's content only, the game's statics as at launch.
public static class TestGame
{
	public static void Fresh()
	{
		// Each call gets its own empty folder, so no PlayerPrefs carry over from an earlier test.
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		// Static fields go back to zero or null before their initializers run again; open generic
		// types are skipped because their fields cannot be set.
		foreach (Type t in typeof(varMan).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f => !f.IsLiteral && !f.IsInitOnly))
				f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		foreach (Type t in typeof(varMan).Assembly.GetTypes().Where(t => t.TypeInitializer != null && !t.ContainsGenericParameters))
		{
			// The runtime runs a static constructor only once per type, so a direct call is
			// emitted to run it again.
			DynamicMethod init = new DynamicMethod("init", null, Type.EmptyTypes, t.Module, true);
			ILGenerator il = init.GetILGenerator();
			il.Emit(OpCodes.Call, t.TypeInitializer);
			il.Emit(OpCodes.Ret);
			((Action)init.CreateDelegate(typeof(Action)))();
		}
		Kii.Reset();
		Host.Setup();
	}

	public static void Start(int scene)
	{
		Fresh();
		Engine.LoadScene(scene);
	}

	public static T Find<T>() where T : Component { return UnityEngine.Object.FindObjectOfType<T>(); }
	// the tutorial's message window: its text while it is open
	public static string Message() { showMessage s = Find<showMessage>(); return s.messageGo.activeSelf ? s.messageGo.transform.Find("back/Label").GetComponent<UILabel>().text : null; }
	// the player steps through the window's messages once it has opened, until it closes
	public static void Messages()
	{
		Frames(4);
		// Stops after ten clicks so a window that never closes cannot hang the test.
		for (int i = 0; i < 10 && Message() != null; i++) Host.Run("click messageBtn.nextMessage");
	}
	// a device that writes decimals with a comma
	public static CultureInfo CommaDecimals()
	{
		// InvariantCulture is read-only; the clone can be changed.
		CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
		comma.NumberFormat.NumberDecimalSeparator = ",";
		comma.NumberFormat.NumberGroupSeparator = ".";
		return comma;
	}
	public static void Frames(int n) { Host.Frames(n); }
	/// <summary>
	/// One frame more than the rounded-up count. With a Step of 0.02, 0.05 seconds gives ceil(2.5)
	/// + 1 = 4 frames, and 0 seconds still gives one frame.
	/// </summary>
	public static void Seconds(float s) { Host.Frames((int)Math.Ceiling(s / Host.Step) + 1); }
}
