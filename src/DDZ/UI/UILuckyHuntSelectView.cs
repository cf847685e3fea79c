/*
 * Builds a selection panel for an opened lucky-hunt box from the box result held by
 * UILuckyHuntMgr: a box image, one clickable entry per optional reward, and a display-only row per
 * normal reward. Awake fills the panel once and wires the panel's buttons to OnButtonClick.
 * Clicking an optional entry only updates curSelectIndex and redraws which entry is shown as
 * selected. Pressing the OK button sends the chosen option to the manager as a 1-based number and
 * closes the window. Components come from UIRuntimeComponents by position, so every sequence of
 * CurrentObject calls must follow the order in which the prefab registered them.
 */
using System.Collections.Generic;
using QFramework;
using UnityEngine;
using UnityEngine.UI;
namespace DDZ.UI
{
// Generate Id:49860e5c-bed4-4924-b909-5861b244e32c
public class UILuckyHuntSelectView : UIAniBaseView
{
	public UnityEngine.UI.Image m_box_Image;
	public RectTransform m_extendContent_RectTransform;
	public GameObject m_extendItem_GameObject;
	public GameObject m_normalItem_GameObject;
	public RectTransform m_normalContent_RectTransform;


#region 按钮统一管理
    private List<MButton> ButtonList = new List<MButton>();
    /// <summary>
    /// Ids compared with MButton.eventID in OnButtonClick; the okBtn value 1 must match the id set
    /// on the OK button.
    /// </summary>
    enum MButtonEventID
    {
        okBtn = 1, //ok按钮
    }
#endregion

#region Variables
    /// <summary>
    /// Zero-based index into optionalReward of the entry currently chosen; InitView resets it to 0,
    /// so the first option starts selected.
    /// </summary>
    int curSelectIndex = 0;
#endregion

#region Property

#endregion

	//遍历器
	public override void initView()
	{
        base.initView();
        InitUi();
    }
	/// <summary>
    /// 遍历器
    /// </summary>
    public void InitUi()
    {
 		// Reset rewinds the component cursor, and each CurrentObject call then returns the next
 		// registered object; with "as", an object of the wrong type becomes null, so these five
 		// reads must stay in registered order.
 		UIRuntimeComponents uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            uiRuntimeComponents.Reset();
            m_box_Image = uiRuntimeComponents.CurrentObject() as UnityEngine.UI.Image;
            m_extendContent_RectTransform = uiRuntimeComponents.CurrentObject() as UnityEngine.RectTransform;
            m_extendItem_GameObject = uiRuntimeComponents.CurrentObject() as UnityEngine.GameObject;
            m_normalItem_GameObject = uiRuntimeComponents.CurrentObject() as UnityEngine.GameObject;
            m_normalContent_RectTransform = uiRuntimeComponents.CurrentObject() as UnityEngine.RectTransform;
	}

#region 按钮方法

    /// <summary>
    /// 添加按钮监听
    /// </summary>
    private void RegisterButton()
    {
        UIRuntimeComponents uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
        // Assigns the component's own list object rather than a copy, so later Add, Remove and
        // Clear on ButtonList change the list held by UIRuntimeComponents.
        ButtonList = uiRuntimeComponents.ButtonList;
        for (int i = ButtonList.Count - 1; i >= 0; i--)
        {
            MButton mButton = ButtonList[i];
            AddButtonListener(mButton);
        }
    }

    /// <summary>
    /// 移除按钮监听
    /// </summary>
    private void UnRegisterButton()
    {
        // Walks backward because RemoveButtonListener removes each button from this same list, and
        // a forward walk would skip entries as indices shift.
        for (int i = ButtonList.Count - 1; i >= 0; i--)
        {
            MButton mButton = ButtonList[i];
            RemoveButtonListener(mButton);
        }
        ButtonList.Clear();
        ButtonList.TrimExcess();
    }

    /// <summary>
    /// 添加单个按钮监听
    /// </summary>
    public void AddButtonListener(MButton mButton)
    {
        if (mButton != null)
        {
            if (!ButtonList.Contains(mButton))
            {
                ButtonList.Add(mButton);
            }
            // Clearing the button's listeners before adding means registering the same button
            // again does not stack a second OnButtonClick handler.
            mButton.RemoveAllListeners();
            mButton.AddListener(OnButtonClick);
        }
    }

    /// <summary>
    /// 移除单个按钮监听
    /// </summary>
    public void RemoveButtonListener(MButton mButton)
    {
        if (mButton != null)
        {
            mButton.onClick.RemoveAllListeners();
            ButtonList.Remove(mButton);
        }
    }

	#endregion

#region LifeCyclePart

    protected override void Awake()
    {
        base.Awake();
        // Reward rows are built only here, once per instance; OnEnable only calls SetView, which
        // does not rebuild them.
        InitView();
        RegisterButton();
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
        SetView();
    }

	protected override void OnDisable()
    {
        base.OnDisable();

        UnRegisterEventHandler();
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();

        // Unhooks every registered button and empties the list when the view is destroyed.
        UnRegisterButton();
    }
#endregion

#region Listener
    public override void OnAddListener()
    {
    }

