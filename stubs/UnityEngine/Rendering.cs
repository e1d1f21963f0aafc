// Stand-in for Unity's cameras, renderers, materials, Screen and RenderSettings: they hold what the scripts set; nothing is drawn.
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); } }
		public float fieldOfView = 60f;
		public Color backgroundColor;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		/// <summary>
		/// Unlike Unity, this ignores fieldOfView and rect: the view spans height 2, and p.z is a
		/// plain offset along the camera's forward.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float h = 1f, w = h * Screen.width / Screen.height;
			return transform.position + transform.rotation * new Vector3((p.x / Screen.width * 2f - 1f) * w, (p.y / Screen.height * 2f - 1f) * h, p.z);
		}
	}

	public class Material : Object { internal Renderer owner; public Vector2 mainTextureOffset; }

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] sharedMaterials = { new Material() };
		public Material sharedMaterial { get { return sharedMaterials[0]; } set { sharedMaterials[0] = value; } }
		public Material[] materials
		{
			get
			{
				for (int i = 0; i < sharedMaterials.Length; i++)
				{
					Material m = sharedMaterials[i];
					if (m != null && m.owner != this) sharedMaterials[i] = new Material { name = m.name + " (Instance)", mainTextureOffset = m.mainTextureOffset, owner = this };
				}
				return (Material[])sharedMaterials.Clone();
			}
			set { sharedMaterials = (Material[])value.Clone(); }
		}
	}
	public class MeshRenderer : Renderer { }
	public class TrailRenderer : Renderer { }

	/// <summary>
	/// This is a fixed size, unlike Unity's real window size.
	/// </summary>
	public static class Screen { public static int width = 1280, height = 720; }
	public static class RenderSettings { public static bool fog; static RenderSettings() { Engine.OnReset += () => fog = false; } }
}
