/*
 * Checks the in-level perks: each use spends one saved count and applies its effect to the player
 * or the enemies. WithPerks saves the given count for every perk and Katana as the selected
 * weapon. It seeds Random with 1 so random choices repeat between runs, then enters Level1 and
 * skips the countdown.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PerkTests
{
    static Play WithPerks(int count = 1)
    {
        var play = new Play();
        foreach (var perk in new[] { "Bubble", "Armor", "SpeedUP", "Heal", "KillAll", "Weapon" }) PlayerPrefs.SetInt(perk, count);
        PlayerPrefs.SetString("SelectedWeapon", "Katana");
        Random.InitState(1);
        return play.Enter("Level1").Fight();
    }

    [Fact]
    public void EachPerkSpendsOneAndDoesItsWork()
    {
        using (var play = WithPerks())
        {
            var player = play.Get<CharacterParams>("Player");
            // Key Alpha1 uses Bubble, and the saved count and the on-screen count both drop to 0.
            play.Do("key Alpha1", "wait 0.04");
            Assert.True(play.Find("Player/Bubble").activeSelf);
            Assert.Equal(0, PlayerPrefs.GetInt("Bubble"));
            Assert.Equal("0", play.Get<Text>("GameUI/Perks/Bubble/Count").text);

            play.Do("send GameUI/Perks/Armor Press");
            // Armor turns on exactly one of its two variants.
            Assert.Single(new[] { "Armor1", "Armor2" }, a => play.Find("Player/Spine_Upper/" + a).activeSelf);

            player.health = 10;
            play.Do("send GameUI/Perks/Heal Press");
            Assert.Equal(100, player.health);

            play.Do("send GameUI/Perks/SpeedUP Press");
            Assert.Equal(200, player.movementSpeed);
            Assert.True(play.Get<ParticleSystem>("Player/SpeedEffect").isPlaying);

            // The weapon perk leaves each upper arm holding at most one weapon, and never the
            // selected Katana.
            play.Do("send GameUI/Perks/Weapon Press", "wait 0.04");
            foreach (var hand in new[] { "Player/LeftHand/LeftHand_Upper", "Player/RightHand/RightHand_Upper" })
            {
                var held = play.Find(hand).transform;
                Assert.InRange(held.childCount, 0, 1);
                Assert.All(Enumerable.Range(0, held.childCount), i => Assert.NotNull(held.GetChild(i).GetComponent<Weapon>()));
                Assert.Null(play.Find(hand + "/Katana(Clone)"));
            }

            // With no Heal left, the button plays Failed and turns gray.
            play.Do("send GameUI/Perks/Heal Press");
            Assert.Equal("Failed", play.Get<Animator>("GameUI/Perks/Heal").state);
            Assert.Equal(Color.gray, play.Get<Image>("GameUI/Perks/Heal").color);

            // The bubble wears off within 15 s.
            play.Do("wait 15");
            Assert.False(play.Find("Player/Bubble").activeSelf);

            // KillAll drives the enemy's health far below zero and shows the score canvas.
            play.Do("send GameUI/Perks/KillAll Press", "wait 1");
            Assert.True(play.Get<CharacterParams>("Enemy1").health < -99999000);
            Assert.True(play.Find("ScoreCanvas(Clone)/Score").activeSelf);
        }
    }

    [Fact]
    public void ASingleUsePerkFailsTheSecondTime()
    {
        using (var play = WithPerks(2))
        {
            // Even with a second KillAll saved, a second use in the same level fails and leaves
            // one.
            play.Do("send GameUI/Perks/KillAll Press", "send GameUI/Perks/KillAll Press");
            Assert.Equal(1, PlayerPrefs.GetInt("KillAll"));
            Assert.Equal("Failed", play.Get<Animator>("GameUI/Perks/KillAll").state);
        }
    }
}
