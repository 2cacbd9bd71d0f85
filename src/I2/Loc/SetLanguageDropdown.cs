/*
 * Fills a sibling Dropdown with the known languages each time the component is enabled, and sets
 * the current language from whichever option the user picks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace I2.Loc
{ 
	[AddComponentMenu("I2/Localization/SetLanguage Dropdown")]
	public class SetLanguageDropdown : MonoBehaviour
	{
		void OnEnable()
		{
			Dropdown UIList = GetComponent<Dropdown>();
			if (UIList == null) return;

			string currentLanguage = LocalizationManager.CurrentLanguage;

			// Loads sources first if none are registered yet.
			if (LocalizationManager.Sources.Count==0) LocalizationManager.UpdateSources();
			List<string> languages = LocalizationManager.GetAllLanguages(true);

			UIList.ClearOptions ();
			UIList.AddOptions (languages);

			// IndexOf gives -1 when the current language is missing from the list.
			UIList.value = languages.IndexOf(currentLanguage);
			// Removing before adding keeps repeated enables from registering the handler twice.
			UIList.onValueChanged.RemoveListener((OnValueChanged));
			UIList.onValueChanged.AddListener((OnValueChanged));
		}

		void OnValueChanged ( int index )
		{
			Dropdown UIList = GetComponent<Dropdown>();

			// A negative index falls back to the first option.
			if (index<0) 
			{
				index = 0;
				UIList.value = index;
			}

			LocalizationManager.CurrentLanguage = UIList.options[index].text;
		}

	}
}
