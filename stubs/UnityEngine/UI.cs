// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems): widgets as
// data, UnityEvent, and a click on a button by its object's name or label as the event system's part.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class RawImage : Graphic
    {
        public Texture texture;
        public Rect uvRect = new Rect(0, 0, 1, 1);
    }

    public class LayoutGroup : Behaviour { }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent { }

        readonly ButtonClickedEvent clicked = new ButtonClickedEvent();
        public ButtonClickedEvent onClick => clicked;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);
        public void Invoke()
        {
            foreach (var call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>Clicks are handed in by the host and given out in the next frame, before the scripts' Update.</summary>
    public static class EventSystem
    {
        internal static readonly List<UI.Button> clicks = new List<UI.Button>();

        /// <summary>Clicks the active Button on the object of that name (or name prefix), else the one whose label reads it; false when none.</summary>
        public static bool Click(string name)
        {
            bool Active(GameObject g) => g.GetComponent<UI.Button>() is UI.Button b && b.isActiveAndEnabled;
            var go = Host.Find(name, Active) ?? Host.Live().FirstOrDefault(g => Active(g) && g.GetComponentInChildren<UI.Text>()?.text == name);
            if (go != null) clicks.Add(go.GetComponent<UI.Button>());
            return go != null;
        }

        internal static void Update()
        {
            foreach (var button in clicks.ToArray()) button.onClick.Invoke();
            clicks.Clear();
        }
    }
}
