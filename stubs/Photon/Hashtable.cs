// Stand-in for ExitGames.Client.Photon.Hashtable: a dictionary whose indexer gives null for a missing key.
using System.Collections.Generic;
using System.Linq;

namespace ExitGames.Client.Photon
{
	public class Hashtable : Dictionary<object, object>
	{
		public new object this[object key]
		{
			get { object v; TryGetValue(key, out v); return v; }
			set { base[key] = value; }
		}

		internal void Merge(Hashtable props)
		{
			if (props == null) return;
			foreach (KeyValuePair<object, object> p in props.ToList())
				if (p.Value == null) Remove(p.Key); else base[p.Key] = p.Value;
		}
	}
}
