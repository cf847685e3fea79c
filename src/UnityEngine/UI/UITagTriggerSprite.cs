/*
 * Trigger that sets Target to SwapSprite on select and to DefaultSprite on reset. SetNativeSize
 * then resizes the Image to the sprite's own pixel size.
 */
using UnityEngine;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(UITag))]
    public class UITagTriggerSprite : UITagTrigger
    {
        public Image Target;

        public Sprite DefaultSprite;
        public Sprite SwapSprite;

        public override void OnTriggerToggle()
        {
            Target.sprite = SwapSprite;
            Target.SetNativeSize();
        }
        
        public override void OnResetToggle()
        {
            Target.sprite = DefaultSprite;
            Target.SetNativeSize();
        }
    }
}
