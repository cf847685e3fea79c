/*
 * Level-up popup. initView asks the server to apply the level-up. PrivilegeMgr then raises
 * PRIVILEGE_LEVEL_UP with the new level, and RefreshUI shows that level's icon and arms the
 * buttons. Both buttons close the popup and raise MAIN_PAGE_PRIVILEGE_UPDATE; the more button also
 * opens UIPrivilege.
 */
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class UIPrivilegePromote : UIAniBaseView
    {
        private Image _vipIcon;
        private Button _closeBtn;
        private Button _moreBtn;

        public override void initView()
        {
            var contentTrans = transform.Find("ContentRoot");
            _vipIcon = contentTrans.Find("icon").GetComponent<Image>();
            _closeBtn = contentTrans.Find("buttons/close").GetComponent<Button>();
            _moreBtn = contentTrans.Find("buttons/more").GetComponent<Button>();
            MonoSingleton<PrivilegeMgr>.Instance.SendReqLevelUp();
        }

        public override void OnAddListener()
        {
            base.OnAddListener();
            EventCenter.Instance.Register(EventID.PRIVILEGE_LEVEL_UP, RefreshUI);
        }

        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
            EventCenter.Instance.Unregister(EventID.PRIVILEGE_LEVEL_UP, RefreshUI);
        }

        private void RefreshUI(int curLevel)
        {
            // Listeners are cleared first so repeated level-up events don't stack handlers and run
            // the close or open steps more than once.
            _closeBtn.onClick.RemoveAllListeners();
            _closeBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPrivilegePromote>();
                EventCenter.Instance.SendEvent(EventID.MAIN_PAGE_PRIVILEGE_UPDATE);
            });
            _moreBtn.onClick.RemoveAllListeners();
            _moreBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPrivilegePromote>();
                EventCenter.Instance.SendEvent(EventID.MAIN_PAGE_PRIVILEGE_UPDATE);
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIPrivilege>();
            });
            
            // curLevel is the level from the server's level-up reply.
            MonoSingleton<PrivilegeMgr>.Instance.LoadVipSprite(curLevel, _vipIcon);
        }
    }
}
