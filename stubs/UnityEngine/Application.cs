// Stand-in for Unity's Application and Time: the loaded scene, paths and platform; the time that the frame loop keeps.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static int loadedLevel = -1;
		public static string loadedLevelName = "";
		public static int targetFrameRate = -1;
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string persistentDataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");
		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
		public static void LoadLevel(int index) { Engine.RequestLoad(index); }
		public static void Quit() { Engine.quit = true; }
	}

	public static class Time
	{
		public static float deltaTime, time;
		public static float timeScale = 1f;
	}
}
