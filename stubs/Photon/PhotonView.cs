// Stand-in for PUN's PhotonView: a view id and owner; an RPC calls the [RPC] method on this object's scripts when a target is this process.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

public class PhotonView : UnityEngine.MonoBehaviour
{
	public int viewID;
	public int ownerId;

	public bool isMine { get { return ownerId == PhotonNetwork.player.ID || ownerId == 0 && PhotonNetwork.isMasterClient; } }
	/// <summary>
	/// This gives null for every owner but the local player, whereas PUN looks the owner up among
	/// the known players.
	/// </summary>
	public new PhotonPlayer owner { get { return ownerId == PhotonNetwork.player.ID ? PhotonNetwork.player : null; } }

	public static PhotonView Get(Component component) { return component.GetComponent<PhotonView>(); }
	public static PhotonView Get(GameObject gameObj) { return gameObj.GetComponent<PhotonView>(); }
	public static PhotonView Find(int viewID) { return FindObjectsOfType<PhotonView>().FirstOrDefault(v => v.viewID == viewID); }

	// no other player exists: Others reach nobody, All and the local player reach this process
	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		if (target == PhotonTargets.All) Execute(methodName, parameters);
	}

	public void RPC(string methodName, PhotonPlayer targetPlayer, params object[] parameters)
	{
		if (targetPlayer == PhotonNetwork.player) Execute(methodName, parameters);
	}

	void Execute(string methodName, object[] args)
	{
		if (PhotonNetwork.room == null) { Debug.LogWarning("RPC " + methodName + " is not sent: the client is not in a room."); return; }
		args = args ?? new object[0];
		PhotonMessageInfo info = new PhotonMessageInfo { sender = PhotonNetwork.player };
		bool found = false;
		foreach (UnityEngine.MonoBehaviour mb in GetComponents<UnityEngine.MonoBehaviour>())
		{
			MethodInfo method = null;
			object[] call = null;
			for (Type t = mb.GetType(); t != null && method == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == methodName && m.IsDefined(typeof(RPC), true) && (call = Fit(m.GetParameters(), args, info)) != null) { method = m; break; }
			if (method == null) continue;
			found = true;
			try { method.Invoke(mb, call); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		}
		if (!found) Debug.LogError("PhotonView with ID " + viewID + " has no [RPC] method " + methodName + " that takes " + args.Length + " argument(s).");
	}

	static object[] Fit(ParameterInfo[] ps, object[] args, PhotonMessageInfo info)
	{
		bool withInfo = ps.Length == args.Length + 1 && ps[args.Length].ParameterType == typeof(PhotonMessageInfo);
		if (ps.Length != args.Length && !withInfo) return null;
		for (int i = 0; i < args.Length; i++)
			if (args[i] == null ? ps[i].ParameterType.IsValueType : !ps[i].ParameterType.IsInstanceOfType(args[i])) return null;
		return withInfo ? args.Concat(new object[] { info }).ToArray() : args;
	}
}
