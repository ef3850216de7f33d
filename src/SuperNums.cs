/*
 * Moves a text block to random screen positions on a timer, each time showing a random whole
 * number above two letters from the scene's Alphabet. Start creates the block hidden. PlayStart
 * reveals it and sets it moving, and PlayStop hides it again and ends the move coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SuperNums : TypeViewer {

    float curentSpeed;
    [SerializeField]
    GameObject viewerPref;
    GameObject viewer;
    Text viewerText;
    RectTransform viewerRt;
    Alphabet alphabet;

    RectTransform menu;
    public float maxSpeed = 1.5f;

    // Use this for initialization
    void Start () {
        viewer = Instantiate(viewerPref, this.transform);
        alphabet = FindObjectOfType<Alphabet>();
        viewerText = viewer.GetComponent<Text>();
        // The integer overload of Random.Range excludes its upper bound, so the number runs from 0
        // to 99.
        viewerText.text = Random.Range(0, 100) + "\n" + alphabet.GetSecondLiter() + "\n" + alphabet.GetSecondLiter();
        viewerRt = viewer.GetComponent<RectTransform>();
        menu = GameObject.Find("Menu").GetComponent<RectTransform>();
        viewer.SetActive(false);
    }


    IEnumerator ViewerRandomMove()
    {
        var v = Camera.main.ScreenToWorldPoint(
            new Vector2(
                Random.Range(viewerRt.rect.width / 2, Screen.width - viewerRt.rect.width / 2),
                Random.Range(viewerRt.rect.height / 2, Screen.height - viewerRt.rect.height / 2)));
        // A Vector2 input gives zero depth, so the converted point sits at the camera's z;
        // resetting z places the block on the z = 0 plane.
        v.z = 0;
        viewerRt.position = v;
        viewerText.text = Random.Range(0,100)+ "\n" + alphabet.GetSecondLiter() + "\n" + alphabet.GetSecondLiter();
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
        viewer.SetActive(true);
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
            viewer.SetActive(false);
        }
        gameObject.SetActive(false);
    }

}
