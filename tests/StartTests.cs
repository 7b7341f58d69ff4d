/*
 * Checks that a first launch passes through the preloader into the main menu, stores the
 * first-start preferences, and shows the stored difficulty of 2 in the settings dropdown.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void PreloaderLoadsMainMenuWithFirstStartDefaults()
    {
        using (var play = new Play())
        {
            Assert.Equal("MainMenu", Engine.ActiveScene);
            Assert.Equal(1, PlayerPrefs.GetInt("firstStart"));
            Assert.Equal(0, PlayerPrefs.GetInt("AD"));
            Assert.Equal(2, PlayerPrefs.GetInt("difficult"));
            Assert.Equal(2, play.Get<UnityEngine.UI.Dropdown>("MainMenu/SettingsPanel/Game/Difficult").value);
        }
    }
}
