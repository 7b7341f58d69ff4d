using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The Resources prefabs, built in code.</summary>
public static class Prefabs
{
    static readonly Weapon.WeaponType[] Guns = { Weapon.WeaponType.Pistol, Weapon.WeaponType.AK47, Weapon.WeaponType.WaterGun };

    public static void Register()
    {
        Engine.AddPrefab("Enemy", () => Enemy("Enemy"));
        Engine.AddPrefab("Rounded_Part", () => Scenes.Obj("Rounded_Part", null, typeof(SpriteRenderer), typeof(CircleCollider2D)));
        foreach (var effect in new[] { "Blood", "LQBlood", "Hit", "Sparks" })
        {
            var name = effect;
            Engine.AddPrefab("Effects/" + name, () => Scenes.Obj(name, null, typeof(ParticleSystem)));
        }
        foreach (Weapon.WeaponType type in Enum.GetValues(typeof(Weapon.WeaponType)))
        {
            var t = type;
            if (t != Weapon.WeaponType.None) Engine.AddPrefab("Weapons/" + t, () => WeaponPrefab(t));
        }
        Engine.AddPrefab("Weapons/Bullet", Bullet);
        Engine.AddPrefab("ScoreCanvas", ScoreCanvas);
        Engine.AddPrefab("MPPlayer", MPPlayer);
    }

    /// <summary>A bullet hurts as a weapon does, and sparks only off what is not a body.</summary>
    static GameObject Bullet()
    {
        var go = Scenes.Obj("Bullet", null, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(SpriteRenderer));
        go.layer = LayerMask.NameToLayer("Player");
        go.AddComponent<global::Bullet>().damagedLayers = 1 << go.layer;
        return go;
    }

    static GameObject WeaponPrefab(Weapon.WeaponType type)
    {
        var go = Scenes.Obj(type.ToString(), null, typeof(SpriteRenderer), typeof(BoxCollider2D));
        go.layer = LayerMask.NameToLayer("Player");
        global::Weapon weapon;
        if (Guns.Contains(type))
        {
            var gun = go.AddComponent<Automatic>();
            gun.shootingSpeed = type == global::Weapon.WeaponType.AK47 ? 0.1f : 0.5f;
            gun.recoil = 10;
            gun.bulletSpeed = 500;
            gun.shootingPos = Scenes.Obj("ShootingPos", go).transform;
            gun.shootingPos.localPosition = new Vector3(1, 0, 0);
            weapon = gun;
        }
        else weapon = go.AddComponent<global::Weapon>();
        weapon.weaponType = type;
        weapon.offset = new Vector3(0, 0.5f, 0);
        return go;
    }

    /// <summary>
    /// The ragdoll: spine, head, arms and legs with bodies, colliders, sprites, body parts, rounders
    /// and joints, and the health sprite. The limbs, weapons and bullets are on the "Player" layer,
    /// which hurts. The upper hands hold the weapons as their only child, so they have no rounder.
    /// </summary>
    public static GameObject Ragdoll(string name, string tag, bool multiplayer)
    {
        var root = new GameObject(name);
        root.tag = tag;
        var parts = root.AddComponent<CharacterParts>();
        var p = root.AddComponent<CharacterParams>();
        p.damagedLayers = 1 << LayerMask.NameToLayer("Player");
        p.healthGradient = new Gradient { colorKeys = new[] { new GradientColorKey(Color.red, 0), new GradientColorKey(Color.green, 1) } };

        Func<string, GameObject, bool, int, Rigidbody2D, Rigidbody2D> part = (partName, parent, blood, damage, joined) =>
        {
            var go = Scenes.Obj(partName, parent, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(SpriteRenderer));
            go.layer = LayerMask.NameToLayer("Player");
            if (multiplayer)
            {
                var mp = go.AddComponent<MPBodyPart>();
                mp.allowDamage = blood;
                mp.damage = damage;
            }
            else
            {
                var bp = go.AddComponent<BodyPart>();
                bp.allowDamage = blood;
                bp.damage = damage;
            }
            if (!partName.EndsWith("Hand_Upper")) go.AddComponent<PartRounder>();
            if (joined != null) go.AddComponent<HingeJoint2D>().connectedBody = joined;
            return go.GetComponent<Rigidbody2D>();
        };

        parts.spineLower = part("Spine_Lower", root, true, 5, null);
        parts.spineUpper = part("Spine_Upper", root, true, 5, parts.spineLower);
        parts.head = part("Head", root, true, 10, parts.spineUpper);
        parts.head.gameObject.AddComponent<SpringJoint2D>().connectedBody = parts.spineLower;
        if (!multiplayer)
        {
            var head = parts.head.GetComponent<BodyPart>();
            head.allowXRay = true;
            head.xRaySprite = Scenes.Add<SpriteRenderer>("XRay", parts.head.gameObject);
        }
        parts.leftHand = Scenes.Obj("LeftHand", root).transform;
        parts.leftHandUpper = part("LeftHand_Upper", parts.leftHand.gameObject, false, 2, parts.spineUpper);
        parts.leftHandLower = part("LeftHand_Lower", parts.leftHand.gameObject, false, 2, parts.leftHandUpper);
        parts.rightHand = Scenes.Obj("RightHand", root).transform;
        parts.rightHandUpper = part("RightHand_Upper", parts.rightHand.gameObject, false, 2, parts.spineUpper);
        parts.rightHandLower = part("RightHand_Lower", parts.rightHand.gameObject, false, 2, parts.rightHandUpper);
        parts.leftLeg = Scenes.Obj("LeftLeg", root).transform;
        parts.leftLegUpper = part("LeftLeg_Upper", parts.leftLeg.gameObject, false, 2, parts.spineLower);
        parts.leftLegLower = part("LeftLeg_Lower", parts.leftLeg.gameObject, false, 2, parts.leftLegUpper);
        parts.rightLeg = Scenes.Obj("RightLeg", root).transform;
        parts.rightLegUpper = part("RightLeg_Upper", parts.rightLeg.gameObject, false, 2, parts.spineLower);
        parts.rightLegLower = part("RightLeg_Lower", parts.rightLeg.gameObject, false, 2, parts.rightLegUpper);
        parts.healthSprite = Scenes.Add<SpriteRenderer>("Health", root);
        return root;
    }

