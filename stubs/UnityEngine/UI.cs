// Stand-in for the Unity engine (not Unity): the UI and event-system pieces the game uses. Nothing
// is drawn; a UI object is hit by a tap through its 2D collider, and the engine then sends it
// OnPointerDown/OnPointerUp (and a Button its click).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class RectTransform : Component { public Vector2 sizeDelta, anchoredPosition; }

    public partial class Material
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { float v; return floats.TryGetValue(name, out v) ? v : 0; }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }
    public class PointerEventData : BaseEventData { public Vector2 position; }
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;

    public class Graphic : UIBehaviour { public Color color = Color.white; public Material material = new Material(); }
    public class Text : Graphic { public string text = ""; public int fontSize = 14; }
    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
        public void SetNativeSize() { }
    }
    public class Shadow : UIBehaviour { public Color effectColor; public Vector2 effectDistance; }

    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public bool interactable = true;
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();
            public void AddListener(Action a) { listeners.Add(a); }
            public void RemoveAllListeners() { listeners.Clear(); }
            public void Invoke() { foreach (Action a in listeners.ToArray()) a(); }
        }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        /// The listener set in the editor (a prefab gives it as "onClickTarget" and "onClickMethod"):
        /// the method is sent to the target object's scripts, before the listeners added by code.
        public GameObject onClickTarget;
        public string onClickMethod;

        internal void Click()
        {
            if (onClickTarget != null) onClickTarget.SendMessage(onClickMethod);
            onClick.Invoke();
        }
    }
}
