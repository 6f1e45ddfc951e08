// Stand-in for UnityEngine.UI.Button and TMPro.TextMeshProUGUI: a click list and a text, as
// shared/DESIGN.md describes. Nothing is drawn. It is not Unity or TextMeshPro.
using System;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public ButtonClickedEvent onClick = new();

        public class ButtonClickedEvent
        {
            private Action _listeners;

            public void AddListener(Action call) => _listeners += call;

            public void Invoke() => _listeners?.Invoke();
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text;
    }
}
