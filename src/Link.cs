/*
 * Opens url with the system's default handler, either when this object is clicked or when WebLink
 * is called directly.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Link : MonoBehaviour, IPointerClickHandler
{
    public string url;
	public void OnPointerClick(PointerEventData eventData) {
        WebLink();
    }

    public void WebLink() {
        Application.OpenURL(url);
    }
}
