/*
 * Each test drives the scene the way the start does: it turns typed lines into UI events through
 * Scene.Do and advances time with Player.Frame, then reads widget texts, active flags and
 * positions. The constructor gives every test its own PlayerPrefs file, and Dispose deletes it.
 * Start builds a fresh scene over the same file, so calling it in the middle of a test acts as a
 * program restart. That is how the tests check what is kept between runs.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in keeps static state, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of JOBS.md, each on a fresh scene with a PlayerPrefs file of its own, driven by
/// typed lines and frames as the start drives it.
/// </summary>
public class JobTests : IDisposable {
    private Scene scene;

    public JobTests() {
        // xUnit builds a new instance for every test, so a saved language or unlock from one test
        // never reaches another.
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
        scene = Start();
    }

    public void Dispose() {
        File.Delete(PlayerPrefs.path);
    }

    private static Scene Start() {
        // The Scene constructor calls Player.Restart, which drops every object and coroutine. The
        // single frame after it runs the pending Start methods.
        Scene started = new Scene();
        Player.Frame(0.05f);
        return started;
    }

    private void Type(string line) {
        scene.Do(line);
        // One 0.05 s frame after each line runs the Starts of newly activated objects and any
        // coroutine step that waits zero seconds.
        Player.Frame(0.05f);
    }

    private void Unlock() {
        Type("password <ACCESS_PASSWORD>");
    }

    private static string Label(Component c) {
        return c.GetComponent<Text>().text;
    }

    private Text Shown(int mode) {
        return scene.viewers[mode].gameObject.GetComponentInChildren<Text>();
    }

    [Fact]
    public void StartShowsTheRussianMenuUnderThePasswordPanel() {
        Assert.Equal("Скорость 0", Label(scene.speedViewer));
        Assert.Equal("Старт", Label(scene.playButton.transform));
        Assert.Equal("Выход", Label(scene.exit));
        Assert.Equal("Сайт", Label(scene.link));
        Assert.Equal(("Русский", 7, 0), (scene.langDropdown.options[0], scene.langDropdown.options.Count, scene.langDropdown.value));
        Assert.Equal(("Буквы", 6), (scene.typeDropdown.options[0], scene.typeDropdown.options.Count));
        Assert.Equal(new[] { true, false, false, false, false, false }, scene.viewers.Select(v => v.gameObject.activeSelf));
        Assert.True(scene.playButton.activeSelf);
        Assert.False(scene.stopButton.activeSelf);
        // Player.Restart sets 1920x1080 fullscreen, so this checks that the scene's startup
        // changes the resolution to an 800x600 window.
        Assert.Equal((800, 600, false), (Screen.width, Screen.height, Screen.fullScreen));
        Assert.True(scene.password.gameObject.activeInHierarchy);
    }

    [Fact]
    public void OnlyTheRightPasswordOpensTheMenuForGood() {
        // Do ignores every line except "password" while the panel is shown, so viewer 0 stays the
        // active one.
        Type("type 1");
        Assert.True(scene.viewers[0].gameObject.activeSelf);
        Type("password wrong");
        Assert.True(scene.password.error.gameObject.activeSelf);
        Assert.Equal("Неверный пароль", scene.password.error.text);
        Assert.Equal(string.Empty, scene.password.inf.text);
        Assert.True(scene.password.gameObject.activeSelf);
        Unlock();
        Assert.False(scene.password.gameObject.activeSelf);
        // A fresh start over the same prefs file must not show the panel again.
        scene = Start();
        Assert.False(scene.password.gameObject.activeSelf);
        Type("type 1");
        Assert.True(scene.viewers[1].gameObject.activeSelf);
    }

    [Fact]
    public void ChosenLanguageRelabelsEverythingAndIsKept() {
        Unlock();
        Type("type 2");
        Type("play");
        Type("lang 3");
        // 1.5 s lets the running mode pass its wait and redraw in English, which "lang 3" selects.
        Player.Frame(1.5f);
        Assert.Equal("Speed 0", Label(scene.speedViewer));
        Assert.Equal("Stop", Label(scene.stopButton.transform));
        Assert.Equal(("English", "Letters"), (scene.langDropdown.options[scene.langDropdown.value], scene.typeDropdown.options[0]));
        Assert.Contains(Shown(2).text, "white,black,grey,red,yellow,green,blue,violet".Split(','));
        Assert.Matches("^[A-Z]$", scene.alphabet.GetRandomSymbol());
        Assert.Contains(scene.alphabet.GetSecondLiter(), new[] { "R", "L", "B" });
        scene = Start();
        Assert.Equal(3, scene.langDropdown.value);
        Assert.Equal("Speed 0", Label(scene.speedViewer));
    }

    [Fact]
    public void EachOfTheSevenLanguagesGivesEveryKey() {
        string[] keys = { "alphabet", "sides", "colors", "speed", "langs", "types", "play", "stop", "exit", "link", "password", "error" };
        // The seven passes match the seven language options asserted at start.
        for (int i = 0; i < 7; i++) {
            scene.languige.SetLang(i);
            Assert.All(keys, key => Assert.NotEqual(string.Empty, LanguigeSystem.GetWordByKey(key)));
        }
    }

    [Fact]
    public void ChoosingAModeStopsTheRunningOneAndRepeatsChangeNothing() {
        Unlock();
        Type("play");
        Type("type 1");
        Assert.False(scene.viewers[0].gameObject.activeSelf);
        Assert.True(scene.viewers[1].gameObject.activeSelf);
        Assert.False(Shown(1).gameObject.activeSelf);
        Assert.True(scene.playButton.activeSelf);
        Type("play");
        Type("type 1");
        // 6 is past the last of the six viewers. The asserts after it check that this call, and
        // the repeated "type 1" while mode 1 runs, leave the running mode as it was.
        scene.engine.SetType(6);
        Assert.True(scene.stopButton.activeSelf);
        Assert.True(Shown(1).gameObject.activeSelf);
        Vector3 before = Shown(1).transform.position;
        Player.Frame(1.5f);
        Assert.NotEqual(before, Shown(1).transform.position);
    }

    [Fact]
    public void SpeedSetsTheDelayOfTheActiveAndOfLaterModes() {
        Unlock();
        Type("speed 5");
        Assert.Equal("Скорость 5", Label(scene.speedViewer));
        // Mode 3 is chosen after the speed was set, so it checks that the speed carries over to
        // later modes.
        foreach (string mode in new[] { "type 0", "type 3" }) {
            Type(mode);
            Type("play");
            // Counting the 0.05 s frame of Type, the shown text must not move within 0.95 s of
            // frame time after play and must have moved by 1.05 s.
            Vector3 before = Shown(scene.typeDropdown.value).transform.position;
            Player.Frame(0.9f);
            Assert.Equal(before, Shown(scene.typeDropdown.value).transform.position);
            Player.Frame(0.1f);
            Assert.NotEqual(before, Shown(scene.typeDropdown.value).transform.position);
        }
    }

    [Fact]
    public void PlayAndStopSwap() {
        Unlock();
        Type("play");
        Assert.Equal((false, true, true), (scene.playButton.activeSelf, scene.stopButton.activeSelf, Shown(0).gameObject.activeSelf));
        Type("stop");
        Assert.Equal((true, false, false), (scene.playButton.activeSelf, scene.stopButton.activeSelf, Shown(0).gameObject.activeSelf));
        Vector3 stopped = Shown(0).transform.position;
        // Two seconds is more than a mode's wait at speed 0 in the other tests (1.5 s), so a
        // stopped mode that still moved would show here.
        Player.Frame(2);
        Assert.Equal(stopped, Shown(0).transform.position);
    }

    // The content of each mode in the language chosen while it plays ({a} a letter, {s} a side, {c} a colour word).
    [Theory]
    [InlineData(0, "{a}\n{s}")]
    [InlineData(1, "[0-9]{1,2}\n{s}")]
    [InlineData(2, "{c}")]
    [InlineData(3, "{a}\n{s}\n{s}")]
    [InlineData(4, "[0-9]{1,2}\n{s}\n{s}")]
    [InlineData(5, "{c}")]
    public void EachModeShowsTheCurrentLanguagesSymbolsOnScreen(int mode, string content) {
        Unlock();
        Type("type " + mode);
        Type("play");
        Type("lang 6");
        // Turns the language's comma-separated words into a regex. For example, an alphabet of
        // "A,B,C" becomes "[ABC]", and sides of "L,R" become "(L|R)".
        string pattern = "^" + content.Replace("{a}", "[" + LanguigeSystem.GetWordByKey("alphabet").Replace(",", "") + "]")
            .Replace("{s}", "(" + LanguigeSystem.GetWordByKey("sides").Replace(",", "|") + ")")
            .Replace("{c}", "(" + LanguigeSystem.GetWordByKey("colors").Replace(",", "|") + ")") + "$";
        for (int i = 0; i < 20; i++) {
            Player.Frame(1.5f);
            Text shown = Shown(mode);
            Rect box = shown.GetComponent<RectTransform>().rect;
            Vector3 p = shown.transform.position;
            Assert.Matches(pattern, shown.text);
            // The centre must keep the whole box on screen. For the 600-wide rainbow box on an
            // 800-wide screen, x may range from 300 to 500.
            Assert.InRange(p.x, box.width / 2, Screen.width - box.width / 2);
            Assert.InRange(p.y, box.height / 2, Screen.height - box.height / 2);
            // Modes 2 and 5 are the colour modes, and their text must stay opaque.
            if (mode % 3 == 2) {
                Assert.Equal(1f, shown.color.a);
            }
        }
        // Only mode 5's prefab has an Image child. For the other modes the lookup gives null, and
        // null == 1 is false, so the assert expects false for them.
        Assert.Equal(mode == 5, Shown(mode).gameObject.GetComponentInChildren<Image>()?.color.a == 1);
    }

    [Fact]
    public void SideWordsNeverShowOneSideThreeTimesInARow() {
        // The scene starts in Russian, so the draws must cover exactly its three side words.
        string[] draws = Enumerable.Range(0, 3000).Select(i => scene.alphabet.GetSecondLiter()).ToArray();
        Assert.Equal(new[] { "Л", "О", "П" }, draws.Distinct().OrderBy(s => s));
        for (int i = 2; i < draws.Length; i++) {
            Assert.False(draws[i] == draws[i - 1] && draws[i] == draws[i - 2], "three in a row at " + i);
        }
    }

    [Fact]
    public void LinkHandsItsUrlToTheSystem() {
        Unlock();
        TextWriter console = Console.Out;
        StringWriter opened = new StringWriter();
        Console.SetOut(opened);
        Type("link");
        // The console is restored before asserting, so a failure does not leave later output
        // captured.
        Console.SetOut(console);
        Assert.Contains("https://example.com", opened.ToString());
    }

    [Fact]
    public void ExitQuits() {
        Unlock();
        Type("exit");
        // Application.Quit only sets this flag, which ends the start's loop.
        Assert.True(Application.isQuitting);
    }
}
