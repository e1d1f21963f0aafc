// Stand-in for Unity's immediate-mode GUILayout: the calls do nothing; nothing is drawn.
namespace UnityEngine
{
	public static class GUILayout
	{
		public static void Label(string text) { }
		public static void Space(float pixels) { }
		public static void FlexibleSpace() { }
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
	}
}
