// Stand-in for UnityEngine.UI (and the engine's Canvas, CanvasGroup, Camera, Animator, audio):
// components hold their state and raise their events as Unity's do; layout and drawing are no-ops.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }
    public class Camera : Behaviour
    {
        static Camera mainCamera;
        /// <summary>
        /// With no camera set, this creates one tagged MainCamera on first use, unlike Unity, which
        /// returns the first enabled camera with that tag or null when there is none.
        /// </summary>
        public static Camera main => mainCamera ? mainCamera : (mainCamera = new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>());
        public float aspect => (float)Screen.width / Screen.height;
    }
    public class Animator : Behaviour
    {
        public float speed { get; set; } = 1;
    }
    /// <summary>The device's audio: Heard records each clip played while it could be heard (source not muted, volumes above 0).</summary>
    public class AudioSource : Behaviour
    {
        public static readonly List<string> Heard = new List<string>();
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool isPlaying { get; private set; }
        public void Play()
        {
            // isPlaying stays true until Stop, even for a clip that is not looped, whereas Unity
            // clears it when the clip ends.
            isPlaying = clip != null;
            if (isPlaying && !mute && volume > 0 && AudioListener.volume > 0) Heard.Add(clip.name);
        }
        public void Stop() => isPlaying = false;
    }
    public class AudioListener : Behaviour { public static float volume { get; set; } = 1; }

    /// <summary>Screenshots are blank PNGs (nothing is drawn).</summary>
    public static class ScreenCapture
    {
        public static void CaptureScreenshot(string filename)
        {
            var path = System.IO.Path.IsPathRooted(filename) ? filename : System.IO.Path.Combine(Application.persistentDataPath, filename);
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
            System.IO.File.WriteAllBytes(path, Blank.Png);
        }
    }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum HorizontalWrapMode { Wrap, Overflow }
    public enum VerticalWrapMode { Truncate, Overflow }
    [Serializable]
    public class RectOffset
    {
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
        public int left { get; set; }
        public int right { get; set; }
        public int top { get; set; }
        public int bottom { get; set; }
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;
        public RectTransform rectTransform => (RectTransform)transform;
        public virtual Texture mainTexture => null;
        /// <summary>
        /// Does nothing here, where Unity's Image resizes its RectTransform to the sprite's size.
        /// </summary>
        public virtual void SetNativeSize() { }
    }
    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        string value = "";
        public virtual string text { get => value; set => this.value = value ?? ""; }
        public Font font { get; set; }
        public TextAnchor alignment { get; set; }
        public int resizeTextMaxSize { get; set; }
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
        float fill = 1;
        public override Texture mainTexture => sprite?.texture;
    }

    public class RawImage : MaskableGraphic
    {
        // Serialized as Unity does, so a RawImage of the scene holds its (placeholder) texture.
        [SerializeField] Texture m_Texture;
        public Texture texture { get => m_Texture; set => m_Texture = value; }
        public override Texture mainTexture => texture;
    }

    [Serializable]
    public struct SpriteState
    {
        public Sprite pressedSprite { get; set; }
    }

    public class Selectable : UIBehaviour
    {
        public enum Transition { None, ColorTint, SpriteSwap, Animation }
        public bool interactable { get; set; } = true;
        public Transition transition { get; set; } = Transition.ColorTint;
        public SpriteState spriteState { get; set; }
        public Graphic targetGraphic { get => target ?? GetComponent<Graphic>(); set => target = value; }
        Graphic target;
        // A scene's button has its Image as target graphic.
        public Image image { get => targetGraphic as Image ?? GetComponent<Image>(); set => targetGraphic = value; }
        public virtual bool IsInteractable() => interactable && (GetComponentsInParent<CanvasGroup>().All(g => g.interactable));
        public virtual void Select() => EventSystem.current.SetSelectedGameObject(gameObject);
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
        /// <summary>
        /// The pointer button is not checked, so any click fires onClick; Unity reacts only to the
        /// left button.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData) { if (IsActive() && IsInteractable()) onClick.Invoke(); }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        bool on;
        ToggleGroup groupValue;
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
        public bool isOn { get => on; set => Set(value, true); }
        public void SetIsOnWithoutNotify(bool value) => Set(value, false);
        void Set(bool value, bool notify)
        {
            if (on == value) return;
            if (!value && groupValue != null && !groupValue.allowSwitchOff && !groupValue.AnyOtherOn(this) && notify && isActiveAndEnabled) return;
            on = value;
            if (value) groupValue?.NotifyToggleOn(this, notify);
            if (notify) onValueChanged.Invoke(on);
        }
        /// <summary>
        /// As with Button, the pointer button is not checked here, unlike Unity, which toggles only
        /// on a left click.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData) { if (IsActive() && IsInteractable()) isOn = !isOn; }
    }

    public class ToggleGroup : UIBehaviour
    {
        internal readonly List<Toggle> toggles = new List<Toggle>();
        public bool allowSwitchOff { get; set; }
        internal bool AnyOtherOn(Toggle t) => toggles.Any(x => x != t && x.isOn);
        public void NotifyToggleOn(Toggle toggle, bool sendCallback = true)
        {
            foreach (var t in toggles.Where(t => t != toggle).ToList())
                if (sendCallback) t.isOn = false; else t.SetIsOnWithoutNotify(false);
        }
    }

    public class InputField : Selectable
    {
        public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        string value = "";
        public string text
        {
            get => value;
            set => SetText(value, true);
        }
        void SetText(string v, bool notify)
        {
            v ??= "";
            // Characters are not filtered by contentType here, unlike Unity, which validates them
            // for types such as IntegerNumber.
            if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
            if (value == v) return;
            value = v;
            if (textComponent != null) textComponent.text = contentType == ContentType.Password ? new string('*', v.Length) : v;
            if (notify) onValueChanged.Invoke(v);
        }
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public Graphic placeholder;
        public Text textComponent;
        public int characterLimit { get; set; }
        public ContentType contentType { get; set; }
        public bool isFocused { get; private set; }
        public void ActivateInputField() => isFocused = true;
        public override void Select() { base.Select(); isFocused = true; }
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        float current;
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        // Fields, as Unity serializes them: a scene value (src/Resources/<TypeName>.json) may set them.
        public float minValue = 0;
        public float maxValue = 1;
        public bool wholeNumbers;
        public float value { get => current; set => Set(value, true); }
        void Set(float v, bool notify)
        {
            v = Mathf.Clamp(v, minValue, maxValue);
            if (wholeNumbers) v = Mathf.Round(v);
            if (current == v) return;
            current = v;
            if (notify) onValueChanged.Invoke(v);
        }
    }

    public class Scrollbar : Selectable
    {
    }

    public class Dropdown : Selectable
    {
        [Serializable] public class DropdownEvent : UnityEvent<int> { }
        [Serializable]
        public class OptionData
        {
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
            public OptionData(string text, Sprite image) { this.text = text; this.image = image; }
            public OptionData(Sprite image) { this.image = image; }
            public string text { get; set; }
            public Sprite image { get; set; }
        }
        int current;
        public List<OptionData> options { get; set; } = new List<OptionData>();
        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
        public Text captionText;
        public Image captionImage;
        public int value { get => current; set => Set(value, true); }
        void Set(int v, bool notify)
        {
            v = Mathf.Clamp(v, 0, Math.Max(0, options.Count - 1));
            if (current == v && notify) return;
            current = v;
            RefreshShownValue();
            if (notify) onValueChanged.Invoke(v);
        }
        public void AddOptions(List<string> o) { options.AddRange(o.Select(s => new OptionData(s))); RefreshShownValue(); }
        public void ClearOptions() { options.Clear(); current = 0; RefreshShownValue(); }
        /// <summary>
        /// Only the caption text is shown; captionImage is never given the option's sprite, unlike
        /// Unity.
        /// </summary>
        public void RefreshShownValue() { if (captionText != null) captionText.text = options.Count > current ? options[current].text : ""; }
    }

    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IScrollHandler
    {
        [Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }
        public RectTransform content;
        public RectTransform viewport;
        public Vector2 velocity { get; set; }
        public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();
        /// <summary>
        /// The position is only stored, starting at the top left, and is not derived from content
        /// and viewport as in Unity.
        /// </summary>
        Vector2 position = new Vector2(0, 1);
        public Vector2 normalizedPosition { get => position; set { if (position != value) { position = value; onValueChanged.Invoke(value); } } }
        public float horizontalNormalizedPosition { get => position.x; set => normalizedPosition = new Vector2(value, position.y); }
        public float verticalNormalizedPosition { get => position.y; set => normalizedPosition = new Vector2(position.x, value); }
        public void StopMovement() => velocity = Vector2.zero;
        /// <summary>
        /// The drag and scroll handlers do nothing, so content never moves and onValueChanged fires
        /// only when a position is set, unlike Unity.
        /// </summary>
        public virtual void OnBeginDrag(PointerEventData eventData) { }
        public virtual void OnDrag(PointerEventData eventData) { }
        public virtual void OnEndDrag(PointerEventData eventData) { }
        public virtual void OnScroll(PointerEventData data) { }
    }
    public enum CanvasUpdate { Prelayout, Layout, PostLayout, PreRender, LatePreRender }

    public abstract class LayoutGroup : UIBehaviour
    {
        public TextAnchor childAlignment { get; set; }
    }
    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing { get; set; }
        public bool childForceExpandWidth { get; set; } = true;
        public bool childControlWidth { get; set; }
    }
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public class GridLayoutGroup : LayoutGroup
    {
    }
    public class ContentSizeFitter : UIBehaviour
    {
        public enum FitMode { Unconstrained, MinSize, PreferredSize }
        public FitMode verticalFit { get; set; }
    }
    public class AspectRatioFitter : UIBehaviour
    {
    }
    public class LayoutElement : UIBehaviour
    {
    }
    public abstract class BaseMeshEffect : UIBehaviour { }
    public class Shadow : BaseMeshEffect
    {
        public Color effectColor { get; set; } = new Color(0, 0, 0, 0.5f);
        public Vector2 effectDistance { get; set; } = new Vector2(1, -1);
    }
    public class Outline : Shadow { }
    public class RectMask2D : UIBehaviour { }
    public class CanvasScaler : UIBehaviour
    {
    }
    public class GraphicRaycaster : UIBehaviour { }
    public static class LayoutRebuilder
    {
        public static void MarkLayoutForRebuild(RectTransform rect) { }
    }
    public static class LayoutUtility
    {
    }
}

namespace UnityEngine
{
    public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }
    public class TouchScreenKeyboard
    {
    }
}
