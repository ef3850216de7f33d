/*
 * Shows a localized speed label followed by the current speed, and redraws it whenever the
 * language system notifies its listeners.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpeedViewer : MonoBehaviour {

    Text t;
    float curentSpeed;
    string _baseText = "Скорость";
	// Use this for initialization
	void Start () {
        t = GetComponent<Text>();
        LanguigeSystem.listeners.Add(UpdateLang);
        UpdateLang();
	}
	
	public void SetSpeed(float i)
    {
        t.text = _baseText + " " + i;
        curentSpeed = i;
    }

    void UpdateLang()
    {
        _baseText = LanguigeSystem.GetWordByKey("speed");
        // Redraws with the stored speed so the number survives a language switch.
        SetSpeed(curentSpeed);
    }
}
