/*
 * Base for viewers driven through PlayStart, PlayStop and a speed setting.
 */
using UnityEngine;

public abstract class TypeViewer : MonoBehaviour
{

    public bool isPlay { get;  private set;}
    public abstract void PlayStart();
    public abstract void PlayStop();
    public abstract void SetSpeed(float i);
}
