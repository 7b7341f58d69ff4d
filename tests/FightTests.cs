/*
 * Checks combat rules from outside through Play. Each test enters a level, starts the fight, fires
 * scripted hits and waits, then reads health, score, time scale, effect clones, camera and game
 * state. Count tallies every Transform with the given name, which is how spawned effects and
 * bullets are counted.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FightTests
{
    static int Count(string name) { return Engine.Components<Transform>().Count(t => t.name == name); }

    [Fact]
    public void AHitDamagesScoresAndBleeds()
    {
        using (var play = new Play())
        {
            // Bullet time is switched on before the level loads, so the hit below is expected to
            // slow time to 0.2.
            play.Do("send GameSettings OnBulletTime true").Enter("Level1").Fight();
            play.Do("hit Enemy1/Spine_Upper Player/RightHand/RightHand_Lower 45");
            // Enemy1 starts at 200 health (the x-ray test checks that an untouched one has 200),
            // so this spine hit of strength 45 takes 5 and scores 2 points.
            Assert.Equal(195, play.Get<CharacterParams>("Enemy1").health);
            Assert.Equal(2, GameController.instance.score);
            Assert.Equal(0.2f, Time.timeScale);
            Assert.Equal(1, Count("LQBlood(Clone)"));
            // The same hit repeated at once is expected to do nothing: health stays at 195.
            play.Do("hit Enemy1/Spine_Upper Player/RightHand/RightHand_Lower 45");
            Assert.Equal(195, play.Get<CharacterParams>("Enemy1").health);
            // Time is back to normal by 2.5 seconds, while the low-quality blood outlives that and
            // is gone by 3.7 seconds.
            play.Do("wait 2.5");
            Assert.Equal(1, Time.timeScale);
            Assert.Equal(1, Count("LQBlood(Clone)"));
            play.Do("wait 1.2");
            Assert.Equal(0, Count("LQBlood(Clone)"));
            // A hit of strength 0.5 on the hand does no damage. Strength 19 then takes 2 (195 to
            // 193) and spawns one Hit effect, but the score stays at 2.
            play.Do("hit Enemy1/LeftHand/LeftHand_Upper Player/RightHand/RightHand_Lower 0.5");
            Assert.Equal(195, play.Get<CharacterParams>("Enemy1").health);
            play.Do("hit Enemy1/LeftHand/LeftHand_Upper Player/RightHand/RightHand_Lower 19");
            Assert.Equal(193, play.Get<CharacterParams>("Enemy1").health);
            Assert.Equal(1, Count("Hit(Clone)"));
            Assert.Equal(2, GameController.instance.score);
        }
    }

    [Fact]
    public void EffectsFollowTheSettings()
    {
        using (var play = new Play())
        {
            // With high-quality blood on, a hit is expected to spawn Blood in place of LQBlood.
            play.Do("send GameSettings OnHQBlood true").Enter("Level1").Fight();
            play.Do("hit Enemy1/Spine_Upper Player/RightHand/RightHand_Lower 5");
            Assert.Equal(1, Count("Blood(Clone)"));
            // With effects off, no effect of any kind appears, yet damage still applies: 200 minus
            // 5 twice gives 190.
            play.Do("send GameSettings OnEffects false", "wait 2.1", "hit Enemy1/Spine_Upper Player/RightHand/RightHand_Lower 5");
            Assert.Equal(0, Count("Blood(Clone)") + Count("LQBlood(Clone)") + Count("Hit(Clone)"));
            Assert.Equal(190, play.Get<CharacterParams>("Enemy1").health);
        }
    }

    [Fact]
    public void AHardHitOnTheHeadPlaysTheXRay()
    {
        using (var play = new Play().Enter("Level1").Fight())
        {
            var camera = play.Get<GameCamera>("CameraController");
            // A head hit of strength 31 starts the x-ray. Health is untouched while it plays, and
            // time runs at 0.01.
            play.Do("hit Enemy1/Head Player/RightHand/RightHand_Lower 31");
            Assert.True(camera.inXRay);
            Assert.Equal(200, play.Get<CharacterParams>("Enemy1").health);
            Assert.Equal(0.01f, Time.timeScale);
            play.Do("wait 1");
            var head = play.Find("Enemy1/Head").transform.position;
            // After a second the camera is expected within 0.5 of the point 2 units in front of
            // the head on z.
            Assert.True((camera.transform.position - (head + new Vector3(0, 0, -2))).magnitude < 0.5f);
            // The x-ray is over by 5.1 seconds, and the state is then Deny for up to 2 more
            // seconds before turning back to Normal.
            play.Do("wait 4.1");
            Assert.False(camera.inXRay);
            Assert.Equal(1, Time.timeScale);
            Assert.Equal(XRay.XRayState.Deny, GameController.instance.xRay.currentState);
            play.Do("wait 2");
            Assert.Equal(XRay.XRayState.Normal, GameController.instance.xRay.currentState);
        }
    }

    [Fact]
    public void CameraFollowsTheHeadsWithinItsZoom()
    {
        using (var play = new Play().Enter("Level1").Fight())
        {
            var camera = play.Find("CameraController").transform;
            play.Do("wait 2");
            // The camera's z must stay between -10 and 0 while it frames the fighters.
            Assert.InRange(camera.position.z, -10f, 0f);
        }
    }

    [Fact]
    public void AHitOnACharacterWithoutHealthKillsIt()
    {
        using (var play = new Play().Enter("Level2").Fight())
        {
            // With health already 0, a single small hit is expected to kill Enemy1 at once. It
            // loses its tag and AI, its joints and body parts are switched off, its head goes to
            // layer 0, and it leaves the camera's targets.
            play.Get<CharacterParams>("Enemy1").health = 0;
            play.Do("hit Enemy1/Spine_Upper Player/RightHand/RightHand_Lower 5");
            Assert.Equal("Untagged", play.Find("Enemy1").tag);
            Assert.False(play.Get<CharacterAIController>("Enemy1").enabled);
            Assert.All(play.Find("Enemy1").GetComponentsInChildren<HingeJoint2D>(), j => Assert.False(j.enabled));
            Assert.All(play.Find("Enemy1").GetComponentsInChildren<BodyPart>(), p => Assert.False(p.activedPart));
            Assert.Equal(0, play.Find("Enemy1/Head").layer);
            var targets = play.Get<GameCamera>("CameraController").targets;
            Assert.Equal(new[] { "Player", "Enemy2" }, targets.Select(t => t.root.name));
        }
    }

    [Fact]
    public void ThePlayersDeathReloadsTheLevel()
    {
        using (var play = new Play().Enter("Level1").Fight())
        {
            // The player's death switches its controller off. The state stays InGame at 2.9
            // seconds, and by 4.4 seconds it is Ready, with Level1 loaded a second time.
            play.Get<CharacterParams>("Player").health = 0;
            play.Do("hit Player/Spine_Upper Enemy1/RightHand/RightHand_Lower 5");
            Assert.False(play.Get<CharacterController>("Player").enabled);
            play.Do("wait 2.9");
            Assert.Equal(GameController.GameState.InGame, GameController.instance.currentState);
            play.Do("wait 1.5");
            Assert.Equal(GameController.GameState.Ready, GameController.instance.currentState);
            Assert.Equal(2, play.Log.Count(l => l == "[scene] Level1"));
        }
    }

    [Fact]
    public void SelectedWeaponIsHeldAndGunsFireWhileInGame()
    {
        using (var play = new Play())
        {
            // The chosen weapon is read when the level loads, so it is set before Enter. The
            // player holds one AK47 in each hand while Enemy1 keeps its Katana.
            PlayerPrefs.SetString("SelectedWeapon", "AK47");
            play.Enter("Level1");
            Assert.NotNull(play.Find("Player/LeftHand/LeftHand_Upper/AK47(Clone)"));
            Assert.NotNull(play.Find("Player/RightHand/RightHand_Upper/AK47(Clone)"));
            Assert.NotNull(play.Find("Enemy1/RightHand/RightHand_Upper/Katana(Clone)"));
            play.Do("wait 1");
            // Guns do not fire before the fight starts.
            Assert.Equal(0, Count("Bullet(Clone)"));
            play.Fight().Do("wait 0.02");
            var hand = play.Get<Rigidbody2D>("Player/RightHand/RightHand_Upper");
            int before = Count("Bullet(Clone)");
            play.Do("wait 0.5");
            // Half a second of fighting is expected to add between 8 and 10 bullets in all.
            Assert.InRange(Count("Bullet(Clone)") - before, 8, 10);
            Assert.True(hand.velocity.magnitude > 0);
            Assert.True(play.Get<Rigidbody2D>("Bullet(Clone)").velocity.magnitude > 1);
            // Each bullet is turned to its flight; the recoil pushes each hand against its gun's
            // shots: the left gun fires up here, the right one down.
            Assert.All(Engine.Components<Bullet>(), b => Assert.True(((Vector2)b.transform.right - b.GetComponent<Rigidbody2D>().velocity.normalized).magnitude < 0.01f));
            Assert.Contains(Engine.Components<Bullet>(), b => b.GetComponent<Rigidbody2D>().velocity.y > 0);
            Assert.True(play.Get<Rigidbody2D>("Player/LeftHand/LeftHand_Upper").velocity.y < 0.01f);
            Assert.True(hand.velocity.y > 0);
        }
    }

    [Fact]
    public void BulletsAndWeaponsHurtFightersAndBulletsSparkOffTheWall()
    {
        using (var play = new Play().Enter("Level2").Fight())
        {
            var enemy = play.Get<CharacterParams>("Enemy1");
            var player = play.Get<CharacterParams>("Player");
            float enemyHealth = enemy.health, playerHealth = player.health;
            // After a second of fighting in Level2, a bullet is expected to be in flight.
            play.Do("wait 1");
            var bullet = play.Find("Bullet(Clone)");
            // A bullet that hits a fighter is removed within a frame and takes 5 health, with no
            // sparks. Another bullet that hits the wall gives one spark.
            play.Do("hit Enemy1/Spine_Upper Bullet(Clone) 20", "wait 0.02");
            Assert.True(bullet == null);
            Assert.Equal(enemyHealth - 5, enemy.health);
            Assert.Equal(0, Count("Sparks(Clone)"));
            play.Do("hit Wall Bullet(Clone) 20");
            Assert.Equal(1, Count("Sparks(Clone)"));
            // A katana hit of strength 10 takes 5 from the player.
            play.Do("hit Player/Spine_Upper Enemy1/RightHand/RightHand_Upper/Katana(Clone) 10");
            Assert.Equal(playerHealth - 5, player.health);
        }
    }
}
