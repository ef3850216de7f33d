/*
 * A text block jumps to random screen spots, each time showing a random colour name in a random
 * text colour, with a random colour on its child Image. The colour names come from a
 * comma-separated list, which is replaced by the localized list whenever the language system calls
 * UpdateLang. Start builds the block hidden. PlayStart shows it and starts the self-restarting
 * move coroutine, and PlayStop ends that coroutine and hides everything.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SuperRainbow : TypeViewer {

    float curentSpeed;
    string[] colorStrings;
    public GameObject pref;
    Text viewerText; 
    Transform viewer;
    RectTransform menu;
    RectTransform viewerRt;
    Image rectangle;
    string colorsString = "белый,черный,серый,красный,желтый,зеленый,синий,фиолетовый";
    /// <summary>
    /// There are eight colours, in the order the default names list them. Each draw picks the word
    /// and both colours independently, so they need not match.
    /// </summary>
    Color[] colors = new Color[] {Color.white, Color.black, new Color(82F/255f, 82F/255f, 82F/255f), Color.red,
        new Color(255F / 255f, 215F / 255f, 0F / 255f), new Color(34F / 255f, 139F / 255f, 34F / 255f), Color.blue, new Color(128F / 255f, 0F / 255f, 255F / 255f) };
    public float maxSpeed = 1.5f;

    // Use this for initialization
    void Start () {
        GameObject go = Instantiate(pref, this.transform);
        viewer = go.transform;
        viewerText = go.GetComponent<Text>();
        viewerRt = go.GetComponent<RectTransform>();
        rectangle = go.GetComponentInChildren<Image>();
        menu = GameObject.Find("Menu").GetComponent<RectTransform>();
        colorStrings = colorsString.Split(',');
        viewerText.text = colorStrings[Random.Range(0, colorStrings.Length)];
        viewerText.color = colors[Random.Range(0, colors.Length)];
        LanguigeSystem.listeners.Add(UpdateLang);
        UpdateLang();
        viewer.gameObject.SetActive(false);
    }


    void UpdateLang()
    {
        colorsString = LanguigeSystem.GetWordByKey("colors");
        // Only the names are rebuilt and the colors array stays fixed. A localized list may
        // therefore differ from it in length, and the draws still work because each one indexes
        // its array by that array's own length.
        colorStrings = colorsString.Split(',');
    }

    IEnumerator ViewerRandomMove()
    {
        var v = Camera.main.ScreenToWorldPoint(
            new Vector2(
                Random.Range(viewerRt.rect.width / 2, Screen.width - viewerRt.rect.width / 2),
                Random.Range(viewerRt.rect.height / 2, Screen.height - viewerRt.rect.height / 2)));
        v.z = 0;
        viewerRt.position = v;
        viewerText.text = colorStrings[Random.Range(0, colorStrings.Length)];
        viewerText.color = colors[Random.Range(0, colors.Length)];
        rectangle.color = colors[Random.Range(0, colors.Length)];
        yield return new WaitForSeconds(curentSpeed);
        StartCoroutine(ViewerRandomMove());
    }


    public override void SetSpeed(float i)
    {
        curentSpeed = maxSpeed - (i / 10f);
    }

    public override void PlayStart()
    {
        gameObject.SetActive(true);
        viewer.gameObject.SetActive(true);
        if (viewer != null)
        {
            StartCoroutine(ViewerRandomMove());
        }
    }

    public override void PlayStop()
    {
        StopAllCoroutines();
        if (viewer != null)
        {
            viewer.gameObject.SetActive(false);
        }
        gameObject.SetActive(false);
    }
}
