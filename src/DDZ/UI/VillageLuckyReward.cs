/*
 * Window showing the outcome of opening a lucky bag, read from VillageOfAnchorMgr.bagOpenResult
 * each time it is enabled. SetView sets the title from the current user's own entry in the
 * result's details. It sets the tip from the sender's name and the bag's title in bagListData,
 * then reloads the scroller with one row per detail entry. Each row shows the claimant's shortened
 * name, the first reward and a best marker.
 */
using System;
using DDZ;
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class VillageLuckyReward : UIAniBaseView, IEnhancedScrollerDelegate
    {
        public UISoundButton m_closeBtn;
        public Text m_title;
        public EnhancedScroller m_list;
        public RectTransform m_itemPre;
        public EnhancedScrollerCellView m_itemPreCellView;
        public Text m_tip;

        private VillageLuckyBagOpenResult bagOpenResult;
        
        int listCount;

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            UIRuntimeComponents runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            runtimeComponents.Reset();
            m_closeBtn = runtimeComponents.CurrentObject() as UISoundButton;  
            m_title = runtimeComponents.CurrentObject() as Text;  
            m_list = runtimeComponents.CurrentObject() as EnhancedScroller;  
            m_itemPre = runtimeComponents.CurrentObject() as RectTransform;
            m_itemPreCellView = runtimeComponents.CurrentObject() as EnhancedScrollerCellView;
            m_tip = runtimeComponents.CurrentObject() as Text;  
        }
        protected override void Awake()
        {
            base.Awake();
            // InitView uses fields bound by InitUi, so InitUi must have run before this call.
            InitView();
        }

        public void RegisterEventHandler()
        {
        }

        public void UnRegisterEventHandler()
        {    
        }
        protected override void OnEnable()
        {
            base.OnEnable();
            RegisterEventHandler();
            // The view is rebuilt from the manager's latest open result on every enable.
            SetView();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEventHandler();
        }

      
        public override void OnAddListener()
        {
            m_closeBtn.RemoveAllListeners();
            m_closeBtn.AddListener(()=>
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<VillageLuckyReward>();
            });
        }

        public override void OnRemoveListener()
        {
        }

        public void InitView()
        {
            m_list.Delegate = this;
            m_itemPre.gameObject.SetActiveEx(false);
        }

        public void SetView()
        {
            bagOpenResult = VillageOfAnchorMgr.Instance.bagOpenResult;
            // The null-conditional turns a null details list into no match, which leads to the
            // no-reward title.
            var selfRewardDetail = bagOpenResult.details?.Find(data => { return data.userId == UserData.Instance.userId; });
            if (selfRewardDetail != null)
            {
                // Only the first reward of the user's entry is displayed.
                Reward reward = selfRewardDetail.rewards[0];
                // Items with id user:chip are labelled as gold coins, and any other item uses its
                // own desc; both are followed by the count formatted with
                // ConvertLongNum2DisplayStr.
                if (reward.itemId == "user:chip") {
                    m_title.text = "恭喜摸到金币x" + GameCommon.ConvertLongNum2DisplayStr(reward.count);
                } else {
                    m_title.text = "恭喜摸到" + reward.desc + "x" + GameCommon.ConvertLongNum2DisplayStr(reward.count);
                }
            }
            else
            {
                m_title.text = "很遗憾没有摸到奖励";
            }

            // The bag is looked up by id in the last list reply; if it is absent, ?. yields null
            // and the tip ends after the sender's name and 的.
            VillageLuckyBag currLuckBag =
                VillageOfAnchorMgr.Instance.bagListData.luckyBagList.Find(x => x.bagId == bagOpenResult.bagId);
            m_tip.text = bagOpenResult.fromName + "的" + currLuckBag?.title;

            // listCount is zero when details is null, and the list is reloaded every time.
            listCount = 0;
            if (bagOpenResult.details != null)
            {
                listCount = bagOpenResult.details.Count;
            }
            m_list.ReloadData();
        }

        #region  IEnhancedScrollerDelegate  接口实现

        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            return listCount;
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            // Every reward row is 48 units high.
            return 48;
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            EnhancedScrollerCellView cellView = scroller.GetCellView(m_itemPreCellView);
            cellView.transform.name = string.Format("cellView_{0}", dataIndex);
            
            // Rows read details by dataIndex, which stays below the listCount that SetView took
            // from the same details list.
            Reward reward = bagOpenResult.details[dataIndex].rewards[0];
            if (reward.itemId == "user:chip") {
                cellView.transform.Find("rewardDesc").GetComponent<Text>().text = "金币x" + GameCommon.ConvertLongNum2DisplayStr(reward.count);
            } else {
                cellView.transform.Find("rewardDesc").GetComponent<Text>().text = reward.desc + "x" + GameCommon.ConvertLongNum2DisplayStr(reward.count);
            }
            
            cellView.transform.Find("userName").GetComponent<Text>().text = GameCommon.ConvertLongStr2Short(bagOpenResult.details[dataIndex].name,7);
            // The best marker shows only when isBest is 1.
            cellView.transform.Find("rewardDesc/BestTip").gameObject.SetActiveEx(bagOpenResult.details[dataIndex].isBest == 1);

            // bg2 shows on even indexes (0, 2, 4 and so on) to stripe alternate rows.
            cellView.transform.Find("bg2").gameObject.SetActiveEx(dataIndex%2 == 0);
            
            cellView.gameObject.SetActiveEx(true);
            return cellView;
        }

        #endregion
    }
}
