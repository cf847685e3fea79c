// Stand-in for UnityEngine.UI.Image: sprite, fill and type settings kept; nothing is drawn.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic, ILayoutElement
    {

        [SerializeField] Sprite m_Sprite;
        Sprite overrideSpriteValue;
        float fill = 1f;

        public Sprite sprite { get => m_Sprite; set { if (m_Sprite != value) { m_Sprite = value; SetAllDirty(); } } }
        public Sprite overrideSprite { get => overrideSpriteValue != null ? overrideSpriteValue : sprite; set => overrideSpriteValue = value; }
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
        /// <summary>
        /// Divides by a fixed 100, where Unity divides by the canvas's reference pixels per unit.
        /// </summary>
        public float pixelsPerUnit => overrideSprite != null ? overrideSprite.pixelsPerUnit / 100f : 1f;
        public override Texture mainTexture => overrideSprite != null && overrideSprite.texture != null ? overrideSprite.texture : base.mainTexture;

        public override void SetNativeSize()
        {
            if (overrideSprite == null || rectTransform == null) return;
            Rect r = overrideSprite.rect;
            // Unity also sets anchorMax to anchorMin before setting the size.
            rectTransform.sizeDelta = new Vector2(r.width / pixelsPerUnit, r.height / pixelsPerUnit);
        }

        public virtual void CalculateLayoutInputHorizontal() { }
        public virtual void CalculateLayoutInputVertical() { }
        public virtual float minWidth => 0f;
        public virtual float preferredWidth => overrideSprite == null ? 0f : overrideSprite.rect.width / pixelsPerUnit;
        public virtual float minHeight => 0f;
        public virtual float preferredHeight => overrideSprite == null ? 0f : overrideSprite.rect.height / pixelsPerUnit;
        public virtual int layoutPriority => 0;
    }
}
