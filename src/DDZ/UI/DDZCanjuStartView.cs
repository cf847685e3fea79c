/*
 * Level start popup, opened by DDZCanjuMgr once level info arrives. On each enable it fills the
 * title, goal, heart cost and reward nodes from CurSelLevel, CurLevelId and LevelStartInfo, so
 * LevelStartInfo must be set before the window is shown. The start button masks the view and sends
 * the start-game request. The manager's reply either raises the table event or closes this view
 * and asks for the heart-restore UI.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DDZCanjuStartView : UIAniBaseView
    {
        private Text _titleText; // 标题
        private Text _goalText; // 目标
        private Text _reduceCountText; // 体力消耗

        private GameObject _firstTipObj; // 首次提示
        private GameObject _heartReduceObj;
        private GameObject _bottomTipObj; // 已通关 底部提示

        private GameObject _mask; // 开始遮罩

        private Transform _rewardParent;
        private DDZCanjuRewardNode _rewardPrefab;

        private Button _startBtn;
        private Button _closeBtn;

        private bool _hasFinished;

        public override void initView()
        {
            base.initView();
            _mask = transform.Find("mask").gameObject;
            _titleText = transform.Find("ContentRoot/BackGround/UIWindowMiddleBg/bg/topBg/topTitle")
                .GetComponent<Text>();
            _goalText = transform.Find("ContentRoot/content/top/target/word").GetComponent<Text>();
            _firstTipObj = transform.Find("ContentRoot/content/top/first").gameObject;
            _heartReduceObj = transform.Find("ContentRoot/content/bottom/btn_start/layout/heart").gameObject;
            _bottomTipObj = transform.Find("ContentRoot/content/bottom/tip").gameObject;
            _reduceCountText =
                transform.Find("ContentRoot/content/bottom/btn_start/layout/heart/Text").GetComponent<Text>();

            // The template sits directly under the view, not under _rewardParent, so the cleanup
            // in ShowRewards never destroys it.
            _rewardPrefab = transform.Find("item").GetComponent<DDZCanjuRewardNode>();
            _rewardParent = transform.Find("ContentRoot/content/top/reward");

            _startBtn = transform.Find("ContentRoot/content/bottom/btn_start").GetComponent<Button>();
            _closeBtn = transform.Find("ContentRoot/BackGround/UIWindowMiddleBg/bg/btn_close").GetComponent<Button>();
            _startBtn.onClick.AddListener(OnClickStartBtn);
            _closeBtn.onClick.AddListener(OnClickCloseBtn);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            _titleText.text = string.Format("第{0}关", MonoSingleton<DDZCanjuMgr>.Instance.CurSelLevel);
            _goalText.text = "<b>关卡目标：</b>" + MonoSingleton<DDZCanjuMgr>.Instance.LevelStartInfo.goal;
            _reduceCountText.text = "-" + MonoSingleton<DDZCanjuMgr>.Instance.LevelStartInfo.hpCost.ToString();
            // A level below current progress counts as cleared. For example, CurLevelId 5 with
            // level 3 selected hides the first-clear tip and heart cost, shows the bottom tip and
            // marks rewards as received.
            _hasFinished = MonoSingleton<DDZCanjuMgr>.Instance.CurSelLevel < MonoSingleton<DDZCanjuMgr>.Instance.CurLevelId;

            ShowRewards();

            _firstTipObj.SetActive(!_hasFinished);
            _bottomTipObj.SetActive(_hasFinished);
            _heartReduceObj.SetActive(!_hasFinished);

            // The mask is cleared on every enable so a view reopened after a failed start is
            // clickable again.
            _mask.SetActive(false);
            MonoSingleton<GAHelper>.Instance.GANewCanjuWindowShow("startwindow", "");
        }

        /// <summary>
        /// New nodes are instantiated on every enable; nodes from earlier openings are removed
        /// first.
        /// </summary>
        private void ShowRewards()
        {
            for (int i = _rewardParent.childCount - 1; i >= 0; i--)
            {
                Transform child = _rewardParent.GetChild(i);
                // Only children with a reward node are removed, so other layout children under the
                // parent stay.
                if (child.GetComponent<DDZCanjuRewardNode>() != null)
                {
                    Destroy(child.gameObject);
                }
            }
            List<Reward> rewardList = MonoSingleton<DDZCanjuMgr>.Instance.LevelStartInfo.rewards;
            if (rewardList != null && rewardList.Count > 0)
            {
                foreach (Reward reward in rewardList)
                {
                    DDZCanjuRewardNode node = Instantiate(_rewardPrefab, _rewardParent);
                    node.SetShow(reward, _hasFinished);
                }
            }
        }

        private void OnClickStartBtn()
        {
            // The mask blocks further clicks while the start request is pending. SetMaskShow lets
            // other code lift it.
            _mask.SetActive(true);
            // Set before the request, so a heart window opened after a failed cost sees this view
            // as its source.
            MonoSingleton<DDZCanjuMgr>.Instance.HeartWindowOpenReason = "startwindow";
            MonoSingleton<DDZCanjuMgr>.Instance.SendReqStartGame();
            MonoSingleton<GAHelper>.Instance.GANewCanjuBtnClick("startwindow", "start", "");
        }

        private void OnClickCloseBtn()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZCanjuStartView>();
            MonoSingleton<GAHelper>.Instance.GANewCanjuBtnClick("startwindow", "close", "");
        }

        public void SetMaskShow(bool show)
        {
            _mask.SetActive(show);
        }
    }
}
