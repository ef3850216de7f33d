/*
 * One of the switchable display modes: while playing, a single text jumps to a random place on
 * screen every curentSpeed seconds and shows a random letter above a side word taken from
 * Alphabet. GameEngine drives it through SetSpeed, PlayStart and PlayStop, and the text is created
 * hidden in Start and shown only while playing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AlphabetViewer : TypeViewer
{
    public float maxSpeed = 1.5f;
    private float curentSpeed;
    [SerializeField]
    private GameObject viewerPref;
    private GameObject viewer;
    private Text viewerText;
    private RectTransform viewerRt;
    private Alphabet alphabet;
    private RectTransform menu;
    // Start is called before the first frame update
    void Start()
    {
        // The text is created as a child of this object, so deactivating this object also hides
        // it.
        viewer = Instantiate(viewerPref, transform);
        alphabet = FindObjectOfType<Alphabet>();
        viewerText = viewer.GetComponent<Text>();
        viewerText.text = alphabet.GetRandomSymbol() + "\n" + alphabet.GetSecondLiter();
        viewerRt = viewer.GetComponent<RectTransform>();
        menu = GameObject.Find("Menu").GetComponent<RectTransform>();
        viewer.SetActive(false);
    }

    IEnumerator ViewerRandomMove() {
        // Screen coordinates are kept at least half the text's width and height away from each
        // edge, so the whole text stays inside the window; they are then converted to world space.
        Vector3 v = Camera.main.ScreenToWorldPoint(new Vector2(Random.Range(viewerRt.rect.width / 2f, Screen.width - viewerRt.rect.width / 2f),
            Random.Range(viewerRt.rect.height / 2f, Screen.height - viewerRt.rect.height / 2f)));
        // The converted point carries the camera's depth, and zeroing it puts the text back at z =
        // 0.
        v.z = 0f;
        viewerRt.position = v;
        viewerText.text = alphabet.GetRandomSymbol() + "\n" + alphabet.GetSecondLiter();
        yield return new WaitForSeconds(curentSpeed);
        // Each run schedules the next one after its wait, so the loop continues until
        // StopAllCoroutines in PlayStop.
        StartCoroutine(ViewerRandomMove());
    }

    public override void SetSpeed(float i) {
        // Turns a slider value into a delay in seconds: with maxSpeed 1.5, i = 5 gives 1.0 s and i
        // = 10 gives 0.5 s.
        curentSpeed = maxSpeed - i / 10;
    }

    public override void PlayStart() {
        gameObject.SetActive(true);
        viewer.SetActive(true);
        if (viewer != null) {
            StartCoroutine(ViewerRandomMove());
        }
    }
    public override void PlayStop() {
        StopAllCoroutines();
        if (viewer != null) {
            viewer.SetActive(false);
        }
        gameObject.SetActive(false);
    }
}
