/*
 * A scroller cell for one supreme sign-in task from CarnivalMgr.SignInInfo.supremeTasks. It is
 * built like the regular sign-in cell but adds a fourth, inactive state and sends a claim that
 * names the task. RefreshUI stores the data index and redraws the title, button state and rewards.
 * While enabled, the cell redraws again on CarnivalRequestSignIn events carrying "signin". A claim
 * click plays a sound, sends a supremeTask claim with the task id, and logs analytics with flag 1
 * where the regular cell uses 0.
 */
using UnityEngine;
using UnityEngine.UI;
using DDZ.EnhancedUI.EnhancedScroller;

namespace DDZ
{
    /// <summary>
    /// 狂欢签到至尊item
    /// </summary>
    public class UICarnivalSignInSupremeItem : EnhancedScrollerCellView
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
        /// 未激活状态
        /// </summary>
        private GameObject _inactiveBtn;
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
            _inactiveBtn = transform.Find("inactive_btn").gameObject;
            _rewardsParent = transform.Find("rewards");
        }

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
        /// <param name="index">数据索引</param>
        public void RefreshUI(int index)
        {
            // The first call finds the child nodes. Until then Refresh ignores events, because
            // _selfIndex is not yet set.
            if (!_isInit)
            {
                _isInit = true;
                Init();
            }

            // The index must be valid for supremeTasks, since every refresh and the claim handler
            // read that list at this position.
            _selfIndex = index;
            // 刷新按钮状态
            RefreshBtn();
            // 刷新奖励
            RefreshReward();
        }

        /// <summary>
        /// 刷新按钮状态
        /// </summary>
        private void RefreshBtn()
        {
            SignInTask taskInfo = MonoSingleton<CarnivalMgr>.Instance.SignInInfo.supremeTasks[_selfIndex];
            _titleText.text = taskInfo.desc;
            // This list uses four states: 0 inactive, 1 unclaimed, 2 claimable, 3 claimed. That is
            // shifted by one from the regular list, where 1 is claimable. Any other value hides
            // all four objects.
            _inactiveBtn.SetActive(taskInfo.state == 0);
            _claimBtn.gameObject.SetActive(taskInfo.state == 2);
            _alreadyObj.SetActive(taskInfo.state == 3);
            _unClaimObj.SetActive(taskInfo.state == 1);
            // Cleared before adding so repeated refreshes of a reused cell do not stack click
            // handlers.
            _claimBtn.onClick.RemoveAllListeners();
            // The closure captures the task read at this refresh, so the claimed id comes from the
            // last redraw. OnClickClaim reads the list again at _selfIndex for the description.
            _claimBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                OnClickClaim(taskInfo.taskId);
            });
        }
        
        /// <summary>
        /// 刷新奖励
        /// </summary>
        private void RefreshReward()
        {
            SignInTask signInTask = MonoSingleton<CarnivalMgr>.Instance.SignInInfo.supremeTasks[_selfIndex];
            // CreateRewardItem receives _rewardsParent on every refresh, including event-driven
            // ones.
            MonoSingleton<CarnivalMgr>.Instance.CreateRewardItem(signInTask.rewards, _rewardsParent);
        }

        /// <summary>
        /// 领取奖励按钮点击
        /// </summary>
        /// <param name="taskId">任务id</param>
        private void OnClickClaim(string taskId)
        {
            SignInTask signInTask = MonoSingleton<CarnivalMgr>.Instance.SignInInfo.supremeTasks[_selfIndex];
            // 发送领取奖励请求
            MonoSingleton<CarnivalMgr>.Instance.SendSignClaimReq("supremeTask", taskId);
            // ga埋点 点击狂欢签到领取至尊奖励
            MonoSingleton<GAHelper>.Instance.GACarnivalSignClick(signInTask.desc, 1);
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
