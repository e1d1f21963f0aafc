// Stand-in for NGUI's NGUITools: the GameObject extension that the scripts call.
using UnityEngine;

public static class NGUITools
{
	public static bool GetActive(this GameObject go) { return go != null && go.activeInHierarchy; }
}
