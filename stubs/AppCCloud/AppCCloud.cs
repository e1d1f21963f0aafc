// Stand-in for appC Cloud (billing and cut-in ads): billing answers unpaid; the purchase view buys nothing, item counts are 0 unless set; no ad is shown.
using System.Collections.Generic;
using UnityEngine;

public class AppCCloud
{
	public PurchaseApi Purchase = new PurchaseApi();
	public AdApi Ad = new AdApi();

	public class PurchaseApi
	{
		public bool viewOpened;
		Dictionary<string, int> counts = new Dictionary<string, int>();
		public PurchaseApi() { Engine.OnReset += () => { counts.Clear(); viewOpened = false; }; }

		public void OpenPurchaseView() { viewOpened = true; Debug.Log("appC Cloud: purchase view opened, nothing bought"); }
		public int GetItemCount(string id) { int n; return counts.TryGetValue(id, out n) ? n : 0; }
		public void SetItemCount(string id, int n) { counts[id] = n; }
	}

	public class AdApi
	{
		public void ShowCutinView() {}
	}
}
