/*
 * Handles the tip window's three buttons. Close shuts the window; go play opens UIModeView and
 * logs a click event; go buy closes this window and then opens VillageOfAnchorShop.
 */
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class VillageOfAnchorTip : BaseVillageOfAnchorTip
    {
        public void RegisterEventHandler()
        {

        }

        public void UnRegisterEventHandler()
        {

        }

        public override void initView()
        {
            base.initView();
            RegisterBtnClickEvent();
        }

        private void RegisterBtnClickEvent()
        {
            m_btn_close.RemoveAllListeners();
            m_btn_close.AddListener(() =>
            {
                DDZUIMgr.Instance.CloseWindow<VillageOfAnchorTip>();
            });

            m_goPlayBtn.RemoveAllListeners();
            m_goPlayBtn.AddListener(() =>
            {
                // Unlike go buy, this button leaves the tip window open.
                DDZUIMgr.Instance.OpenWindow<UIModeView>();

                // The array alternates parameter names and values for the tracking call.
                string[] param = {
                    "param01", "click",
                    "param02", "gotoplay",
                    
                };
                GAManager.Instance.track(GAManager.EventType.game, "unionEvent", param);
            });

            m_goBuyBtn.RemoveAllListeners();
            m_goBuyBtn.AddListener(() =>
            {
                // The tip is closed before the shop opens, so only the shop remains of the two.
                DDZUIMgr.Instance.CloseWindow<VillageOfAnchorTip>();
                DDZUIMgr.Instance.OpenWindow<VillageOfAnchorShop>();
            });

        }

        protected override void OnEnable()
        {
            base.OnEnable();
            RegisterEventHandler();
            RefreshView();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEventHandler();
        }

        //这个是刷新界面的
        public void RefreshView()
        {

        }



    }
}