    public static GameObject Enemy(string name)
    {
        var enemy = Ragdoll(name, "AI", false);
        enemy.AddComponent<CharacterWeapons>();
        enemy.AddComponent<CharacterAIController>();
        return enemy;
    }

    /// <summary>The player with its perks: two armors, the bubble and the effects.</summary>
    public static GameObject Player()
    {
        var player = Ragdoll("Player", "Player", false);
        player.AddComponent<CharacterWeapons>();
        player.AddComponent<CharacterController>();
        var spine = player.transform.Find("Spine_Upper").gameObject;
        var perks = player.AddComponent<CharacterPearks>();
        Scenes.Set(perks, "armors", new[] { Scenes.Inactive(Scenes.Obj("Armor1", spine)), Scenes.Inactive(Scenes.Obj("Armor2", spine)) });
        Scenes.Set(perks, "bubble", Scenes.Inactive(Scenes.Obj("Bubble", player)));
        Scenes.Set(perks, "explosionEffect", Scenes.Add<ParticleSystem>("SpeedEffect", player));
        Scenes.Set(perks, "waterEffect", Scenes.Add<ParticleSystem>("WaterEffect", player));
        return player;
    }

    /// <summary>The networked fighter: its bodies wait, kinematic, for the start of the match.</summary>
    static GameObject MPPlayer()
    {
        var player = Ragdoll("MPPlayer", "Untagged", true);
        player.AddComponent<PhotonView>();
        player.AddComponent<CharacterMPController>();
        foreach (var body in player.GetComponentsInChildren<Rigidbody2D>()) body.isKinematic = true;
        return player;
    }

    /// <summary>The score screen: time, score, stars, and the double-coins, next and main-menu buttons.</summary>
    static GameObject ScoreCanvas()
    {
        var canvas = new GameObject("ScoreCanvas");
        var score = Scenes.Inactive(Scenes.Obj("Score", canvas, typeof(CanvasGroup), typeof(FadeGroup)));
        Scenes.Hidden(score.GetComponent<CanvasGroup>());
        var ui = canvas.AddComponent<ScoreUI>();
        Scenes.Set(ui, "timeText", Scenes.Label("Time", score, ""));
        Scenes.Set(ui, "scoreText", Scenes.Label("Score", score, ""));
        var stars = Scenes.Add<Image>("Stars", score);
        stars.fillAmount = 0;
        Scenes.Set(ui, "starsImage", stars);
        Scenes.Set(ui, "fadeGroup", score.GetComponent<FadeGroup>());
        Scenes.Set(ui, "scoreUI", score);
        Scenes.Set(ui, "doubleCoinsButton", Scenes.Button("DoubleCoins", score, ui.DoubleCoins).gameObject);
        Scenes.Button("Next", score, ui.Next);
        Scenes.Button("MainMenu", score, ui.MainMenu);
        return canvas;
    }
}