    public override void OnRemoveListener()
    {
    }
#endregion

#region InitView
    public void InitView()
    {
        curSelectIndex = 0;
        InitNormalUI();
        InitExtendRewards();
        InitNormalRewards();
    }
#endregion

#region SetView
    public void SetView()
    {
    }
#endregion

#region OnButtonClick
    public void OnButtonClick(MButton mButton)
    {
        if (mButton == null) {
            return;
        }
        // Returns early when HasBeenClicked reports true, so such a click sends no request.
        if (mButton.HasBeenClicked())
        {
            return;
        }
        //处理点击事件，跳转之类的处理
        if (mButton.eventID == (int)MButtonEventID.okBtn)
        {
            string boxName = MonoSingleton<UILuckyHuntMgr>.Instance.GetBoxName();
            // The option number sent is 1-based: choosing the third entry (curSelectIndex 2) sends
            // 3.
            MonoSingleton<UILuckyHuntMgr>.Instance.SendMsgGetOptionalRewards(boxName, curSelectIndex + 1);
            CloseView();
        }
    }

    #endregion

    #region

    public void CloseView()
    {
        // Asks the window manager to close this window only when it reports the window active.
        if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UILuckyHuntSelectView>())
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UILuckyHuntSelectView>();
        }
    }

    #endregion

    #region 

    /// <summary>
    /// normal初始化
    /// </summary>
    private void InitNormalUI()
    {
        // Chooses the opened-box sprite by comparing the result's boxName with the manager's gold,
        // silver and wood box names; with no result the image is left untouched.
        LuckyHuntOpenBoxResult luckyHuntOpenBoxResult = MonoSingleton<UILuckyHuntMgr>.Instance.luckyHuntOpenBoxResult;
        if (luckyHuntOpenBoxResult == null) {
            return;
        }
        string boxType = luckyHuntOpenBoxResult.boxName;
        string boxPath = "";
        if (boxType == UILuckyHuntMgr.GOLDEN_BOX_NAME) {
            boxPath = "UI/Atlas/luckyHunt/storeHouse/xyjk_icon_openbox_gold_2.png";
        } else if (boxType == UILuckyHuntMgr.SILVER_BOX_NAME) {
            boxPath = "UI/Atlas/luckyHunt/storeHouse/xyjk_icon_openbox_silver_2.png";
        } else if (boxType == UILuckyHuntMgr.WOOD_BOX_NAME) {
            boxPath = "UI/Atlas/luckyHunt/storeHouse/xyjk_icon_openbox_copper_2.png";
        }
        GameCommon.LoadImage(m_box_Image, boxPath);
    }

    /// <summary>
    /// extend初始化
    /// </summary>
    private void InitExtendRewards() {
        LuckyHuntOpenBoxResult luckyHuntOpenBoxResult = MonoSingleton<UILuckyHuntMgr>.Instance.luckyHuntOpenBoxResult;
        if (luckyHuntOpenBoxResult == null) {
            return;
        }
        List<LuckyHuntBoxReward> listOptionalRewards = luckyHuntOpenBoxResult.optionalReward;
        for (int i = 0; i < listOptionalRewards.Count; i++) {
            LuckyHuntBoxReward optionalReward = listOptionalRewards[i];
            GameObject itemObj = Instantiate(m_extendItem_GameObject, m_extendContent_RectTransform);
            itemObj.SetActiveEx(true);
            UIRuntimeComponents luckyHuntExtendItemComponents = itemObj.GetComponent<UIRuntimeComponents>();
            luckyHuntExtendItemComponents.Reset();
            // Reads the clone's components in registered order: icon, count text, button, has
            // marker, no marker, status label, name label; UpdateExtendState reads the same order.
            UnityEngine.UI.Image itemIcon_Image = luckyHuntExtendItemComponents.CurrentObject() as UnityEngine.UI.Image;
            UnityEngine.UI.Text num_Text = luckyHuntExtendItemComponents.CurrentObject() as UnityEngine.UI.Text;
            MButton item_MButton = luckyHuntExtendItemComponents.CurrentObject() as MButton;
            GameObject has_GameObject = luckyHuntExtendItemComponents.CurrentObject() as GameObject;
            GameObject no_GameObject = luckyHuntExtendItemComponents.CurrentObject() as GameObject;
            UnityEngine.UI.Text nameDesc_has_Text = luckyHuntExtendItemComponents.CurrentObject() as UnityEngine.UI.Text;
            UnityEngine.UI.Text nameDesc_Text = luckyHuntExtendItemComponents.CurrentObject() as UnityEngine.UI.Text;
            GameCommon.LoadImageByItemId(itemIcon_Image, "item", optionalReward.itemId, "imagePath");
            // The count is shown as "x" followed by the display string from
            // ConvertLongNum2DisplayStrNew.
            num_Text.text = "x" + GameCommon.ConvertLongNum2DisplayStrNew(optionalReward.count);
            GameCommon.SetTextByItemId(nameDesc_Text, "item", new string[]{optionalReward.itemId, "name"});
            // Copies i because a C# for-loop variable is shared by every iteration; capturing i
            // itself would give each handler the loop's final value, listOptionalRewards.Count.
            int tempIndex = i;
            // Clears earlier listeners so a click on this entry runs only the selection handler
            // below.
            item_MButton.RemoveAllListeners();
            item_MButton.onClick.AddListener(delegate() {
                this.curSelectIndex = tempIndex;
                UpdateExtendState();
            });
        }
        // Draws the initial selected state, with curSelectIndex 0, once every entry exists.
        UpdateExtendState();
    }

    /// <summary>
    /// 更新extend状态
    /// </summary>
    private void UpdateExtendState() {
        LuckyHuntOpenBoxResult luckyHuntOpenBoxResult = MonoSingleton<UILuckyHuntMgr>.Instance.luckyHuntOpenBoxResult;
        if (luckyHuntOpenBoxResult == null) {
            return;
        }
        List<LuckyHuntBoxReward> listOptionalRewards = luckyHuntOpenBoxResult.optionalReward;
        // Entries are matched to rewards by child index, so the refresh is skipped unless the
        // content holds exactly one child per optional reward.
        if (m_extendContent_RectTransform.childCount != listOptionalRewards.Count) {
            return;
        }
        for (int i = 0; i < m_extendContent_RectTransform.childCount; i++) {
            UIRuntimeComponents luckyHuntExtendItemComponents = m_extendContent_RectTransform.GetChild(i).gameObject.GetComponent<UIRuntimeComponents>();
            luckyHuntExtendItemComponents.Reset();
            UnityEngine.UI.Image itemIcon_Image = luckyHuntExtendItemComponents.CurrentObject() as UnityEngine.UI.Image;
            UnityEngine.UI.Text num_Text = luckyHuntExtendItemComponents.CurrentObject() as UnityEngine.UI.Text;
            MButton item_MButton = luckyHuntExtendItemComponents.CurrentObject() as MButton;
            GameObject has_GameObject = luckyHuntExtendItemComponents.CurrentObject() as GameObject;
            GameObject no_GameObject = luckyHuntExtendItemComponents.CurrentObject() as GameObject;
            UnityEngine.UI.Text nameDesc_has_Text = luckyHuntExtendItemComponents.CurrentObject() as UnityEngine.UI.Text;
            UnityEngine.UI.Text nameDesc_Text = luckyHuntExtendItemComponents.CurrentObject() as UnityEngine.UI.Text;
            // The selected entry shows the has marker and a grey "已选择" label; every other entry
            // shows the no marker and a blue "选择" label.
            if (curSelectIndex == i) {
                has_GameObject.SetActiveEx(true);
                no_GameObject.SetActiveEx(false);
                nameDesc_has_Text.text = "已选择";
                nameDesc_has_Text.color = new Color(0.349f, 0.349f, 0.349f, 1);
            } else {
                has_GameObject.SetActiveEx(false);
                no_GameObject.SetActiveEx(true);
                nameDesc_has_Text.text = "选择";
                nameDesc_has_Text.color = new Color(0.1255f, 0.2824f, 0.6353f, 1);
            }
        }
    }

    /// <summary>
    /// normal奖励信息初始化
    /// </summary>
    private void InitNormalRewards() {
        LuckyHuntOpenBoxResult luckyHuntOpenBoxResult = MonoSingleton<UILuckyHuntMgr>.Instance.luckyHuntOpenBoxResult;
        if (luckyHuntOpenBoxResult == null) {
            return;
        }
        List<LuckyHuntBoxReward> listReward = luckyHuntOpenBoxResult.reward;
        for (int i = 0; i < listReward.Count; i++) {
            LuckyHuntBoxReward reward = listReward[i];
            // Normal rewards get clones of the normal item template; they have no button and are
            // only displayed.
            GameObject itemObj = Instantiate(m_normalItem_GameObject, m_normalContent_RectTransform);
            itemObj.SetActiveEx(true);
            UIRuntimeComponents luckyHuntNormalItemComponents = itemObj.GetComponent<UIRuntimeComponents>();
            luckyHuntNormalItemComponents.Reset();
            // Component order for a normal item is icon, count text, random marker, go marker.
            UnityEngine.UI.Image itemIcon_Image = luckyHuntNormalItemComponents.CurrentObject() as UnityEngine.UI.Image;
            UnityEngine.UI.Text num_Text = luckyHuntNormalItemComponents.CurrentObject() as UnityEngine.UI.Text;
            GameObject random_GameObject = luckyHuntNormalItemComponents.CurrentObject() as GameObject;
            GameObject go_GameObject = luckyHuntNormalItemComponents.CurrentObject() as GameObject;
            GameCommon.LoadImageByItemId(itemIcon_Image, "item", reward.itemId, "imagePath");
            num_Text.text = "x" + GameCommon.ConvertLongNum2DisplayStrNew(reward.count);
            // Marker visibility follows the reward flags: random_GameObject shows only when opt is
            // 1, go_GameObject only when add is 1, and any other value hides it.
            random_GameObject.SetActiveEx(reward.opt == 1);
            go_GameObject.SetActiveEx(reward.add == 1);
        }
    }
#endregion
}
}
