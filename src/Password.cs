/*
 * Hides the password panel for good once the correct text is entered: success stores the "rerte"
 * PlayerPrefs key, and Start hides the panel whenever that key exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class Password : MonoBehaviour
{
    public InputField inf;
    public Text error;

    // Start is called before the first frame update
    void Start()
    {
        if (PlayerPrefs.HasKey("rerte")) {
            gameObject.SetActive(false);
            return;
        }
    }

    public void SetPassword() {
        if (inf.text.Equals("<ACCESS_PASSWORD>")) {
            // The stored value is empty, because only the key's presence is checked.
            PlayerPrefs.SetString("rerte", string.Empty);

            gameObject.SetActive(false);
        } else {
            // A wrong entry shows the error text and clears the field for another try.
            error.gameObject.SetActive(true);
            inf.text = string.Empty;
        }
    }
}
