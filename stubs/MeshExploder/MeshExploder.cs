// Stand-in for the MeshExploder renderer effect: Explode does nothing; nothing is drawn.
using UnityEngine;

public class MeshExploder : MonoBehaviour
{
	public void Explode() {}
}
