//auto generate($Date)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using System.Linq;
using Spine.Unity;
using DG;

namespace DDZ.UI
{
    /// <summary>
    /// Purchase view. On Awake it fills the price, a countdown, an optional role picture and reward
    /// icons from LingZuanGouMgr's MainData, and it routes every button to OnButtonClick by event
    /// ID.
    /// </summary>
    public class UILingZuanGouView : UIBaseView
    {
        public GameObject m_rewardGObj_GameObject;
        public Image m_ImageRole_Image;
        public Text m_TextCoin_Text;
        public Text m_TextBuy_Text;
        public Text m_TextTime_Text;
        public GameObject m_04_GameObject;
        public GameObject m_BubbleTips_GameObject;
        public Image m_tips_img_reward_Image;
        public Text m_bubbleTips_text_name_Text;
        public Text m_bubbleTips_text_des_Text;
        public Text m_TextDiamond_Text;

        public override void initView() {
            base.initView();
            InitUi();
        }

        public void InitUi() {
            // The eleven CurrentObject calls must follow the component order stored on the object;
            // a mismatch turns a field null through the as cast.
            UIRuntimeComponents runtimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            runtimeComponents.Reset();
            m_rewardGObj_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_ImageRole_Image = runtimeComponents.CurrentObject() as Image;
            m_TextCoin_Text = runtimeComponents.CurrentObject() as Text;
            m_TextBuy_Text = runtimeComponents.CurrentObject() as Text;
            m_TextTime_Text = runtimeComponents.CurrentObject() as Text;
            m_04_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_BubbleTips_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_tips_img_reward_Image = runtimeComponents.CurrentObject() as Image;
            m_bubbleTips_text_name_Text = runtimeComponents.CurrentObject() as Text;
            m_bubbleTips_text_des_Text = runtimeComponents.CurrentObject() as Text;
            m_TextDiamond_Text = runtimeComponents.CurrentObject() as Text;
        }

        /// <summary>
        /// These values must match the eventID set on each MButton, because OnButtonClick switches
        /// on them.
        /// </summary>
        private enum MButtonEventID
        {
            EmptyBtn = 1,
            btn_x = 2,
            btnBuy = 3,
        }
        private List<MButton> ButtonList = new List<MButton>();

