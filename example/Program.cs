/*
 * The start: builds the scene and runs frames in real time, about twenty a second, until
 * Application.Quit. Each frame prints what the screen shows whenever it changes (when only the
 * moving display changed, just its line), then takes at most one typed line (Scene.Do).
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

ConcurrentQueue<string> typed = new ConcurrentQueue<string>();
new Thread(() => {
    string line;
    while ((line = Console.ReadLine()) != null) {
        typed.Enqueue(line.Trim());
    }
}) { IsBackground = true }.Start();

Scene scene = new Scene();
string shownMenu = null;
string shownDisplay = null;
while (!Application.isQuitting) {
    Player.Frame(0.05f);
    string menu = "Screen: " + Screen.width + "x" + Screen.height + (Screen.fullScreen ? " fullscreen" : " window") + "\n";
    string display = string.Empty;
    foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>()) {
        TypeViewer viewer = t.transform.parent?.gameObject.GetComponent<TypeViewer>();
        string shown = t.text?.Replace("\n", " / ");
        if (viewer == null) {
            menu += t.gameObject.name + ": " + shown + "\n";
            continue;
        }
        Image rectangle = t.gameObject.GetComponentInChildren<Image>();
        display += viewer.gameObject.name + ": " + shown + " at (" + t.transform.position.x.ToString("0") + ", "
            + t.transform.position.y.ToString("0") + ") ink " + Paint(t.color) + (rectangle == null ? "" : " on " + Paint(rectangle.color)) + "\n";
    }
    foreach (Dropdown dd in UnityEngine.Object.FindObjectsOfType<Dropdown>()) {
        menu += dd.gameObject.name + ": " + string.Join(" | ", dd.options.Select((o, i) => i == dd.value ? "[" + o + "]" : o)) + "\n";
    }
    if (menu != shownMenu) {
        Console.Write("----\n" + menu + display);
    } else if (display != shownDisplay) {
        Console.Write(display);
    }
    shownMenu = menu;
    shownDisplay = display;
    Thread.Sleep(50);
    if (typed.TryDequeue(out string line)) {
        scene.Do(line);
    }
}

static string Paint(Color c) {
    return "rgb(" + c.r.ToString("0.00") + ", " + c.g.ToString("0.00") + ", " + c.b.ToString("0.00") + ")";
}
