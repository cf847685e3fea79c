/*
 * Builds a preview panel for reward items. Each reward from DoushenMgr.Instance.GetShowRewards()
 * gets a tab button, and a preview is loaded into the panel's fixed slots: the table image, the
 * win effect, avatar frames and card backs. Selecting a tab shows its slots and hides the others.
 * InitUi must run before SetData, because SetData and the click handlers use the fields that
 * InitUi fills from UIRuntimeComponents in a fixed order. Awake wires the panel's own buttons to
 * OnButtonClick and OnDestroy unwires them. CloseView stops the looping win-effect coroutine,
 * hides the panel and sends UI_DOUSHEN_CLOSEPREVIEW.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIDoushenPreviewView_yundongkuangchao : DDZMonoBehaviour
    {
        /// <summary>
        /// These references are overwritten by InitUi, which takes them from UIRuntimeComponents in
        /// exactly this order, so adding or reordering a field means changing the registered
        /// component order to match.
        /// </summary>
        public MImage m_paizhuo_MImage;
        public MImage m_paibei1_MImage;
        public MImage m_paibei2_MImage;
        public MImage m_paibei3_MImage;
        public MImage m_touxiang1_MImage;
        public MImage m_touxiang2_MImage;
        public MImage m_touxiang3_MImage;
        public MImage m_touxiang4_MImage;
        public MImage m_touxiangkuang1_MImage;
        public MImage m_touxiangkuang2_MImage;
        public MImage m_touxiangkuang3_MImage;
        public MImage m_touxiangkuang4_MImage;
        public GameObject m_hupaitexiao_GameObject;
        public RectTransform m_hupaitexiaoRoot_RectTransform;
        public RectTransform m_hupaiRoot_RectTransform;
        public RectTransform m_Buttons_RectTransform;
        public GameObject m_itemBtn_GameObject;
        public Text m_username1_Text;

        public Text m_username2_Text;

        public Text m_username3_Text;

        public Text m_username4_Text;

        public Text m_coin1_Text;

        public Text m_coin2_Text;

        public Text m_coin3_Text;

        public Text m_coin4_Text;

        /// <summary>
        /// Lower-case entry point that only forwards to InitUi; the capitalised InitView further
        /// down has an empty body and does nothing.
        /// </summary>
        public void initView() 
        {
            InitUi();
        }

        /// <summary>
        /// 初始化界面相关数据
        /// </summary>
        public void InitUi()
        {
            //通过运行时组件工具获取组件对象 start
            UIRuntimeComponents runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            // Reset comes first so that the sequence of CurrentObject calls below starts at the
            // first registered object; each call is expected to yield the next one.
            runtimeComponents.Reset();

            // The as cast gives null instead of throwing when the object at this position has a
            // different type, so an order mismatch shows up later as a null field.
            m_paizhuo_MImage = runtimeComponents.CurrentObject() as MImage;
            m_paibei1_MImage = runtimeComponents.CurrentObject() as MImage;
            m_paibei2_MImage = runtimeComponents.CurrentObject() as MImage;
            m_paibei3_MImage = runtimeComponents.CurrentObject() as MImage;
            m_touxiang1_MImage = runtimeComponents.CurrentObject() as MImage;
            m_touxiang2_MImage = runtimeComponents.CurrentObject() as MImage;
            m_touxiang3_MImage = runtimeComponents.CurrentObject() as MImage;
            m_touxiang4_MImage = runtimeComponents.CurrentObject() as MImage;
            m_touxiangkuang1_MImage = runtimeComponents.CurrentObject() as MImage;
            m_touxiangkuang2_MImage = runtimeComponents.CurrentObject() as MImage;
            m_touxiangkuang3_MImage = runtimeComponents.CurrentObject() as MImage;
            m_touxiangkuang4_MImage = runtimeComponents.CurrentObject() as MImage;
            m_hupaitexiao_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_hupaitexiaoRoot_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
            m_hupaiRoot_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
            m_Buttons_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
            m_itemBtn_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_username1_Text = runtimeComponents.CurrentObject() as Text;
            m_username2_Text = runtimeComponents.CurrentObject() as Text;
            m_username3_Text = runtimeComponents.CurrentObject() as Text;
            m_username4_Text = runtimeComponents.CurrentObject() as Text;
            m_coin1_Text = runtimeComponents.CurrentObject() as Text;
            m_coin2_Text = runtimeComponents.CurrentObject() as Text;
            m_coin3_Text = runtimeComponents.CurrentObject() as Text;
            m_coin4_Text = runtimeComponents.CurrentObject() as Text;
        }

        /// <summary>
        /// 按钮点击事件ID
        /// </summary>
        private enum MButtonEventID
        {
            /// <summary>
            /// Compared with mButton.eventID in OnButtonClick; it is the only ID that triggers an
            /// action.
            /// </summary>
            _closeBtn =1,          //关闭按钮
        }
        //按钮列表
        private List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// Takes the component's button list and routes each button through AddButtonListener,
        /// which clears any existing listeners and attaches OnButtonClick.
        /// </summary>
        private void RegisterButton()
        {
            //获取ui界面上所有按钮
            UIRuntimeComponents runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = runtimeComponents.ButtonList;
            //给所有按钮注册点击事件
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }

        }
        /// <summary>
        /// Walks backwards because RemoveButtonListener removes the current button from ButtonList,
        /// and going from the end keeps the remaining indexes valid.
        /// </summary>
        private void UnRegisterButton()
        {
            //给所有按钮取消点击事件
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        /// <summary>
        /// 为一个按钮添加事件
        /// </summary>
        /// <param name="mButton"></param>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }
                // Clearing first means registering the same button twice still leaves exactly one
                // OnButtonClick handler.
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        /// <summary>
        /// 取消一个按钮的事件
        /// </summary>
        /// <param name="mButton"></param>
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                // Clears the button's onClick listeners directly and also drops the button from
                // ButtonList.
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        /// <summary>
        /// Runs when the object first awakes, so the close button responds even before SetData is
        /// called.
        /// </summary>
        protected void Awake()
        {
            RegisterEventHandler();
            RegisterButton();
        }

        protected void OnDestroy()
        {
            UnRegisterEventHandler();
            UnRegisterButton();
        }

        //事件处理
        /// <summary>
        /// 注册事件接收监听
        /// </summary>
        public void RegisterEventHandler()
        {
        }

        /// <summary>
        /// 取消所有事件接收监听
        /// </summary>
        public void UnRegisterEventHandler()
        {
        }

        /// <summary>
        /// 初始化界面
        /// </summary>
        public void InitView()
        {
        }
        /// <summary>
        /// Holds the reward tab buttons created by the last SetData call; InitRewardShow searches
        /// it by tabId.
        /// </summary>
        List<MButton> tabBtnList = new List<MButton>();
        /// <summary>
        /// Rebuilds the tab strip from scratch: the list is cleared and old children destroyed so
        /// that repeated calls do not stack duplicate buttons. Each reward gets a clone of
        /// m_itemBtn_GameObject, whose four registered components are read in the order icon,
        /// label, selection background and selection label.
        /// </summary>
        public void SetData()
        {
            tabBtnList.Clear();
            GameCommon.DestroyAllChild(m_Buttons_RectTransform);
            List<ShowRewardInfo> showRewardInfos = DoushenMgr.Instance.GetShowRewards();
            for (int i = 0; i < showRewardInfos.Count; i++)
            {
                ShowRewardInfo showRewardInfo = showRewardInfos[i];
                GameObject itemGo = GameObject.Instantiate(m_itemBtn_GameObject, m_Buttons_RectTransform);
                //通过运行时组件工具获取组件对象 start
                UIRuntimeComponents xrc = itemGo.GetComponent<UIRuntimeComponents>();
                xrc.Reset();

                MImage leftImage = xrc.CurrentObject() as MImage;
                MText btnText = xrc.CurrentObject() as MText;
                GameObject selectBg = xrc.CurrentObject() as GameObject;
                MText selectText = xrc.CurrentObject() as MText;

                GameCommon.LoadImageByItemId(leftImage, "item", showRewardInfo.itemId, "imagePath", null, ImageSizeType.NativeSizeScale, false);
                GameCommon.SetTextByItemId(btnText, "item", showRewardInfo.itemId, "noUnitName");

                MButton mButton = itemGo.GetComponent<MButton>();
                // The tabId is stored boxed as an int; OnRewardButtonClick and InitRewardShow
                // unbox it with an (int) cast, so it must stay an int.
                mButton.paramObject = showRewardInfo.tabId;
                mButton.AddListener(OnRewardButtonClick);
                tabBtnList.Add(mButton);

                itemGo.SetActiveEx(true);

                // The tabId picks the preview: 1 table, 9 win effect, 3 avatar frame, 17 card
                // back. Only tab 1 is selected during the build and has its selection background
                // shown, which makes the table the default view.
                if (showRewardInfo.tabId == 1)
                {
                    selectText.text = "牌桌";
                    OnRewardButtonClick(mButton);
                    selectBg.SetActiveEx(true);
                    GameCommon.LoadImageByItemId(m_paizhuo_MImage, "item", showRewardInfo.itemId, "imagePath", null, ImageSizeType.NativeSizeScale, false);
                }
                else if (showRewardInfo.tabId == 9)
                {
                    selectText.text = "和牌特效";
                    // The loaded effect is moved 150 units down in local y, so a prefab at (0, 40,
                    // 0) ends up at (0, -110, 0). The parent UICanvas is then asked to recompute
                    // its sort order, because the new object arrives after the view was
                    // initialised.
                    GameCommon.LoadPrefabByItemId(m_hupaitexiaoRoot_RectTransform.transform, "item", showRewardInfo.itemId, "prefabPath", (GameObject go) =>
                    {
                        Vector3 position = go.transform.localPosition;
                        go.transform.localPosition = new Vector3(position.x, position.y - 150, position.z);
                        gameObject.GetComponentInParent<UICanvas>().ResetOrderArrayAfterInitView();
                    }, false);
                    // Loads a fixed win prefab and puts the player's role portrait into its image
                    // at root/All/role/role when that child exists. The prefab is activated either
                    // way.
                    GameCommon.LoadPrefab(m_hupaiRoot_RectTransform.transform, "EffPref/DDZ_PaiZuo_2024_jichu/DDZ_PaiZuo_2024_he.prefab", (GameObject obj) =>
                    {
                        Transform roleTransform = obj.transform.Find("root/All/role/role");
                        if(roleTransform!=null)
                        {
                            GameCommon.LoadImageByItemId(roleTransform.GetComponent<Image>(), "role", UserData.Instance.roleId, "lihuiPic", null, ImageSizeType.NativeSizeScale, false);
                        }
                        obj.SetActiveEx(true);
                    }, false);
                }
                if (showRewardInfo.tabId == 3)
                {
                    selectText.text = "头像框";
                    // All four seats show the same player picture. The frame is loaded once into
                    // slot 1, and its callback copies the sprite to slots 2–4 and sets their
                    // colour to white.
                    m_touxiang1_MImage.SetSprite(UserData.Instance.purl);
                    m_touxiang2_MImage.SetSprite(UserData.Instance.purl);
                    m_touxiang3_MImage.SetSprite(UserData.Instance.purl);
                    m_touxiang4_MImage.SetSprite(UserData.Instance.purl);
                    GameCommon.LoadImageByItemId(m_touxiangkuang1_MImage, "item", showRewardInfo.itemId, "imagePath", () =>
                    {
                        m_touxiangkuang2_MImage.sprite = m_touxiangkuang1_MImage.sprite;
                        m_touxiangkuang2_MImage.color = Color.white;
                        m_touxiangkuang3_MImage.sprite = m_touxiangkuang1_MImage.sprite;
                        m_touxiangkuang3_MImage.color = Color.white;
                        m_touxiangkuang4_MImage.sprite = m_touxiangkuang1_MImage.sprite;
                        m_touxiangkuang4_MImage.color = Color.white;
                    }, ImageSizeType.NativeSizeScale, false);
                    // The name is shortened with a limit of 3 and the chip count is formatted for
                    // display; displayName is then reused to hold the coin string for all four
                    // seats.
                    string displayName = GameCommon.ConvertLongStr2Short(UserData.Instance.userName, 3);
                    m_username1_Text.text = displayName;
                    m_username2_Text.text = displayName;
                    m_username3_Text.text = displayName;
                    m_username4_Text.text = displayName;
                    displayName = GameCommon.ConvertLongNum2DisplayStrNew(UserData.Instance.chip);
                    m_coin1_Text.text = displayName;
                    m_coin2_Text.text = displayName;
                    m_coin3_Text.text = displayName;
                    m_coin4_Text.text = displayName;
                }
                if (showRewardInfo.tabId == 17)
                {
                    selectText.text = "牌背";
                    // The card back comes from the roomModelRes config row for this itemId: its
                    // resDir plus "/back.png", so a resDir of a/b gives a/b/back.png. If the row
                    // is not found, no card back is loaded. Slot 1 is loaded, and the callback
                    // copies its sprite to slots 2 and 3.
                    if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("roomModelRes", out var configItem, showRewardInfo.itemId))
                    {
                        configItem.TryGetString(out var value, "resDir");
                        string backUrl = value + "/back.png";
                        GameCommon.LoadImage(m_paibei1_MImage, backUrl, ImageSizeType.NativeSizeScale, () =>
                        {
                            m_paibei2_MImage.sprite = m_paibei1_MImage.sprite;
                            m_paibei2_MImage.color = Color.white;
                            m_paibei3_MImage.sprite = m_paibei1_MImage.sprite;
                            m_paibei3_MImage.color = Color.white;
                        }, false);
                    }
                }
            }
        }
        /// <summary>
        /// Maps a reward index to its tabId through the same reward list and selects the first tab
        /// button with that tabId. An index outside the list throws ArgumentOutOfRangeException,
        /// and before SetData has run tabBtnList is empty, so nothing is selected.
        /// </summary>
        public void InitRewardShow(int rewardIndex)
        {
            int tabId = DoushenMgr.Instance.GetShowRewards()[rewardIndex].tabId;
            for (int i = 0;i< tabBtnList.Count;i++)
            {
                MButton mButton = tabBtnList[i];
                if(mButton.paramObject!=null&&(int)mButton.paramObject == tabId)
                {
                    OnRewardButtonClick(mButton);
                    break;
                }
            }
        }
        /// <summary>
        /// Adds baseSortingOrder to the current order of every Canvas under go, inactive ones
        /// included, and turns off pixelPerfect on each; a canvas at 5 with a base of 100 becomes
        /// 105. The offset is additive, so calling this twice adds it twice. Renderer orders are
        /// shifted by the same amount, but renderers are collected from this view's transform.
        /// </summary>
        public void ResetSortingOrder(GameObject go, int baseSortingOrder)
        {
            Canvas[] canvasList = go.GetComponentsInChildren<Canvas>(true);
            if (canvasList != null && canvasList.Length > 0)
            {
                for (int i = 0; i < canvasList.Length; i++)
                {
                    Canvas canvas = canvasList[i];
                    canvas.pixelPerfect = false;
                    canvas.sortingOrder = canvas.sortingOrder + baseSortingOrder;
                }
            }

            Renderer[] rendererList = transform.GetComponentsInChildren<Renderer>(true);
            if (rendererList != null && rendererList.Length > 0)
            {
                for (int i = 0; i < rendererList.Length; i++)
                {
                    rendererList[i].sortingOrder += baseSortingOrder;
                }
            }
        }
        /// <summary>
        /// Switches the visible preview for a tab. It ignores null and buttons for which
        /// HasBeenClicked returns true, then unboxes the tabId stored by SetData. Each branch sets
        /// the card-back, avatar and win-effect groups to show only that tab's group, then records
        /// a doushen_btn analytics event with "card1" and a per-tab label. Tab 1 hides all three
        /// groups and leaves only the table image, which is never toggled here.
        /// </summary>
        public void OnRewardButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }

            if (mButton.HasBeenClicked())
            {
                return;
            }
            int tabId = (int)mButton.paramObject;
            if (tabId == 1)
            {
                m_paibei1_MImage.gameObject.SetActiveEx(false);
                m_paibei2_MImage.gameObject.SetActiveEx(false);
                m_paibei3_MImage.gameObject.SetActiveEx(false);
                m_touxiang1_MImage.gameObject.SetActiveEx(false);
                m_touxiang2_MImage.gameObject.SetActiveEx(false);
                m_touxiang3_MImage.gameObject.SetActiveEx(false);
                m_touxiang4_MImage.gameObject.SetActiveEx(false);
                m_hupaitexiao_GameObject.gameObject.SetActiveEx(false);

                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "doushen_btn", new[] { "card1", "paizhuo" });
            }
            else if (tabId == 9)
            {
                m_paibei1_MImage.gameObject.SetActiveEx(false);
                m_paibei2_MImage.gameObject.SetActiveEx(false);
                m_paibei3_MImage.gameObject.SetActiveEx(false);
                m_touxiang1_MImage.gameObject.SetActiveEx(false);
                m_touxiang2_MImage.gameObject.SetActiveEx(false);
                m_touxiang3_MImage.gameObject.SetActiveEx(false);
                m_touxiang4_MImage.gameObject.SetActiveEx(false);
                m_hupaitexiao_GameObject.gameObject.SetActiveEx(true);
                // Any running loop is stopped before a new one starts, so repeated clicks on tab 9
                // never leave two loops toggling the same roots.
                if(ShowHupai_Coroutine != null)
                {
                    StopCoroutine(ShowHupai_Coroutine);
                }
                ShowHupai_Coroutine = StartCoroutine(ShowHupai());


                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "doushen_btn", new[] { "card1", "hupai" });
            }
            else if (tabId == 3)
            {
                m_paibei1_MImage.gameObject.SetActiveEx(false);
                m_paibei2_MImage.gameObject.SetActiveEx(false);
                m_paibei3_MImage.gameObject.SetActiveEx(false);
                m_touxiang1_MImage.gameObject.SetActiveEx(true);
                m_touxiang2_MImage.gameObject.SetActiveEx(true);
                m_touxiang3_MImage.gameObject.SetActiveEx(true);
                m_touxiang4_MImage.gameObject.SetActiveEx(true);
                m_hupaitexiao_GameObject.gameObject.SetActiveEx(false);

                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "doushen_btn", new[] { "card1", "touxiangkuang" });
            }
            else if (tabId == 17)
            {
                m_paibei1_MImage.gameObject.SetActiveEx(true);
                m_paibei2_MImage.gameObject.SetActiveEx(true);
                m_paibei3_MImage.gameObject.SetActiveEx(true);
                m_touxiang1_MImage.gameObject.SetActiveEx(false);
                m_touxiang2_MImage.gameObject.SetActiveEx(false);
                m_touxiang3_MImage.gameObject.SetActiveEx(false);
                m_touxiang4_MImage.gameObject.SetActiveEx(false);
                m_hupaitexiao_GameObject.gameObject.SetActiveEx(false);

                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "doushen_btn", new[] { "card1", "paibei" });
            }
        }
        /// <summary>
        /// Handle of the latest ShowHupai run. It is replaced each time the loop restarts itself,
        /// so StopCoroutine on it always targets the current run.
        /// </summary>
        Coroutine ShowHupai_Coroutine;
        /// <summary>
        /// Shows both win roots for 2 seconds, hides them, then starts a new run of itself. The new
        /// run executes up to its first yield at once, so the roots are hidden and shown again in
        /// the same frame and the cycle repeats every 2 seconds until stopped.
        /// </summary>
        IEnumerator ShowHupai()
        {
            m_hupaitexiaoRoot_RectTransform.gameObject.SetActiveEx(true);
            m_hupaiRoot_RectTransform.gameObject.SetActiveEx(true);
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(2);
            m_hupaitexiaoRoot_RectTransform.gameObject.SetActiveEx(false);
            m_hupaiRoot_RectTransform.gameObject.SetActiveEx(false);
            ShowHupai_Coroutine = StartCoroutine(ShowHupai());
        }
        /// <summary>
        /// 按钮的点击处理逻辑
        /// </summary>
        /// <param name="mButton"></param>
        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }

            if (mButton.HasBeenClicked())
            {
                return;
            }

            if (mButton.eventID == (int)MButtonEventID._closeBtn)
            {
                CloseView();
                return;
            }
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        public void CloseView()
        {
            // StopAllCoroutines ends the self-restarting ShowHupai chain, which would otherwise go
            // on running on this component after it is hidden.
            StopAllCoroutines();
            gameObject.SetActiveEx(false);

            // Sent after the panel is hidden, so listeners see it already inactive.
            EventCenter.Instance.SendEvent(UIEventType.UI_DOUSHEN_CLOSEPREVIEW);

        }
    }
}
