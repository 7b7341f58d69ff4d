// Stand-in for Photon PUN and the Photon Cloud (a game server, not rebuilt): it works as PUN's
// offline mode. The local player is the master client; CreateRoom and JoinRandomRoom put it in a
// room that can also hold players the host adds (no network); in a room, RPCs whose targets include
// the local player run at once on the view's [PunRPC] methods; callbacks reach every active MonoBehaviour.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute { }

public enum PhotonTargets { All, MasterClient, AllViaServer }

public enum ClientState { PeerCreated, ConnectedToMaster, Joined }

public enum DisconnectCause { }

public class PhotonMessageInfo { }
public class PhotonStream { }

public class RoomOptions { }

public class TypedLobby
{
    public static readonly TypedLobby Default = new TypedLobby();
}

public class PhotonPlayer
{
    public readonly int ID;
    public string NickName;
    public readonly ExitGames.Client.Photon.Hashtable CustomProperties = new ExitGames.Client.Photon.Hashtable();
    public PhotonPlayer(int id, string nickName) { ID = id; NickName = nickName; }
    public bool IsMasterClient { get { return this == PhotonNetwork.masterClient; } }
    public override string ToString() { return "#" + ID + " '" + NickName + "'"; }
}

public class PhotonView : UnityEngine.MonoBehaviour
{
    public int viewID;
    public PhotonPlayer owner;
    public bool isMine { get { return (owner ?? PhotonNetwork.masterClient) == PhotonNetwork.player; } }

    public void TransferOwnership(PhotonPlayer newOwner) { owner = newOwner; }

    public static PhotonView Find(int viewID)
    {
        return GameObject.FindObjectsOfType<PhotonView>().FirstOrDefault(v => v.viewID == viewID);
    }

    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        if (!PhotonNetwork.inRoom) { Debug.Log("[photon] RPC " + methodName + " refused: not in a room"); return; }
        if (target == PhotonTargets.MasterClient && !PhotonNetwork.isMasterClient) return;
        // Targets All and AllViaServer both run at once here, while PUN hands an AllViaServer call
        // to the sender only when the server sends it back.
        foreach (var b in gameObject.GetComponents<UnityEngine.MonoBehaviour>())
            foreach (var m in b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                         .Where(m => m.Name == methodName && m.IsDefined(typeof(PunRPC), true) && m.GetParameters().Length == parameters.Length))
            {
                try { m.Invoke(b, parameters); }
                catch (TargetInvocationException e) { Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
            }
    }
}

public static class PhotonNetwork
{
    static int nextPlayerId = 1, nextViewId;
    static List<PhotonPlayer> roomPlayers;
    public static PhotonPlayer player = new PhotonPlayer(nextPlayerId++, "Player");
    public static PhotonPlayer masterClient { get { return player; } }
    public static string roomName { get; private set; }
    public static bool inRoom { get { return roomPlayers != null; } }
    public static bool isMasterClient { get { return player.IsMasterClient; } }
    public static bool automaticallySyncScene;
    public static ClientState connectionStateDetailed = ClientState.PeerCreated;
    public static PhotonPlayer[] playerList { get { return inRoom ? roomPlayers.ToArray() : new[] { player }; } }

    /// <summary>A fresh peer, as at a new start of the game.</summary>
    public static void Reset()
    {
        nextPlayerId = 1; nextViewId = 0; roomPlayers = null; roomName = null; automaticallySyncScene = false;
        player = new PhotonPlayer(nextPlayerId++, "Player");
        connectionStateDetailed = ClientState.PeerCreated;
    }

    static void Callback(string method, params object[] args)
    {
        foreach (var b in UnityEngine.Object.FindObjectsOfType<UnityEngine.MonoBehaviour>())
        {
            var m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null || m.GetParameters().Length != args.Length) continue;
            try { m.Invoke(b, args); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
        }
    }

    /// <summary>
    /// This connects at once and calls OnConnectedToMaster before returning, while PUN online
    /// connects in the background and the callback comes on a later frame.
    /// </summary>
    public static bool ConnectUsingSettings(string gameVersion)
    {
        connectionStateDetailed = ClientState.ConnectedToMaster;
        Debug.Log("[photon] connected (offline), version " + gameVersion);
        Callback("OnConnectedToMaster");
        return true;
    }

    public static bool CreateRoom(string name, RoomOptions options, TypedLobby lobby)
    {
        if (inRoom) return false;
        EnterRoom(name);
        Callback("OnCreatedRoom");
        Callback("OnJoinedRoom");
        return true;
    }

    public static bool JoinRandomRoom()
    {
        if (inRoom) return false;
        EnterRoom("Room" + UnityEngine.Random.Range(0, 10000));
        Callback("OnJoinedRoom");
        return true;
    }

    static void EnterRoom(string name)
    {
        roomName = name;
        roomPlayers = new List<PhotonPlayer> { player };
        connectionStateDetailed = ClientState.Joined;
        Debug.Log("[photon] joined room " + name);
    }

    public static bool LeaveRoom()
    {
        if (!inRoom) return false;
        roomPlayers = null;
        roomName = null;
        player.CustomProperties.Clear();
        connectionStateDetailed = ClientState.ConnectedToMaster;
        Debug.Log("[photon] left room");
        Callback("OnLeftRoom");
        return true;
    }

    /// <summary>The host's part: another player joins the room.</summary>
    public static PhotonPlayer AddPlayer(string nickName)
    {
        var p = new PhotonPlayer(nextPlayerId++, nickName);
        roomPlayers.Add(p);
        Debug.Log("[photon] " + p + " joined");
        Callback("OnPhotonPlayerConnected", p);
        return p;
    }

    /// <summary>The host's part: another player leaves the room.</summary>
    public static void RemovePlayer(PhotonPlayer p)
    {
        roomPlayers.Remove(p);
        Debug.Log("[photon] " + p + " left");
        Callback("OnPhotonPlayerDisconnected", p);
    }

    public static void SetPlayerCustomProperties(ExitGames.Client.Photon.Hashtable customProperties)
    {
        // A null value is stored as it is, while PUN removes a property whose value is set to
        // null.
        foreach (var kv in customProperties) player.CustomProperties[kv.Key] = kv.Value;
        Callback("OnPhotonPlayerPropertiesChanged", new object[] { new object[] { player, customProperties } });
    }

    public static void RPC(PhotonView view, string methodName, PhotonTargets target, bool encrypt, params object[] parameters)
    {
        view.RPC(methodName, target, parameters);
    }

    public static void LoadLevel(int levelNumber) { UnityEngine.SceneManagement.SceneManager.LoadScene(levelNumber); }

    /// <summary>
    /// Nothing checks for being in a room here, while PUN logs an error and returns null when asked
    /// to instantiate outside a room.
    /// </summary>
    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group)
    {
        var go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(prefabName));
        go.transform.position = position;
        go.transform.rotation = rotation;
        var view = go.GetComponent<PhotonView>();
        view.viewID = player.ID * 1000 + ++nextViewId;
        view.owner = player;
        return go;
    }

    /// <summary>Offline: nothing travels, so the round trip is 0 ms.</summary>
    public static int GetPing() { return 0; }
}

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
    }
}

namespace ExitGames.Client.Photon
{
    public class Hashtable : Dictionary<object, object>
    {
        public new object this[object key]
        {
            get { object v; return TryGetValue(key, out v) ? v : null; }
            set { base[key] = value; }
        }
    }

    public class OperationResponse { }
}
