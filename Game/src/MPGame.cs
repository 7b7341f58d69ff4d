/*
 * Starts a Photon match and ties the game-wide pieces together. The master client spawns one
 * player prefab per room member at the matching spawn point, hands each one to its member, then
 * broadcasts the list of view IDs and afterwards the start signal. Every client stores the IDs,
 * points the camera at each player's head and runs a short countdown that hides the blur overlay,
 * makes every player body non-kinematic and enables control. A static instance lets body parts
 * reach the bullet-time RPC.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Главный класс для игры.
/// </summary>
public class MPGame : Photon.MonoBehaviour {

    public enum GameState
    {
        Starting,
        InGame,
    }
    public GameState gameState;

    // Ссылки.
    BulletTime bulletTimer;
    Timer timer;

    [SerializeField]
    List<Transform> spawnPoints = new List<Transform>();

    // Статические ссылки.
    public static MPGame instance;

    // Таргеты.
    public GameCamera gameCamera;

    /// <summary>
    /// View IDs of the spawned players in room order; filled on the master in Start and on every
    /// client by RpcRetargetCamera.
    /// </summary>
    public int[] playersID;
    
    // -----------------------------------------------
    // -----------------------------------------------

    void Awake()
    {
        bulletTimer = GetComponent<BulletTime> ();
        timer = GetComponent<Timer> ();

        // Assigned in Awake, which runs before Start, so other scripts can reach the game through
        // it.
        instance = this;
    }

    // Use this for initialization
    public void Start () {
        if (PhotonNetwork.isMasterClient)
        {
            PhotonPlayer[] players = PhotonNetwork.playerList;
            playersID = new int[players.Length];
            for (int i = 0; i < players.Length; i++)
			{
                // Spawn point i goes to player i, so the list needs at least as many entries as
                // there are players.
                GameObject player = PhotonNetwork.Instantiate("MPPlayer", spawnPoints[i].position, Quaternion.identity, 0);
                PhotonView view = player.GetComponent<PhotonView>();
				// Ownership moves to the member, so that member controls the view even though the
				// master created it.
				view.TransferOwnership(players[i]);
                playersID[i] = view.viewID;
				// Control starts disabled and is enabled only at the end of the countdown.
				view.GetComponent<PhotonView>().RPC("SetControl", PhotonTargets.AllViaServer, false);
			}
            // Sent before the start RPC; StartingGame loops over playersID, which this call fills
            // on each client.
            photonView.RPC("RpcRetargetCamera", PhotonTargets.AllViaServer, playersID);
            photonView.RPC("RpcStartGame", PhotonTargets.AllViaServer);
        }
    }

    System.Collections.IEnumerator StartingGame()
    {
        // One second in, the state becomes Starting and the timer plays; one second later the
        // overlay goes and players are released, about 2 s after the RPC arrives.
        yield return new WaitForSeconds(1.0f);
        gameState = GameState.Starting;
        timer.Play(1);
        yield return new WaitForSeconds(1.0f);
        GameObject.FindGameObjectWithTag("Blur_UI").SetActive(false);
        foreach (int id in playersID)
        {
            PhotonView player = PhotonView.Find(id);
            Rigidbody2D[] rigidbodies = player.GetComponentsInChildren<Rigidbody2D>();
            foreach (Rigidbody2D body in rigidbodies)
            {
                body.isKinematic = false;
            }
            player.RPC("SetControl", PhotonTargets.AllViaServer, true);
        }
    }

    [PunRPC]
    public void RpcStartGame()
    {
        StartCoroutine(StartingGame());
    }

    [PunRPC]
    public void RpcBulletTime()
    {
        bulletTimer.Bullet ();
    }

    [PunRPC]
    public void RpcRetargetCamera(int[] players)
    {
        // Stored so OnLeftRoom can send the same list again.
        playersID = players;
        RetargetCamera(players);
    }

    public void RetargetCamera(int[] players)
    {
        if (gameCamera != null)
        {
            // Cleared first so that repeated calls replace the targets instead of adding
            // duplicates.
            gameCamera.targets.Clear();
            foreach (int id in players)
            {
                PhotonView player = PhotonView.Find(id);
                Debug.Log(player.gameObject);
                // Targets each player's child named Head, in the order of the ID list.
                gameCamera.targets.Add(player.transform.Find("Head"));
            }
        }
    }

    public void OnConnectedToPhoton()
    {
    }

    public void OnLeftRoom()
    {
        // Resends the stored IDs so every client rebuilds its camera targets.
        photonView.RPC("RpcRetargetCamera", PhotonTargets.All, playersID);
    }

    public void OnMasterClientSwitched(PhotonPlayer newMasterClient)
    {
    }

    public void OnPhotonCreateRoomFailed(object[] codeAndMsg)
    {
    }

    public void OnPhotonJoinRoomFailed(object[] codeAndMsg)
    {
    }

    public void OnCreatedRoom()
    {
    }

    public void OnJoinedLobby()
    {
    }

    public void OnLeftLobby()
    {
    }

    public void OnFailedToConnectToPhoton(DisconnectCause cause)
    {
    }

    public void OnConnectionFail(DisconnectCause cause)
    {
    }

    public void OnDisconnectedFromPhoton()
    {
    }

    public void OnPhotonInstantiate(PhotonMessageInfo info)
    {
    }

    public void OnReceivedRoomListUpdate()
    {
    }

    public void OnJoinedRoom()
    {
    }

    public void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
    {
    }

    public void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
    {
    }

    public void OnPhotonRandomJoinFailed(object[] codeAndMsg)
    {
    }

    public void OnConnectedToMaster()
    {
    }

    public void OnPhotonMaxCccuReached()
    {
    }

    public void OnPhotonCustomRoomPropertiesChanged(ExitGames.Client.Photon.Hashtable propertiesThatChanged)
    {
    }

    public void OnPhotonPlayerPropertiesChanged(object[] playerAndUpdatedProps)
    {
    }

    public void OnUpdatedFriendList()
    {
    }

    public void OnCustomAuthenticationFailed(string debugMessage)
    {
    }

    public void OnCustomAuthenticationResponse(Dictionary<string, object> data)
    {
    }

    public void OnWebRpcResponse(ExitGames.Client.Photon.OperationResponse response)
    {
    }

    public void OnOwnershipRequest(object[] viewAndPlayer)
    {
    }

    public void OnLobbyStatisticsUpdate()
    {
    }

    public void OnPhotonPlayerActivityChanged(PhotonPlayer otherPlayer)
    {
    }

    public void OnOwnershipTransfered(object[] viewAndPlayers)
    {
    }
}
