// Stand-in for Unity's Animator: keeps the parameters and layer weights the scripts set; nothing moves.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		static ConditionalWeakTable<Animator, Dictionary<object, object>> state = new ConditionalWeakTable<Animator, Dictionary<object, object>>();
		// parameters by name, layer weights by layer number; a clone starts without any, as in Unity
		public Dictionary<object, object> values { get { return state.GetOrCreateValue(this); } }
		/// <summary>
		/// Stores any name; Unity ignores a parameter the controller lacks.
		/// </summary>
		public void SetBool(string name, bool value) { values[name] = value; }
		public void SetFloat(string name, float value) { values[name] = value; }
		public void SetInteger(string name, int value) { values[name] = value; }
		public bool GetBool(string name) { return values.TryGetValue(name, out object v) && (bool)v; }
		public int GetInteger(string name) { return values.TryGetValue(name, out object v) ? (int)v : 0; }
		public void SetLayerWeight(int layer, float weight) { values[layer] = weight; }
	}
}
