/*
 * Display mode like the letter viewer, but it shows a random whole number above a side word from
 * Alphabet and moves to a new random spot every curentSpeed seconds while playing. GameEngine
 * calls SetSpeed, PlayStart and PlayStop, and the text starts hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Nums : TypeViewer {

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
    void Start() {
        viewer = Instantiate(viewerPref, transform);
        alphabet = FindObjectOfType<Alphabet>();
        viewerText = viewer.GetComponent<Text>();
        // Random.Range with int arguments excludes the upper bound, so the numbers run from 0 to
        // 99.
        viewerText.text = Random.Range(0, 100) + "\n" +  alphabet.GetSecondLiter();
        viewerRt = viewer.GetComponent<RectTransform>();
        menu = GameObject.Find("Menu").GetComponent<RectTransform>();
        viewer.SetActive(false);
    }

    IEnumerator ViewerRandomMove() {
        // Keeps the text at least half its size away from every screen edge, then converts the
        // point to world space.
        Vector3 v = Camera.main.ScreenToWorldPoint(new Vector2(Random.Range(viewerRt.rect.width / 2f, Screen.width - viewerRt.rect.width / 2f),
            Random.Range(viewerRt.rect.height / 2f, Screen.height - viewerRt.rect.height / 2f)));
        // Zeroing z drops the camera depth that the conversion adds.
        v.z = 0f;
        viewerRt.position = v;
        viewerText.text = Random.Range(0, 100) + "\n" + alphabet.GetSecondLiter();
        yield return new WaitForSeconds(curentSpeed);
        // Restarts itself after each wait, so it repeats until PlayStop stops all coroutines.
        StartCoroutine(ViewerRandomMove());
    }

    public override void SetSpeed(float i) {
        // With maxSpeed 1.5, slider value 0 gives a 1.5 s delay and 10 gives 0.5 s.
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
