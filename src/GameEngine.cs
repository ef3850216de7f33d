/*
 * Switches between the display modes in typeViewers and passes play, stop and speed changes on to
 * the active one, swapping the play and stop buttons to match. curentSpeed keeps the delay in
 * seconds, so a newly selected mode can receive the same speed.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameEngine : MonoBehaviour
{
    private float maxSpeed = 1.5f;
    /// <summary>
    /// 999 matches no index, so the first SetType(0) is not skipped as a repeat.
    /// </summary>
    private int curentType = 999;
    public TypeViewer[] typeViewers;
    private float curentSpeed;
    [SerializeField]
    private Button playButton;
    [SerializeField]
    private Button stopButton;

    // Start is called before the first frame update
    void Start()
    {
        curentSpeed = maxSpeed;
        SetType(0);
    }

    public void SetType(int i) {
        // Choosing the mode that is already active does nothing, so a running display is not
        // interrupted.
        if (i >= 0 && i < typeViewers.Length && i != curentType) {
            foreach (TypeViewer tw in typeViewers) {
                tw.PlayStop();
                tw.gameObject.SetActive(false);
            }
            curentType = i;
            typeViewers[i].gameObject.SetActive(true);
            // Converts the stored delay back to the slider scale: a delay of 1.0 with maxSpeed 1.5
            // gives (1.5 − 1.0) × 10 = 5, which the viewer turns back into 1.0.
            typeViewers[i].SetSpeed((maxSpeed - curentSpeed) * 10);
            playButton.gameObject.SetActive(true);
            stopButton.gameObject.SetActive(false);
        }
    }

    public void SetSpeed(float i) {
        curentSpeed = maxSpeed - i/10;
        // curentType is a valid index only after Start has called SetType.
        typeViewers[curentType].SetSpeed(i);
    }

    public void Play() {
        typeViewers[curentType].PlayStart();
        playButton.gameObject.SetActive(false);
        stopButton.gameObject.SetActive(true);
    }

    public void Stop() {
        typeViewers[curentType].PlayStop();
        playButton.gameObject.SetActive(true);
        stopButton.gameObject.SetActive(false);
    }
}
