/*
 * Holds the current interface language. It loads a JSON text resource for the language, keeps it
 * in a static field for GetWordByKey, and calls every registered listener so that texts refresh.
 * The chosen index is saved in PlayerPrefs under "Lang" and restored on the next Awake, and the
 * object survives scene loads.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LanguigeSystem : MonoBehaviour {
    //Поменять в методе SetLang()
    enum Langs { Rus, Ukr, Bel, Eng ,Isp, Kat, Dou };

    private Langs curentLang;

    public delegate void UpdateLang();

    static JSONObject curentLangJO;

    public static List<UpdateLang> listeners;

    public Dropdown dd;

	// Use this for initialization
	void Awake () {
        // Recreating the list here drops any listener added before this Awake.
        listeners = new List<UpdateLang>();
        if (PlayerPrefs.HasKey("Lang")) {
            curentLang = (Langs)PlayerPrefs.GetInt("Lang");
        } else {
            curentLang = Langs.Rus;
        }
        SetLang((int)curentLang);
        DontDestroyOnLoad(gameObject);
    }

    //Заменить переменные из Langs на соответствующие вашему массиву и файлу локализации, в порядке "как в строчке с dd"
    public void SetLang(int i) {
        curentLang = (Langs)i;

        // The resource name is the enum member's name; for example, index 3 loads the TextAsset
        // "Eng".
        curentLangJO = new JSONObject((Resources.Load(curentLang.ToString()) as TextAsset).text, -2, false, false);
        foreach (UpdateLang f in listeners) {
            f();
        }
        dd.value = i;
        PlayerPrefs.SetInt("Lang", i);
        Debug.Log(curentLangJO);
    }

    //Загонит слово с нужной локализацией (Код игры умеет выдавать словарь с нужной локализацией, далее мы выставляем слово по ключу
    public static string GetWordByKey(string key) {
        // Any exception during the lookup is caught: the key is logged and an empty string is
        // returned, which callers then split or display.
        try {
            return curentLangJO.GetField(key).str;
        } catch {
            Debug.Log(key);
            return string.Empty;
        }
    }
}
