/*
 * Drives the lobby's ready screen from Photon player custom properties. Toggling ready writes the
 * Ready property and asks every client to redraw. A redraw cancels any countdown, fills one slot
 * per player, reserves the rest and, on the master client, starts the game once every player is
 * ready. The start RPC runs a short animated countdown on each client, shows the loading screen
 * and loads level 1.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class UILobby : Photon.MonoBehaviour
{

    [SerializeField]
    [Header("Ready button")]
    Image readyButton;
    [SerializeField]
    Text readyButtonText;
    [SerializeField]
    Color readyColor;
    [SerializeField]
    Color unReadyColor;
    bool ready = false;

    [SerializeField]
    [Header("Slots")]
    List<UISlot> slots = new List<UISlot>();

    public void ReloadSlots()
    {
        PhotonPlayer[] players = PhotonNetwork.playerList;
        for (int i = 0; i < slots.Count; i++)
        {
            if (i < players.Length)
            {
                slots[i].Reserved = false;
                SlotData data = new SlotData();
                object playerReady = players[i].CustomProperties["Ready"];
                object viewID = players[i].CustomProperties["viewID"];
                // A missing Ready property reads as not ready, and a missing view ID reads as 0.
                data.ready = playerReady != null && (bool)playerReady;
                data.playerViewID = viewID != null ? (int)viewID : 0;
                slots[i].SetData(data);
            }
            else
            {
                // Slots past the player count are cleared and shown as reserved; players past the
                // slot count are not shown but still count for the ready check.
                slots[i].ResetSlot();
                slots[i].Reserved = true;
            }
        }

        // Every ready state reaches the master client here; it starts the game once all are ready.
        if (PhotonNetwork.isMasterClient)
        {
            foreach (PhotonPlayer player in players)
            {
                object playerReady = player.CustomProperties["Ready"];
                if (playerReady == null || !(bool)playerReady)
                    return;
            }
            photonView.RPC("RpcStartingGame", PhotonTargets.All);
        }
    }

    IEnumerator IStartingGame()
    {
        // The loop runs once, so the dots take about 1 s before the loading screen appears.
        for (int i = 1; i > 0; i--)
        {
            readyButtonText.text = "STARTING.";
            yield return new WaitForSeconds(0.33f);
            readyButtonText.text = "STARTING..";
            yield return new WaitForSeconds(0.33f);
            readyButtonText.text = "STARTING...";
            yield return new WaitForSeconds(0.33f);
        }

        Loading.instance.Show();

        yield return new WaitForSeconds(1.5f);

        PhotonNetwork.LoadLevel(1);
    }

    public void ChangeReadyState()
    {
        ready = !ready;
        readyButton.color = ready ? readyColor : unReadyColor;

        ExitGames.Client.Photon.Hashtable propTable = new ExitGames.Client.Photon.Hashtable();
        propTable.Add("Ready", ready);
        PhotonNetwork.SetPlayerCustomProperties(propTable);

        photonView.RPC("RpcReloadSlots", PhotonTargets.All);
    }

    [PunRPC]
    public void RpcReloadSlots()
    {
        // Cancels a countdown in progress first, so a player turning unready stops the start;
        // ReloadSlots starts it again if everyone is still ready.
        StopingStartGame();
        ReloadSlots();
    }

    [PunRPC]
    public void RpcStartingGame()
    {
        // Stopping first means a repeated start restarts the countdown instead of running two at
        // once.
        StopAllCoroutines();
        StartCoroutine(IStartingGame());
    }

    [PunRPC]
    public void RpcKick()
    {
        Debug.Log("Test");
        PhotonNetwork.LeaveRoom();
    }

    public void StopingStartGame()
    {
        StopAllCoroutines();
        readyButtonText.text = "READY";
    }
}
