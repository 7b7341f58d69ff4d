/*
 * Plays one arena round, entered from the main menu, and checks its waves. The kills counter fades
 * in, a lone first enemy comes without a stick, a kill brings a second enemy that holds one, and
 * the KillAll perk kills both, each kill bringing one more wave.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ArenaTests
{
    /// <summary>
    /// Only instantiated enemies carry the (Clone) suffix, so the arena's own fighters are left
    /// out, while killed clones are still counted.
    /// </summary>
    static GameObject[] Spawned() { return Engine.Components<CharacterParams>().Where(c => c.name == "Enemy(Clone)").Select(c => c.gameObject).ToArray(); }

    [Fact]
    public void WavesSpawnOnTimeAndOnEveryKill()
    {
        using (var play = new Play())
        {
            PlayerPrefs.SetInt("KillAll", 1);
            play.Do("send MainMenu/MainPanel/ArenaButton Press", "wait 1.1", "send MainMenu/ArenaPanel/StartButton Press", "wait 1.3");
            Assert.Equal("Arena", Engine.ActiveScene);
            play.Fight();
            Assert.Equal(0, play.Get<CanvasGroup>("Kills").alpha);
            play.Do("wait 5");
            Assert.True(play.Get<CanvasGroup>("Kills").alpha > 0.9f);
            Assert.Empty(Spawned());
            // The waits of 4.6 and then 0.2 seconds, after the earlier 5, bracket the first spawn
            // between 9.6 and 9.8 seconds after the fight starts.
            play.Do("wait 4.6");
            Assert.Empty(Spawned());
            play.Do("wait 0.2");
            var first = Spawned().Single();
            Assert.Equal(50, first.GetComponent<CharacterParams>().maxHealth);
            Assert.Equal(100, first.GetComponent<CharacterParams>().movementSpeed);
            Assert.Contains(first.transform.position.x, new[] { -10f, 0f, 10f });
            Assert.Equal(10f, first.transform.position.y);
            Assert.Null(first.transform.Find("RightHand/RightHand_Upper/Stick(Clone)"));
            Assert.Equal(3, play.Get<GameCamera>("CameraController").targets.Count);

            play.Get<CharacterParams>("Enemy1").health = 1;
            // Health was set to 1 just before, so this hit of strength 5 is expected to kill
            // Enemy1 and count as kill 1.
            play.Do("hit Enemy1/Spine_Upper Player/RightHand/RightHand_Lower 5", "wait 0.04");
            Assert.Equal(2, Spawned().Length);
            Assert.NotNull(Spawned().Last().transform.Find("RightHand/RightHand_Upper/Stick(Clone)"));
            Assert.Equal("1", play.Get<Text>("Kills/Label").text);
            Assert.Equal("NewKill", play.Get<Animator>("Kills").state);

            // KillAll kills both spawned enemies, each kill bringing a wave: the last one, then a random one.
            play.Do("wait 0.1", "send GameUI/Perks/KillAll Press");
            Assert.Equal(new[] { "Untagged", "Untagged", "AI", "AI" }, Spawned().Select(s => s.tag));
            // A random wave is drawn, so only the range 1 to 3 is checked.
            Assert.InRange(((Arena)GameController.instance).currentWave, 1, 3);

            play.Do("send GameUI/MainMenu Press", "wait 1.3");
            Assert.Equal("MainMenu", Engine.ActiveScene);
        }
    }
}
