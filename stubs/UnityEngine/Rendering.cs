// Stand-in for Unity's cameras, renderers, materials, Screen and RenderSettings: they hold what the scripts set; nothing is drawn.
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); } }
		public float fieldOfView = 60f;
		public Color backgroundColor;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float h = 1f, w = h * Screen.width / Screen.height;
			return transform.position + transform.rotation * new Vector3((p.x / Screen.width * 2f - 1f) * w, (p.y / Screen.height * 2f - 1f) * h, p.z);
		}
	}

	public class Material : Object { public Vector2 mainTextureOffset; }

	public class Renderer : Component
	{
		Material[] list;
		public bool enabled = true;
		public Material[] materials { get { return list ?? (list = new[] { new Material() }); } set { list = value; } }
		public Material material { get { return materials[0]; } set { materials[0] = value; } }
		public Material sharedMaterial { get { return material; } set { material = value; } }
	}
	public class MeshRenderer : Renderer { }
	public class TrailRenderer : Renderer { }

	public static class Screen { public static int width = 1280, height = 720; }
	public static class RenderSettings { public static bool fog; }
}
