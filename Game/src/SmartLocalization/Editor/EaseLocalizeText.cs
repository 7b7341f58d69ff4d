/*
 * Keeps a UI Text in step with the current language. Start subscribes to LanguageManager's change
 * event and applies the current language at once, and OnDestroy unsubscribes if a manager exists.
 * Only the exact codes en and ru-RU are matched: ru-RU shows the rus string, and every other code
 * falls back to eng.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SmartLocalization.Editor
{
	/// <summary>
	/// Ease localize text - a simple example how to write custom Localize Text TextMesh script
	/// </summary>
	[RequireComponent(typeof(Text))]
	public class EaseLocalizeText : MonoBehaviour 
	{
		Text textObject;

		[Multiline]
		public string rus = string.Empty;
		[Multiline]
		public string eng = string.Empty;
        void Start()
        {
            textObject = GetComponent<Text>();
            LanguageManager languageManager = LanguageManager.Instance;
            languageManager.OnChangeLanguage += OnChangeLanguage;
            OnChangeLanguage(languageManager);
        }
        
        void OnDestroy()
        {
            // Unsubscribing stops the manager from calling into this object after it is destroyed.
            if (LanguageManager.HasInstance)
                LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
        }
        
        void OnChangeLanguage(LanguageManager languageManager)
        {
            Debug.Log(LanguageManager.Instance.CurrentlyLoadedCulture.languageCode);
            // Reads the singleton instead of the parameter; a code without a region such as ru
            // falls to the default and shows the English text.
            switch (LanguageManager.Instance.CurrentlyLoadedCulture.languageCode) {
                case "en":
                    textObject.text = eng;
            break;
                case "ru-RU":
                    textObject.text = rus;
            break;
                default:
                    textObject.text = eng;
                break;
            }
        }
	}
}
