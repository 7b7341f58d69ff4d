using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The level scenes and the arena.</summary>
public static partial class Scenes
{
    /// <summary>What every fighting scene holds: controller parts, camera, UI, player.</summary>
    static GameController Fight<T>() where T : GameController
    {
        var camera = Obj("CameraController", null, typeof(Camera), typeof(GameCamera), typeof(ScreenShoot));
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        var gameCamera = camera.GetComponent<GameCamera>();
        gameCamera.speed = 5;
        gameCamera.rotationSpeed = 5;

        var player = Prefabs.Player();
        player.transform.position = new Vector3(-5, 0, 0);
        Obj("Wall", null, typeof(BoxCollider2D));

        var controller = Obj("GameController", null, typeof(BulletTime), typeof(XRay), typeof(Timer)).AddComponent<T>();
        Set(controller.GetComponent<XRay>(), "allowXRay", true);
        var ready = Obj("Ready_UI", null, typeof(CanvasGroup));
        ready.tag = "Ready_UI";
        var blur = Add<Image>("Blur_UI", null);
        blur.tag = "Blur_UI";
        blur.material = new Material(Shader.Find("UI/Blur"));

        var pause = Inactive(Obj("PausePanel", null));
        Add<Button>("ResumeButton", pause).gameObject.AddComponent<ResumeButton>();
        Add<Button>("MainMenuButton", pause).gameObject.AddComponent<MainMenuButton>();
        var gameUI = Obj("GameUI", null);
        Add<Button>("PauseButton", gameUI).gameObject.AddComponent<PauseButton>();
        var timerText = Label("Timer", gameUI, "");
        Set(controller.GetComponent<Timer>(), "timerText", timerText);
        Set(controller.GetComponent<Timer>(), "timerAnimator", timerText.gameObject.AddComponent<Animator>());
        var androidUI = Obj("GameAndroidUI", null);
        controller.pausePanel = pause;
        controller.gameUI = gameUI;
        controller.gameAndroidUI = androidUI;
        controller.androidJoystick = Add<CnControls.SimpleJoystick>("Joystick", androidUI);

        Add<Loading>("Loading", null).gameObject.AddComponent<Animator>();
        var tutorial = Add<TutorialUI>("TutorialUI", null);
        var tutorialGroup = Inactive(Obj("Tutorial", tutorial.gameObject, typeof(CanvasGroup)));
        Button("CloseButton", tutorialGroup, tutorial.CloseTutorial);
        Set(tutorial, "tutorialUI", tutorialGroup);
        Obj("KeyHints", null, typeof(CanvasGroup), typeof(KeyCodeShow));
        PerkButtons(gameUI);
        return controller;
    }

    /// <summary>A Peark per type, a button beside its key 1 to 6: icon, then count.</summary>
    static RectTransform PerkButtons(GameObject gameUI)
    {
        var list = Obj("Perks", gameUI, typeof(RectTransform));
        foreach (Peark.PearkType type in System.Enum.GetValues(typeof(Peark.PearkType)))
        {
            var button = Obj(type.ToString(), list, typeof(Image), typeof(Animator), typeof(Button));
            Add<Image>("Icon", button);
            Label("Count", button, "0");
            var peark = button.AddComponent<Peark>();
            button.GetComponent<Button>().onClick.AddListener(peark.UsePeark);
            peark.peark = type;
            peark.useKeyCode = KeyCode.Alpha1 + (int)type;
            peark.allowMultiUse = type != Peark.PearkType.KillAll;
        }
        return (RectTransform)list.transform;
    }

    static Action Level(int number, bool endGame, string prefix, string opened)
    {
        return () =>
        {
            var game = (MainGame)Fight<MainGame>();
            Set(game, "nextLevelID", number + 1);
            Set(game, "endGame", endGame);
            Set(game, "levelNames", opened);
            Set(game, "levelLoadNames", prefix);
            Set(game, "perkList", (RectTransform)GameObject.Find("GameUI/Perks").transform);
            for (int i = 0; i < number; i++)
            {
                var enemy = Prefabs.Enemy("Enemy" + (i + 1));
                enemy.transform.position = new Vector3(5 + 5 * i, 0, 0);
                var weapons = enemy.GetComponent<CharacterWeapons>();
                weapons.rightHand = i == 0 ? Weapon.WeaponType.Katana : Weapon.WeaponType.Pistol;
                enemy.GetComponent<CharacterParams>().randomize = i == 1;
            }
            if (number == 2) Followers();
        };
    }

    /// <summary>The followers of the second level.</summary>
    static void Followers()
    {
        var player = GameObject.Find("Player");
        Set(Obj("Background", null).AddComponent<CameraRotator>(), "rotationSpeed", 1f);
        var health = Obj("HealthCanvas", null).AddComponent<CanvasFollower>();
        Set(Set(Set(health, "target", player.transform.Find("Head")), "smooth", 10f), "offset", new Vector3(0, 2, 0));
        Set(Obj("Light", null).AddComponent<ObjectFollow>(), "target", player.transform.Find("Spine_Upper").gameObject);
        Add<Text>("Title", null).gameObject.AddComponent<HSVColor>();
        GameObject.Find("Wall").AddComponent<IgnoreCollision>().col = player.transform.Find("Head").GetComponent<Collider2D>();
    }

    static void Arena()
    {
        var arena = (Arena)Fight<Arena>();
        var ui = arena.gameObject.AddComponent<ArenaUI>();
        var kills = Obj("Kills", null, typeof(CanvasGroup), typeof(Animator));
        ui.killsGroup = Hidden(kills.GetComponent<CanvasGroup>());
        Button("MainMenu", arena.gameUI, ui.GoMainMenu);
        ui.killsAnimator = kills.GetComponent<Animator>();
        ui.killsLabel = Label("Label", kills, "0");
        arena.nextWaveDelay = 10;
        for (int i = 0; i < 3; i++)
        {
            var point = Obj("Spawn" + i, null).transform;
            point.position = new Vector3(-10 + 10 * i, 10, 0);
            arena.spawnPoints.Add(point);
        }
        arena.waves = new List<Wave>
        {
            new Wave { health = 50, speed = 100 },
            new Wave { health = 100, speed = 150, rightHandWeapon = Weapon.WeaponType.Stick },
            new Wave { health = 150, speed = 200, randomizeSize = true, leftHandWeapon = Weapon.WeaponType.Katana },
        };
        var enemy = Prefabs.Enemy("Enemy1");
        enemy.transform.position = new Vector3(5, 0, 0);
    }
}
