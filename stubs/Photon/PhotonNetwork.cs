// Stand-in for PUN's PhotonNetwork: no server; offline mode as PUN's own, and an in-process lobby whose rooms are created, listed and joined here.
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;

public static class PhotonNetwork
{
	static bool offline;
	static PeerState state;
	internal static List<Room> rooms = new List<Room>();
	static List<System.Action> next = new List<System.Action>();
	static int lastViewID, lastSceneViewID;

	public static PhotonPlayer player { get; private set; } = new PhotonPlayer();
	public static Room room { get; private set; }

	static PhotonNetwork()
	{
		Engine.BeforeFrame += RunNext;
		Engine.OnReset += Reset;
	}

	public static void Reset()
	{
		next.Clear(); rooms.Clear();
		offline = false; state = PeerState.Disconnected; room = null;
		player = new PhotonPlayer();
		lastViewID = lastSceneViewID = 0;
	}

	public static bool offlineMode
	{
		get { return offline; }
		set
		{
			if (value == offline) return;
			if (value && state != PeerState.Disconnected) { Debug.LogError("Can't start OFFLINE mode while connected!"); return; }
			offline = value;
			room = null;
			player.ID = value ? 1 : -1;
			state = value ? PeerState.ConnectedToMaster : PeerState.Disconnected;
			if (value) Send("OnConnectedToMaster");
		}
	}

	public static PeerState connectionStateDetailed { get { return state; } }
	public static bool isMasterClient { get { return offline || room != null; } }
	/// <summary>
	/// Only the local player is ever listed in this stub, unlike PUN, whose playerList holds every
	/// player in the room.
	/// </summary>
	public static PhotonPlayer[] playerList { get { return room != null ? new[] { player } : new PhotonPlayer[0]; } }
	public static string playerName { get { return player.name; } set { player.name = value; } }
	public static int countOfRooms { get { return GetRoomList().Length; } }

	public static RoomInfo[] GetRoomList()
	{
		return state == PeerState.JoinedLobby ? rooms.Where(r => r.open && r.visible).ToArray() : new RoomInfo[0];
	}

	// the lobby is joined on the next frame, as an answer from a server would come
	public static bool ConnectUsingSettings(string gameVersion)
	{
		if (offline || state != PeerState.Disconnected) { Debug.LogWarning("ConnectUsingSettings() failed: only possible while disconnected and not offline."); return false; }
		state = PeerState.ConnectingToMasterserver;
		next.Add(() => { state = PeerState.JoinedLobby; Send("OnConnectedToPhoton"); Send("OnJoinedLobby"); });
		return true;
	}

	public static bool CreateRoom(string roomName, bool isVisible, bool isOpen, int maxPlayers, Hashtable customRoomProperties, string[] propsToListInLobby)
	{
		Room r = new Room { name = roomName, visible = isVisible, open = isOpen, maxPlayers = maxPlayers };
		r.SetCustomProperties(customRoomProperties);
		if (offline)
		{
			if (room != null) { Debug.LogError("CreateRoom failed: already in the offline room."); return false; }
			Enter(r);
			Send("OnCreatedRoom");
			Send("OnJoinedRoom");
			return true;
		}
		if (!InLobby("CreateRoom")) return false;
		next.Add(() =>
		{
			if (rooms.Any(x => x.name == roomName)) { state = PeerState.JoinedLobby; Send("OnPhotonCreateRoomFailed"); return; }
			rooms.Add(r);
			Enter(r);
			Send("OnCreatedRoom");
			Send("OnJoinedRoom");
		});
		return true;
	}

	public static bool JoinRoom(string roomName)
	{
		if (offline)
		{
			if (room != null) { Debug.LogError("JoinRoom failed: already in the offline room."); return false; }
			Enter(new Room { name = roomName });
			Send("OnJoinedRoom");
			return true;
		}
		if (!InLobby("JoinRoom")) return false;
		next.Add(() =>
		{
			Room r = rooms.FirstOrDefault(x => x.name == roomName);
			if (r == null || !r.open || r.maxPlayers > 0 && r.playerCount >= r.maxPlayers) { state = PeerState.JoinedLobby; Send("OnPhotonJoinRoomFailed"); return; }
			Enter(r);
			Send("OnJoinedRoom");
		});
		return true;
	}

