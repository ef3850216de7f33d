/*
 * A stand-in for the Unity engine's UnityEngine.UI and UnityEngine.EventSystems, not the engine
 * itself: the widgets hold what they show, and the host reads it and plays the player's part.
 */
using System.Collections.Generic;

namespace UnityEngine.UI {

    public class Text : Behaviour {
        public string text;
        public Color color;
    }

    public class Image : Behaviour {
        public Color color;
    }

    public class Button : Behaviour {
    }

    public class InputField : Behaviour {
        public string text = string.Empty;
    }

    public class Dropdown : Behaviour {
        public int value;
        public List<string> options = new List<string>();

        public void ClearOptions() {
            options.Clear();
        }

        public void AddOptions(List<string> options) {
            this.options.AddRange(options);
        }
    }
}

namespace UnityEngine.EventSystems {

    public class PointerEventData {
    }

    public interface IPointerClickHandler {
        void OnPointerClick(PointerEventData eventData);
    }
}
