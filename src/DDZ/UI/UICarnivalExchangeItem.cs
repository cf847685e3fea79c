/*
 * Fills one exchange row from CarnivalMgr.exchangeResult.exchangeList at the row's data index: a
 * limit label with current and maximum counts, the key cost, reward icons, and an exchange button.
 * Rows are recycled by the scroller, so SetDate rewrites every shown element and re-registers
 * every listener each time. RefreshCellView reruns SetDate for the same index.
 */
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UICarnivalExchangeItem : EnhancedScrollerCellView
    {
        public Text m_exchangeNum;
        public RectTransform m_rewards;
        public UISoundButton m_exchangeBtn;
        public Text m_count;
        public Text m_exchangeBtnText;
        public GameObject m_disExchangeBtnObj;
        private bool isInit = false;

        public void Init()
        {
            UIRuntimeComponents uiRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            uiRuntimeComponents.Reset();
            m_exchangeNum = uiRuntimeComponents.CurrentObject() as Text;
            m_rewards = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_exchangeBtn = uiRuntimeComponents.CurrentObject() as UISoundButton;
            m_count = uiRuntimeComponents.CurrentObject() as Text;
            m_exchangeBtnText = uiRuntimeComponents.CurrentObject() as Text;
            m_disExchangeBtnObj = uiRuntimeComponents.CurrentObject() as GameObject;
        }

        void OnEnable()
        {
        }

        void OnDisable()
        {
        }

        // 注册按钮事件
        private void RegisterButtonsEvent()
        {
        }

        // 取消注册按钮事件
        private void UnRegisterButtonsEvent()
        {
        }

        public void SetDate(int dataIndex)
        {
            // Component lookup happens on the first fill, and isInit keeps it to once per cell
            // object.
            if (!isInit)
            {
                Init();
                isInit = true;
            }

            CarnivalExchangeItem data = MonoSingleton<CarnivalMgr>.Instance.exchangeResult.exchangeList[dataIndex];

            // An ordinal match on dayCount picks the daily-limit label, and any other limitType
            // gets the overall-count label; both show (curCount/maxCount).
            if (string.Equals(data.limitType, "dayCount", System.StringComparison.Ordinal))
            {
                m_exchangeNum.text = string.Format("每日限兑 ({0}/{1})", data.curCount, data.maxCount);
            }
            else
            {
                m_exchangeNum.text = string.Format("兑换次数 ({0}/{1})", data.curCount, data.maxCount);
            }

            m_count.text = data.needCount.ToString();

            // The button text compares the key count at fill time: with 5 keys and needCount 8 it
            // shows the go-get text.
            m_exchangeBtnText.text = MonoSingleton<CarnivalMgr>.Instance.exchangeResult.haveCount >= data.needCount
                ? "兑换"
                : "去获得";

            for (int i = 0; i < data.rewards.Count; i++)
            {
                // Reward slot i is child i of m_rewards, so the row needs at least as many
                // children as rewards; each child must hold itemUrl and temDesc nodes.
                Transform rewardItem = m_rewards.GetChild(i);
                CarnivalReward rewardData = data.rewards[i];
                rewardItem.Find("itemUrl").GetComponent<URLRawImage>().ImgUrl = rewardData.pic;
                rewardItem.Find("temDesc").GetComponent<Text>().text = rewardData.count.ToString();
                var itemBtn = rewardItem.GetComponent<UISoundButton>();
                itemBtn.RemoveAllListeners();
                // The lambda captures this iteration's rewardData and rewardItem, so each icon
                // opens its own reward's info.
                itemBtn.AddListener(() =>
                {
                    MonoSingleton<RewardInfoMgr>.Instance.ShowRewardInfo(rewardData.itemId,rewardData.pic,rewardData.desc,rewardData.tip,rewardData.count,rewardItem.position);
                }, true, true);
                
                m_rewards.GetChild(i).gameObject.SetActiveEx(true);
            }

            for (int j = data.rewards.Count; j < m_rewards.childCount; j++)
            {
                m_rewards.GetChild(j).gameObject.SetActiveEx(false);
            }

            // The overlay shows once the limit is used up, for example curCount 3 of maxCount 3.
            m_disExchangeBtnObj.SetActiveEx(data.curCount >= data.maxCount);

            m_exchangeBtn.RemoveAllListeners();
            m_exchangeBtn.AddListener(() =>
            {
                // The key count is checked again at click time, because it may have changed since
                // the fill. With enough keys the exchange request is sent by exchangeId; otherwise
                // the shared activity window switches to its challenge_gift tab.
                if (MonoSingleton<CarnivalMgr>.Instance.exchangeResult.haveCount >= data.needCount)
                {
                    MonoSingleton<CarnivalMgr>.Instance.SendExchangeRewardReq(data.exchangeId);
                }
                else
                {
                    var commonActivityView = MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UICommonActivityView>();
                    commonActivityView.OnClickTab("challenge_gift", commonActivityView.challengeTab);
                    commonActivityView.challengeTab._isSelect = true;
                    commonActivityView.challengeTab._selectObj.SetActiveEx(true);
                    commonActivityView.challengeTab._text.color = new UnityEngine.Color(1f, 1f, 1f, 1f);
                }
            }, true, true);
        }

        public override void RefreshCellView()
        {
            // dataIndex is the base-class index set by the scroller;
            // UICarnivalExchange.RefreshList reaches this method through RefreshActiveCellViews.
            SetDate(dataIndex);
        }
    }
}
