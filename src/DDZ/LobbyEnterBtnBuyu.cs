/*
 * A lobby entry button that enters the fishing scene after tracking the click. Show chooses
 * between a looping skeleton animation and a static sprite by the lobby show type, and it hides
 * the txt_l object either way. The button hides its guide object whenever the LobbyEnterFreshFc
 * event fires. It also broadcasts a LobbyEnterRefreshUI event after each base refresh.
 */
using DDZ;

using Spine.Unity;

using EvmeTia;

using UnityEngine;

namespace DDZ
{
    public class LobbyEnterBtnBuyu : LobbyEnterBtn
    {
        GameObject fishGuideGo;
        SkeletonGraphic _ske = null;
        private bool _isBiStart;

        private GameObject _textL = null;
        /// <summary>
        /// 初始化UI
        /// </summary>
        protected override void InitUI()
        {
            // These lookups throw if Guide, bg/ske or txt_l is missing under _selfTrans.
            fishGuideGo = _selfTrans.Find("Guide").gameObject;

            _ske = _selfTrans.Find("bg/ske").GetComponent<SkeletonGraphic>();

            _textL = _selfTrans.Find("txt_l").gameObject;
        }

        protected override void AddListener()
        {
            EventCenter.Instance.Register(EventCenterEnum.LobbyEnterFreshFc, JudgeBuyuGuideShow);
        }

        protected override void RemoveListener()
        {
            EventCenter.Instance.Unregister(EventCenterEnum.LobbyEnterFreshFc, JudgeBuyuGuideShow);
        }

        protected override void Show()
        {
            base.Show();
            //金币场按钮特殊特效用txt_l组件传递
            if (MonoSingleton<LobbyEnterMgr>.Instance.GetLobbyEnterShowType(_index, _index1) == 1)
            {
                _ske?.AnimationState.ClearTracks();
                // The animation depends on the slot index: an _index of 0 or 1 plays shayu_01,
                // while 2 or more plays shayu_02.
                if (_index <= 1)
                {
                    _ske?.AnimationState.SetAnimation(0, "shayu_01", true);
                }
                else
                {
                    _ske?.AnimationState.SetAnimation(0, "shayu_02", true);
                }
                _textL?.SetActiveEx(false);
            }
            else
            {
                _ske?.gameObject.SetActiveEx(false);
                _textL?.SetActiveEx(false);
                LoadSprite(_bgImage);
            }
        }

        protected override void RefreshUI()
        {
            base.RefreshUI();

            EventCenter.Instance.SendEvent(EventCenterEnum.LobbyEnterRefreshUI);
        }

        /// <summary>
        /// 是否显示炮新手指引
        /// </summary>
        private void JudgeBuyuGuideShow()
        {
            // The guide object is hidden on every LobbyEnterFreshFc event, and nothing in this
            // class shows it again.
            fishGuideGo.SetActiveEx(false);
        }

        protected override void OnClickBtn()
        {
            base.OnClickBtn();
            GAManager.Instance.track("ClickBigFishingIcon"); //神炮弹界面点击捕鱼入口
            ScenesMgr.Instance.EnterBuyu("lobby_btn", false, true);
        }
    }
}
