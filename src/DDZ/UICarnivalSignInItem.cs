/*
 * A scroller cell showing one regular sign-in task from CarnivalMgr.SignInInfo.signinTasks: its
 * description, a button state chosen from the task's state, and its rewards. The scroller passes a
 * data index to RefreshUI, and every refresh looks the task up again by that index instead of
 * caching it. While enabled, the cell also redraws on CarnivalRequestSignIn events carrying
 * "signin". Claiming sends a request for the whole signinTask group with an empty task id, and the
 * click itself does not change the cell's display.
 */
using UnityEngine;
using UnityEngine.UI;
using DDZ.EnhancedUI.EnhancedScroller;

namespace DDZ
{
    /// <summary>
    /// 狂欢签到item
    /// </summary>
    public class UICarnivalSignInItem : EnhancedScrollerCellView
    {
        /// <summary>
        /// 标题
        /// </summary>
        private Text _titleText;
        /// <summary>
        /// 领取按钮
        /// </summary>
        private Button _claimBtn;
        /// <summary>
        /// 已领取状态
        /// </summary>
        private GameObject _alreadyObj;
        /// <summary>
        /// 未领取状态
        /// </summary>
        private GameObject _unClaimObj;
        /// <summary>
        /// 奖励根节点
        /// </summary>
        private Transform _rewardsParent;
        /// <summary>
        /// 自己的索引
        /// </summary>
        private int _selfIndex;
        /// <summary>
        /// 是否初始化过
        /// </summary>
        private bool _isInit;

        private void Init()
        {
            Transform transform = this.transform;
            _titleText = transform.Find("title").GetComponent<Text>();
            _claimBtn = transform.Find("claim_btn").GetComponent<Button>();
            _unClaimObj = transform.Find("unclaim_btn").gameObject;
            _alreadyObj = transform.Find("already_claim").gameObject;
            _rewardsParent = transform.Find("rewards");
        }

        /// <summary>
        /// Registering in OnEnable and removing in OnDisable keeps disabled cells from reacting to
        /// sign-in events.
        /// </summary>
        private void OnEnable()
        {
            EventCenter.Instance.Register(EventType.CarnivalRequestSignIn, Refresh);
        }

        private void OnDisable()
        {
            EventCenter.Instance.Unregister(EventType.CarnivalRequestSignIn, Refresh);
        }

        /// <summary>
        /// 刷新数据
        /// </summary>
        /// <param name="dataIndex">数据索引</param>
        public void RefreshUI(int dataIndex)
        {
            // Init runs on the first RefreshUI. _isInit also blocks Refresh until then, because
            // _selfIndex is not yet set.
            if (!_isInit)
            {
                _isInit = true;
                Init();
            }

            // The index must be valid for signinTasks, since RefreshBtn, RefreshReward and the
            // claim handler all read the list at this position.
            _selfIndex = dataIndex;
            // 刷新按钮状态
            RefreshBtn();
            // 刷新奖励
            RefreshReward();
        }

        /// <summary>
        /// 刷新按钮
        /// </summary>
        private void RefreshBtn()
        {
            SignInTask signInTask = MonoSingleton<CarnivalMgr>.Instance.SignInInfo.signinTasks[_selfIndex];
            _titleText.text = signInTask.desc;
            // State 0 shows the unclaim object, 1 shows the claim button, and 2 shows the
            // already-claimed object. Any other value hides all three.
            _claimBtn.gameObject.SetActive(signInTask.state == 1);
            _alreadyObj.SetActive(signInTask.state == 2);
            _unClaimObj.SetActive(signInTask.state == 0);
            // Clearing the listeners first keeps repeated refreshes from stacking several
            // OnClickClaimBtn handlers on the reused button.
            _claimBtn.onClick.RemoveAllListeners();
            _claimBtn.onClick.AddListener(OnClickClaimBtn);
        }

        /// <summary>
        /// 刷新奖励
        /// </summary>
        private void RefreshReward()
        {
            SignInTask signInTask = MonoSingleton<CarnivalMgr>.Instance.SignInInfo.signinTasks[_selfIndex];
            MonoSingleton<CarnivalMgr>.Instance.CreateRewardItem(signInTask.rewards, _rewardsParent);
        }

        /// <summary>
        /// 按钮点击回调
        /// </summary>
        private void OnClickClaimBtn()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            // This task is read only for the description sent with the analytics event.
            SignInTask signInTask = MonoSingleton<CarnivalMgr>.Instance.SignInInfo.signinTasks[_selfIndex];
            // 发送领取奖励请求
            MonoSingleton<CarnivalMgr>.Instance.SendSignClaimReq("signinTask", "");
            // ga埋点 点击狂欢签到领取普通奖励
            MonoSingleton<GAHelper>.Instance.GACarnivalSignClick(signInTask.desc, 0);
        }

        private void Refresh(string type)
        {
            if (type == "signin" && _isInit)
            {
                RefreshBtn();
                RefreshReward();
            }
        }
    }
}
