// Stand-in for SmartLocalization's LanguageManager: it knows the system language from the process
// culture, and ChangeLanguage loads a culture and tells the listeners.
using System.Globalization;
using UnityEngine;

namespace SmartLocalization
{
    public class SmartCultureInfo
    {
        public readonly string languageCode;
        public SmartCultureInfo(string languageCode) { this.languageCode = languageCode; }
    }

    public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguageManager);

    public class LanguageManager : MonoBehaviour
    {
        static LanguageManager instance;
        public event ChangeLanguageEventHandler OnChangeLanguage;
        public SmartCultureInfo CurrentlyLoadedCulture { get; private set; }

        public static LanguageManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GameObject("LanguageManager").AddComponent<LanguageManager>();
                    instance.CurrentlyLoadedCulture = new SmartCultureInfo("en");
                }
                return instance;
            }
        }
        public static bool HasInstance { get { return instance != null; } }
        public static void SetDontDestroyOnLoad() { DontDestroyOnLoad(Instance.gameObject); }

        public string GetSystemLanguageEnglishName()
        {
            var culture = CultureInfo.CurrentCulture;
            while (!culture.IsNeutralCulture && culture.Parent != CultureInfo.InvariantCulture && !Equals(culture.Parent, culture)) culture = culture.Parent;
            return culture.EnglishName;
        }

        public void ChangeLanguage(string languageCode)
        {
            // Any code is accepted and only the culture is replaced here; this stub loads no
            // localized text, unlike SmartLocalization, which loads that language's resource file
            // before telling the listeners.
            CurrentlyLoadedCulture = new SmartCultureInfo(languageCode);
            if (OnChangeLanguage != null) OnChangeLanguage(this);
        }
    }
}
