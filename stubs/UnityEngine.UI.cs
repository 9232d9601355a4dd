// Stand-in for the Unity engine's UI (UnityEngine.UI): Text, Image, Button and a vertical layout group,
// and the UnityEngine.Animations namespace, which the scripts import and call nothing in.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = string.Empty;
        public int fontSize = 14;
        public Color color;
        public Font font;
        public TextAnchor alignment;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    public class Button : MonoBehaviour
    {
        // Listeners added at run time are not cloned with the button.
        [NonSerialized] public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            List<Action> _listeners = new List<Action>();

            public void AddListener(Action call)
            {
                _listeners.Add(call);
            }

            public void RemoveAllListeners()
            {
                _listeners.Clear();
            }

            public void Invoke()
            {
                foreach (Action call in _listeners.ToArray())
                    call();
            }
        }
    }

    // Places its active children top-down: each one's y is minus the heights above it.
    public class VerticalLayoutGroup : MonoBehaviour
    {
        internal void SetLayoutVertical()
        {
            float y = 0;
            foreach (Transform child in transform.children)
            {
                RectTransform rect = child as RectTransform;
                if (rect == null || !child.gameObject.activeSelf)
                    continue;
                rect.anchoredPosition3D = new Vector3(rect.anchoredPosition3D.x, -y, rect.anchoredPosition3D.z);
                y += rect.sizeDelta.y;
            }
        }
    }
}

namespace UnityEngine.Animations
{
}
