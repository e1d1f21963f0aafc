// Stand-in for Unity's Input: there is no device, so keys, axes, buttons, touches and the mouse are what the host or a test sets.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static HashSet<int> buttons = new HashSet<int>();
		public static List<Touch> touches = new List<Touch>();
		public static Vector3 mousePosition, acceleration;

		public static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed && held.Add(key)) down.Add(key);
			if (!pressed) held.Remove(key);
		}
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
		public static void SetMouseButton(int button, bool pressed) { if (pressed) buttons.Add(button); else buttons.Remove(button); }
		internal static void EndFrame() { down.Clear(); }
		internal static void Clear() { held.Clear(); down.Clear(); axes.Clear(); buttons.Clear(); touches.Clear(); mousePosition = acceleration = Vector3.zero; }

		public static bool GetKey(KeyCode key) { return held.Contains(key) || held.Contains(Joystick1(key)); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key) || down.Contains(Joystick1(key)); }
		// JoystickButtonN is button N of any joystick, so joystick 1's button N counts too
		static KeyCode Joystick1(KeyCode key) { return key >= KeyCode.JoystickButton0 && key <= KeyCode.JoystickButton14 ? key + (KeyCode.Joystick1Button0 - KeyCode.JoystickButton0) : key; }
		// as Unity's default axes, the arrow keys move "Horizontal" and "Vertical" unless a value is set
		public static float GetAxis(string axisName)
		{
			float v;
			if (axes.TryGetValue(axisName, out v)) return v;
			if (axisName == "Horizontal") return (GetKey(KeyCode.RightArrow) ? 1f : 0f) - (GetKey(KeyCode.LeftArrow) ? 1f : 0f);
			if (axisName == "Vertical") return (GetKey(KeyCode.UpArrow) ? 1f : 0f) - (GetKey(KeyCode.DownArrow) ? 1f : 0f);
			return 0f;
		}
		public static bool GetMouseButton(int button) { return buttons.Contains(button); }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
	}

	public enum KeyCode
	{
		None, Space, UpArrow, DownArrow, LeftArrow, RightArrow, Escape, C, E, I, Q, X, Z,
		JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5, JoystickButton6, JoystickButton7,
		JoystickButton8, JoystickButton9, JoystickButton10, JoystickButton11, JoystickButton12, JoystickButton13, JoystickButton14,
		Joystick1Button0, Joystick1Button1, Joystick1Button2, Joystick1Button3, Joystick1Button4, Joystick1Button5, Joystick1Button6, Joystick1Button7,
		Joystick1Button8, Joystick1Button9, Joystick1Button10, Joystick1Button11, Joystick1Button12, Joystick1Button13, Joystick1Button14
	}
}
