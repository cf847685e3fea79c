/*
 * Drives a two-panel limited-time charge rebate popup: a promotion panel bound to
 * ChargeRebateMgr.paramountData, with a buy button and countdown text, and a detail panel listing
 * daily tasks from ChargeRebateMgr.detailData. On enable the view opens the promotion panel when
 * paramountData exists and otherwise goes straight to the detail panel. The mask, the close
 * buttons and three registered events move between the two panels or close the view. The detail
 * list is rebuilt by a coroutine that loads the task prefab once, clears old rows, adds one row
 * per task across frames and finally scrolls toward today's task. Only one rebuild runs at a time,
 * tracked in detailRebuildCo.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using EvmeTia;

namespace DDZ.UI
{
/// <summary>
/// Panel references below are looked up once in initView by fixed child paths, so renaming a node
/// in the view prefab makes Find return null and the next member access throws.
/// </summary>
public class UIChargeRebateView : UIBaseView{
    private GameObject mask;
    private GameObject paramountWindow;
    private Button btnClose;
    private GameObject titlePicGO;
    private Text leftTime;
    private Button btnInfo;
    private GameObject productPicGO;
    private Button btnBuy;
    private GameObject btnImgGO;
    
    private GameObject detailWindow;
    private Button detailBtnClose;
    private GameObject detailDayPicGO;
    private Text detailLeftTime;
    private GameObject detailPricePicGO;
    private GameObject taskScrollView;
    private GameObject taskContent;
    private GameObject explanation;

    //加载外部预制体, 限时返利
    private string taskObjPath = "UI/Prefabs/View/chargerebate/task.prefab";
    /// <summary>
    /// Task row prefab, loaded on the first detail rebuild and reused by every later one; null
    /// until that load completes.
    /// </summary>
    private Object taskObj;
    /// <summary>
    /// Handle of the running detail rebuild, kept so a new rebuild can stop the previous one before
    /// it adds more rows to taskContent.
    /// </summary>
    private Coroutine detailRebuildCo;

    public override void initView()
    {
        mask = transform.Find("BgRoot/mask").gameObject;
        mask.SetActive(false);
        // Clicking outside the panels backs out one level. From the detail panel it returns to the
        // promotion panel when promotion data exists. It closes the view when the promotion panel
        // is already showing or there is no promotion data.
        mask.GetComponent<Button>().onClick.AddListener(() =>
        {
            //可以没有返利，因此要判断
            if(Singleton<ChargeRebateMgr>.Instance.paramountData != null) 
            {
                if(paramountWindow.activeSelf)
                {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIChargeRebateView>();
                }
                else
                {
                    ShowParamountWindow();
                }
                
                return;
            }

            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIChargeRebateView>();
        } );

        //最上层窗口
        paramountWindow = transform.Find("ContentRoot/paramountWindow").gameObject;
        btnClose = paramountWindow.transform.Find("btn_close").GetComponent<Button>();
        btnClose.onClick.AddListener(() =>
        {
            SoundMgr.Instance.PlayVoice("btn_click_negative");
            
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIChargeRebateView>();

            // When this popup is in the push-window list, closing it here raises
            // UI_PUSH_WINDOW_CLOSED to report that the window is gone. Closing through the mask or
            // the detail close button does not send that event.
            if(Singleton<PushWindowMgr>.Instance.WindowInPushList("popwnd.chargeRebateTask"))
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_PUSH_WINDOW_CLOSED);
            }
        });

        titlePicGO = paramountWindow.transform.Find("title_pic").gameObject;
        leftTime = paramountWindow.transform.Find("time_limit_bg/left_time").GetComponent<Text>();
        btnInfo = paramountWindow.transform.Find("btn_info").GetComponent<Button>();
        productPicGO = paramountWindow.transform.Find("product_pic").gameObject;
        btnBuy = paramountWindow.transform.Find("btn_buy").GetComponent<Button>();
        btnImgGO = paramountWindow.transform.Find("btn_buy/img").gameObject;

        //返利详情window
        detailWindow = transform.Find("ContentRoot/detailWindow").gameObject;

        detailBtnClose = detailWindow.transform.Find("btn_close").GetComponent<Button>();
        // Clearing first leaves a single handler even if this setup runs more than once.
        detailBtnClose.onClick.RemoveAllListeners();
        // The detail close button returns to the promotion panel when there is one. Otherwise it
        // closes the whole view, because in that case the detail panel was the entry point.
        detailBtnClose.onClick.AddListener(()=>{
            SoundMgr.Instance.PlayVoice("btn_click_negative");
            
            if (Singleton<ChargeRebateMgr>.Instance.paramountData != null)
            {
                ShowParamountWindow();
            }
            else
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIChargeRebateView>();
            }
        });
        detailDayPicGO = detailWindow.transform.Find("total/day_pic").gameObject;
        detailLeftTime = detailWindow.transform.Find("total/left_time").GetComponent<Text>();
        detailPricePicGO = detailWindow.transform.Find("total/price").gameObject;
        taskScrollView = detailWindow.transform.Find("taskScrollView").gameObject;
        taskContent = taskScrollView.transform.Find("Viewport/Content").gameObject;
        explanation = detailWindow.transform.Find("explanation").gameObject;

        // Both panels and the mask start hidden; OnEnable decides which panel to show.
        paramountWindow.SetActive(false);
        detailWindow.SetActive(false);
        mask.SetActive(false);
        // Fills the countdown text once at setup. After that it changes only when
        // UI_CHARGE_REBATE_WINDOW_LEFT_TIME_SHOW is raised.
        if(Singleton<ChargeRebateMgr>.Instance.paramountData != null)
        {
            UpdateParamountLeftTime();
        }
    }

    /// <summary>
    /// Resets panel visibility on each open and clears ChargeRebateMgr.chargeRebateProdDelivery. It
    /// then picks the entry panel: the promotion panel when paramountData is set, otherwise the
    /// detail panel with a fresh rebuild.
    /// </summary>
    protected override void OnEnable() {
        QDebug.Log("UIChargeRebateView.OnEnable -->in");

        base.OnEnable();
        paramountWindow.SetActive(false);
        detailWindow.SetActive(false);
        mask.SetActive(false);

        Singleton<ChargeRebateMgr>.Instance.chargeRebateProdDelivery = false;

        if (Singleton<ChargeRebateMgr>.Instance.paramountData != null)
        {
            InitParamountWindow();
        }
        else
        {
            OpenDetailWindowFormParamountWindow();
        }
    }

    /// <summary>
    /// Any yield value that is not a yield instruction defers a Unity coroutine by one frame, so
    /// the view closes on the next frame rather than inside the current call.
    /// </summary>
    private IEnumerator DelayCloseChargeRebateView()
    {
        yield return 1;

        CloseChargeRebateView();
    }

    /// <summary>
    /// Destroys the task rows and hides both panels so the next OnEnable starts from an empty list.
    /// The delivery flag is cleared on close as well as on open.
    /// </summary>
    protected override void OnDisable() {
        ClearDetailViewData();
        paramountWindow.SetActive(false);
        detailWindow.SetActive(false);
        mask.SetActive(false);
        Singleton<ChargeRebateMgr>.Instance.chargeRebateProdDelivery = false;

        base.OnDisable();
    }

    /// <summary>
    /// These three events drive the view from outside: one opens the detail panel, one rebuilds its
    /// rows in place and one refreshes the countdown text.
    /// </summary>
    public override void OnAddListener()
    {
        EventCenter.Instance.Register(UIEventType.UI_CHARGE_REBATE_DETAIL_OPEN, OpenDetailWindowFormParamountWindow);
        EventCenter.Instance.Register(UIEventType.UI_CHARGE_REBATE_DETAIL_UPDATE, UpdateDetailWindowData);
        EventCenter.Instance.Register(UIEventType.UI_CHARGE_REBATE_WINDOW_LEFT_TIME_SHOW, UpdateParamountLeftTime);
    }

    public override void OnRemoveListener()
    {
        EventCenter.Instance.Unregister(UIEventType.UI_CHARGE_REBATE_DETAIL_OPEN, OpenDetailWindowFormParamountWindow);
        EventCenter.Instance.Unregister(UIEventType.UI_CHARGE_REBATE_DETAIL_UPDATE, UpdateDetailWindowData);
        EventCenter.Instance.Unregister(UIEventType.UI_CHARGE_REBATE_WINDOW_LEFT_TIME_SHOW, UpdateParamountLeftTime);
    }

    /// <summary>
    /// Destroys every task row under taskContent. Object.Destroy is deferred to the end of the
    /// frame, so the rows still count as children right after this call; InitDetailWindow therefore
    /// waits a frame after clearing.
    /// </summary>
    public void ClearDetailViewData() {
        int taskCount = taskContent.transform.childCount;
        QDebug.Log("ClearDetailViewData--->taskCount=" + taskCount);
        for (int i = taskCount - 1; i >= 0; i--) {
            Object.Destroy(taskContent.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Binds the promotion panel to paramountData: the title, product and buy-button images load
    /// from URLs, and the info and buy buttons get fresh handlers. Every line dereferences
    /// paramountData, so it must be non-null. Listeners are removed first because this runs on each
    /// OnEnable; otherwise each reopen would add another handler and one click would send several
    /// requests.
    /// </summary>
    public void InitParamountWindow()
    {
        titlePicGO.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSize;
        titlePicGO.GetComponent<URLRawImage>().ImgUrl = Singleton<ChargeRebateMgr>.Instance.paramountData.@params.title;

        btnInfo.onClick.RemoveAllListeners();
        btnInfo.onClick.AddListener(() => {
            SoundMgr.Instance.PlayVoice("btn_click_positive");

            // The info button requests the rebate list rather than opening the detail panel
            // itself. The panel opens through the UI_CHARGE_REBATE_DETAIL_OPEN handler registered
            // in OnAddListener.
            Singleton<ChargeRebateMgr>.Instance.SendReqChargeRebateList();
        });

        productPicGO.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSize;
        productPicGO.GetComponent<URLRawImage>().ImgUrl = Singleton<ChargeRebateMgr>.Instance.paramountData.@params.pic;
        btnBuy.onClick.RemoveAllListeners();
        btnBuy.onClick.AddListener(() => {
            SoundMgr.Instance.PlayVoice("btn_click_positive");

            QDebug.Log("ParamountWindow.btnBuy>onclick---->");

            // Product id, price and name are read from paramountData at click time, not at setup,
            // so a paramountData refresh after the panel was built is still used.
            MonoSingleton<LORSANEXManager>.Instance.BuyDirectProduct(Singleton<ChargeRebateMgr>.Instance.paramountData.productId,
                Singleton<ChargeRebateMgr>.Instance.paramountData.productPrice,
                Singleton<ChargeRebateMgr>.Instance.paramountData.productName,
                "1", 
                AppInfoManager.HallId,
                "",
                SKProductType.XYNormal);
        });

        btnImgGO.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSize;
        btnImgGO.GetComponent<URLRawImage>().ImgUrl = Singleton<ChargeRebateMgr>.Instance.paramountData.@params.pushButton;


        // The panel is shown and animated only after all its content has been bound.
        ShowParamountWindow();
    }

    //加载外部预制体, 限时返利
    IEnumerator UpdateUIChargeRebateDetailView()
    {
        if (taskObj == null)
        {
            QDebug.Log("UpdateUIChargeRebateView-->加载限时返利子预制体");
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(taskObjPath, typeof(GameObject), (pref) => {
                taskObj = pref;
            });
        }

        yield return InitDetailWindow();
    }

    /// <summary>
    /// Rebuilds the detail panel from detailData. It clears old rows, waits a frame for them to be
    /// destroyed, fills the header and total rewards, then adds one row per task, yielding a frame
    /// after each. With buyState 1 each task's state picks its look; any other value shows every
    /// task as a locked future day. Needs taskObj loaded, so run it through
    /// UpdateUIChargeRebateDetailView.
    /// </summary>
    public IEnumerator InitDetailWindow()
    {
        explanation.SetActive(false);
        ClearDetailViewData();
        
        yield return 0;
        ChargeRebateDetailWindData detailData = Singleton<ChargeRebateMgr>.Instance.detailData;
        detailDayPicGO.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSize;
        detailDayPicGO.GetComponent<URLRawImage>().ImgUrl = detailData.title;

        detailPricePicGO.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSize;
        detailPricePicGO.GetComponent<URLRawImage>().ImgUrl = detailData.desc;

        // A null or empty expire string leaves the countdown text blank.
        if(Singleton<ChargeRebateMgr>.Instance.detailData.expire != null && detailData.expire != "")
        {
            detailLeftTime.text = Singleton<ChargeRebateMgr>.Instance.detailData.expire;
        }
        else
        {
            detailLeftTime.text = "";
        }
        
        GameObject rewardGO;
        // Total reward i fills child total/reward(i+1), so the first reward goes to total/reward1.
        // The panel must have one such child per entry in totalRewards, since Find returns null
        // for a missing child.
        for (int i = 0; i < detailData.totalRewards.Count; i++) 
        {
            rewardGO = detailWindow.transform.Find("total/reward" + (i + 1)).gameObject;
            rewardGO.transform.Find("desc").GetComponent<Text>().text = detailData.totalRewards[i].count.ToString();

            LoadItemPicFromLocalOrWebForChargeRebate(rewardGO, detailData.totalRewards[i]);
        }
        
        int giftRewardsState = detailData.giftRewardsState.buyState;
        int taskCount = detailData.taskList.Count;
        
        
        // The default scroll target (0, 1) is the top of the list. It changes only when a row for
        // today's task is built.
        Vector2 showPosition = new Vector2(0, 1);
        int taskNumber;
        ChargeRebateDetailTask taskInfo;
        GameObject taskObjGO;
        // Bought rows take their rewards from taskInfo.rewards, while the unbought branch below
        // reads taskInfo.rewardContent.items.
        if (giftRewardsState == 1) //购买后
        {
            for (taskNumber = 0; taskNumber < taskCount; taskNumber++) 
            {
                taskInfo = detailData.taskList[taskNumber];//当前位置的任务信息
                taskObjGO = Instantiate(taskObj, taskContent.transform) as GameObject;
                // Each reward switches on its matching rewardN slot in the row; slots beyond the
                // reward count keep the prefab's own active state.
                for(int i = 0; i < taskInfo.rewards.Count; i++)
                {
                    var rewardInfo = taskInfo.rewards[i];
                    Text desc = taskObjGO.transform.Find("reward"+(i+1) + "/desc").GetComponent<Text>();
                    rewardGO = taskObjGO.transform.Find("reward" + (i + 1)).gameObject;
                    rewardGO.SetActive(true);
                    desc.text = rewardInfo.count.ToString();

                    LoadItemPicFromLocalOrWebForChargeRebate(rewardGO, rewardInfo);
                }
                
                //根据state配置任务项
                switch (taskInfo.state) 
                {
                    // State 0 is an unfinished task. A non-null status marks today's task, with
                    // live progress and a go button. A null status marks a later day, greyed out
                    // with zero progress. States 1 and 2 are laid out below; any other state keeps
                    // the prefab's default look.
                    case 0:{
                        if (taskInfo.status != null) {
                            // Scrolls so today's row sits near the top. For example, with 7 tasks
                            // and today at index 3, y is 1 - 3/7, about 0.571. If several rows
                            // qualify, the last one sets the position.
                            showPosition = new Vector2(0, 1 - taskNumber / (float)taskCount);
                            taskObjGO.transform.Find("day").GetComponent<Text>().text = "今日任务";//day
                            taskObjGO.transform.Find("day/explanation").gameObject.SetActive(true);//day点击(小问号)
                            taskObjGO.transform.Find("task_desc/red_bg").gameObject.SetActive(true);
                            taskObjGO.transform.Find("task_desc/brown_bg").gameObject.SetActive(false);
                            taskObjGO.transform.Find("task_desc/red_bg/desc").GetComponent<Text>().text = taskInfo.desc + "(" + taskInfo.status.progress + "/" + taskInfo.count + ")";
                            // Descriptions longer than 7 characters drop to font size 16. The same
                            // rule repeats in every row layout.
                            if (taskInfo.desc.Length > 7)
                            {
                                taskObjGO.transform.Find("task_desc/red_bg/desc").GetComponent<Text>().fontSize = 16;
                            }

                            // 去完成任务  
                            int currentTaskKindId = taskInfo.kindId;
                            // roomId and mixId, like currentTaskKindId, are declared inside the
                            // loop body, so each row's button closure captures its own values.
                            // Without a quick-start room list they stay 0 and empty and are sent
                            // that way.
                            int roomId = 0;
                            string mixId = "";
                            if(taskInfo.quickStartRoomIds != null && taskInfo.quickStartRoomIds.Count > 0)
                            {
                                // GlobalFunc picks one room from the task's quick-start list; that
                                // room's id and mixId are what the go button sends.
                                RoomInfo targetRoom = GlobalFunc.Instance.GetBestChipRoom(taskInfo.quickStartRoomIds);
                                roomId = targetRoom.id;
                                mixId = targetRoom.mixId;
                            }

                            taskObjGO.transform.Find("operation/received").gameObject.SetActive(false);
                            taskObjGO.transform.Find("operation/btn_orange").gameObject.SetActive(true);
                            // The go button requests the chosen room's configuration and the table
                            // purchase items. Each rebuild creates fresh row instances, so adding
                            // here without removing leaves exactly one handler.
                            taskObjGO.transform.Find("operation/btn_orange").GetComponent<Button>().onClick.AddListener(() => {
                                SoundMgr.Instance.PlayVoice("btn_click_positive");
                                
                                QDebug.Log("ChrageRebateView.obtain.onclick ---> taskKindId = " + currentTaskKindId + ", roomId = " + roomId + ", mixId = " + mixId);
                                MonoSingleton<RoomMgr>.Instance.SendReqGetRoomConf(mixId, roomId);
                                Singleton<DiscountStoreMgr>.Instance.SendGetTableBuyItemsInfo(1);
                            });

                            taskObjGO.transform.Find("operation/btn_orange/to_receive").gameObject.SetActive(false);
                            taskObjGO.transform.Find("operation/btn_orange/obtain").gameObject.SetActive(true);
                            taskObjGO.transform.Find("operation/btn_gray").gameObject.SetActive(false);
                        } else {
                            taskObjGO.transform.Find("day").GetComponent<Text>().text = "第" + (taskNumber + 1) + "天";//day
                            taskObjGO.transform.Find("day/explanation").gameObject.SetActive(false);//day点击(小问号)
                            taskObjGO.transform.Find("task_desc/red_bg").gameObject.SetActive(false);
                            taskObjGO.transform.Find("task_desc/brown_bg").gameObject.SetActive(true);
                            taskObjGO.transform.Find("task_desc/brown_bg/desc").GetComponent<Text>().text = taskInfo.desc + "(0/" + taskInfo.count + ")";
                            if (taskInfo.desc.Length > 7)
                            {
                                taskObjGO.transform.Find("task_desc/brown_bg/desc").GetComponent<Text>().fontSize = 16;
                            }
                            taskObjGO.transform.Find("operation/received").gameObject.SetActive(false);
                            taskObjGO.transform.Find("operation/btn_orange").gameObject.SetActive(false);
                            taskObjGO.transform.Find("operation/btn_gray").gameObject.SetActive(true);
                        }
                    } break;
                    #region //1:已完成 //2:已领取
                    // State 1 is finished but not yet claimed. Progress shows count/count, and the
                    // orange button in its to_receive look sends a reward claim for this task's
                    // kindId.
                    case 1: {
                        taskObjGO.transform.Find("day").GetComponent<Text>().text = "已完成";//day
                        taskObjGO.transform.Find("day/explanation").gameObject.SetActive(false);//day点击(小问号)
                        taskObjGO.transform.Find("task_desc/red_bg").gameObject.SetActive(false);
                        taskObjGO.transform.Find("task_desc/brown_bg").gameObject.SetActive(true);
                        taskObjGO.transform.Find("task_desc/brown_bg/desc").GetComponent<Text>().text = taskInfo.desc + "(" + taskInfo.count + "/" + taskInfo.count + ")";
                        if (taskInfo.desc.Length > 7)
                        {
                            taskObjGO.transform.Find("task_desc/brown_bg/desc").GetComponent<Text>().fontSize = 16;
                        }

                        taskObjGO.transform.Find("operation/received").gameObject.SetActive(false);
                        taskObjGO.transform.Find("operation/btn_orange").gameObject.SetActive(true);
                        int taskKindId = taskInfo.kindId;
                        taskObjGO.transform.Find("operation/btn_orange").GetComponent<Button>().onClick.AddListener(() => {
                            SoundMgr.Instance.PlayVoice("btn_click_positive");

                            Singleton<ChargeRebateMgr>.Instance.SendReqChargeRebateGainReward(taskKindId);
                        });
                        
                        taskObjGO.transform.Find("operation/btn_orange/to_receive").gameObject.SetActive(true);
                        taskObjGO.transform.Find("operation/btn_orange/obtain").gameObject.SetActive(false);
                        taskObjGO.transform.Find("operation/btn_gray").gameObject.SetActive(false);
                    } break;
                    // State 2 is claimed: the row's task_mask overlay and received mark are shown,
                    // and no button is active.
                    case 2: {
                        taskObjGO.transform.Find("task_mask").gameObject.SetActive(true);

                        taskObjGO.transform.Find("day").GetComponent<Text>().text = "已完成";//day
                        taskObjGO.transform.Find("day/explanation").gameObject.SetActive(false);//day点击(小问号)
                        taskObjGO.transform.Find("task_desc/red_bg").gameObject.SetActive(false);
                        taskObjGO.transform.Find("task_desc/brown_bg").gameObject.SetActive(true);
                        taskObjGO.transform.Find("task_desc/brown_bg/desc").GetComponent<Text>().text = taskInfo.desc + "(" + taskInfo.count + "/" + taskInfo.count + ")";
                        if (taskInfo.desc.Length > 7)
                        {
                            taskObjGO.transform.Find("task_desc/brown_bg/desc").GetComponent<Text>().fontSize = 16;
                        }

                        taskObjGO.transform.Find("operation/received").gameObject.SetActive(true);
                        taskObjGO.transform.Find("operation/btn_orange").gameObject.SetActive(false);
                        taskObjGO.transform.Find("operation/btn_gray").gameObject.SetActive(false);
                    
                    } break;
                    #endregion  
                }

                // Adding one row per frame keeps a long task list from stalling a single frame.
                yield return 0;
            }
        }
        else
        {  //购买前的都是默认状态

            // Before purchase the rows ignore task state and progress. Every row shows its day
            // number, zero progress and the grey button.
            for (taskNumber = 0; taskNumber < taskCount; taskNumber++) 
            {
                ChargeRebateDetailTask taskDetailInfo = detailData.taskList[taskNumber];
                taskObjGO = Instantiate(taskObj, taskContent.transform) as GameObject;
                taskObjGO.transform.Find("day").GetComponent<Text>().text = "第" + (taskNumber + 1) + "天";//day
                taskObjGO.transform.Find("day/explanation").gameObject.SetActive(false);//day点击(小问号)
                taskObjGO.transform.Find("task_desc/red_bg").gameObject.SetActive(false);
                taskObjGO.transform.Find("task_desc/brown_bg").gameObject.SetActive(true);
                taskObjGO.transform.Find("task_desc/brown_bg/desc").GetComponent<Text>().text = taskDetailInfo.desc + "(0/" + taskDetailInfo.count + ")";
                if (taskDetailInfo.desc.Length > 7)
                {
                    taskObjGO.transform.Find("task_desc/brown_bg/desc").GetComponent<Text>().fontSize = 16;
                }
                taskObjGO.transform.Find("operation/received").gameObject.SetActive(false);
                taskObjGO.transform.Find("operation/btn_orange").gameObject.SetActive(false);
                taskObjGO.transform.Find("operation/btn_gray").gameObject.SetActive(true);
                for (int i = 0; i < taskDetailInfo.rewardContent.items.Count; i++)
                {
                    var rewardInfo = taskDetailInfo.rewardContent.items[i];
                    Text desc = taskObjGO.transform.Find("reward"+(i+1) + "/desc").GetComponent<Text>();
                    rewardGO = taskObjGO.transform.Find("reward" + (i + 1)).gameObject;
                    rewardGO.SetActive(true);
                    desc.text = rewardInfo.count.ToString();

                    LoadItemPicFromLocalOrWebForChargeRebate(rewardGO, rewardInfo);
                }
                
                yield return 0;
            }
        }
        // Waits one more frame after the last row, so the scroll target is applied after all rows
        // are in the content.
        yield return 0;
        
        QDebug.Log("showPosition=" + showPosition.ToString());
        taskScrollView.GetComponent<ScrollRect>().normalizedPosition = showPosition;

    }

    /// <summary>
    /// Shows a reward icon, preferring a local sprite. PlayerConfigDataMgr maps itemId and count to
    /// a resource path. An empty path, or a load that returns no sprite, falls back to loading
    /// itemData.pic from a URL. Local sprites go to the local_reward_pic child and URL images to
    /// the pic child, so the reward slot needs both.
    /// </summary>
    private void LoadItemPicFromLocalOrWebForChargeRebate(GameObject rewardGO, ChargeRebateDetailReward itemData) {
        string filePath = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(itemData.itemId, itemData.count); 
        if (filePath != "") {
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(filePath, typeof(Sprite), (imgSp) => {
                // The load finishes later, and a rebuild may have destroyed rewardGO by then.
                // Unity's overloaded null check is true for destroyed objects, so the callback
                // then does nothing.
                if (rewardGO != null) {

                    if (imgSp != null) {
                        rewardGO.transform.Find("local_reward_pic").GetComponent<Image>().sprite = imgSp as Sprite;
                    } else {
                        Debug.LogWarning("There is no local pic for itemId=" + itemData.itemId + ", path=" + filePath);
                        var pic_go = rewardGO.transform.Find("pic").gameObject;
                        pic_go.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSizeScale;
                        pic_go.GetComponent<URLRawImage>().ImgUrl = itemData.pic;
                    }

                } } );
        } else {
            Debug.LogWarning("There is no local pic for itemId=" + itemData.itemId + ", path=" + filePath);
            var pic_go = rewardGO.transform.Find("pic").gameObject;
            pic_go.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSizeScale;
            pic_go.GetComponent<URLRawImage>().ImgUrl = itemData.pic;
        }
    }

    protected void CloseChargeRebateView() {
         MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIChargeRebateView>();
    }

    /// <summary>
    /// Switches to the promotion panel and plays a pop-in: scale grows from 0 to 1.05 over 0.24 s
    /// with an out-cubic ease, then settles to 1 over 0.2 s. The mask is shown with either panel so
    /// that clicks outside reach its handler.
    /// </summary>
    protected void ShowParamountWindow() {
        paramountWindow.SetActive(true);
        detailWindow.SetActive(false);
        mask.SetActive(true);
        paramountWindow.transform.localScale = new Vector3(0, 0, 0);
        paramountWindow.transform.DOScale(Vector3.one * 1.05f, 0.24f).SetEase(Ease.OutCubic).OnComplete(() =>
        {
            paramountWindow.transform.DOScale(Vector3.one, 0.2f);
        });
    }

    /// <summary>
    /// Same pop-in as ShowParamountWindow, applied to the detail panel.
    /// </summary>
    protected void ShowDetailWindow() {
        paramountWindow.SetActive(false);
        detailWindow.SetActive(true);
        mask.SetActive(true);
        detailWindow.transform.localScale = new Vector3(0, 0, 0);
        detailWindow.transform.DOScale(Vector3.one * 1.05f, 0.24f).SetEase(Ease.OutCubic).OnComplete(() =>
        {
            detailWindow.transform.DOScale(Vector3.one, 0.2f);
        });
    }

    /// <summary>
    /// Stops any rebuild still running, so two rebuilds never add rows to taskContent at once, then
    /// starts a new one. The detail panel is shown right away while its rows fill in over the
    /// following frames.
    /// </summary>
    protected void OpenDetailWindowFormParamountWindow() {
        if (detailRebuildCo != null) StopCoroutine(detailRebuildCo);
        detailRebuildCo = StartCoroutine(UpdateUIChargeRebateDetailView());

        ShowDetailWindow();
    }

    /// <summary>
    /// Rebuilds the rows the same way as OpenDetailWindowFormParamountWindow, but leaves panel
    /// visibility as it is.
    /// </summary>
    protected void UpdateDetailWindowData() {
        //需要再次加载view子预制体
        if (detailRebuildCo != null) StopCoroutine(detailRebuildCo);
        detailRebuildCo = StartCoroutine(UpdateUIChargeRebateDetailView());
    }

    /// <summary>
    /// Splits leftTimes seconds into days, hours, minutes and seconds. For example, 90061 gives 1
    /// day with 3661 left, then 1 hour with 61 left, then 1 minute and 1 second. The text changes
    /// only when this method is called; nothing here counts down.
    /// </summary>
    protected void UpdateParamountLeftTime() {
        int leftChargeRebateSeconds = Singleton<ChargeRebateMgr>.Instance.leftTimes;
        int dayTime = leftChargeRebateSeconds / (24 * 3600);
        int dayRest = leftChargeRebateSeconds % (24 * 3600);
        int hourTime = dayRest / 3600;
        int hourRest = dayRest % 3600;
        int minute = hourRest / 60;
        int second = hourRest % 60;
        leftTime.text = "剩余时间：" + dayTime + "天" + hourTime + "小时" + minute + "分" + second + "秒";
    }

}
}
