/*
 * Root view of the match room. initView attaches and initialises three parts: the top bar, the
 * exchange strip and the sign-up list. It also clears the push-window queue. While the view
 * listens, a coin update refreshes the top bar amounts and the sign-in fee event rebuilds the
 * exchange strip.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIMatchRoomView : UIBaseView
    {
        private UIMatchRoomTopCom topCom;
        private UIMatchRoomContentTopCom contentTopCom;
        private UIMatchRoomContentBottomCom contentBottomCom;

        /// <summary>
        /// Each Register here has a matching Unregister in OnRemoveListener with the same handler.
        /// Both lists must be changed together, or a handler stays registered after the view is
        /// gone.
        /// </summary>
        public override void OnAddListener()
        {
            EventCenter.Instance.Register(EventCenter.UPDATE_JCOIN, UpdateUserDataInfo);
            EventCenter.Instance.Register(MsgEvent.MatchRoom_SigninFee, RefreshMatchRoomHfs);
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(EventCenter.UPDATE_JCOIN, UpdateUserDataInfo);
            EventCenter.Instance.Unregister(MsgEvent.MatchRoom_SigninFee, RefreshMatchRoomHfs);
        }

        protected void RefreshMatchRoomHfs()
        {
            contentTopCom.SetExchangeContentsData();
        }

        protected void UpdateUserDataInfo()
        {
            topCom.UpdateUserDataInfo();
        }

        /// <summary>
        /// GetOrAddComponent keeps one component per object, and each Init call caches references
        /// and draws its data immediately.
        /// </summary>
        public override void initView()
        {           
            topCom = CommonTools.GetOrAddComponent<UIMatchRoomTopCom>(transform.Find("BgRoot/Top").gameObject);
            topCom.Init();
            contentTopCom = CommonTools.GetOrAddComponent<UIMatchRoomContentTopCom>(transform.Find("ContentRoot/Top").gameObject);
            contentTopCom.Init();
            contentBottomCom = CommonTools.GetOrAddComponent<UIMatchRoomContentBottomCom>(transform.Find("ContentRoot/Bottom").gameObject);
            contentBottomCom.Init();

            // The null-conditional skips the call when PushWindowMgr has no instance.
            Singleton<PushWindowMgr>.Instance?.ClearPushList();
        }
    }
}