	static bool InLobby(string op)
	{
		if (state != PeerState.JoinedLobby && state != PeerState.ConnectedToMaster) { Debug.LogError(op + " failed: the client is not in the lobby (" + state + ")."); return false; }
		state = PeerState.Joining;
		return true;
	}

	// this process is the only player: it enters as actor 1 and master client
	static void Enter(Room r)
	{
		r.playerCount++;
		room = r;
		player.ID = 1;
		state = PeerState.Joined;
	}

	public static void Disconnect()
	{
		bool was = offline || state != PeerState.Disconnected;
		next.Clear();
		if (room != null && --room.playerCount == 0) rooms.Remove(room);
		room = null;
		offline = false;
		player.ID = -1;
		state = PeerState.Disconnected;
		if (was) Send("OnDisconnectedFromPhoton");
	}

	/// <summary>
	/// This stub changes nothing and only reports whether the local player is already master,
	/// unlike PUN, which asks the server to switch the master client.
	/// </summary>
	public static bool SetMasterClient(PhotonPlayer masterClientPlayer) { return isMasterClient && masterClientPlayer == player; }
	public static void SetPlayerCustomProperties(Hashtable customProperties) { player.SetCustomProperties(customProperties); }

	/// <summary>
	/// The group is ignored in this stub, whereas PUN uses it as the interest group of the new
	/// views.
	/// </summary>
	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group)
	{
		return Spawn(prefabName, position, rotation, player.ID);
	}

	/// <summary>
	/// The data array is dropped in this stub, whereas PUN hands it to the new object's PhotonView
	/// as instantiation data.
	/// </summary>
	public static GameObject InstantiateSceneObject(string prefabName, Vector3 position, Quaternion rotation, int group, object[] data)
	{
		if (!isMasterClient) { Debug.LogError("InstantiateSceneObject failed: only the master client may call it."); return null; }
		return Spawn(prefabName, position, rotation, 0);
	}

	// the prefab's views get new ids and the owner before the clone is made, so the clone's Awake sees them
	static GameObject Spawn(string prefabName, Vector3 position, Quaternion rotation, int owner)
	{
		if (room == null) { Debug.LogError("Failed to Instantiate prefab: " + prefabName + ". The client should be in a room."); return null; }
		GameObject prefab = Resources.Load(prefabName) as GameObject;
		if (prefab == null) { Debug.LogError("Failed to Instantiate prefab: " + prefabName + " is not in Resources."); return null; }
		PhotonView[] views = prefab.GetComponentsInChildren<PhotonView>(true);
		// A prefab without a PhotonView has one added to the prefab itself in this stub, whereas
		// PUN refuses such a prefab with an error.
		if (views.Length == 0) views = new[] { prefab.AddComponent<PhotonView>() };
		foreach (PhotonView view in views)
		{
			view.viewID = owner == 0 ? ++lastSceneViewID : owner * 1000 + ++lastViewID;
			view.ownerId = owner;
		}
		GameObject go = (GameObject)Object.Instantiate(prefab, position, rotation);
		foreach (PhotonView view in views) view.viewID = view.ownerId = 0;
		PhotonMessageInfo info = new PhotonMessageInfo { sender = player };
		foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>()) Engine.Send(mb, "OnPhotonInstantiate", info);
		return go;
	}

	static void RunNext()
	{
		System.Action[] now = next.ToArray();
		next.Clear();
		foreach (System.Action a in now) a();
	}

	// PUN's callbacks reach every live script that has the method
	static void Send(string method)
	{
		foreach (MonoBehaviour mb in Object.FindObjectsOfType<MonoBehaviour>()) Engine.Send(mb, method);
	}
}
