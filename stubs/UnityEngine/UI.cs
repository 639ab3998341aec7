// Stand-in for Unity: events, uGUI, TextMeshPro, scene management and the Input System's actions.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }
    public class AsyncOperation { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        protected virtual void Start() { }
    }
    public class PointerEventData
    {
        public Vector2 position;
        public Vector2 pressPosition;
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
    }
    public class Image : Graphic
    {
        public Sprite sprite;
    }
    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }
    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }
    public class Slider : Selectable { }

    /// <summary>Drag moves the content by how far the pointer went since it was pressed.</summary>
    public class ScrollRect : UIBehaviour
    {
        public RectTransform content;
        /// <summary>
        /// Sets content straight to the pointer's offset from its press point and drops where the
        /// content was; Unity's ScrollRect adds that offset to the content's position at drag start
        /// and applies its movement type and elasticity.
        /// </summary>
        public virtual void OnDrag(PointerEventData eventData) =>
            SetContentAnchoredPosition(eventData.position - eventData.pressPosition);
        public virtual void OnEndDrag(PointerEventData eventData) { }
        protected virtual void SetContentAnchoredPosition(Vector2 position) => content.anchoredPosition = position;
    }
}

namespace TMPro
{
    using UnityEngine;
    using UnityEngine.UI;

    public class TMP_Text : Graphic
    {
        public string text = "";
        public float fontSize = 36;
        public void SetText(string sourceText, bool syncTextInputBox = true) => text = sourceText;
    }
    public class TextMeshProUGUI : TMP_Text { }
    public class TextMeshPro : TMP_Text { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }
    public static class SceneManager
    {
        /// <summary>The scene is swapped at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);
        public static AsyncOperation LoadSceneAsync(string sceneName) { Engine.RequestScene(sceneName); return new AsyncOperation(); }
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}

namespace UnityEngine.InputSystem
{
    /// <summary>A 2D vector from four keys (up, down, left, right), normalized; zero while disabled.</summary>
    public class InputAction
    {
        readonly KeyCode up, down, left, right;
        public bool enabled { get; private set; }
        public InputAction(KeyCode up, KeyCode down, KeyCode left, KeyCode right) { this.up = up; this.down = down; this.left = left; this.right = right; }
        public void Enable() => enabled = true;
        public void Disable() => enabled = false;
        public TValue ReadValue<TValue>() where TValue : struct
        {
            Vector2 v = Vector2.zero;
            if (enabled)
                v = new Vector2((Input.GetKey(right) ? 1 : 0) - (Input.GetKey(left) ? 1 : 0), (Input.GetKey(up) ? 1 : 0) - (Input.GetKey(down) ? 1 : 0)).normalized;
            return (TValue)(object)v;
        }
    }
}
