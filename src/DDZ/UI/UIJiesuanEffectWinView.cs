/*
 * Declares a settlement win-effect view whose initView and listener hooks are empty, with enable
 * and disable only calling the base class.
 */
namespace DDZ.UI
{
    public class UIJiesuanEffectWinView : UIBaseView
    {
        public override void initView()
        {
            
        }
        protected override void OnEnable()
        {
            base.OnEnable();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        public override void OnAddListener()
        {
        }

        public override void OnRemoveListener()
        {
        }
    }
}