        private void RegisterButton() {
            UIRuntimeComponents runtimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = runtimeComponents.ButtonList;
            // ButtonList is the same list object the runtime components hold. AddButtonListener
            // only appends buttons that are not already present, so this loop does not grow it.
            for(int i = ButtonList.Count - 1; i >= 0; i--) {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton() {
            // The loop runs backwards because RemoveButtonListener removes each button from this
            // same list; going forwards would skip entries.
            for(int i = ButtonList.Count - 1; i >= 0; i--) {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }
            // Because the list is shared, this also empties the list held by UIRuntimeComponents.
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        public void AddButtonListener(MButton mButton) {
            if(mButton != null) {
                if(!ButtonList.Contains(mButton)) {
                    ButtonList.Add(mButton);
                }
                // Clearing first means that calling this twice still leaves a single OnButtonClick
                // handler.
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }
        public void RemoveButtonListener(MButton mButton) {
            if(mButton != null) {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }
        protected override void Awake() {
            // Paired with OnDestroy, which sends the hall scene name back when the view closes.
            EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "hall_lingzuan");
            base.Awake();
            InitView();
            
			RegisterButton();
        }
        public void RegisterEventHandler() {
            
		}

        public void UnRegisterEventHandler() {
        }

        protected override void OnDestroy() {
            EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "hall");
			base.OnDestroy();
            UnRegisterButton();
        }

        public override void OnAddListener() {
        }

        public override void OnRemoveListener() {
        }
        
        #region
        public void InitView() {
            // mainData is cached here and later read by InitRewards, ShowTips and the buy button,
            // so InitView must run before any of them.
            mainData = Singleton<LingZuanGouMgr>.Instance.MainData;
            m_TextCoin_Text.text = "立得" + GameCommon.ConvertLongNum2DisplayStr(mainData.chipCount);
            m_TextBuy_Text.text = string.Format("{0}元", mainData.price);
            m_TextDiamond_Text.text = GameCommon.ConvertLongNum2DisplayStr(mainData.rebateDiamond) + "钻石";
            StartCoroutine(SetLeftTime(m_TextTime_Text, mainData.leftTime));
            m_04_GameObject.SetActiveEx(false);
            // The role panel is shown only for a non-empty roleId. The roleId must be one of
            // imagePath's keys, because the dictionary indexer throws for any other key.
            if (!string.IsNullOrEmpty(mainData.roleId)) {
                m_04_GameObject.SetActiveEx(true);
                GameCommon.LoadImage(m_ImageRole_Image, imagePath[mainData.roleId]);
            }
            InitRewards();
            Singleton<GiftRecommendMgr>.Instance.ShowGiftTip(m_BubbleTips_GameObject.transform.parent.parent, null , GiftType.Pay0);
        }

        private LingZuanGouMainResult mainData;
        private Dictionary<string, string> imagePath = new Dictionary<string, string>() {
            {"item:17011","UI/Atlas/LingZuanGouAtlas/icon_lvbu.png" }, 
            {"item:17014","UI/Atlas/LingZuanGouAtlas/icon_jitashou.png" }, 
            {"item:17019","UI/Atlas/LingZuanGouAtlas/icon_zhugeliang.png" }, 
        };

        private void InitRewards() {
            // Only children with a matching reward entry are filled. Extra children are left
            // untouched, and rewards beyond the child count are not shown. Each child's
            // UIRuntimeComponents must list an Image, a Text and an MButton in that order.
            for(int i = 0; i < m_rewardGObj_GameObject.transform.childCount; i++) {
                if(i < mainData.optionalRewards.Count) {
                    var rd = mainData.optionalRewards[i];
                    var com = m_rewardGObj_GameObject.transform.GetChild(i).GetComponent<UIRuntimeComponents>();
                    com.Reset();
                    var _img = com.CurrentObject() as Image;
                    var _tex = com.CurrentObject() as Text;
                    (com.CurrentObject() as MButton).onClick.AddListener(() => {
                        ShowTips(com.transform.GetSiblingIndex(), _img.transform.position);
                    });
                    _tex.text = GameCommon.ConvertLongNum2DisplayStr(rd.count);
                    // The icon is loaded only when the item config has an imagePath for this
                    // itemId; otherwise the image keeps whatever it already showed.
                    if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var path, rd.itemId, "imagePath")) {
                        GameCommon.LoadImage(_img, path);
                    }
                }
            }
        }

        public void OnButtonClick(MButton mButton) {
            if (mButton == null) {
                return;
            }

            // Returns early whenever HasBeenClicked reports true, so no case runs for that click.
            if(mButton.HasBeenClicked()) {
                return;
            }

            switch(mButton.eventID) {
                case (int)MButtonEventID.EmptyBtn:
                    // The empty button hides the bubble. State 0 skips the lookup, so the index 0
                    // and the zero position are ignored.
                    ShowTips(0,Vector3.zero, 0);
                    break;
                case (int)MButtonEventID.btn_x:
                    CloseSelf();
                    EventCenter.Instance.SendEvent(UIEventType.UI_PUSH_WINDOW_CLOSED);
                    break;
                case (int)MButtonEventID.btnBuy:
                    Singleton<PushWindowMgr>.Instance.ClearPushList();
                    // Clears the push queue first, then starts a direct purchase using the product
                    // id and price from mainData.
                    MonoSingleton<StoreMgr>.Instance.BuyProduct("direct", mainData.productId, mainData.price.ToString(), "零钻购", "1", "", SKProductType.XYNormal);
                    break;
            }
        }

        /// <summary>
        /// State 1 shows the bubble at pos and fills it from the reward at rewardIndex; any other
        /// state only hides it. Each field is updated only when the item config has it, so a
        /// missing field keeps the previous reward's text or icon.
        /// </summary>
        public void ShowTips(int rewardIndex, Vector3 pos , int state= 1) {
            m_BubbleTips_GameObject.SetActiveEx(state == 1);
            if (state == 1) {
                m_BubbleTips_GameObject.transform.position = pos;
                var rd = mainData.optionalRewards[rewardIndex];
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var str, rd.itemId, "desc")) {
                    m_bubbleTips_text_des_Text.text = str;
                }
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var str2, rd.itemId, "noUnitName")) {
                    m_bubbleTips_text_name_Text.text = str2;
                }
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var str3, rd.itemId, "imagePath")) {
                    GameCommon.LoadImage(m_tips_img_reward_Image, str3);
                }
            }
        }

        public void CloseSelf() {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UILingZuanGouView>();
        }

        /// <summary>
        /// Updates once per second. With time 3 it shows 3, then 2, then 1, and stops with 1 still
        /// displayed. With 0 or less, the text is never set.
        /// </summary>
        public IEnumerator SetLeftTime(Text tex, long time) {
            var leftTime = time;
            while (leftTime > 0) {
                tex.text = "剩余时间：" + GameUtils.GetLastTimeStrFor2Unit((int)leftTime);
                leftTime--;
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1f);
            }
        }
        #endregion
    }
}
