/*
 * Shows a read-only preview of the battle pass rewards in two lists. SetItemInfo clones a reward
 * template once for each entry from GetStatisticsRewardsFree and GetStatisticsRewardsAdvanced.
 * Each clone gets a list-specific frame image, the item's icon, its formatted count and its name
 * in a list-specific colour. Awake registers the buttons and then builds both lists, and either
 * close button closes the window.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIJinPaiBattlePassPreview : UIAniBaseView
    {
        // 生成的面板属性，不要改动下面的代码
        #region  Panel_Auto_Code
        private enum MButtonEventID
        {
            /// <summary>
            /// Both ids lead to CloseView; the values must match the buttons' eventID.
            /// </summary>
            _closeBtn1 = 1,
            btn_close = 2 ,
        }

        public RectTransform m_itemList_free_RectTransform;
        public RectTransform m_itemList_advanced_RectTransform;
        public GameObject m_PopupsJinPaiReward_GameObject;
        public Text m_txt_zhizun_Text;


        /// <summary>
        /// 初始化面板属性Ui组件以替代近期代码中的 [SerializeField] 字段声明
        /// </summary>
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            UIRuntimeComponents data = gameObject.GetComponent<UIRuntimeComponents>();
            data.Reset();
            // Four entries are read in sequence, so the assignment order must match the
            // component's entry order.
            this.m_itemList_free_RectTransform = data.CurrentObject() as RectTransform;
            this.m_itemList_advanced_RectTransform = data.CurrentObject() as RectTransform;
            this.m_PopupsJinPaiReward_GameObject = data.CurrentObject() as GameObject;
            this.m_txt_zhizun_Text = data.CurrentObject() as Text;

        }

        /// <summary>
        /// 迭代面板按钮组件并完成绑定，自动注册按钮监听
        /// </summary>
        private void RegisterButton()
        {
            //按钮生成代码
            UIRuntimeComponents data = gameObject.GetComponent<UIRuntimeComponents>();
            this.ButtonList = data.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                // The Contains check in AddButtonListener finds each button, because ButtonList is
                // the list being iterated, so only the listener reset and attach take effect.
                AddButtonListener(mButton);
            }
        }
        /// <summary>
        /// 记得必须在panel被destroy前将按钮事件反注册
        /// </summary>
        private void UnRegisterButton()
        {
            // Backward, because RemoveButtonListener removes entries from ButtonList during the
            // loop.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }
            this.ButtonList.Clear();
            this.ButtonList.TrimExcess();
        }
        /// <summary>
        /// 添加按钮监听接口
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
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        /// <summary>
        /// 移除按钮监听接口
        /// </summary>
        /// <param name="mButton"></param>
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }
        #endregion
        protected override void Awake()
        {
            base.Awake();
            // Here the buttons are bound before InitView builds the reward lists.
            RegisterButton();
            InitView();
        }

        /// <summary>
        /// 监听列表
        /// </summary>
        List<MButton> ButtonList = new List<MButton>();

        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
        }

        /// <summary>
        /// Empty overrides: the panel subscribes to no events, so there is nothing to remove
        /// either.
        /// </summary>
        public override void OnAddListener()
        {

        }

        public override void OnRemoveListener()
        {

        }
        private void InitView()
        {
            SetItemInfo();
        }
        void SetItemInfo()
        {
            var l1 = MonoSingleton<FireBattlePassMgr>.Instance.GetStatisticsRewardsFree();
            // The container is moved back to its origin before the clones are added, so the list
            // shows from its first entry.
            m_itemList_free_RectTransform.anchoredPosition = Vector2.zero;
            foreach (var info in l1)
            {
                // worldPositionStays true keeps the template's world transform, so the local scale
                // is reset to one; only the scale is reset here.
                GameObject item = GameObject.Instantiate(m_PopupsJinPaiReward_GameObject, m_itemList_free_RectTransform, true);
                item.transform.localScale = Vector3.one;
                // A clone without UIRuntimeComponents is neither filled nor activated by the code
                // inside this block.
                if (item.TryGetComponent<UIRuntimeComponents>(out var data))
                {
                    data.Reset();
                    // The clone's first four entries are taken in order; the fifth call after them
                    // keeps nothing.
                    Image quality = data.CurrentObject() as Image;
                    Image icon = data.CurrentObject() as Image;
                    Text count = data.CurrentObject() as Text;
                    Text txt_zhizun = data.CurrentObject() as Text;
                    data.CurrentObject();
                    // The free list uses the chuji frame image, and the advanced list below uses
                    // the zhizun one.
                    GameCommon.LoadImage(quality, "Extend/Minigame/JinPaiBattlePass319/Atlas/BattlePass/icon_f_chuji.png");
                    GameCommon.LoadImageByItemId(icon, "item", info.itemId, "imagePath", null, ImageSizeType.NativeSizeScale);
                    count.text= GameCommon.ConvertLongNum2DisplayStrNew(info.count);
                    // The name is written only when both the item row and its name field are
                    // found; otherwise the template's text stays.
                    if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("item", out var g, info.itemId) && g.TryGetString(out string name, "name"))
                    {
                        // A rich-text colour tag wraps the name; the advanced list uses a
                        // different colour.
                        txt_zhizun.text = "<color=#0E5AAF>"+name+"</color>";
                    }
                    GameObjectEx.SetActiveEx(item, true);
                }
                   
            }
            var l2 = MonoSingleton<FireBattlePassMgr>.Instance.GetStatisticsRewardsAdvanced();
            // Same origin reset for the advanced container before its clones are added.
            m_itemList_advanced_RectTransform.anchoredPosition = Vector2.zero;

            foreach (var t in l2)
            {
                GameObject item = GameObject.Instantiate(m_PopupsJinPaiReward_GameObject, m_itemList_advanced_RectTransform, true);
                item.transform.localScale = Vector3.one;
                if (item.TryGetComponent<UIRuntimeComponents>(out var data))
                {
                    data.Reset();
                    Image quality = data.CurrentObject() as Image;
                    Image icon = data.CurrentObject() as Image;
                    Text count = data.CurrentObject() as Text;
                    Text txt_zhizun = data.CurrentObject() as Text;
                    data.CurrentObject();
                    GameCommon.LoadImage(quality, "Extend/Minigame/JinPaiBattlePass319/Atlas/BattlePass/icon_f_zhizun.png");
                    GameCommon.LoadImageByItemId(icon, "item", t.itemId, "imagePath", null, ImageSizeType.NativeSizeScale);
                    count.text = GameCommon.ConvertLongNum2DisplayStrNew(t.count);
                    // Same two-step lookup as in the free list; a missing row or name leaves the
                    // template's text.
                    if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("item", out var g, t.itemId) && g.TryGetString(out string name, "name"))
                    {
                        txt_zhizun.text = "<color=#99400A>" + name + "</color>";
                    }
                    GameObjectEx.SetActiveEx(item, true);
                }
            }
        }
        public override void OnButtonClick(MButton mButton)
        {
            if(mButton == null)
            {
                return;
            }
            if (mButton.HasBeenClicked())
            {
                return;
            }
            MButtonEventID eventId = (MButtonEventID)mButton.eventID;
            switch (eventId)
            {
                // Both close ids fall through to the same CloseView call.
                case MButtonEventID._closeBtn1:
                case MButtonEventID.btn_close://关闭界面
                    CloseView();
                    break;
            }
        }

        void CloseView()
        {
            // Closes only this preview window.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJinPaiBattlePassPreview>();
        }
    }
}
