// Stand-in for Kii Cloud's SDK (KiiCorp.Cloud.Storage): a signed-in local user and buckets kept in the process, the app's
// buckets starting from the server's content in cloud.tsv; nothing goes to a server.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace KiiCorp.Cloud.Storage
{
	public static class Kii
	{
		public static Dictionary<string, KiiBucket> buckets = new Dictionary<string, KiiBucket>();

		static Kii() { Load(); }

		public static KiiBucket Bucket(string name)
		{
			return KiiBucket.Get(buckets, name);
		}

		// a new user signed in, and the server's content as at the start
		public static void Reset()
		{
			KiiUser.CurrentUser = new KiiUser();
			Load();
		}

		static void Load()
		{
			buckets.Clear();
			foreach (string[] line in File.ReadLines(Path.Combine(AppContext.BaseDirectory, "Kii", "cloud.tsv")).Where(l => !l.StartsWith("#")).Select(l => l.Split('\t'))) {
				KiiObject o = Bucket(line[0]).NewKiiObject();
				foreach (string[] f in line.Skip(1).Select(f => f.Split('='))) {
					int n;
					o[f[0]] = int.TryParse(f[1], out n) ? n : (object)f[1];
				}
				o.Save();
			}
		}
	}

	public class KiiUser
	{
		public static KiiUser CurrentUser = new KiiUser();
		public Dictionary<string, KiiBucket> buckets = new Dictionary<string, KiiBucket>();

		public KiiBucket Bucket(string name)
		{
			return KiiBucket.Get(buckets, name);
		}
	}

	public class KiiBucket
	{
		public List<KiiObject> objects = new List<KiiObject>();

		internal static KiiBucket Get(Dictionary<string, KiiBucket> table, string name)
		{
			KiiBucket b;
			if (!table.TryGetValue(name, out b))
				table[name] = b = new KiiBucket();
			return b;
		}

		public KiiObject NewKiiObject()
		{
			return new KiiObject { bucket = this };
		}

		public KiiQueryResult<KiiObject> Query(KiiQuery query)
		{
			KiiQueryResult<KiiObject> result = new KiiQueryResult<KiiObject>();
			foreach (KiiObject o in objects) {
				// All matches come back in one list, cut at Limit when Limit is above 0, whereas a
				// Kii query result is paged and can lead on to further pages.
				if (query.Limit > 0 && result.Count >= query.Limit) break;
				if (query.clause == null || object.Equals(o[query.clause.key], query.clause.value))
					result.Add(o.Copy());
			}
			return result;
		}
	}

	public class KiiObject
	{
		static int lastID;
		public KiiBucket bucket;
		public string ID;
		public Dictionary<string, object> fields = new Dictionary<string, object>();

		public object this[string key]
		{
			get { object v; fields.TryGetValue(key, out v); return v; }
			set { fields[key] = value; }
		}

		public bool Has(string key) { return fields.ContainsKey(key); }
		public string GetString(string key) { return this[key]?.ToString(); }
		public int GetInt(string key) { return Convert.ToInt32(this[key]); }

		public void Save()
		{
			// Object IDs here come from one counter shared by all buckets (1, 2, 3, ...), whereas
			// Kii's server assigns its own object IDs on the first save.
			if (ID == null) ID = (++lastID).ToString();
			int i = bucket.objects.FindIndex(o => o.ID == ID);
			if (i < 0) bucket.objects.Add(Copy());
			else bucket.objects[i] = Copy();
		}

		public void Delete()
		{
			bucket.objects.RemoveAll(o => o.ID == ID);
			ID = null;
		}

		internal KiiObject Copy()
		{
			return new KiiObject { bucket = bucket, ID = ID, fields = new Dictionary<string, object>(fields) };
		}
	}

	public class KiiClause
	{
		public string key;
		public object value;

		public static KiiClause Equals(string key, object value)
		{
			return new KiiClause { key = key, value = value };
		}
	}

	public class KiiQuery
	{
		public KiiClause clause;
		public int Limit;

		public KiiQuery() { }
		public KiiQuery(KiiClause clause) { this.clause = clause; }
	}

	public class KiiQueryResult<T> : List<T> { }
}
