/*
 * Builds in code the scene that the game's Unity scene holds: each script on its object, with its
 * serialized fields set before the object wakes. Do turns a typed line into the UI event that the
 * scene wires. The start and the tests build the same scene.
 */
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Scene {
    public LanguigeSystem languige;
    public Alphabet alphabet;
    public Dropdown langDropdown;
    public Dropdown typeDropdown;
    public SpeedViewer speedViewer;
    public GameObject playButton;
    public GameObject stopButton;
    public Exit exit;
    public Link link;
    public TypeViewer[] viewers;
    public GameEngine engine;
    public Password password;
    private Transform root;

    // Everything is built under an inactive root, which wakes it in order when it is activated.
    public Scene() {
        Player.Restart();
        GameObject scene = new GameObject("Scene");
        scene.SetActive(false);
        root = scene.transform;
        languige = Obj("LanguigeSystem", root).AddComponent<LanguigeSystem>();
        Obj("Main Camera", root).AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        alphabet = Obj("Alphabet", root).AddComponent<Alphabet>();

        Transform menu = Obj("Menu", root).transform;
        langDropdown = languige.dd = Choice("Languages", menu, "langs");
        typeDropdown = Choice("Modes", menu, "types");
        speedViewer = Label("Speed", menu, null).gameObject.AddComponent<SpeedViewer>();
        playButton = Label("Play", menu, "play").gameObject;
        stopButton = Label("Stop", menu, "stop").gameObject;
        exit = Label("Exit", menu, "exit").gameObject.AddComponent<Exit>();
        link = Label("Link", menu, "link").gameObject.AddComponent<Link>();
        link.url = "https://example.com";

        GameObject rainbowPrefab = Prefab(600, 150);
        Obj("Rectangle", rainbowPrefab.transform).AddComponent<Image>();
        viewers = new TypeViewer[] {
            Viewer<AlphabetViewer>("viewerPref", Prefab(160, 240)),
            Viewer<Nums>("viewerPref", Prefab(160, 240)),
            Viewer<RainbowViewer>("pref", Prefab(600, 150)),
            Viewer<SuperAlfabetViewer>("viewerPref", Prefab(160, 360)),
            Viewer<SuperNums>("viewerPref", Prefab(160, 360)),
            Viewer<SuperRainbow>("pref", rainbowPrefab)
        };
        engine = Obj("GameEngine", root).AddComponent<GameEngine>();
        engine.typeViewers = viewers;
        Serialize(engine, "playButton", playButton.AddComponent<Button>());
        Serialize(engine, "stopButton", stopButton.AddComponent<Button>());

        password = Obj("Password", root).AddComponent<Password>();
        Label("Prompt", password.transform, "password");
        password.inf = Obj("Field", password.transform).AddComponent<InputField>();
        password.error = Label("Error", password.transform, "error");
        password.error.gameObject.SetActive(false);
        scene.SetActive(true);
    }

    /// <summary>
    /// One typed line as the UI event it stands for. While the password panel is shown it covers
    /// the menu; a dropdown offers only its options, and a hidden button can't be pressed.
    /// </summary>
    public void Do(string line) {
        string[] words = line.Split(' ', 2);
        string arg = words.Length > 1 ? words[1] : string.Empty;
        if (password.gameObject.activeInHierarchy) {
            if (words[0] == "password") {
                password.inf.text = arg;
                password.SetPassword();
            }
            return;
        }
        switch (words[0]) {
            case "lang":
                int lang = Option(langDropdown, arg);
                if (lang >= 0) {
                    languige.SetLang(lang);
                }
                break;
            case "type":
                int type = Option(typeDropdown, arg);
                if (type >= 0) {
                    typeDropdown.value = type;
                    engine.SetType(type);
                }
                break;
            case "speed":
                if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float speed)) {
                    speed = Math.Clamp(speed, 0, 10);
                    engine.SetSpeed(speed);
                    speedViewer.SetSpeed(speed);
                }
                break;
            case "play":
                if (playButton.activeInHierarchy) {
                    engine.Play();
                }
                break;
            case "stop":
                if (stopButton.activeInHierarchy) {
                    engine.Stop();
                }
                break;
            case "link":
                link.OnPointerClick(new PointerEventData());
                break;
            case "exit":
                exit.ApplicationExit();
                break;
        }
    }

    private static int Option(Dropdown dd, string arg) {
        return int.TryParse(arg, out int i) && i >= 0 && i < dd.options.Count ? i : -1;
    }

    private static GameObject Obj(string name, Transform parent) {
        GameObject g = new GameObject(name, typeof(RectTransform));
        g.transform.parent = parent;
        return g;
    }

    private static Text Label(string name, Transform parent, string key) {
        GameObject g = Obj(name, parent);
        if (key != null) {
            g.AddComponent<LangText>().key = key;
        }
        return g.AddComponent<Text>();
    }

    private static Dropdown Choice(string name, Transform parent, string key) {
        GameObject g = Obj(name, parent);
        g.AddComponent<LangDropdown>().key = key;
        return g.AddComponent<Dropdown>();
    }

    // A prefab is an inactive object outside the scene, so nothing finds it.
    private static GameObject Prefab(float width, float height) {
        GameObject g = new GameObject("Text", typeof(RectTransform), typeof(Text));
        g.SetActive(false);
        ((RectTransform)g.transform).sizeDelta = new Vector2(width, height);
        return g;
    }

    private TypeViewer Viewer<T>(string field, GameObject prefab) where T : TypeViewer, new() {
        T viewer = Obj(typeof(T).Name, root).AddComponent<T>();
        Serialize(viewer, field, prefab);
        return viewer;
    }

    // Sets a field the way Unity's serializer does, private or not.
    private static void Serialize(object target, string field, object value) {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
