using DDZ.EnhancedUI.EnhancedScroller;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class WelfareTaskItem : EnhancedScrollerCellView
    {

        #region Members

        public Text m_desc;
        public Image m_progressImg;
        public Text m_progressNum_Text;
        public RectTransform m_rewardList;
        public UISoundButton m_getBtn;
        public UISoundButton m_jumpBtn;
        public GameObject m_getedObj;
        public WelfareTask welfareTaskView;
        /// <summary>
        /// Awake is called when the script instance is being loaded.
        /// </summary>
        public void Awake()
        {
            UIRuntimeComponents uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            // After Reset the seven fields are read in sequence, so this order must match the
            // component's stored order.
            uiRuntimeComponents.Reset();
            m_desc = uiRuntimeComponents.CurrentObject() as Text;
            m_progressImg = uiRuntimeComponents.CurrentObject() as Image;
            m_progressNum_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_rewardList = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_getBtn = uiRuntimeComponents.CurrentObject() as UISoundButton;
            m_jumpBtn = uiRuntimeComponents.CurrentObject() as UISoundButton;
            m_getedObj = uiRuntimeComponents.CurrentObject() as GameObject;
        }
        #endregion

        public void SetDate(WelfareTaskInfo data)
        {
            m_desc.text = data.desc;
            // The division is done in float: progress 3 of 10 fills 0.3. A totalProgress of 0
            // gives Infinity or NaN instead of an exception.
            m_progressImg.fillAmount = data.progress / (float)data.totalProgress;
            m_progressNum_Text.text = string.Format("<color=#FF5E4E>{0}</color>/{1}", data.progress, data.totalProgress);
            // State 0 shows the jump button, 1 the claim button and 2 the claimed mark; any other
            // state hides all three.
            m_jumpBtn.gameObject.SetActiveEx(data.state == 0);
            m_getBtn.gameObject.SetActiveEx(data.state == 1);
            m_getedObj.gameObject.SetActiveEx(data.state == 2);

            // The slot count comes from the children of m_rewardList, not from the reward count.
            // Each slot needs the named children, or Find returns null and the lookup throws.
            for (int i = 0; i < m_rewardList.childCount; i++)
            {
                Transform rewardTransform = m_rewardList.GetChild(i);
                UISoundButton _itemBtn = rewardTransform.Find("_itemBtn").GetComponent<UISoundButton>();
                URLRawImage _imgUrl = rewardTransform.Find("_imgUrl").GetComponent<URLRawImage>();
                Text _numTex = rewardTransform.Find("_numTex").GetComponent<Text>();
                GameObject _tipObj = rewardTransform.Find("_tipObj").gameObject;
                Text _tipName = rewardTransform.Find("_tipObj/_tipName").GetComponent<Text>();
                Text _tipDesc = rewardTransform.Find("_tipObj/_tipDesc").GetComponent<Text>();
                if (i < data.rewards.Count)
                {
                    // Slots take rewards in reverse order. With 3 rewards and 4 slots, slot 0
                    // shows rewards[2], slot 1 rewards[1], slot 2 rewards[0], and slot 3 is
                    // hidden.
                    Reward item = data.rewards[data.rewards.Count-1-i];
                    rewardTransform.gameObject.SetActiveEx(true);
                    _tipObj.SetActiveEx(false);

                    _imgUrl.ImgUrl = item.pic;
                    _numTex.text = "x" + GameCommon.ConvertLongNum2DisplayStr(item.count);
                    _tipName.text = item.name;
                    _tipDesc.text = item.desc;
                    // Rows are reused, so old listeners are cleared before this reward's handler
                    // is bound.
                    _itemBtn.RemoveAllListeners();
                    _itemBtn.AddListener(() =>
                    {
                        // The refresh runs before the tip is shown because refreshing, through
                        // RefreshCellView, hides the tips on the refreshed rows. Only this slot's
                        // tip then stays open.
                        welfareTaskView = MonoSingleton<DDZUIMgr>.Instance.GetWindowView<WelfareTask>();
                        if (welfareTaskView != null)
                        {
                            welfareTaskView.m_list.RefreshActiveCellViews();
                        }
                        _tipObj.SetActiveEx(true);
                    }, true);
                }
                else
                {
                    rewardTransform.gameObject.SetActiveEx(false);
                }

            }
            // The handler captures this call's data, so a reused row claims the task it currently
            // shows.
            m_getBtn.RemoveAllListeners();
            m_getBtn.AddListener(() =>
            {
                MonoSingleton<WelfareMgr>.Instance.SendMsgTaskGetReward(data.taskId, data.subTaskId);
            }, true);
            m_jumpBtn.RemoveAllListeners();
            m_jumpBtn.AddListener(() =>
            {
                if (String.IsNullOrEmpty(data.todo))
                {
                    GameCommon.ShowTips("无法跳转");
                    return;
                }

                string[] todoArgs = data.todo.Split(':');
                switch (todoArgs[0])
                {
                    case "room":
                    if (todoArgs.Length < 2)
                        {
                            Debug.LogError("跳转房间参数错误");
                            return;
                        }

                        MonoSingleton<LobbyMgr>.Instance.isQuickStart = true;

                        TableMsgSender.Instance.SendMsg_QuickStart(Int32.Parse(todoArgs[1]));

                        break;
                    case "roomMix":
                        if (todoArgs.Length < 3)
                        {
                            Debug.LogError("快开消息跳转参数错误");
                            return;
                        }
                        MonoSingleton<LobbyMgr>.Instance.isQuickStart = true;
                        TableMsgSender.Instance.SendMsg_QuickStart(Int32.Parse(todoArgs[1]), todoArgs[2]);
                        break;
                    case "quickstart":
                        // A bare quickstart or quickstart:default uses the generic quick start;
                        // any other argument goes to RoomMgr.
                        if (todoArgs.Length <2 || todoArgs[1].Equals("default"))
                        {
                            QuickStartLogicCtrl.Instance.QuickStartBtnFunction("quickStart");
                            return;
                        }
                        MonoSingleton<RoomMgr>.Instance.GetSultTableAndQuickStart(todoArgs[1]);
                        break;
                    case "pokerUnion":
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<VillageOfAnchorList>();
                        break;
                    case "welfare":
                        // Opens the welfare lobby if it is not active; if it already is active,
                        // this task window is closed instead.
                        if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<WelfareLobby>())
                        {
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<WelfareLobby>();
                        }
                        else
                        {
                            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<WelfareTask>();
                        }
                        break;
                    case "store":
                        // store:chip opens the coin page, and store:diamond or a bare store opens
                        // the diamond page; any other argument opens nothing.
                        if(todoArgs.Length > 1)
                        {
                            if (todoArgs[1].Equals("chip"))
                            {
                                MonoSingleton<StoreMgr>.Instance.ShowStoreView("coin", StoreReturnView.Lobby);
                            }
                            
                            if (todoArgs[1].Equals("diamond"))
                            {
                                MonoSingleton<StoreMgr>.Instance.ShowStoreView("diamond", StoreReturnView.Lobby);
                            }
                        }else
                        {
                            MonoSingleton<StoreMgr>.Instance.ShowStoreView("diamond", StoreReturnView.Lobby);
                        }
                        break;
                    case "dailyGacha":
                        Singleton<DailyTreasureHuntMgr>.Instance.SendBaseReq();
                        break;
                }
            }, true);

            
        }


        public override void RefreshCellView()
        {

            // Hides the tip in every slot, including slots SetDate will hide, then redraws from
            // the cached list. dataIndex must be a valid index into that list.
            for (int i = 0; i < m_rewardList.childCount; i++)
            {
                Transform rewardTransform = m_rewardList.GetChild(i);
                GameObject _tipObj = rewardTransform.Find("_tipObj").gameObject;
                _tipObj.SetActiveEx(false);
            }
            SetDate(MonoSingleton<WelfareMgr>.Instance.welfareTaskResult.taskList[dataIndex]);
        }
    }
}
