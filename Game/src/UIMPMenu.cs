using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Главное меню сервера.
/// </summary>
public class UIMPMenu : Photon.MonoBehaviour
{
    /// <summary>
    /// Текущая панель.
    /// </summary>
    public MPMenuPanels currentPanel;
    public enum MPMenuPanels
    {
        Main,
        Lobby,
        ServerBrowser,
    }
    /// <summary>
    /// Текущая выбранная (включенная) панель.
    /// </summary>
    GameObject currentActivedPanel;

    // -------------------------------------
    // -------Панели--------
    [SerializeField]
    [Header("Panels:")]
    GameObject mainPanel;
    [SerializeField]
    GameObject lobbyPanel;
    [SerializeField]
    GameObject serverPanel;

    UILobby uiLobby;
    string id;

    void Start()
    {
        uiLobby = GetComponent<UILobby> ();
        // Lets clients in the room follow the master client's level loads.
        PhotonNetwork.automaticallySyncScene = true;
        // Connects only from a fresh peer, so returning to this menu while connected does not
        // connect again.
        if (PhotonNetwork.connectionStateDetailed == ClientState.PeerCreated)
            PhotonNetwork.ConnectUsingSettings("0.1");

        currentActivedPanel = mainPanel;
    }
    // -------------------------------------
    // -------------------------------------
    // -------------------------------------

    /// <summary>
    /// Если true то позволяет смену панели. Во время смены панели, сертится в false. 
    /// После смены устанавливается в true.
    /// </summary>
    bool allowChangePanel = true;

    /// <summary>
    /// Главная функция меню.
    /// </summary>
    /// <param name="panel">Панель.</param>
    public void ChangePanel(MPMenuPanels panel)
    {
        // Requests made during a transition are dropped, not queued.
        if (allowChangePanel)
            StartCoroutine(IChangePanel(panel));
    }

    /// <summary>
    /// Корутина смены панели.
    /// </summary>
    /// <returns>The change panel.</returns>
    /// <param name="panel">Панель.</param>
    IEnumerator IChangePanel(MPMenuPanels panel)
    {
        allowChangePanel = false;

        // Both panels animate at once: the old one hides while the new one is activated and shown.
        currentActivedPanel.GetComponent<Animator>().Play("Hide");
        GameObject nextPanel = GetPanel(panel);
        nextPanel.SetActive(true);
        nextPanel.GetComponent<Animator>().Play("Show");

        // The old panel is deactivated only after this delay, and the next change is allowed only
        // after that.
        yield return new WaitForSeconds(1.0f);

        currentActivedPanel.SetActive(false);
        currentActivedPanel = nextPanel;

        allowChangePanel = true;
    }

    /// <summary>
    /// Получает объект по название панели из енам.
    /// </summary>
    /// <returns>The panel as game object.</returns>
    /// <param name="panel">Панель.</param>
    GameObject GetPanel(MPMenuPanels panel)
    {
        switch (panel)
        {
            case MPMenuPanels.Main:
                return mainPanel;
            case MPMenuPanels.Lobby:
                return lobbyPanel;
            case MPMenuPanels.ServerBrowser:
                return serverPanel;
            default:
                // Unknown values fall back to the main panel.
                return mainPanel;
        }
    }

    /// <summary>
    /// Создание комнаты.
    /// </summary>
    public void CreateLobby()
    {
        RoomOptions roomOptions = new RoomOptions();
        // The name is "Room" plus a number from 0 to 9999, so two rooms can be given the same
        // name.
        PhotonNetwork.CreateRoom("Room" + Random.Range(0, 10000), roomOptions, TypedLobby.Default);
    }

    /// <summary>
    /// Подключится к комнаты.
    /// </summary>
    public void JoinRoom()
    {
        PhotonNetwork.JoinRandomRoom();
    }

    /// <summary>
    /// Таргет, при подключении к комнате.
    /// </summary>
    public void OnJoinedRoom()
    {
        ChangePanel(MPMenuPanels.Lobby);
        ExitGames.Client.Photon.Hashtable propTable = new ExitGames.Client.Photon.Hashtable();
        // Each player publishes a view ID and an initial not-ready state as custom properties for
        // the lobby slots to read.
        propTable.Add("viewID", photonView.viewID);
        propTable.Add("Ready", false);
        PhotonNetwork.SetPlayerCustomProperties(propTable);

        // Sent to all, so every peer rebuilds its slots when someone joins.
        photonView.RPC("RpcReloadSlots", PhotonTargets.All);
    }

    /// <summary>
    /// Таргет, при отключении от комнаты.
    /// </summary>
    public void OnLeftRoom()
    {
        ChangePanel(MPMenuPanels.Main);
    }

    public void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
    {

    }

    public void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
    {
        // Slots are rebuilt locally when a player leaves.
        uiLobby.ReloadSlots();
    }
}
