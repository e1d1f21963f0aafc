// Stand-in for Unity's Animator: keeps the parameters and layer weights the scripts set; nothing moves.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		Dictionary<string, object> values;
		Dictionary<int, float> weights;
		public Dictionary<string, object> parameters { get { return values ?? (values = new Dictionary<string, object>()); } }
		public Dictionary<int, float> layerWeights { get { return weights ?? (weights = new Dictionary<int, float>()); } }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && (bool)v; }
		public int GetInteger(string name) { return parameters.TryGetValue(name, out object v) ? (int)v : 0; }
		public void SetLayerWeight(int layer, float weight) { layerWeights[layer] = weight; }
	}
}
