// Stand-in for PUN's small types: players, rooms, the serialize stream, message info and targets.
using System.Collections.Generic;
using ExitGames.Client.Photon;

namespace Photon
{
	public class MonoBehaviour : UnityEngine.MonoBehaviour
	{
		public PhotonView photonView { get { return PhotonView.Get(this); } }
	}
}

/// <summary>
/// PUN also defines MasterClient and the buffered targets; only these two exist here.
/// </summary>
public enum PhotonTargets { All, Others }

public enum PeerState { Disconnected, ConnectingToMasterserver, ConnectedToMaster, JoinedLobby, Joining, Joined }

public class PhotonPlayer
{
	public int ID { get; internal set; } = -1;
	public string name = "";
	public Hashtable customProperties { get; internal set; } = new Hashtable();
	/// <summary>
	/// Keys of any type are merged here, whereas PUN merges only string keys.
	/// </summary>
	public void SetCustomProperties(Hashtable propertiesToSet) { customProperties.Merge(propertiesToSet); }
}

public class RoomInfo
{
	public string name { get; internal set; }
	public int playerCount { get; internal set; }
	public int maxPlayers { get; internal set; }
	public bool open = true;
	public bool visible = true;
	public Hashtable customProperties { get; internal set; } = new Hashtable();
}

public class Room : RoomInfo
{
	public void SetCustomProperties(Hashtable propertiesToSet) { customProperties.Merge(propertiesToSet); }
}

public class PhotonMessageInfo
{
	public PhotonPlayer sender;
}

public class PhotonStream
{
	List<object> data = new List<object>();
	public bool isWriting { get; private set; }
	public PhotonStream(bool write) { isWriting = write; }
	public void SendNext(object obj) { data.Add(obj); }
	public object ReceiveNext() { object o = data[0]; data.RemoveAt(0); return o; }
}
