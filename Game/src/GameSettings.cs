/*
 * Keeps the player's settings in one object that survives scene loads. Awake loads the values from
 * PlayerPrefs, writing defaults first on the first launch, and then pushes them into the optional
 * UI controls. Each UI handler sets one field and applies it where the code does so: screen mode,
 * resolution or language. It then saves every value at once. Only the blur, effects,
 * post-processing, volumetric light and language handlers raise updateSettings for listeners.
 * Destroying the object or quitting the application requests a banner through AdmobHelper.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using SmartLocalization;
using System;

/// <summary>
/// Player settings kept across scenes and stored in PlayerPrefs under the keys used in
/// SaveSettings.
/// </summary>
public class GameSettings : MonoBehaviour
{
    /// <summary>
    /// Each HideInInspector covers only the field after it. The value fields are hidden and get
    /// their values from LoadSettings or DefaultSettings, while the UI control references stay
    /// visible for wiring.
    /// </summary>
    [HideInInspector]
    public bool blood = true;
    public Toggle bloodUI;
    [HideInInspector]
    public bool bulletTime = true;
    public Toggle bulletTimeUI;
    [HideInInspector]
    public bool rain = true;
    public Toggle rainUI;
    [HideInInspector]
    public bool xRay = true;
    public Toggle xRayUI;
    [HideInInspector]
    public int difficult = 2;
    public Dropdown difficultUI;
    [HideInInspector]
    public int language = 1;
    [HideInInspector]
    public bool hqBlood = true;
    public Dropdown languageUI;
    [HideInInspector]
    public bool hqWater = true;
    public Toggle hqBloodUI;
    [HideInInspector]
    public bool postProcessing = true;
    public Toggle hqWaterUI;
    [HideInInspector]
    public bool volumetricLight = true;
    public Toggle postProcessingUI;
    [HideInInspector]
    public bool effects = true;
    public Toggle volumetricLightUI;
    [HideInInspector]
    public bool blur = true;
    public Toggle effectsUI;
    [HideInInspector]
    public bool fullScreen = true;
    public Toggle blurUI;
    /// <summary>
    /// The attribute hides both volume fields because they share one declaration.
    /// </summary>
    [HideInInspector]
    public float masterVolume = 1, musicVolume = 0.5f;
    public Toggle fullScreenUI;
    [HideInInspector]
    public int resolution;
    public Dropdown resolutionUI;
    public Slider masterVolumeUI;
    public Slider musicVolumeUI;

    private static GameSettings instance;
    /// <summary>
    /// Created on demand if no settings object exists in the scene.
    /// </summary>
    public static GameSettings Instance { get { if (instance == null) { instance = new GameObject("Settings").AddComponent<GameSettings>(); } return instance; } set { instance = value; } }
    /// <summary>
    /// The constructor assigns Instance, so the most recently constructed component replaces any
    /// earlier one. Nothing here destroys the earlier one.
    /// </summary>
    private GameSettings() { Instance = this; }

    /// <summary>
    /// Raised only through UpdateSettings.
    /// </summary>
    public UnityEvent updateSettings = new UnityEvent();

    public void Awake()
    {
        Debug.Log(LanguageManager.Instance.GetSystemLanguageEnglishName());

        // The localization manager is kept across scenes, just as this object is below, so
        // language changes persist between levels.
        SmartLocalization.LanguageManager.SetDontDestroyOnLoad();
        // On first launch defaults are written so LoadSettings reads real values rather than
        // zeros.
        if (PlayerPrefs.GetInt("firstStart") == 0)
        {
            DefaultSettings();
            SetUIValues();
            // The flag is written only after the defaults are saved. Because LoadSettings runs
            // next and calls SetUIValues again, the first launch applies the UI values twice.
            PlayerPrefs.SetInt("firstStart", 1);
        }

        DontDestroyOnLoad(gameObject);

        // Loading runs every launch and pushes the values into the UI controls.
        LoadSettings();
    }

    public void Start()
    {

    }

    public void Update()
    {

    }

    public void LoadSettings()
    {
        // Booleans are stored as 1 or 0; any other value reads as false.
        blood = PlayerPrefs.GetInt("blood") == 1 ? true : false;
        bulletTime = PlayerPrefs.GetInt("bulletTime") == 1 ? true : false;
        rain = PlayerPrefs.GetInt("rain") == 1 ? true : false;
        xRay = PlayerPrefs.GetInt("xRay") == 1 ? true : false;
        // A missing key reads as 0, so difficulty, language and resolution fall back to index 0
        // rather than to the field defaults.
        difficult = PlayerPrefs.GetInt("difficult");
        language = PlayerPrefs.GetInt("language");
        hqBlood = PlayerPrefs.GetInt("hqBlood") == 1 ? true : false;
        hqWater = PlayerPrefs.GetInt("hqWater") == 1 ? true : false;
        postProcessing = PlayerPrefs.GetInt("postProcessing") == 1 ? true : false;
        volumetricLight = PlayerPrefs.GetInt("volumetricLight") == 1 ? true : false;
        effects = PlayerPrefs.GetInt("effects") == 1 ? true : false;
        blur = PlayerPrefs.GetInt("blur") == 1 ? true : false;
        fullScreen = PlayerPrefs.GetInt("fullscreen") == 1 ? true : false;
        resolution = PlayerPrefs.GetInt("resolution");
        // Missing float keys read as 0, so the volumes become 0 instead of 1 and 0.5.
        masterVolume = PlayerPrefs.GetFloat("masterVolume");
        musicVolume = PlayerPrefs.GetFloat("musicVolume");
        // Through OnLanguage this call also saves every value back, so a load always ends with a
        // save.
        SetUIValues();
    }

    /// <summary>
    /// The screen mode and language are applied first; any missing UI reference then throws and
    /// skips all later assignments, which the empty catch hides.
    /// </summary>
    public void SetUIValues()
    {
        Screen.fullScreen = fullScreen;
        // Reapplies the language, which also saves and notifies listeners.
        OnLanguage(language);
        try
        {
            // Assigning isOn or value raises the control's change event when the value differs, so
            // any handler wired to that control also runs here.
            bloodUI.isOn = blood;
            bulletTimeUI.isOn = bulletTime;
            rainUI.isOn = rain;
            xRayUI.isOn = xRay;
            difficultUI.value = difficult;
            languageUI.value = language;

            hqBloodUI.isOn = hqBlood;
            hqWaterUI.isOn = hqWater;
            postProcessingUI.isOn = postProcessing;
            volumetricLightUI.isOn = volumetricLight;
            effectsUI.isOn = effects;
            blurUI.isOn = blur;
            fullScreenUI.isOn = fullScreen;
            resolutionUI.value = resolution;
            masterVolumeUI.value = masterVolume;
            musicVolumeUI.value = musicVolume;
        }
        catch (Exception)
        {
        }
    }

    //call to refresh UI
    public void UpdateSettings()
    {
        // Listeners refresh whatever depends on settings; only some toggles raise this.
        updateSettings.Invoke();
    }

    public void SaveSettings()
    {
        // Convert.ToInt32 turns true into 1 and false into 0, matching the test in LoadSettings.
        PlayerPrefs.SetInt("blood", Convert.ToInt32(blood));
        PlayerPrefs.SetInt("bulletTime", Convert.ToInt32(bulletTime));
        PlayerPrefs.SetInt("rain", Convert.ToInt32(rain));
        PlayerPrefs.SetInt("xRay", Convert.ToInt32(xRay));
        PlayerPrefs.SetInt("difficult", difficult);
        PlayerPrefs.SetInt("language", language);
        PlayerPrefs.SetInt("hqBlood", Convert.ToInt32(hqBlood));
        PlayerPrefs.SetInt("hqWater", Convert.ToInt32(hqWater));
        PlayerPrefs.SetInt("postProcessing", Convert.ToInt32(postProcessing));
        PlayerPrefs.SetInt("volumetricLight", Convert.ToInt32(volumetricLight));
        PlayerPrefs.SetInt("effects", Convert.ToInt32(effects));
        PlayerPrefs.SetInt("blur", Convert.ToInt32(blur));
        // The key is "fullscreen" in lower case here and in LoadSettings. Both must change
        // together.
        PlayerPrefs.SetInt("fullscreen", Convert.ToInt32(fullScreen));
        PlayerPrefs.SetInt("resolution", resolution);
        PlayerPrefs.SetFloat("masterVolume", masterVolume);
        PlayerPrefs.SetFloat("musicVolume", musicVolume);
        // Every handler ends up here, so a single toggle change writes all sixteen values.
        PlayerPrefs.Save();
    }

    public void DefaultSettings()
    {
        // These defaults differ from the field initializers: bullet time, full screen and the
        // quality options all start off here.
        blood = true;
        bulletTime = false;
        rain = true;
        xRay = true;
        difficult = 2;
        fullScreen = false;
        // Russian systems get index 0, every other language index 1, matching OnLanguage.
        switch (SmartLocalization.LanguageManager.Instance.GetSystemLanguageEnglishName())
        {
            case "English":
                language = 1;
                break;
            case "Russian":
                language = 0;
                break;
            default:
                language = 1;
                break;
        }
        hqBlood = false;
        hqWater = false;
        postProcessing = false;
        volumetricLight = false;
        effects = true;
        blur = false;
        masterVolume = 1;
        musicVolume = 0.5f;
        // Saving here is what lets the following LoadSettings read these values back.
        SaveSettings();
    }

    public void OnBlur(bool state)
    {
        blur = state;
        // Listeners are notified before the save, so they read the new field value, but
        // PlayerPrefs still holds the old one at that moment.
        UpdateSettings();
        SaveSettings();
    }

    public void OnEffects(bool state)
    {
        effects = state;
        UpdateSettings();
        SaveSettings();
    }

    /// <summary>
    /// This handler, like those for blood, bullet time, x-ray, difficulty, full screen and
    /// resolution, does not raise updateSettings. Listeners see the change only on a later
    /// notification.
    /// </summary>
    public void OnHQBlood(bool state)
    {
        hqBlood = state;
        SaveSettings();
    }

    public void OnBlood(bool state)
    {
        blood = state;
        SaveSettings();
    }

    public void OnBulletTime(bool state)
    {
        bulletTime = state;
        SaveSettings();
    }

    public void OnXRay(bool state)
    {
        xRay = state;
        SaveSettings();
    }

    public void OnDifficult(int state)
    {
        difficult = state;
        SaveSettings();
    }

    public void OnLanguage(int state)
    {
        // The raw index is stored even when it falls into the default branch. For example, 5 is
        // saved as 5 but selects English.
        language = state;
        // Index 0 selects Russian; 1 and any other value select English.
        switch (state)
        {
            case 0:
                LanguageManager.Instance.ChangeLanguage("ru-RU");
                break;
            case 1:
                LanguageManager.Instance.ChangeLanguage("en");
                break;
            default:
                LanguageManager.Instance.ChangeLanguage("en");
                break;
        }
        // The order is reversed from OnBlur: here the values are saved before listeners are
        // notified.
        SaveSettings();
        UpdateSettings();
    }

    public void OnPostProcessing(bool state)
    {
        postProcessing = state;
        UpdateSettings();
        SaveSettings();
    }

    public void OnVolume(bool state)
    {
        // Only volumetricLight is set. The volume fields are left unchanged.
        volumetricLight = state;
        UpdateSettings();
        SaveSettings();
    }

    public void OnFullScreen(bool state)
    {
        fullScreen = state;
        // Only the window mode is applied. The stored resolution is not reapplied.
        Screen.fullScreen = state;
        SaveSettings();
    }

    public void OnResolution(int res)
    {
        // The current fullScreen field is used as the mode, so OnFullScreen should run first if
        // both change. For example, res 12 with fullScreen false requests a 1920 by 1080 window.
        resolution = res;
        // Index into the resolution dropdown; values outside 0 to 16 are saved but change nothing.
        switch (res)
        {
            case 0:
                Screen.SetResolution(640, 480, fullScreen);
                break;
            case 1:
                Screen.SetResolution(800, 480, fullScreen);
                break;
            case 2:
                Screen.SetResolution(800, 600, fullScreen);
                break;
            case 3:
                Screen.SetResolution(1024, 600, fullScreen);
                break;
            case 4:
                Screen.SetResolution(1024, 768, fullScreen);
                break;
            case 5:
                Screen.SetResolution(1152, 864, fullScreen);
                break;
            case 6:
                Screen.SetResolution(1280, 720, fullScreen);
                break;
            case 7:
                Screen.SetResolution(1280, 768, fullScreen);
                break;
            case 8:
                Screen.SetResolution(1366, 768, fullScreen);
                break;
            case 9:
                Screen.SetResolution(1400, 1050, fullScreen);
                break;
            case 10:
                Screen.SetResolution(1600, 900, fullScreen);
                break;
            case 11:
                Screen.SetResolution(1600, 1200, fullScreen);
                break;
            case 12:
                Screen.SetResolution(1920, 1080, fullScreen);
                break;
            case 13:
                Screen.SetResolution(2048, 1152, fullScreen);
                break;
            case 14:
                Screen.SetResolution(2560, 1440, fullScreen);
                break;
            case 15:
                Screen.SetResolution(3200, 1800, fullScreen);
                break;
            case 16:
                Screen.SetResolution(3840, 2160, fullScreen);
                break;
            default:
                break;
        }
        SaveSettings();
    }

    public void OnDestroy()
    {
        // When the application quits, Unity calls OnApplicationQuit before OnDestroy, so two
        // banner requests are made.
        ShowBanner();
    }

    public void OnApplicationQuit()
    {
        ShowBanner();

    }

    public void ShowBanner()
    {
        // Depends on AdmobHelper.instance being set when the call runs.
        AdmobHelper.instance.RequestBanner();
    }

}
