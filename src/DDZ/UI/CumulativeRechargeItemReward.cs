/*
 * Displays one reward slot of a cumulative recharge gift box. SetView loads the item image and the
 * formatted count, shows the dark overlay when exist is 0, and tints the count shadow by
 * cumulativeRechargeType. Awake binds the recorded components and routes every registered MButton
 * to OnButtonClick. Unless the recharge manager reports a draw in progress, OnButtonClick sends
 * this slot's index in a show-reward-tips event. SetAnimationState runs a fade on the top polygon,
 * and OnDisable kills that tween.
 */
using DG.Tweening;
using System.Collections.Generic;
using Coffee.UIExtensions;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class CumulativeRechargeItemReward : DDZMonoBehaviour
    {
        public Image m_Content_Image;                    //奖励图片
        public Text m_ContentText_Text;                  //数量
        public UIShadow m_ContentText_UIShadow;          //数量阴影
        public Image m_BgShadow_Image;                   //不可领取背景
        public GameObject m_BgShadow_GameObject;
        public MButton m_TopPolygon_MButton;             //领取动画
        public PolygonImage m_TopPolygon_PolygonImage;

        /// <summary>
        /// After RegisterButton this holds the UIRuntimeComponents button list itself, not a copy,
        /// so adds and removes here also change that component's list.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();

        // 点击状态        
        private enum MButtonEventID
        {
            TopPolygon = 1
        }
        /// <summary>
        /// Slot position given to SetView and sent as the payload of the show-reward-tips event.
        /// </summary>
        public int index;
        /// <summary>
        /// The owner must set this before SetView, because it picks which shadow color the count
        /// text gets.
        /// </summary>
        public CumulativeRechargeMgr.CumulativeRechargeType cumulativeRechargeType;

        /// <summary>
        /// Shadow colors for the count text, one per recharge tier; Luxury and Ultra use the same
        /// value.
        /// </summary>
        private Color FortuneTextColor = new Color(0.11764706f, 0.15686275f, 0.45490196f, 1.0f);
        private Color LuxuryTextColor = new Color(0.5019608f, 0.27058825f, 0.06666667f, 1.0f);
        private Color UltraTextColor = new Color(0.5019608f, 0.27058825f, 0.06666667f, 1.0f);
        public void InitUi()
        {
            UIRuntimeComponents ds = this.gameObject.GetComponent<UIRuntimeComponents>();
            // Reset comes first, and the fields are then read one after another, so these
            // assignments must keep the order in which the components were recorded; a type
            // mismatch leaves the field null because of the as cast.
            ds.Reset();
            m_Content_Image = ds.CurrentObject() as Image;
            m_ContentText_Text = ds.CurrentObject() as Text;
            m_ContentText_UIShadow = ds.CurrentObject() as UIShadow;
            m_BgShadow_Image = ds.CurrentObject() as Image;
            m_BgShadow_GameObject = ds.CurrentObject() as GameObject;
            m_TopPolygon_MButton = ds.CurrentObject() as MButton;
            m_TopPolygon_PolygonImage = ds.CurrentObject() as PolygonImage;
        }

        private void RegisterButton()
        {
            UIRuntimeComponents ds = this.gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = ds.ButtonList;
            // Walks backwards because AddButtonListener may append to this same list while it is
            // being iterated; each button ends with OnButtonClick as its only listener.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mbutton = ButtonList[i];
                this.AddButtonListener(mbutton);
            }
        }

        private void UnRegisterButton()
        {
            // Backward iteration keeps the indices valid while RemoveButtonListener removes each
            // button from this same list.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mbutton = ButtonList[i];
                this.RemoveButtonListener(mbutton);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
            ButtonList = null;
        }

        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!(this.ButtonList.Contains(mButton)))
                {
                    this.ButtonList.Add(mButton);
                }               
                // Clearing the listeners first means that calling this twice for one button never
                // stacks duplicate click handlers.
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                this.ButtonList.Remove(mButton);
            }
        }

        private void OnButtonClick(MButton mButton)
        {
            // Clicks are ignored while the recharge manager's isDrawing flag is set.
            if(mButton == null || MonoSingleton<CumulativeRechargeMgr>.Instance.isDrawing)
                return;
			
            if(mButton.HasBeenClicked() == true)
			    return;
			
            int buttonCallBackID = mButton.eventID;
            switch (buttonCallBackID)
            {
                case (int)MButtonEventID.TopPolygon:
                    EventCenter.Instance.SendEvent(UIEventType.UI_CUMULAITIVERECHARGE_SHOWREWARDTIPS, index);
                    break;
            }
        }

        protected void Awake()
        {
            InitUi();
            RegisterButton();
            InitView();
        }

        public void RegisterEventHandler()
        {

        }

        public void UnRegisterEventHandler()
        {

        }

        protected void OnEnable()
        {
            RegisterEventHandler();
        }

        protected void OnDisable()
        {
            UnRegisterEventHandler();
            // Stops any fade started by SetAnimationState so it does not keep running on an
            // inactive object; passing false kills the tween without jumping to its end value.
            m_TopPolygon_PolygonImage.DOKill(false);
        }

        protected void OnDestroy()
        {
            UnRegisterButton();
        }

        private void InitView()
        {

        }

        public void SetView(CumulativeRechargeGiftBoxRewardItem info, int itemIndex)
        {
            // Binds the fields again if SetView runs before they were filled.
            if(m_Content_Image == null || m_ContentText_Text == null)
            {
                InitUi();
            }

            GameCommon.LoadImageByItemId(m_Content_Image, "item", info.itemId, "imagePath", null, ImageSizeType.NativeSizeScale);
            m_ContentText_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(info.count);

            //exist，无论是否领取过，物品{ exist = 0, count = 10} exist都是等于0，receiveIndex不等于-1，
            //为避免重复压黑，直接默认exist=0的不显示黑框
            m_BgShadow_GameObject.SetActiveEx(info.exist == 0);
            index = itemIndex;
            // There is no default branch, so any other type keeps the shadow color from the prefab
            // or from the previous call.
            switch (cumulativeRechargeType)
            {
                case CumulativeRechargeMgr.CumulativeRechargeType.Fortune:
                    m_ContentText_UIShadow.effectColor = FortuneTextColor;
                    break;
                case CumulativeRechargeMgr.CumulativeRechargeType.Luxury:
                    m_ContentText_UIShadow.effectColor = LuxuryTextColor;
                    break;
                case CumulativeRechargeMgr.CumulativeRechargeType.Ultra:
                    m_ContentText_UIShadow.effectColor = UltraTextColor;
                    break;
            }
        }

        public void SetAnimationState(float fadeTime)
        {
            // Killing the running tween first makes repeated calls restart from the opaque start
            // color. With fadeTime 2, the polygon holds the start color for 1 second, then fades
            // linearly to alpha 0 over the next 1 second.
            m_TopPolygon_PolygonImage.DOKill(false);
            m_TopPolygon_PolygonImage.color = new Color(1, 0.92156863f, 0.56078434f, 1);
            DOTweenModuleUI.DOColor(m_TopPolygon_PolygonImage, new Color(1, 0.7529412f, 0.56078434f, 0.0f), fadeTime * 0.5f).SetDelay(fadeTime * 0.5f).SetEase(Ease.Linear);
        }
    }
}
