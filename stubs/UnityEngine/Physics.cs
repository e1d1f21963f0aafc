// Stand-in for Unity's physics: colliders and collisions hold values, gravity is kept, and rays hit nothing.
namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Collider : Component { public bool enabled = true, isTrigger; }
	public class BoxCollider : Collider { }
	public class SphereCollider : Collider { public float radius = 0.5f; }

	public class Collision
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		static Physics() { Engine.OnReset += () => gravity = new Vector3(0f, -9.81f, 0f); }
		/// <summary>
		/// Always returns false with an empty hit in this stub, whatever the arguments, unlike
		/// Unity, which tests the ray against the scene's colliders up to maxDistance.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { hitInfo = new RaycastHit(); return false; }
	}
}
