using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The Photon prototype's menu and match scenes.</summary>
public static partial class Scenes
{
    static readonly Color ReadyColor = new Color(0, 1, 0), UnReadyColor = new Color(1, 0, 0);

    static void MPMenu()
    {
        var menu = Obj("UIMPMenu", null);
        menu.AddComponent<PhotonView>().viewID = 1;
        var main = Obj("MainPanel", menu, typeof(Animator));
        var lobby = Inactive(Obj("LobbyPanel", menu, typeof(Animator)));
        var server = Inactive(Obj("ServerPanel", menu, typeof(Animator)));
        var ui = menu.AddComponent<UIMPMenu>();
        Set(ui, "mainPanel", main);
        Set(ui, "lobbyPanel", lobby);
        Set(ui, "serverPanel", server);
        Button("CreateButton", main, ui.CreateLobby);
        Button("JoinButton", main, ui.JoinRoom);

        var uiLobby = menu.AddComponent<UILobby>();
        var ready = Add<Image>("Ready", lobby);
        ready.color = UnReadyColor;
        ready.gameObject.AddComponent<Button>().onClick.AddListener(uiLobby.ChangeReadyState);
        Set(uiLobby, "readyButton", ready);
        Set(uiLobby, "readyButtonText", Label("Text", ready.gameObject, "READY"));
        Set(uiLobby, "readyColor", ReadyColor);
        Set(uiLobby, "unReadyColor", UnReadyColor);
        var slots = new List<UISlot>();
        var slotsRoot = Obj("Slots", lobby);
        for (int i = 0; i < 4; i++)
        {
            var slot = Obj("Slot" + i, slotsRoot);
            var reserved = Obj("Reserved", slot);
            var panel = Inactive(Obj("Panel", slot));
            var s = slot.AddComponent<UISlot>();
            Set(s, "reservedPanel", reserved);
            Set(s, "slotPanel", panel);
            Set(s, "nickName", Label("NickName", panel, ""));
            Set(s, "kickPlayer", Add<Button>("Kick", panel));
            Set(s, "profileImage", Add<RawImage>("Profile", panel));
            Set(s, "slotImage", Add<Image>("SlotImage", panel));
            Set(s, "readyColor", ReadyColor);
            Set(s, "unReadyColor", UnReadyColor);
            slots.Add(s);
        }
        Set(uiLobby, "slots", slots);
        Add<Loading>("Loading", null).gameObject.AddComponent<Animator>();
    }

    static void MPMatch()
    {
        var camera = Obj("CameraController", null, typeof(Camera), typeof(GameCamera));
        camera.tag = "MainCamera";
        camera.GetComponent<GameCamera>().speed = 5;
        var blur = Add<Image>("Blur_UI", null);
        blur.tag = "Blur_UI";
        Add<Loading>("Loading", null).gameObject.AddComponent<Animator>();

        var game = Obj("MPGame", null, typeof(BulletTime), typeof(Timer));
        game.AddComponent<PhotonView>().viewID = 2;
        game.GetComponent<BulletTime>().isMP = true;
        var timerText = Label("Timer", null, "");
        Set(game.GetComponent<Timer>(), "timerText", timerText);
        Set(game.GetComponent<Timer>(), "timerAnimator", timerText.gameObject.AddComponent<Animator>());
        var mp = game.AddComponent<MPGame>();
        mp.gameCamera = camera.GetComponent<GameCamera>();
        var points = new List<Transform>();
        for (int i = 0; i < 4; i++)
        {
            var point = Obj("Spawn" + i, null).transform;
            point.position = new Vector3(-9 + 6 * i, 0, 0);
            points.Add(point);
        }
        Set(mp, "spawnPoints", points);
    }
}
