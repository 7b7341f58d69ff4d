/*
 * Drives a settings screen with four tabs, each a button paired with a panel. Awake saves the
 * default button color, opens the Game tab and wires every button to ChangePanel. ChangePanel
 * keeps exactly one tab open through activedPanel and activedButton: it hides the old panel and
 * restores its button's normal color, then shows the new panel and grays its button.
 */
using UnityEngine;
using UnityEngine.UI;

public class Settings : MonoBehaviour
{
    public enum SettingsPanel
    {
        Game, Controll, Graphics, Sound
    }

    SettingsPanel currentPanel;

    [SerializeField, Header("Buttons:")]
    Button gameButton;
    [SerializeField]
    GameObject gamePanel;

    [SerializeField]
    Button controllButton;
    [SerializeField]
    GameObject controllPanel;

    [SerializeField]
    Button graphicsButton;
    [SerializeField]
    GameObject graphicsPanel;

    [SerializeField]
    Button soundButton;
    [SerializeField]
    GameObject soundPanel;

    GameObject activedPanel;
    Button activedButton;

    /// <summary>
    /// Restored onto whichever button loses the open tab.
    /// </summary>
    Color normalColor;

    void Awake()
    {
        // This must be read before ChangePanel grays gameButton, or gray would be saved as the
        // normal color.
        normalColor = gameButton.colors.normalColor;
        // On this first call activedPanel and activedButton are still null, so nothing is hidden
        // or restored.
        ChangePanel(SettingsPanel.Game);
        gameButton.onClick.AddListener(delegate { ChangePanel(SettingsPanel.Game); });
        graphicsButton.onClick.AddListener(delegate { ChangePanel(SettingsPanel.Graphics); });
        controllButton.onClick.AddListener(delegate { ChangePanel(SettingsPanel.Controll); });
        soundButton.onClick.AddListener(delegate { ChangePanel(SettingsPanel.Sound); });
    }

    public void ChangePanel(SettingsPanel panel)
    {
        if (activedPanel != null)
            activedPanel.SetActive(false);
        if (activedButton != null)
        {
            // ColorBlock is a struct, so it is copied, changed and assigned back; changing tmp
            // alone would not affect the button.
            var tmp = activedButton.colors;
            tmp.normalColor = normalColor;
            activedButton.colors = tmp;
        }
        switch (panel)
        {
            case SettingsPanel.Game:
                activedPanel = gamePanel;
                activedButton = gameButton;
                break;
            case SettingsPanel.Controll:
                activedPanel = controllPanel;
                activedButton = controllButton;
                break;
            case SettingsPanel.Graphics:
                activedPanel = graphicsPanel;
                activedButton = graphicsButton;
                break;
            case SettingsPanel.Sound:
                activedPanel = soundPanel;
                activedButton = soundButton;
                break;
            // A value outside the four members, such as a cast integer, falls back to the Game
            // tab.
            default:
                activedPanel = gamePanel;
                activedButton = gameButton;
                break;
        }
        var colors = activedButton.colors;
        colors.normalColor = Color.gray;
        colors.highlightedColor = Color.gray;
        activedButton.colors = colors;
        activedPanel.SetActive(true);
    }



    public void OffButtons()
    {

    }
}
