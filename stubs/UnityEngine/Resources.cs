// Stand-in for Unity's Resources: the art is missing, so a load gives a blank placeholder carrying the components of the host's prefab table.
namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path) { return Engine.Load(path); }
	}
}
