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
    }

    /// <summary>
    /// The loop body runs once, showing the dots for about a second. The loading screen then has
    /// 1.5 seconds before the level loads.
    /// </summary>
    IEnumerator IStartingGame()
    {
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

        // With automaticallySyncScene enabled in the menu, a master client's level load is
        // followed by the other clients.
        PhotonNetwork.LoadLevel(1);
    }

    public void ChangeReadyState()
    {
    }

    [PunRPC]
    public void RpcReloadSlots()
    {
        StopingStartGame();
        ReloadSlots();
    }

    [PunRPC]
    public void RpcStartingGame()
    {
        // Stops any earlier countdown so two countdowns never overwrite the button text.
        StopAllCoroutines();
        StartCoroutine(IStartingGame());
    }

    [PunRPC]
    public void RpcKick()
    {
        Debug.Log("Test");
        PhotonNetwork.LeaveRoom();
    }

    /// <summary>
    /// Cancels a running countdown and restores the button label.
    /// </summary>
    public void StopingStartGame()
    {
        StopAllCoroutines();
        readyButtonText.text = "READY";
    }
}
