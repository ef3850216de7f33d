/*
 * Fills a Dropdown's options from a comma-separated localized string stored under key, and refills
 * them on every language change.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LangDropdown : MonoBehaviour {

    public string key;
    private Dropdown dd;
	// Use this for initialization
	void Start () {
        dd = GetComponent<Dropdown>();
        LanguigeSystem.listeners.Add(UpdateLang);
        UpdateLang();
	}

    private void UpdateLang() {
        string t = LanguigeSystem.GetWordByKey(key);
        // "A,B,C" becomes three options; clearing first stops entries in the previous language
        // from staying.
        string[] arr = t.Split(',');
        dd.ClearOptions();
        dd.AddOptions(new List<string>(arr));
    }
}
