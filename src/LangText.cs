/*
 * Shows the localized string for key in the attached Text and updates it whenever the language
 * changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class LangText : MonoBehaviour {

    private Text textViewer;

    public string key;
	// Use this for initialization
	void Start () {
        textViewer = GetComponent<Text>();
        LanguigeSystem.listeners.Add(UpdateLang);
        UpdateLang();
    }
	
    void UpdateLang() {
        textViewer.text = LanguigeSystem.GetWordByKey(key);
    }
}
