/*
 * Exercises the main menu: panel transitions, settings that persist in PlayerPrefs and return on a
 * fresh start, and localization. It also covers level unlocking, pack and shop purchases, the
 * daily bonus and click sounds. Each test starts a Play at the menu and presses UI objects by path
 * with send commands. It waits out the panel transitions, about a second, before the next press.
 * Restart opens a new start that keeps the saved preferences, which is how persistence is checked.
 * Tests that need saved money or dates write PlayerPrefs first, then restart or open the panel
 * that reads them.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    const string Main = "MainMenu/MainPanel/", Settings = "MainMenu/SettingsPanel/";

    [Fact]
    public void PanelsSwitchAfterASecondAndDropChangesInside()
    {
        using (var play = new Play())
        {
            // Two presses land before the first transition ends, so the settings switch runs and
            // the shop press is dropped. After 0.5 s the main panel is still up with the settings
            // animator in Show. After 1.1 s both the main and shop panels are inactive.
            play.Do("send " + Main + "SettingsButton Press", "send " + Main + "ShopButton Press", "wait 0.5");
            Assert.True(play.Find("MainMenu/MainPanel").activeSelf);
            Assert.Equal("Show", play.Get<Animator>("MainMenu/SettingsPanel").state);
            play.Do("wait 0.6");
            Assert.False(play.Find("MainMenu/MainPanel").activeSelf);
            Assert.False(play.Find("MainMenu/ShopPanel").activeSelf);
            // Back, Exit and Confirm each wait out their transition; confirming quits the engine
            // and GameSettings no longer exists.
            play.Do("send " + Settings + "BackButton Press", "wait 1.1", "send " + Main + "ExitButton Press", "wait 1.1",
                "send MainMenu/ExitPanel/ConfirmButton Press", "wait 1");
            Assert.True(Engine.HasQuit);
            Assert.Null(play.Find("GameSettings"));
        }
    }

    [Fact]
    public void SettingsControlsSaveAndAreAppliedAgainOnANewStart()
    {
        using (var play = new Play())
        {
            // The Blood press turns blood off, saved as 0. Difficult and Resolution take dropdown
            // indices, and index 12 sets the screen to 1920 × 1080. Volumetric Light and Blur
            // start off here, so one press turns each on. Post Processing ends up enabled.
            play.Do("send " + Main + "SettingsButton Press", "wait 1.1", "send " + Settings + "Game/Blood Press", "send " + Settings + "Game/Difficult Press 0",
                "send " + Settings + "GraphicsButton Press", "send " + Settings + "Graphics/VolumetricLight Press", "send " + Settings + "Graphics/Resolution Press 12",
                "send " + Settings + "Graphics/Blur Press", "send " + Settings + "Graphics/PostProcessing Press");
            Assert.Equal(0, PlayerPrefs.GetInt("blood"));
            Assert.Equal(1920, Screen.width);
            Assert.Equal(1080, Screen.height);
            Assert.Equal("UI/Blur", play.Get<Image>("BlurImage").material.name);
            Assert.True(play.Get<UnityEngine.PostProcessing.PostProcessingBehaviour>("CameraController").enabled);
            Assert.True(play.Get<VolumetricLightRenderer>("CameraController").enabled);
            // A second press turns each of those two off again: the blur image falls back to the
            // default sprite material.
            play.Do("send " + Settings + "Graphics/Blur Press", "send " + Settings + "Graphics/VolumetricLight Press");
            Assert.Equal("Sprites/Default", play.Get<Image>("BlurImage").material.name);
            Assert.False(play.Get<VolumetricLightRenderer>("CameraController").enabled);

            // The new start reapplies what was saved: toggles, dropdowns and the screen size match
            // the changes above. XRay, never touched, shows as on.
            using (var again = play.Restart())
            {
                Assert.False(again.Get<Toggle>(Settings + "Game/Blood").isOn);
                Assert.Equal(0, again.Get<Dropdown>(Settings + "Game/Difficult").value);
                Assert.Equal(12, again.Get<Dropdown>(Settings + "Graphics/Resolution").value);
                Assert.Equal(1920, Screen.width);
                Assert.True(again.Get<Toggle>(Settings + "Graphics/PostProcessing").isOn);
                Assert.True(again.Get<Toggle>(Settings + "Game/XRay").isOn);
            }
        }
    }

    [Fact]
    public void SettingsTabsShowOnePanelAndGrayItsButton()
    {
        using (var play = new Play())
        {
            // Opening a tab shows only its panel; its button turns gray and the other tab buttons
            // stay white.
            play.Do("send " + Main + "SettingsButton Press", "wait 1.1", "send " + Settings + "SoundButton Press");
            Assert.True(play.Find("MainMenu/SettingsPanel/Sound").activeSelf);
            Assert.False(play.Find("MainMenu/SettingsPanel/Game").activeSelf);
            Assert.Equal(Color.gray, play.Get<Button>("MainMenu/SettingsPanel/SoundButton").colors.normalColor);
            Assert.Equal(Color.white, play.Get<Button>("MainMenu/SettingsPanel/GameButton").colors.normalColor);
        }
    }

    [Fact]
    public void LanguageSwitchesEveryLocalizedText()
    {
        using (var play = new Play())
        {
            // Language index 0 switches the labels to Russian and index 1 back to English. The
            // main panel's title changes too, so texts outside the settings panel follow the
            // switch.
            play.Do("send " + Main + "SettingsButton Press", "wait 1.1", "send " + Settings + "Game/Language Press 0");
            Assert.Equal("НАСТРОЙКИ", play.Get<Text>(Main + "SettingsButton/SettingsLabel").text);
            Assert.Equal("БОИ РЭГДОЛЛОВ", play.Get<Text>(Main + "Title").text);
            play.Do("send " + Settings + "Game/Language Press 1");
            Assert.Equal("SETTINGS", play.Get<Text>(Main + "SettingsButton/SettingsLabel").text);
        }
    }

    [Fact]
    public void FirstStartOnARussianSystemDefaultsToRussian()
    {
        // CurrentCulture is global to the process, so it is restored in finally even when an
        // assertion fails.
        var culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("ru-RU");
        try
        {
            // On this start a Russian system culture picks the Russian language, index 0, saves it
            // and shows the Russian labels.
            using (var play = new Play())
            {
                Assert.Equal(0, PlayerPrefs.GetInt("language"));
                Assert.Equal("НАСТРОЙКИ", play.Get<Text>(Main + "SettingsButton/SettingsLabel").text);
            }
        }
        finally { CultureInfo.CurrentCulture = culture; }
    }

    [Fact]
    public void LevelButtonsOpenFromTheSavedCounts()
    {
        using (var play = new Play())
        {
            // OpenedLevels is written after the first start and read on the restart. A value of 1
            // unlocks Level2 but not Level3; in the Halloween list HLevel1 is open and HLevel2 is
            // not.
            PlayerPrefs.SetInt("OpenedLevels", 1);
            using (var again = play.Restart())
            {
                again.Do("send " + Main + "PlayButton Press", "wait 1.1");
                Assert.True(again.Get<Button>("MainMenu/LevelsPanel/Content/Level2").interactable);
                Assert.False(again.Get<Button>("MainMenu/LevelsPanel/Content/Level3").interactable);
                Assert.True(again.Get<Button>("MainMenu/LevelsPanel/Halloween/Content/HLevel1").interactable);
                Assert.False(again.Get<Button>("MainMenu/LevelsPanel/Halloween/Content/HLevel2").interactable);
            }
        }
    }

    [Fact]
    public void ALevelButtonLoadsItsLevelBehindTheLoadingScreen()
    {
        using (var play = new Play())
        {
            // After a level press the loading animator shows within a second and ArenaShowedADS
            // reads 1; the scene itself switches about a second later.
            play.Do("send " + Main + "PlayButton Press", "wait 1.1", "send MainMenu/LevelsPanel/Content/Level1 Press", "wait 1");
            Assert.Equal("Show", play.Get<Animator>("Loading").state);
            Assert.Equal(1, PlayerPrefs.GetInt("ArenaShowedADS"));
            play.Do("wait 1.1");
            Assert.Equal("Level1", Engine.ActiveScene);
        }
    }

    const string Halloween = "MainMenu/LevelsPanel/Halloween/";

    [Fact]
    public void BuyingALevelPackNeedsTheMoney()
    {
        using (var play = new Play())
        {
            // With 499 the cover plays Failed and nothing is bought. With 600 the purchase takes
            // 500, leaving 100, saves Buy_Halloween and fades the cover to alpha 0. After a
            // restart the bought cover is inactive from the start.
            PlayerPrefs.SetInt("Money", 499);
            play.Do("send " + Main + "PlayButton Press", "wait 1.1", "send " + Halloween + "Cover Press");
            Assert.Equal("Failed", play.Get<Animator>(Halloween + "Cover").state);
            PlayerPrefs.SetInt("Money", 600);
            play.Do("send " + Halloween + "Cover Press", "wait 1.1");
            Assert.Equal(100, PlayerPrefs.GetInt("Money"));
            Assert.Equal(1, PlayerPrefs.GetInt("Buy_Halloween"));
            Assert.Equal(0, play.Get<CanvasGroup>(Halloween + "Cover").alpha);
            using (var again = play.Restart())
            {
                again.Do("send " + Main + "PlayButton Press", "wait 1.1");
                Assert.False(again.Find(Halloween + "Cover").activeSelf);
            }
        }
    }

    [Fact]
    public void ACoveredLevelTakesNoClickUntilThePackIsBought()
    {
        using (var play = new Play())
        {
            // Exactly 500 affords the pack. A level behind the cover ignores presses, including
            // one sent in the same batch as the purchase; only a later press loads HLevel1.
            PlayerPrefs.SetInt("Money", 500);
            play.Do("send " + Main + "PlayButton Press", "wait 1.1", "send " + Halloween + "Content/HLevel1 Press", "wait 2.5");
            Assert.Equal("MainMenu", Engine.ActiveScene);
            play.Do("send " + Halloween + "Cover Press", "send " + Halloween + "Content/HLevel1 Press", "wait 2.5");
            Assert.Equal("MainMenu", Engine.ActiveScene);
            play.Do("send " + Halloween + "Content/HLevel1 Press", "wait 2.5");
            Assert.Equal("HLevel1", Engine.ActiveScene);
        }
    }

    [Fact]
    public void WeaponShopBuysThenSelects()
    {
        using (var play = new Play())
        {
            const string Weapons = "MainMenu/ShopPanel/Weapons/";
            // 120 cannot buy Katana, so it plays Failed. Stick costs 50, taking 120 to 70, and the
            // money label follows. Owned weapons are white and unowned ones gray.
            PlayerPrefs.SetInt("Money", 120);
            play.Do("send " + Main + "ShopButton Press", "wait 1.1", "send MainMenu/ShopPanel/SelectItem/WeaponsButton Press", "wait 1.1");
            Assert.Equal(1, play.Get<CanvasGroup>("MainMenu/ShopPanel/Weapons").alpha);
            Assert.Equal(0, play.Get<CanvasGroup>("MainMenu/ShopPanel/SelectItem").alpha);
            play.Do("send " + Weapons + "Katana Press");
            Assert.Equal("Failed", play.Get<Animator>(Weapons + "Katana").state);
            play.Do("send " + Weapons + "Stick Press");
            Assert.Equal(70, PlayerPrefs.GetInt("Money"));
            Assert.Equal(1, PlayerPrefs.GetInt("Weapon_Stick"));
            Assert.Equal("70", play.Get<Text>("MainMenu/ShopPanel/Money").text);
            Assert.Equal(Color.white, play.Get<Image>(Weapons + "Stick/Image").color);
            Assert.Equal(Color.gray, play.Get<Image>(Weapons + "Katana/Image").color);
            // Pressing a weapon already owned selects it for free and turns it green.
            play.Do("send " + Weapons + "Stick Press");
            Assert.Equal("Stick", PlayerPrefs.GetString("SelectedWeapon"));
            Assert.Equal(70, PlayerPrefs.GetInt("Money"));
            Assert.Equal(Color.green, play.Get<Image>(Weapons + "Stick/Image").color);
        }
    }

    [Fact]
    public void PerkShopAddsOneForItsPrice()
    {
        using (var play = new Play())
        {
            const string Heal = "MainMenu/ShopPanel/Perks/Heal";
            // Heal costs 100. The first press takes 150 to 50 and adds one; the second cannot be
            // paid and fails, leaving the count at 1. The button stays white because one is owned.
            PlayerPrefs.SetInt("Money", 150);
            play.Do("send " + Main + "ShopButton Press", "wait 1.1", "send MainMenu/ShopPanel/SelectItem/PerksButton Press", "wait 1.1",
                "send " + Heal + " Press", "send " + Heal + " Press");
            Assert.Equal(1, PlayerPrefs.GetInt("Heal"));
            Assert.Equal(50, PlayerPrefs.GetInt("Money"));
            Assert.Equal("Failed", play.Get<Animator>(Heal).state);
            Assert.Equal("1", play.Get<Text>(Heal + "/Count").text);
            Assert.Equal(Color.white, play.Get<Image>(Heal).color);
        }
    }

    /// <summary>The day DailyBonus saves for that many days ago: days since 1 January of year 1.</summary>
    static int DaysAgo(int days) { return (DateTime.Today.AddDays(-days) - DateTime.MinValue).Days; }

    [Fact]
    public void DailyBonusLightsTheStreakAndPaysOncePerDay()
    {
        using (var play = new Play())
        {
            // With LastDay two days back, the restart lights days 1 to 3. Claiming brings Money to
            // 500, hides the bonus and shows the main panel. A further restart on the same day
            // pays nothing.
            PlayerPrefs.SetInt("LastDay", DaysAgo(2));
            using (var again = play.Restart())
            {
                var lit = Enumerable.Range(1, 5).Select(i => again.Get<CanvasGroup>("DailyBonus/Day" + i).alpha).ToArray();
                Assert.Equal(new float[] { 1, 1, 1, 0, 0 }, lit);
                again.Do("send DailyBonus/ClaimButton Press", "wait 1.2");
                Assert.Equal(500, PlayerPrefs.GetInt("Money"));
                Assert.Equal(0, again.Get<CanvasGroup>("DailyBonus").alpha);
                Assert.Equal(1, again.Get<CanvasGroup>("MainMenu/MainPanel").alpha);
                using (var later = again.Restart())
                {
                    later.Do("send DailyBonus/ClaimButton Press");
                    Assert.Equal(500, PlayerPrefs.GetInt("Money"));
                }
            }
        }
    }

    [Fact]
    public void DailyBonusRestartsAfterAGapOfFiveDays()
    {
        using (var play = new Play())
        {
            // A five-day gap breaks the streak. Only day 1 stays lit, LastDay moves to today as
            // soon as the menu starts, and the claim pays 100.
            PlayerPrefs.SetInt("LastDay", DaysAgo(5));
            using (var again = play.Restart())
            {
                Assert.Equal(0, again.Get<CanvasGroup>("DailyBonus/Day2").alpha);
                Assert.Equal(DaysAgo(0), PlayerPrefs.GetInt("LastDay"));
                again.Do("send DailyBonus/ClaimButton Press");
                Assert.Equal(100, PlayerPrefs.GetInt("Money"));
            }
        }
    }

    [Fact]
    public void ButtonClickPlaysItsClip()
    {
        using (var play = new Play())
        {
            play.Do("send " + Main + "PlayButton Press");
            // Pressing a button writes its click clip to the audio log.
            Assert.Contains("[audio] Click", play.Log);
        }
    }
}
