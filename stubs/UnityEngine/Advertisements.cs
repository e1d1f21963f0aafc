// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad is shown; Show answers at once through the callback that the ad failed to show.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }
	public class ShowOptions { public bool pause; public Action<ShowResult> resultCallback; }

	public static class Advertisement
	{
		public static bool isSupported, isInitialized;
		static Advertisement() { Engine.OnReset += () => isSupported = isInitialized = false; }
		public static void Initialize(string gameId, bool testMode) { isInitialized = true; }
		/// <summary>
		/// Any zone is ready once initialized here; Unity Ads checks per zone.
		/// </summary>
		public static bool isReady(string zoneId) { return isInitialized; }
		public static void Show(string zoneId, ShowOptions options) { if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Failed); }
	}
}
