// Stand-in for NGUI's UIScrollView and UIInput: the scroll view moves its content and resets it; the input keeps its value.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	Vector3 offset;

	public void MoveRelative (Vector3 relative)
	{
		transform.localPosition += relative;
		offset += relative;
	}

	public void ResetPosition ()
	{
		transform.localPosition -= offset;
		offset = Vector3.zero;
	}
}

public class UIInput : MonoBehaviour
{
	public string value = "";
}
