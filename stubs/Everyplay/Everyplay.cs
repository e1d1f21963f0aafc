// Stand-in for Everyplay (recording and sharing of play): recording is a state that starts and stops; nothing is recorded or shared.
public static class Everyplay
{
	static bool recording;
	static Everyplay() { UnityEngine.Engine.OnReset += () => recording = false; }

	/// <summary>
	/// Always true in this stub; Everyplay checks the device.
	/// </summary>
	public static bool IsRecordingSupported() { return true; }
	public static bool IsRecording() { return recording; }
	public static void StartRecording() { recording = true; }
	public static void StopRecording() { recording = false; }
	public static void SetMetadata(string key, object value) {}
	public static void ShowSharingModal() {}
	public static void Show() {}
}
