// Unity エンジンの代役: UnityEngine.UI と UnityEngine.EventSystems.
// 描画はしないが, Text の文字やボタンの状態は保持し, ホストの show と click が読む.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Imitates Unity UI classes without drawing anything; they only hold text, colours and button
    /// state. A button press runs onClick only when the button is interactable and active and no
    /// disabled current EventSystem exists. EventTrigger sends pointer down, and later pointer up,
    /// to the one trigger chosen on press.
    /// </summary>
    public class UIBehaviour : MonoBehaviour { }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get { return FindObjectOfType<EventSystem>(); } }
        // 今のタッチが UI の上かどうか (ホストもテストも設定しないので, いつも UI の外)
        public static bool pointerOverUI;
        public bool IsPointerOverGameObject() { return pointerOverUI; }
        public bool IsPointerOverGameObject(int pointerId) { return pointerOverUI; }
    }

    // 押したとき・離したときのイベント (シーンの代役が付ける). タッチは触れたもの (target), 無ければ一番手前 (最後に作られた) 有効なものに届く
    public class EventTrigger : MonoBehaviour
    {
        public UnityEvent pointerDown = new UnityEvent(), pointerUp = new UnityEvent();
        static EventTrigger pressed;

        internal static void Press(EventTrigger target)
        {
            pressed = (target != null ? new[] { target } : FindObjectsOfType<EventTrigger>()).LastOrDefault(t => t.isActiveAndEnabled && EventSystem.current != null && EventSystem.current.enabled);
            if (pressed != null) pressed.pointerDown.Invoke();
        }
        internal static void Release()
        {
            if (pressed != null && pressed.isActiveAndEnabled) pressed.pointerUp.Invoke();
            pressed = null;
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;

    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
        public void SetNativeSize()
        {
            if (sprite != null && rectTransform != null) rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
        public TextAnchor alignment;
    }

    public struct ColorBlock
    {
        public Color normalColor, highlightedColor, pressedColor, disabledColor;
        public static ColorBlock defaultColorBlock
        {
            get { return new ColorBlock { normalColor = Color.white, highlightedColor = Color.white, pressedColor = new Color(0.78f, 0.78f, 0.78f), disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f) }; }
        }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        public ColorBlock colors = ColorBlock.defaultColorBlock;
        public Graphic targetGraphic;
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        // 押されたときと同じ処理 (ホストの click から呼ぶ)
        public bool Press()
        {
            if (!interactable || !isActiveAndEnabled || EventSystem.current != null && !EventSystem.current.enabled) return false;
            onClick.Invoke();
            return true;
        }
    }

    public class InputField : Selectable
    {
        public string text = "";
        /// <summary>
        /// Does nothing here, whereas Unity's InputField.ActivateInputField gives the field focus
        /// for typing.
        /// </summary>
        public void ActivateInputField() { }
    }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content;
        public float verticalNormalizedPosition = 1f;
    }

    public class RectMask2D : UIBehaviour { }
}

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public sealed class Canvas : Behaviour
    {
        public Camera worldCamera;
    }
}
