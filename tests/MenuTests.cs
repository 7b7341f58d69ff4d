using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void PanelsSwitchAfterASecondAndDropChangesInside()
    {
        using (var play = new Play())
        {
            play.Do("send MainMenu OpenSettings", "send MainMenu OpenShop", "wait 0.5");
            Assert.True(play.Find("MainMenu/MainPanel").activeSelf);
            Assert.Equal("Show", play.Get<Animator>("MainMenu/SettingsPanel").state);
            play.Do("wait 0.6");
            Assert.False(play.Find("MainMenu/MainPanel").activeSelf);
            Assert.False(play.Find("MainMenu/ShopPanel").activeSelf);
            play.Do("send MainMenu OpenExit", "wait 1.1", "send MainMenu ConfirmExit", "wait 1");
            Assert.True(Engine.HasQuit);
            Assert.Null(play.Find("GameSettings"));
        }
    }

    [Fact]
    public void SettingsAreSavedAndLoadedIntoTheControlsOnANewStart()
    {
        using (var play = new Play())
        {
            play.Do("send GameSettings OnBlood false", "send GameSettings OnDifficult 0", "send GameSettings OnVolume true",
                "send GameSettings OnResolution 12", "send GameSettings OnBlur true", "send GameSettings OnPostProcessing true");
            Assert.Equal(1920, Screen.width);
            Assert.Equal(1080, Screen.height);
            Assert.Equal("UI/Blur", play.Get<Image>("BlurImage").material.name);
            Assert.True(play.Get<UnityEngine.PostProcessing.PostProcessingBehaviour>("CameraController").enabled);
            Assert.True(play.Get<VolumetricLightRenderer>("CameraController").enabled);
            play.Do("send GameSettings OnBlur false", "send GameSettings OnVolume false");
            Assert.Equal("Sprites/Default", play.Get<Image>("BlurImage").material.name);
            Assert.False(play.Get<VolumetricLightRenderer>("CameraController").enabled);

            using (var again = play.Restart())
            {
                Assert.False(again.Get<Toggle>("MainMenu/SettingsPanel/Game/Blood").isOn);
                Assert.Equal(0, again.Get<Dropdown>("MainMenu/SettingsPanel/Game/Difficult").value);
                Assert.Equal(12, again.Get<Dropdown>("MainMenu/SettingsPanel/Graphics/Resolution").value);
                Assert.True(again.Get<Toggle>("MainMenu/SettingsPanel/Graphics/PostProcessing").isOn);
                Assert.True(again.Get<Toggle>("MainMenu/SettingsPanel/Game/XRay").isOn);
            }
        }
    }

    [Fact]
    public void SettingsTabsShowOnePanelAndGrayItsButton()
    {
        using (var play = new Play())
        {
            play.Do("send MainMenu OpenSettings", "wait 1.1", "send MainMenu/SettingsPanel/SoundButton Press");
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
            play.Do("send GameSettings OnLanguage 0");
            Assert.Equal("НАСТРОЙКИ", play.Get<Text>("MainMenu/MainPanel/SettingsLabel").text);
            Assert.Equal("БОИ РЭГДОЛЛОВ", play.Get<Text>("MainMenu/MainPanel/Title").text);
            play.Do("send GameSettings OnLanguage 1");
            Assert.Equal("SETTINGS", play.Get<Text>("MainMenu/MainPanel/SettingsLabel").text);
        }
    }

    [Fact]
    public void FirstStartOnARussianSystemDefaultsToRussian()
    {
        var culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("ru-RU");
        try
        {
            using (var play = new Play())
            {
                Assert.Equal(0, PlayerPrefs.GetInt("language"));
                Assert.Equal("НАСТРОЙКИ", play.Get<Text>("MainMenu/MainPanel/SettingsLabel").text);
            }
        }
        finally { CultureInfo.CurrentCulture = culture; }
    }

    [Fact]
    public void LevelButtonsOpenFromTheSavedCounts()
    {
        using (var play = new Play())
        {
            PlayerPrefs.SetInt("OpenedLevels", 1);
            using (var again = play.Restart())
            {
                again.Do("send MainMenu OpenLevels", "wait 1.1");
                Assert.True(again.Get<Button>("MainMenu/LevelsPanel/Content/Level2").interactable);
                Assert.False(again.Get<Button>("MainMenu/LevelsPanel/Content/Level3").interactable);
                Assert.True(again.Get<Button>("MainMenu/LevelsPanel/Halloween/HLevel1").interactable);
            }
        }
    }

    [Fact]
    public void ALevelButtonLoadsItsLevelBehindTheLoadingScreen()
    {
        using (var play = new Play())
        {
            play.Do("send MainMenu OpenLevels", "wait 1.1", "send Level1 OnClick", "wait 1");
            Assert.Equal("Show", play.Get<Animator>("Loading").state);
            Assert.Equal(1, PlayerPrefs.GetInt("ArenaShowedADS"));
            play.Do("wait 1.1");
            Assert.Equal("Level1", Engine.ActiveScene);
        }
    }

    [Fact]
    public void BuyingALevelPackNeedsTheMoney()
    {
        using (var play = new Play())
        {
            PlayerPrefs.SetInt("Money", 499);
            play.Do("send MainMenu OpenLevels", "wait 1.1", "send MainMenu/LevelsPanel/Halloween/Cover BuyThis");
            Assert.Equal("Failed", play.Get<Animator>("MainMenu/LevelsPanel/Halloween/Cover").state);
            PlayerPrefs.SetInt("Money", 600);
            play.Do("send MainMenu/LevelsPanel/Halloween/Cover BuyThis", "wait 1.1");
            Assert.Equal(100, PlayerPrefs.GetInt("Money"));
            Assert.Equal(1, PlayerPrefs.GetInt("Buy_Halloween"));
            Assert.Equal(0, play.Get<CanvasGroup>("MainMenu/LevelsPanel/Halloween/Cover").alpha);
            using (var again = play.Restart())
            {
                again.Do("send MainMenu OpenLevels", "wait 1.1");
                Assert.False(again.Find("MainMenu/LevelsPanel/Halloween/Cover").activeSelf);
            }
        }
    }

    [Fact]
    public void WeaponShopBuysThenSelects()
    {
        using (var play = new Play())
        {
            PlayerPrefs.SetInt("Money", 120);
            play.Do("send MainMenu OpenShop", "wait 1.1", "send MainMenu/ShopPanel OpenWeaponsShop", "wait 1.1");
            Assert.Equal(1, play.Get<CanvasGroup>("MainMenu/ShopPanel/Weapons").alpha);
            Assert.Equal(0, play.Get<CanvasGroup>("MainMenu/ShopPanel/SelectItem").alpha);
            play.Do("send MainMenu/ShopPanel/Weapons/Katana BuyOrSelectWeapon");
            Assert.Equal("Failed", play.Get<Animator>("MainMenu/ShopPanel/Weapons/Katana").state);
            play.Do("send MainMenu/ShopPanel/Weapons/Stick BuyOrSelectWeapon");
            Assert.Equal(70, PlayerPrefs.GetInt("Money"));
            Assert.Equal(1, PlayerPrefs.GetInt("Weapon_Stick"));
            Assert.Equal("70", play.Get<Text>("MainMenu/ShopPanel/Money").text);
            Assert.Equal(Color.white, play.Get<Image>("MainMenu/ShopPanel/Weapons/Stick/Image").color);
            Assert.Equal(Color.gray, play.Get<Image>("MainMenu/ShopPanel/Weapons/Katana/Image").color);
            play.Do("send MainMenu/ShopPanel/Weapons/Stick BuyOrSelectWeapon");
            Assert.Equal("Stick", PlayerPrefs.GetString("SelectedWeapon"));
            Assert.Equal(70, PlayerPrefs.GetInt("Money"));
            Assert.Equal(Color.green, play.Get<Image>("MainMenu/ShopPanel/Weapons/Stick/Image").color);
        }
    }

    [Fact]
    public void PerkShopAddsOneForItsPrice()
    {
        using (var play = new Play())
        {
            PlayerPrefs.SetInt("Money", 150);
            play.Do("send MainMenu OpenShop", "wait 1.1", "send MainMenu/ShopPanel/Perks/Heal Buy", "send MainMenu/ShopPanel/Perks/Heal Buy");
            Assert.Equal(1, PlayerPrefs.GetInt("Heal"));
            Assert.Equal(50, PlayerPrefs.GetInt("Money"));
            Assert.Equal("Failed", play.Get<Animator>("MainMenu/ShopPanel/Perks/Heal").state);
            Assert.Equal("1", play.Get<Text>("MainMenu/ShopPanel/Perks/Heal/Count").text);
            Assert.Equal(Color.white, play.Get<Image>("MainMenu/ShopPanel/Perks/Heal").color);
        }
    }

    static int DaysAgo(int days)
    {
        int today = DateTime.Now.Day;
        return today > days ? today - days : today + days;
    }

    [Fact]
    public void DailyBonusLightsTheStreakAndPaysOncePerDay()
    {
        using (var play = new Play())
        {
            PlayerPrefs.SetInt("LastDay", DaysAgo(2));
            using (var again = play.Restart())
            {
                var lit = Enumerable.Range(1, 5).Select(i => again.Get<CanvasGroup>("DailyBonus/Day" + i).alpha).ToArray();
                Assert.Equal(new float[] { 1, 1, 1, 0, 0 }, lit);
                again.Do("send DailyBonus Complete", "send DailyBonus Complete", "wait 1.2");
                Assert.Equal(500, PlayerPrefs.GetInt("Money"));
                Assert.Equal(0, again.Get<CanvasGroup>("DailyBonus").alpha);
                Assert.Equal(1, again.Get<CanvasGroup>("MainMenu/MainPanel").alpha);
            }
        }
    }

    [Fact]
    public void DailyBonusRestartsAfterAGapOfFiveDays()
    {
        using (var play = new Play())
        {
            PlayerPrefs.SetInt("LastDay", DaysAgo(5));
            using (var again = play.Restart())
            {
                Assert.Equal(0, again.Get<CanvasGroup>("DailyBonus/Day2").alpha);
                Assert.Equal(DateTime.Now.Day, PlayerPrefs.GetInt("LastDay"));
                again.Do("send DailyBonus Complete");
                Assert.Equal(100, PlayerPrefs.GetInt("Money"));
            }
        }
    }

    [Fact]
    public void ButtonClickPlaysItsClip()
    {
        using (var play = new Play())
        {
            play.Do("send MainMenu/MainPanel/PlayButton Press");
            Assert.Contains("[audio] Click", play.Log);
        }
    }
}
