/*
 * Shows the reward entries as a three-tab list. Each tab button selects a category, and the view,
 * acting as the EnhancedScroller delegate, takes row counts and cell data from
 * UIRewardIntegrateMgr for that category. On enable it selects the manager's initSelectedTab,
 * loads the row prefab asynchronously if it is not cached yet, then reloads the scroller.
 * Scrolling stays off during the opening animation and is switched on in AniFinsh.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DDZ.EnhancedUI.EnhancedScroller;

namespace DDZ.UI{
public class UIRewardIntegrateView : UIAniBaseView,IEnhancedScrollerDelegate{
    private const string PATH_GO_BUTTON = "ContentRoot/Buttons/";

    /// <summary>
    /// Holds one of the manager's category ids; it is -1 until the first SetSelectedTab.
    /// </summary>
    private int selectedTabIndex;

    /// <summary>
    /// Loaded row prefab. It is kept across later enables because it is fetched only while null.
    /// </summary>
    private object itemInfoObj;
    private const string itemPrefabPath = "UI/Prefabs/View/rewardIntegrate/taskItem.prefab";

    /// <summary>
    /// Null until the prefab loads, and GetNumberOfCells returns 0 meanwhile. The first reload in
    /// OnEnable can therefore show no rows.
    /// </summary>
    public EnhancedScrollerCellView cellViewPrefab;

    private EnhancedScroller taskScroller;
    private GameObject coinTab, diamondTab, couponTab;

    public override void initView(){
        base.initView();
        RegisterBtnClickEvent();
        selectedTabIndex = -1;
        coinTab = transform.Find("ContentRoot/Tab/coin").gameObject;
        diamondTab = transform.Find("ContentRoot/Tab/diamond").gameObject;
        couponTab = transform.Find("ContentRoot/Tab/coupon").gameObject;
        coinTab.transform.Find("btn").GetComponent<Button>().onClick.AddListener(() => { SetSelectedTab(UIRewardIntegrateMgr.INT_COIN); });
        diamondTab.transform.Find("btn").GetComponent<Button>().onClick.AddListener(() => { SetSelectedTab(UIRewardIntegrateMgr.INT_DIAMOND); });
        couponTab.transform.Find("btn").GetComponent<Button>().onClick.AddListener(() => { SetSelectedTab(UIRewardIntegrateMgr.INT_COUPON); });
    }

    protected override void OnEnable(){
        base.OnEnable();
        RegisterEventHandler();
        taskScroller = transform.Find("ContentRoot/taskList").GetComponent<EnhancedScroller>();
        taskScroller.Delegate = this;
        // Disabled while the opening animation plays; AniFinsh turns it back on.
        taskScroller.GetComponent<ScrollRect>().enabled = false;

        // May run before the prefab is loaded, in which case it only sets tab states and the
        // coroutine's reload fills the rows.
        SetSelectedTab(Singleton<UIRewardIntegrateMgr>.Instance.initSelectedTab);
        StartCoroutine(UpdateItemListView());
    }

    protected override void AniFinsh(){
        taskScroller.GetComponent<ScrollRect>().enabled = true;
    }

    protected override void OnDisable(){
        base.OnDisable();
        UnRegisterEventHandler();
    }

    protected override void OnDestroy(){
        base.OnDestroy();
    }

    // callback
    private void RegisterBtnClickEvent() {
        GetButtonByName("btn_x").onClick.AddListener(Singleton<UIRewardIntegrateMgr>.Instance.CloseWindow);
    }

    private void RegisterEventHandler() {
        
    }

    void UnRegisterEventHandler() {
    }

    IEnumerator UpdateItemListView() {
        //加载预设体，用完不卸载
        if (itemInfoObj == null ){
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(itemPrefabPath, typeof(GameObject), (UnityEngine.Object pref)=>{
                itemInfoObj = pref;
            });
        }
        // Runs on every enable and reuses the cached prefab after the first load.
        cellViewPrefab = (itemInfoObj as GameObject).GetComponent<EnhancedScrollerCellView>();
        taskScroller.ReloadData();
    }

    /// <summary>
    /// Red-point counts come from the manager's current flags each time a tab is picked. The reload
    /// then makes the scroller query counts and cells for the new tab.
    /// </summary>
    private void SetSelectedTab(int selectedTabIndex){
        this.selectedTabIndex = selectedTabIndex;
        var coinRedPointCount = Singleton<UIRewardIntegrateMgr>.Instance.GetRedPointCount(UIRewardIntegrateMgr.INT_COIN);
        var diamondRedPointCount = Singleton<UIRewardIntegrateMgr>.Instance.GetRedPointCount(UIRewardIntegrateMgr.INT_DIAMOND);
        var couponRedPointCount = Singleton<UIRewardIntegrateMgr>.Instance.GetRedPointCount(UIRewardIntegrateMgr.INT_COUPON);
		SetTabState(coinTab, selectedTabIndex == UIRewardIntegrateMgr.INT_COIN,  coinRedPointCount);
		SetTabState(diamondTab, selectedTabIndex == UIRewardIntegrateMgr.INT_DIAMOND, diamondRedPointCount);
		SetTabState(couponTab, selectedTabIndex == UIRewardIntegrateMgr.INT_COUPON, couponRedPointCount);
        taskScroller.ReloadData();
    }

    /// <summary>
    /// A selected tab shows desc_img and hides desc_txt. The badge shows only for a positive count:
    /// 3 shows "3" and 0 hides it.
    /// </summary>
    private void SetTabState(GameObject tab, bool selected, int redPointCount){
        tab.transform.Find("bg_selected").GetComponent<Image>().enabled = selected;
        tab.transform.Find("desc_img").gameObject.SetActive(selected);
        tab.transform.Find("desc_txt").gameObject.SetActive(!selected);
        tab.transform.Find("redPoint").gameObject.SetActive(redPointCount > 0);
        if(redPointCount > 0){
            tab.transform.Find("redPoint/txt_redPoint").GetComponent<Text>().text = redPointCount.ToString();
        }
    }

    Button GetButtonByName(string btnName) {
        return transform.Find(PATH_GO_BUTTON + btnName).GetComponent<Button>();
    }

    // 以下为装载EnhancedScroller的回调
    public int GetNumberOfCells(EnhancedScroller scroller){
        if(!cellViewPrefab){
            return 0;
        }
        if (selectedTabIndex == UIRewardIntegrateMgr.INT_COIN){
            return Singleton<UIRewardIntegrateMgr>.Instance.coinTasks.Count;
        }
        else if(selectedTabIndex == UIRewardIntegrateMgr.INT_DIAMOND){
            return Singleton<UIRewardIntegrateMgr>.Instance.diamondTasks.Count;
        }
        else if(selectedTabIndex == UIRewardIntegrateMgr.INT_COUPON){
            return Singleton<UIRewardIntegrateMgr>.Instance.couponTasks.Count;
        }
        else{
            QDebug.LogError("wrong selectedTabIndex");
            return 0;
        }
    }

    /// <summary>
    /// Every row is 130 units tall.
    /// </summary>
    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex){
        return 130f;
    }

    /// <summary>
    /// Reuses a pooled cell from the scroller. dataIndex runs from 0 to the count above minus one
    /// and is passed with the category to SetData.
    /// </summary>
    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex){
        RewardIntegrateItemView cellView = scroller.GetCellView(cellViewPrefab) as RewardIntegrateItemView;
        cellView.name = "Cell " + dataIndex;
        cellView.SetData(selectedTabIndex, dataIndex);
        return cellView;
    }
    // 装载EnhancedScroller的回调end
}
}
