/*
 * Display mode that shows a colour word in a random ink colour at a random spot, so the word and
 * its colour usually differ. Words come from the localized "colors" string and colours from the
 * fixed colors array. Like the other viewers, GameEngine drives it through SetSpeed, PlayStart and
 * PlayStop, and it repeats on a timer while playing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RainbowViewer : TypeViewer {
    public float maxSpeed = 1.5f;
    private float curentSpeed;
    private Text viewerText;
    private Transform viewer;
    /// <summary>
    /// Default words, used only until UpdateLang replaces them at the end of Start.
    /// </summary>
    private string colorsString = "белый,черный,серый,красный,желтый,зеленый,синий,фиолетовый";
    public GameObject pref;
    /// <summary>
    /// Word and colour are picked with separate random indices, so they match only by chance and
    /// the two lists need not be the same length.
    /// </summary>
    private Color[] colors = new Color[] { Color.white, Color.black, new Color(0.321f, 0.321f, 0.321f),
        Color.red, new Color(1, 0.843f, 0), new Color(0.13f, 0.54f, 0.13f), Color.blue, new Color(0.5f, 0, 1)};
    private RectTransform menu;
    private string[] colorStrings;
    private RectTransform viewerRt;

    void Start () {
        GameObject g = Instantiate(pref, transform);
        viewer = g.transform;
        viewerText = g.GetComponent<Text>();
        viewerRt = g.GetComponent<RectTransform>();
        menu = GameObject.Find("Menu").GetComponent<RectTransform>();
        colorStrings = colorsString.Split(',');
        // Int Random.Range excludes the upper bound, so every index is valid.
        viewerText.text = colorStrings[Random.Range(0, colorStrings.Length)];
        viewerText.color = colors[Random.Range(0, colors.Length)];
        LanguigeSystem.listeners.Add(UpdateLang);
        // Called right after registering, so the current language's colour words are loaded before
        // the first play.
        UpdateLang();
        viewer.gameObject.SetActive(false);
    }

    private void UpdateLang() {
        colorsString = LanguigeSystem.GetWordByKey("colors");
        colorStrings = colorsString.Split(',');
    }

    IEnumerator ViewerRandomMove() {
        // Keeps the text at least half its width and height from every edge, so it never spills
        // off screen.
        Vector3 v = Camera.main.ScreenToWorldPoint(new Vector2(Random.Range(viewerRt.rect.width/2f, Screen.width - viewerRt.rect.width / 2f),
            Random.Range(viewerRt.rect.height / 2f, Screen.height - viewerRt.rect.height / 2f)));
        // The screen-to-world conversion adds the camera's depth, and zeroing z keeps the text at
        // z = 0.
        v.z = 0f;
        viewerRt.position = v;
        viewerText.text = colorStrings[Random.Range(0, colorStrings.Length)];
        viewerText.color = colors[Random.Range(0, colors.Length)];
        yield return new WaitForSeconds(curentSpeed);
        // Re-launches itself after the delay, so the loop runs until StopAllCoroutines in
        // PlayStop.
        StartCoroutine(ViewerRandomMove());
    }

    public override void SetSpeed(float i) {
        // Same mapping as the other viewers: with maxSpeed 1.5, i = 0 gives 1.5 s, i = 5 gives 1.0
        // s and i = 10 gives 0.5 s.
        curentSpeed = maxSpeed - i / 10;
    }

    public override void PlayStart() {
        gameObject.SetActive(true);
        viewer.gameObject.SetActive(true);
        if (viewer != null) {
            StartCoroutine(ViewerRandomMove());
        }
    }
    public override void PlayStop() {
        StopAllCoroutines();
        if (viewer != null) {
            viewer.gameObject.SetActive(false);
        }
        gameObject.SetActive(false);
    }
}
