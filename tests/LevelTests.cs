/*
 * Drives the level scenes through the Play harness and checks the ready countdown, pausing, input
 * pushes on the player's head, the AI's steering and difficulty scaling. Each test enters a scene
 * with Enter and may skip the countdown with Fight. It then feeds scripted commands to Do: key
 * presses, axis values, UI sends and waits in seconds. Scene objects are read by slash path
 * through Find and Get. Private reads non-public AI fields so the AI test can rebuild the goal the
 * AI steers toward before each step.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Reads a non-public instance field by reflection; a wrong field name makes GetField return
    /// null, so the GetValue call throws.
    /// </summary>
    static T Private<T>(object target, string field)
    {
        return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }

    [Fact]
    public void ReadyCountdownUnfreezesTheCharacters()
    {
        // Level1 starts with the ragdoll kinematic and the tutorial open. Return dismisses the
        // ready screen and starts a countdown in the timer, which shows 3, then 2, then GO after
        // about three seconds. Only at GO do the bodies turn dynamic and both controllers get
        // enabled.
        using (var play = new Play().Enter("Level1"))
        {
            Assert.Equal("Level1", Engine.ActiveScene);
            Assert.Equal(RigidbodyType2D.Kinematic, play.Get<Rigidbody2D>("Player/Spine_Lower").bodyType);
            Assert.True(play.Find("TutorialUI/Tutorial").activeSelf);
            play.Do("key Return", "wait 0.3");
            Assert.False(play.Find("Ready_UI").activeSelf);
            Assert.Equal("3", play.Get<Text>("GameUI/Timer").text);
            play.Do("wait 1");
            Assert.Equal("2", play.Get<Text>("GameUI/Timer").text);
            Assert.Equal(GameController.GameState.Starting, GameController.instance.currentState);
            play.Do("wait 2.2");
            Assert.Equal("GO", play.Get<Text>("GameUI/Timer").text);
            Assert.Equal(GameController.GameState.InGame, GameController.instance.currentState);
            Assert.Equal(RigidbodyType2D.Dynamic, play.Get<Rigidbody2D>("Player/Spine_Lower").bodyType);
            Assert.True(play.Get<CharacterController>("Player").enabled);
            Assert.True(play.Get<CharacterAIController>("Enemy1").enabled);
            Assert.True(play.Find("KeyHints").activeSelf);

            // The tutorial stays open through the countdown and closes only from its own button.
            play.Do("send TutorialUI/Tutorial/CloseButton Press", "wait 0.3");
            Assert.False(play.Find("TutorialUI/Tutorial").activeSelf);

            // Escape toggles pause; paused time runs at 0.001 rather than zero, and the second
            // Escape restores 1.
            play.Do("key Escape", "wait 0.1");
            Assert.Equal(GameController.GameState.Paused, GameController.instance.currentState);
            Assert.Equal(0.001f, Time.timeScale);
            play.Do("key Escape", "wait 0.1");
            Assert.Equal(GameController.GameState.InGame, GameController.instance.currentState);
            Assert.Equal(1, Time.timeScale);
            // By here the key hints have gone without any input aimed at them.
            play.Do("wait 0.5");
            Assert.False(play.Find("KeyHints").activeSelf);
            play.Do("send GameUI/PauseButton Press");
            Assert.True(play.Find("PausePanel").activeSelf);
            // Leaving through the pause panel takes about two seconds to reach MainMenu.
            play.Do("send PausePanel/MainMenuButton Press", "wait 2.1");
            Assert.Equal("MainMenu", Engine.ActiveScene);
        }
    }

    [Fact]
    public void TutorialShowsOnlyOnTheFirstLevel()
    {
        using (var play = new Play().Enter("Level2"))
            Assert.False(play.Find("TutorialUI/Tutorial").activeSelf);
    }

    [Fact]
    public void AxesPushThePlayersHead()
    {
        using (var play = new Play().Enter("Level1").Fight())
        {
            var head = play.Get<Rigidbody2D>("Player/Head");
            // Axis (1, 1) is normalized before the push, so each component gets 1/√2 of a push of
            // 100 per second: after 0.1 s the head moves at 0.1 × 100 / √2 ≈ 7.07 on both axes.
            play.Do("axis 1 1", "wait 0.1");
            Assert.True(head.velocity.x > 0 && head.velocity.y > 0);
            Assert.Equal(head.velocity.x, head.velocity.y, 3);
            Assert.Equal(0.1f * 100 / (float)System.Math.Sqrt(2), head.velocity.x, 1);
        }
    }

    [Fact]
    public void OnMobileTheJoystickShowsAndDrives()
    {
        using (var play = new Play(mobile: true).Enter("Level1"))
        {
            Assert.True(play.Find("GameAndroidUI/Joystick").activeSelf);
            Assert.False(play.Find("KeyHints").activeSelf);
            play.Fight().Do("axis 0.5 0", "wait 0.1");
            // Half a stick deflection gives half the push, 0.1 s × 50 = 5, so below length 1 the
            // push scales with the stick's length.
            Assert.Equal(0.1f * 50, play.Get<Rigidbody2D>("Player/Head").velocity.x, 1);
        }
    }

    [Fact]
    public void AIHeadsHeadForTheirPointThenThePlayer()
    {
        using (var play = new Play().Enter("Level1").Fight())
        {
            var ai = play.Get<CharacterAIController>("Enemy1");
            var head = play.Get<Rigidbody2D>("Enemy1/Head");
            bool sawTarget = false, sawPoint = false;
            // Samples 500 steps of 0.02 s. Each step recovers the AI's push from the change in
            // head velocity and compares it with a push of 100 toward the goal the AI held before
            // the step.
            for (int i = 0; i < 500; i++)
            {
                Vector2 before = head.velocity;
                bool toTarget = Private<bool>(ai, "moveToTarget");
                Vector3 goal = toTarget ? play.Find("Player/Head").transform.position : Private<Vector3>(ai, "movePos");
                Vector3 from = head.transform.position;
                play.Do("wait 0.02");
                // Steps where the AI switched between its point and the player are skipped,
                // because the goal read before the step no longer matches the push.
                if (Private<bool>(ai, "moveToTarget") != toTarget) continue;
                Vector2 push = (head.velocity - before) / 0.02f;
                // The expected push is a unit direction times 100, so its size does not depend on
                // the distance to the goal.
                Vector2 expected = ((Vector2)(goal - from)).normalized * 100;
                Assert.True((push - expected).magnitude < 1, push + " vs " + expected);
                if (toTarget) sawTarget = true; else sawPoint = true;
            }
            // Both phases, heading to the point and heading to the player, must show up within
            // these 10 simulated seconds.
            Assert.True(sawTarget && sawPoint);
        }
    }

    [Fact]
    public void DifficultyScalesAIHealthAndRandomSizesStayClamped()
    {
        using (var play = new Play())
        {
            // Difficulty index 0 halves the first enemy's health to 50 while the player stays at
            // 100; index 2 later doubles it to 200.
            play.Do("send GameSettings OnDifficult 0").Enter("Level2");
            Assert.Equal(50, play.Get<CharacterParams>("Enemy1").health);
            Assert.Equal(100, play.Get<CharacterParams>("Player").health);
            var random = play.Get<CharacterParams>("Enemy2");
            // Enemy2 gets random limb lengths, each kept within 0.1 to 5, and a head at least 0.21
            // larger than its body.
            foreach (var length in new[] { random.handLength, random.legsLength, random.bodyLength }) Assert.InRange(length, 0.1f, 5f);
            Assert.True(random.headSize >= random.bodySize + 0.21f);
            play.Do("send GameController GameReady", "wait 1", "send GameSettings OnDifficult 2").Enter("Level1");
            Assert.Equal(200, play.Get<CharacterParams>("Enemy1").health);
        }
    }
}

public class FollowerTests
{
    [Fact]
    public void FollowersTrackTheirTargets()
    {
        using (var play = new Play().Enter("Level2").Fight())
        {
            // The title's color changes over half a second of play.
            var title = play.Get<Text>("Title");
            var before = title.color;
            play.Do("axis 1 0", "wait 0.5");
            Assert.NotEqual(before, title.color);
            var head = play.Find("Player/Head").transform.position;
            // The health canvas must sit within 5 units of a point 2 above the player's head, and
            // the light within 1 unit of the upper spine.
            Assert.True((play.Find("HealthCanvas").transform.position - (head + new Vector3(0, 2, 0))).magnitude < 5);
            Assert.True((play.Find("Light").transform.position - play.Find("Player/Spine_Upper").transform.position).magnitude < 1);
            // Collisions between the wall and the player's head are ignored.
            Assert.True(Physics2D.GetIgnoreCollision(play.Get<Collider2D>("Wall"), play.Get<Collider2D>("Player/Head")));
        }
    }
}
