/*
 * Keeps the reward-entry model behind the reward window. It has three categories (coin, diamond,
 * coupon), and each is an ordered name list plus a dictionary of RewardIntegrateItem keyed by
 * those names, all built once in Init through InitVars, GenDefaultTasks and GetNewTask. Event
 * handlers for turnplate, daily sign-in and charge rebate, plus OpenWindow's direct calls, rewrite
 * the matching items' clickable state, count text and red point from RedPointMgr, then raise
 * UPDATE_REWARD_INTEGRATE. The view reads items by category and list index through GetTask and the
 * red-point counters. The two sign-in flags are shared by the fresh and normal sign-in updates, so
 * the outcome depends on which one ran last.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace DDZ.UI{
public class UIRewardIntegrateMgr : Singleton<UIRewardIntegrateMgr> {
    /// <summary>
    /// Category ids. The view uses the same values as tab indices, and GetTask, GetRedPointCount
    /// and GetNewTask switch on them.
    /// </summary>
    public const int INT_COIN = 0;
    public const int INT_DIAMOND = 1;
    public const int INT_COUPON = 2;

    /// <summary>
    /// Module names serve as dictionary keys and list entries, and as the first argument to
    /// RedPointMgr.GetRewardIntegrateLocalRedPointToday.
    /// </summary>
    public const string STR_TURNPLATE = "turnplate";
    public const string STR_COIN_TABLE_TASK = "coinTableTask";
    public const string STR_SIGN = "sign";
    public const string STR_FREE_STORE = "freeStore";
    public const string STR_CHUANG_GUAN = "chuangGuan";
    public const string STR_CHARGE_REBEAT = "chargeRebeat";
    public const string STR_COUPON_MATCH = "couponMatch";
    public const string STR_ONLINE_REWARD = "onlineReward";

    /// <summary>
    /// Tab the view selects in its OnEnable. OpenWindow sets it and CloseWindow resets it to 0.
    /// </summary>
    public int initSelectedTab = 0;

    /// <summary>
    /// List order fixes the row order: GetTask maps a row index to a name here, then looks that
    /// name up in the matching dictionary. Coin has 6 names, diamond 4 and coupon 6.
    /// </summary>
    public List<string> coinTasksName;
    public List<string> diamondTasksName;
    public List<string> couponTasksName;

    /// <summary>
    /// Holds one item per name in the matching list. Handlers fetch items with the indexer, so a
    /// name missing from a category throws KeyNotFoundException there.
    /// </summary>
    public Dictionary<string, RewardIntegrateItem> coinTasks;
    public Dictionary<string, RewardIntegrateItem> diamondTasks;
    public Dictionary<string, RewardIntegrateItem> couponTasks;

    /// <summary>
    /// Written by both sign-in updates. hasFreshSignTimes decides which sign-in window the entry
    /// opens. hasNormalSignTimes is cached from the last UPDATE_NEW_SIGN_IN_NORMAL_RP so the fresh
    /// update can fall back to it.
    /// </summary>
    private bool hasFreshSignTimes = false;
    private bool hasNormalSignTimes = false;

    private Dictionary<string, string> biReportParams;

    /// <summary>
    /// Order matters: the report dictionary and task tables exist before handlers are registered,
    /// so an event that arrives right away finds its items.
    /// </summary>
    protected override void Init(){
        biReportParams = new Dictionary<string, string>();
        InitVars();
        RegisterEventHandler();
    }

    private void InitVars(){
        hasFreshSignTimes = false;
        hasNormalSignTimes = false;
        coinTasksName = new List<string>(){
            STR_TURNPLATE,
            STR_COIN_TABLE_TASK,
            STR_SIGN,
            STR_FREE_STORE,
            STR_CHARGE_REBEAT,
            STR_ONLINE_REWARD
        };
        diamondTasksName = new List<string>(){
            STR_TURNPLATE,
            STR_COIN_TABLE_TASK,
            STR_SIGN,
            STR_ONLINE_REWARD
        };
        couponTasksName = new List<string>(){
            STR_TURNPLATE,
            STR_COIN_TABLE_TASK,
            STR_SIGN,
            STR_CHARGE_REBEAT,
            STR_COUPON_MATCH,
            STR_ONLINE_REWARD
        };
        coinTasks = new Dictionary<string, RewardIntegrateItem>();
        diamondTasks = new Dictionary<string, RewardIntegrateItem>();
        couponTasks = new Dictionary<string, RewardIntegrateItem>();
        GenDefaultTasks(coinTasks, coinTasksName, INT_COIN);
        GenDefaultTasks(diamondTasks, diamondTasksName, INT_DIAMOND);
        GenDefaultTasks(couponTasks, couponTasksName, INT_COUPON);
    }

    /// <summary>
    /// Dictionary.Add throws ArgumentException on a repeated key, so each name list must hold
    /// unique names.
    /// </summary>
    private void GenDefaultTasks(Dictionary<string, RewardIntegrateItem> tasks, List<string> taskNames, int typeId){
        foreach(var taskName in taskNames){
            tasks.Add(taskName, GetNewTask(taskName, typeId));
        }
    }

    /// <summary>
    /// Builds one item from a name and a category: the picture path depends on the module, and the
    /// title and content depend on the category. Only coin table, chuangGuan and coupon match get a
    /// click target and hasTimes true here; the rest stay inert until a handler calls SetBtnState.
    /// A category the module has no branch for leaves its texts unset. An unknown name only logs,
    /// and the returned item has just moduleName and category.
    /// </summary>
    private RewardIntegrateItem GetNewTask(string taskName, int typeId){
        RewardIntegrateItem newRewardIntegrateItem = new RewardIntegrateItem();
        newRewardIntegrateItem.moduleName = taskName;
        newRewardIntegrateItem.category = typeId;
        switch(taskName){
            case STR_TURNPLATE:
                newRewardIntegrateItem.taskPicPath = @"UI/Atlas/rewardIntegrate/turnplate.png";
                if(typeId == INT_COIN){
                    newRewardIntegrateItem.txtTitle = @"转盘得金币";
                    newRewardIntegrateItem.txtContent = @"转盘可获得金币";
                }
                else if(typeId == INT_DIAMOND){
                    newRewardIntegrateItem.txtTitle = @"转盘得钻石";
                    newRewardIntegrateItem.txtContent = @"转盘可获得钻石";
                }
                else if(typeId == INT_COUPON){
                    newRewardIntegrateItem.txtTitle = @"转盘得福卡";
                    newRewardIntegrateItem.txtContent = @"转盘可获得福卡";
                }
                break;
            case STR_COIN_TABLE_TASK:
                newRewardIntegrateItem.taskPicPath = @"UI/Atlas/rewardIntegrate/coin_table_task.png";
                newRewardIntegrateItem.hasTimes = true;
                newRewardIntegrateItem.clickFunc = JumpToCoinTable;
                if(typeId == INT_COIN){
                    newRewardIntegrateItem.txtTitle = @"对局得金币";
                    newRewardIntegrateItem.txtContent = @"完成牌桌任务领大量金币";
                }
                else if(typeId == INT_DIAMOND){
                    newRewardIntegrateItem.txtTitle = @"对局得钻石";
                    newRewardIntegrateItem.txtContent = @"完成牌桌任务获得钻石";
                }
                else if(typeId == INT_COUPON){
                    newRewardIntegrateItem.txtTitle = @"对局得福卡";
                    newRewardIntegrateItem.txtContent = @"完成牌桌任务获得福卡";
                }
                break;
            case STR_SIGN:
                newRewardIntegrateItem.taskPicPath = @"UI/Atlas/rewardIntegrate/new_signer.png";
                if(typeId == INT_COIN){
                    newRewardIntegrateItem.txtTitle = @"签到得金币";
                    newRewardIntegrateItem.txtContent = @"坚持签到就能获得金币";
                }
                else if(typeId == INT_DIAMOND){
                    newRewardIntegrateItem.txtTitle = @"签到得钻石";
                    newRewardIntegrateItem.txtContent = @"坚持签到就能获得钻石";
                }
                else if(typeId == INT_COUPON){
                    newRewardIntegrateItem.txtTitle = @"签到得福卡";
                    newRewardIntegrateItem.txtContent = @"坚持签到就能获得福卡";
                }
                break;
            case STR_FREE_STORE:
                newRewardIntegrateItem.taskPicPath = @"UI/Atlas/rewardIntegrate/free_store.png";
                if(typeId == INT_COIN){
                    newRewardIntegrateItem.txtTitle = @"商城得金币";
                    newRewardIntegrateItem.txtContent = @"商城中可免费领取金币";
                }
                else if(typeId == INT_DIAMOND){
                    newRewardIntegrateItem.txtTitle = @"商城得钻石";
                    newRewardIntegrateItem.txtContent = @"商城中可免费领取钻石";
                }
                break;
            case STR_CHUANG_GUAN:
                newRewardIntegrateItem.taskPicPath = @"UI/Atlas/rewardIntegrate/chuangguan.png";
                newRewardIntegrateItem.hasTimes = true;
                newRewardIntegrateItem.clickFunc = JumpToChuangGuan;
                if(typeId == INT_COIN){
                    newRewardIntegrateItem.txtTitle = @"连胜得金币";
                    newRewardIntegrateItem.txtContent = @"闯关赛连胜获得金币";
                }
                else if(typeId == INT_COUPON){
                    newRewardIntegrateItem.txtTitle = @"连胜得福卡";
                    newRewardIntegrateItem.txtContent = @"连胜可获得福卡";
                }
                break;
            case STR_CHARGE_REBEAT:
                newRewardIntegrateItem.taskPicPath = @"UI/Atlas/rewardIntegrate/charge_rebeat.png";
                if(typeId == INT_COIN){
                    newRewardIntegrateItem.txtTitle = @"成长礼包得金币";
                    newRewardIntegrateItem.txtContent = @"完成每日任务可获得金币";
                }
                else if(typeId == INT_COUPON){
                    newRewardIntegrateItem.txtTitle = @"成长礼包得福卡";
                    newRewardIntegrateItem.txtContent = @"完成每日任务可获得福卡";
                }
                break;
            case STR_COUPON_MATCH:
                newRewardIntegrateItem.taskPicPath = @"UI/Atlas/rewardIntegrate/coupon_match.png";
                newRewardIntegrateItem.hasTimes = true;
                newRewardIntegrateItem.clickFunc = JumpToCouponMatch;
                if(typeId == INT_COUPON){
                    newRewardIntegrateItem.txtTitle = @"比赛得福卡";
                    newRewardIntegrateItem.txtContent = @"比赛赢大量福卡";
                }
                break;
            case STR_ONLINE_REWARD:
                newRewardIntegrateItem.taskPicPath = @"UI/Atlas/rewardIntegrate/online_reward.png";
                if(typeId == INT_COIN){
                    newRewardIntegrateItem.txtTitle = @"刮刮乐得金币";
                    newRewardIntegrateItem.txtContent = @"刮刮乐可获得金币";
                }
                else if(typeId == INT_DIAMOND){
                    newRewardIntegrateItem.txtTitle = @"刮刮乐得钻石";
                    newRewardIntegrateItem.txtContent = @"刮刮乐可获得钻石";
                }
                else if(typeId == INT_COUPON){
                    newRewardIntegrateItem.txtTitle = @"刮刮乐得福卡";
                    newRewardIntegrateItem.txtContent = @"刮刮乐可获得福卡";
                }
                break;
            default:
                QDebug.LogError("unknown taskName");
                break;
        }
        return newRewardIntegrateItem;
    }

    /// <summary>
    /// Only these three events are wired. Fresh sign-in state is refreshed from OpenWindow instead.
    /// </summary>
    private void RegisterEventHandler(){
        EventCenter.Instance.Register(EventDefine.UPDATE_TURNPLATE_STATUS, UpdateTurnplate);
        EventCenter.Instance.Register(EventDefine.UPDATE_NEW_SIGN_IN_NORMAL_RP, UpdateNewSignIn);
        EventCenter.Instance.Register(EventDefine.UPDATA_CHARGE_REBATE, UpdateChargeRebate);
    }

    /// <summary>
    /// clickFunc is cleared when there are no times, so such an entry has no click target.
    /// countDesc is overwritten on each call, and the default text replaces any previous count.
    /// </summary>
    private void SetBtnState(RewardIntegrateItem item, bool hasTimes, UnityAction callback, string appendDesc = ""){
        item.hasTimes = hasTimes;
        item.clickFunc = hasTimes ? callback : null;
        item.countDesc = appendDesc;
    }

    /// <summary>
    /// Applies one turnplate state to all three categories; only the red point differs per
    /// category. Example: turnplateCount 2 with turnplateTotalTimes 5 gives "(2/5)", a clickable
    /// entry, and a red point wherever today's local flag for that category is set. A count of 0
    /// gives no count text, no click target and no red point.
    /// </summary>
    private void UpdateTurnplate(){
        var turnplateCount = MonoSingleton<RedPointMgr>.Instance.turnplateCount;
        var turnplateTotalTimes = MonoSingleton<RedPointMgr>.Instance.turnplateTotalTimes;
        string strAppendDesc = turnplateCount > 0 ? string.Format("({0}/{1})", turnplateCount, turnplateTotalTimes) : "";
        var coinTurnplate = coinTasks[STR_TURNPLATE];
        var diamondTurnplate = diamondTasks[STR_TURNPLATE];
        var couponTurnplate = couponTasks[STR_TURNPLATE];
        SetBtnState(coinTurnplate, turnplateCount > 0, JumpToTurnplate, strAppendDesc);
        SetBtnState(diamondTurnplate, turnplateCount > 0, JumpToTurnplate, strAppendDesc);
        SetBtnState(couponTurnplate, turnplateCount > 0, JumpToTurnplate, strAppendDesc);
        coinTurnplate.showRedPoint = turnplateCount > 0 && MonoSingleton<RedPointMgr>.Instance.GetRewardIntegrateLocalRedPointToday(STR_TURNPLATE, INT_COIN);
        diamondTurnplate.showRedPoint = turnplateCount > 0 && MonoSingleton<RedPointMgr>.Instance.GetRewardIntegrateLocalRedPointToday(STR_TURNPLATE, INT_DIAMOND);
        couponTurnplate.showRedPoint = turnplateCount > 0 && MonoSingleton<RedPointMgr>.Instance.GetRewardIntegrateLocalRedPointToday(STR_TURNPLATE, INT_COUPON);
        // Tells listeners the items changed. Each update handler ends with this same event.
        EventCenter.Instance.SendEvent(EventDefine.UPDATE_REWARD_INTEGRATE);
    }

    /// <summary>
    /// Fresh sign-in counts only while newSigninCount is positive and RegisterGEDays(14,
    /// newSigninCreateTime) is false. Otherwise the entry falls back to normal sign-in using the
    /// cached hasNormalSignTimes, which stays false until UPDATE_NEW_SIGN_IN_NORMAL_RP has been
    /// handled. OpenWindow calls this before the view opens.
    /// </summary>
    private void UpdateSignInForFresh(){
        hasFreshSignTimes = true;
        string registerTime = MonoSingleton<RedPointMgr>.Instance.newSigninCreateTime;
        if(MonoSingleton<RedPointMgr>.Instance.newSigninCount <= 0
            || GlobalFunc.Instance.RegisterGEDays(14, registerTime)){
            hasFreshSignTimes = false;
        }
        var coinSignInForFresh = coinTasks[STR_SIGN];
        var diamondSignInForFresh = diamondTasks[STR_SIGN];
        var couponSignInForFresh = couponTasks[STR_SIGN];
        if(hasFreshSignTimes){
            SetBtnState(coinSignInForFresh, hasFreshSignTimes, JumpToSignInForFresh);
            SetBtnState(diamondSignInForFresh, hasFreshSignTimes, JumpToSignInForFresh);
            SetBtnState(couponSignInForFresh, hasFreshSignTimes, JumpToSignInForFresh);
        }
        else{
            SetBtnState(coinSignInForFresh, hasNormalSignTimes, JumpToNewSignIn);
            SetBtnState(diamondSignInForFresh, hasNormalSignTimes, JumpToNewSignIn);
            SetBtnState(couponSignInForFresh, hasNormalSignTimes, JumpToNewSignIn);
        }
        // The red point needs either kind of sign-in times plus today's local flag for that
        // category.
        bool hasSignIn = hasFreshSignTimes || hasNormalSignTimes;
        coinSignInForFresh.showRedPoint = hasSignIn && MonoSingleton<RedPointMgr>.Instance.GetRewardIntegrateLocalRedPointToday(STR_SIGN, INT_COIN);
        diamondSignInForFresh.showRedPoint = hasSignIn && MonoSingleton<RedPointMgr>.Instance.GetRewardIntegrateLocalRedPointToday(STR_SIGN, INT_DIAMOND);
        couponSignInForFresh.showRedPoint = hasSignIn && MonoSingleton<RedPointMgr>.Instance.GetRewardIntegrateLocalRedPointToday(STR_SIGN, INT_COUPON);
        EventCenter.Instance.SendEvent(EventDefine.UPDATE_REWARD_INTEGRATE);
    }

    /// <summary>
    /// There are no normal times when dailySigninRewardState is -1 or RegisterGEDays(7,
    /// dailySigninCreateTime) is false. Otherwise times remain unless both the base and VIP reward
    /// flags from BaseRewardGet are true. For example, normal true with vip false still leaves
    /// times.
    /// </summary>
    private void UpdateNewSignIn(){
        var id = MonoSingleton<RedPointMgr>.Instance.dailySigninRewardState;
        var registerTime = MonoSingleton<RedPointMgr>.Instance.dailySigninCreateTime;
        if(id == -1 || !GlobalFunc.Instance.RegisterGEDays(7, registerTime)){
            hasNormalSignTimes = false;
        }
        else{
            UINewSignInMgr.Instance.BaseRewardGet(id, out var normalReward, out var vipReward);
            hasNormalSignTimes = !(normalReward && vipReward);
        }

        // The flag above is still stored. While fresh sign-in is active, though, its entry is left
        // alone so this event cannot overwrite it.
        if(hasFreshSignTimes) return;

        var coinSignInForNormal = coinTasks[STR_SIGN];
        var diamondSignInForNormal = diamondTasks[STR_SIGN];
        var couponSignInForNormal = couponTasks[STR_SIGN];
        SetBtnState(coinSignInForNormal, hasNormalSignTimes, JumpToNewSignIn);
        SetBtnState(diamondSignInForNormal, hasNormalSignTimes, JumpToNewSignIn);
        SetBtnState(couponSignInForNormal, hasNormalSignTimes, JumpToNewSignIn);
        

        // hasFreshSignTimes is false at this point, so this reduces to hasNormalSignTimes.
        bool hasSignIn = hasFreshSignTimes || hasNormalSignTimes;
        coinSignInForNormal.showRedPoint = hasSignIn && MonoSingleton<RedPointMgr>.Instance.GetRewardIntegrateLocalRedPointToday(STR_SIGN, INT_COIN);
        diamondSignInForNormal.showRedPoint = hasSignIn && MonoSingleton<RedPointMgr>.Instance.GetRewardIntegrateLocalRedPointToday(STR_SIGN, INT_DIAMOND);
        couponSignInForNormal.showRedPoint = hasSignIn && MonoSingleton<RedPointMgr>.Instance.GetRewardIntegrateLocalRedPointToday(STR_SIGN, INT_COUPON);
        EventCenter.Instance.SendEvent(EventDefine.UPDATE_REWARD_INTEGRATE);
    }

    /// <summary>
    /// Any nonzero chargerebateSwitch turns the entry on. Only coin and coupon are touched because
    /// the diamond list has no charge-rebate entry, and indexing diamondTasks with that name would
    /// throw.
    /// </summary>
    private void UpdateChargeRebate(){
        var isChargerebateSwitch = MonoSingleton<RedPointMgr>.Instance.chargerebateSwitch != 0;
        var coinChargeRebate = coinTasks[STR_CHARGE_REBEAT];
        var couponChargeRebate = couponTasks[STR_CHARGE_REBEAT];
        SetBtnState(coinChargeRebate, isChargerebateSwitch, JumpToChargeRebate);
        SetBtnState(couponChargeRebate, isChargerebateSwitch, JumpToChargeRebate);
        coinChargeRebate.showRedPoint = isChargerebateSwitch && MonoSingleton<RedPointMgr>.Instance.GetRewardIntegrateLocalRedPointToday(STR_CHARGE_REBEAT, INT_COIN);
        couponChargeRebate.showRedPoint = isChargerebateSwitch && MonoSingleton<RedPointMgr>.Instance.GetRewardIntegrateLocalRedPointToday(STR_CHARGE_REBEAT, INT_COUPON);
        EventCenter.Instance.SendEvent(EventDefine.UPDATE_REWARD_INTEGRATE);
    }

    private void UpdateOnlineReward(){
    }

    private void JumpToTurnplate(){
        Singleton<UITurnplateMgr>.Instance.OpenWindow(false);
    }

    /// <summary>
    /// The inherit target is stored first, so it is already set when the refresh request goes out.
    /// When a refresh is needed the method returns there and the lobby stays open.
    /// </summary>
    private void JumpToCoinTable() {
        Singleton<UserTitleMgr>.Instance.titleRewardAndRefreshGo = InheritGo.TitleInheritRoom;
        if (UserData.Instance.userTitleInfo.needRefresh) {
            Singleton<UserTitleMgr>.Instance.SendReqUserTitleRewardAndRefresh();
            return;
        }
        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UILobbyView>();
        MonoSingleton<SecondaryHallMgr>.Instance.OpenSecondaryHall("");
    }

    private void JumpToSignInForFresh(){
        UISignInForFreshMgr.Instance.OpenWindow();
    }

    private void JumpToNewSignIn(){
        UINewSignInMgr.Instance.OpenWindow(true);
    }

    private void JumpToStoreCoin(){
        MonoSingleton<StoreMgr>.Instance.ShowStoreView("coin", StoreReturnView.Lobby);
    }

    private void JumpToStoreDiamond(){
        MonoSingleton<StoreMgr>.Instance.ShowStoreView("diamond", StoreReturnView.Lobby);
    }

    private void JumpToStoreDiscount(){
    }

    private void JumpToChuangGuan(){
    }

    private void JumpToChargeRebate(){
        Singleton<ChargeRebateMgr>.Instance.ShowChargeRebateView();
    }

    /// <summary>
    /// Closes the lobby only once the mode is unlocked. Otherwise it shows a tip and changes
    /// nothing else.
    /// </summary>
    private void JumpToCouponMatch(){
        if(UserData.Instance.unLockMode.daJiangUnlock){
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UILobbyView>();
        }else{
            GameCommon.ShowTips("4局后即可解锁");
        }        
    }

    //设置入口的是否可直接关闭窗口
    private void UpdateCloseOrNotInfo(Dictionary<string,RewardIntegrateItem> taskDic,string taskName,bool closeOrNot=false){
        // TryGetValue turns a name the dictionary lacks into a no-op, unlike the indexer used by
        // the update handlers.
        RewardIntegrateItem rewardIntegrateItem=null;
        taskDic.TryGetValue(taskName, out rewardIntegrateItem);
        if(rewardIntegrateItem!=null){
            rewardIntegrateItem.closeWindowWhenClickFunc = closeOrNot;
        }
    }

    /// <summary>
    /// Row lookup for the view: the category picks the list and dictionary, and the index picks the
    /// name. Example: GetTask(INT_DIAMOND, 3) reads diamondTasksName[3], onlineReward, and returns
    /// that item. An unknown category logs and returns null; an index outside the list throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public RewardIntegrateItem GetTask(int typeId, int index){
        List<string> taskNames = null;
        Dictionary<string, RewardIntegrateItem> tasks = null;
        switch (typeId) {
            case INT_COIN:
                taskNames = this.coinTasksName;
                tasks = this.coinTasks;
                    break;
            case INT_DIAMOND:
                taskNames = this.diamondTasksName;
                tasks = this.diamondTasks;
                break;
            case INT_COUPON:
                taskNames = this.couponTasksName;
                tasks = this.couponTasks;
                break;
            default:
                QDebug.LogError("wrong typeId:" + typeId);
                return null;
        }
        return tasks[taskNames[index]];
    }

    /// <summary>
    /// Coupon match closes the window on click once daJiangUnlock is set, and chuangGuan entries
    /// follow paiWeiUnlock.
    /// </summary>
    private void UpdateMatchFuncCloseInfo(){
        var paiWeiUnlock = UserData.Instance.unLockMode.paiWeiUnlock;
        var daJiangUnlock = UserData.Instance.unLockMode.daJiangUnlock;
        UpdateCloseOrNotInfo(couponTasks,STR_COUPON_MATCH,daJiangUnlock);
        UpdateCloseOrNotInfo(coinTasks,STR_CHUANG_GUAN, paiWeiUnlock);
        UpdateCloseOrNotInfo(couponTasks,STR_CHUANG_GUAN, paiWeiUnlock);
    }

    //设置直接在线领赏入口关闭后不跳转界面
    private void UpdateOnlineRewardFuncCloseInfo(int sec){
        // The same flag goes to all three categories. Example: sec 0 or 1 gives true, while sec 2
        // or more gives false.
        var value = sec<2;
        UpdateCloseOrNotInfo(coinTasks,STR_ONLINE_REWARD,value);
        UpdateCloseOrNotInfo(diamondTasks,STR_ONLINE_REWARD,value);
        UpdateCloseOrNotInfo(couponTasks,STR_ONLINE_REWARD,value);
    }

    /// <summary>
    /// Counts the items whose showRedPoint is set. The result reflects the last handler run, not a
    /// fresh query.
    /// </summary>
    private int GetRedPointCount(Dictionary<string, RewardIntegrateItem> taskDic){
        int count = 0;
        foreach(RewardIntegrateItem item in taskDic.Values){
            if(item.showRedPoint) count++;
        }
        return count;
    }

    /// <summary>
    /// An unknown category returns 0 without logging.
    /// </summary>
    public int GetRedPointCount(int typeId){
        switch(typeId){
            case INT_COIN: return GetRedPointCount(coinTasks);
            case INT_DIAMOND: return GetRedPointCount(diamondTasks);
            case INT_COUPON: return GetRedPointCount(couponTasks);
        }
        return 0;
    }

    /// <summary>
    /// Sum of the three per-category counts; for example, 2 coin, 0 diamond and 1 coupon give 3.
    /// </summary>
    public int GetTotalRedPointCount(){
        return GetRedPointCount(coinTasks) + GetRedPointCount(diamondTasks) + GetRedPointCount(couponTasks);
    }

    /// <summary>
    /// Only stores the title under "title", overwriting any earlier value. A null title leaves the
    /// previous one in place.
    /// </summary>
    public void ClickGetButtonReport(string txtTitle = null){
        if(txtTitle != null){
            biReportParams["title"] = txtTitle;
        }
    }

    /// <summary>
    /// State is refreshed before the view opens, so its OnEnable reads the chosen tab and the
    /// current red points.
    /// </summary>
    public void OpenWindow(int setTab = 0){
        initSelectedTab = setTab;
        UpdateMatchFuncCloseInfo();//设置玩法功能是否关闭
        UpdateSignInForFresh();
        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIRewardIntegrateView>();
    }

    public void CloseWindow(){
        // Reset so that a read of initSelectedTab without a new OpenWindow starts on the coin tab.
        initSelectedTab = 0;
        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIRewardIntegrateView>();
    }
}
}
