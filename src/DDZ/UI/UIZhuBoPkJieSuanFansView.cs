/*
 * Shows the settlement result of a two-player coin contest once, from Awake, using the
 * AnchorInPkInfoResult held by ZhuBoPkMgr. The left side is the entry whose userId equals
 * info.anchorUid. The sliders are first set from the pre-settlement amount info.anchorChipBefore
 * and then tweened toward the final chips with DOTween over 0.3 seconds. Mode 0 and mode 1 choose
 * different icons, slider formulas and goal text. Destroying the view sets AnchorInPkInfoResult to
 * null, so the result is consumed when this window goes away.
 */
using UnityEngine.UI;
using UnityEngine;
using System;
using DDZ.UI;
using System.Collections.Generic;
using DG.Tweening;

namespace DDZ.UI
{
    public class UIZhuBoPkJieSuanFansView : UIAniBaseView
    {
        /// <summary>
        /// RegisterButton replaces this with the list object owned by UIRuntimeComponents.
        /// </summary>
        List<MButton> ButtonList = new List<MButton>();

        //在此声明按钮id
        private enum MButtonEventID
        {
            /// <summary>
            /// Must equal the eventID set on the mask button; other ids are ignored in
            /// OnButtonClick.
            /// </summary>
            Mask = 1,
        }
        /// <summary>
        /// These fields are bound by InitUi and stay null until it runs.
        /// </summary>
        [HideInInspector]
        public Text m_Goal_Text;
		[HideInInspector]
		public Text m_MyName_Text;
		[HideInInspector]
		public Text m_EnemyName_Text;
		[HideInInspector]
		public Text m_MyCoin_Text;
		[HideInInspector]
		public Text m_EnemyCoin_Text;
		[HideInInspector]
		public URLRawImage m_MyHead_URLRawImage;
		[HideInInspector]
		public URLRawImage m_EnemyHead_URLRawImage;
		[HideInInspector]
		public Slider m_SliderMe_Slider;
		[HideInInspector]
		public Slider m_SliderEnemy_Slider;
		[HideInInspector]
		public GameObject m_flag_GameObject;
		[HideInInspector]
		public RectTransform m_qipaoEnemy_RectTransform;
		[HideInInspector]
		public RectTransform m_qipaoMe_RectTransform;
		[HideInInspector]
		public GameObject m_EnemyFire_GameObject;
		[HideInInspector]
		public GameObject m_MyFire_GameObject;
		[HideInInspector]
		public Text m_qipaoMyCoin_Text;
		[HideInInspector]
		public Text m_qipaoEnemyCoin_Text;
		[HideInInspector]
		public GameObject m_icon_flag_big_GameObject;
		[HideInInspector]
		public GameObject m_icon_jbjss_big_GameObject;
		[HideInInspector]
		public GameObject m_icon_jbjss_detail_GameObject;
		[HideInInspector]
		public GameObject m_icon_flag_detail_GameObject;
		[HideInInspector]
		public Text m_LeftHelpCoin_Text;
		public override void initView()
        {
            base.initView();

            //初始化
            InitUi();

        }
        public void InitUi()
        {
			UIRuntimeComponents runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
			// Reset rewinds the component, and each CurrentObject call is taken as the next stored
			// object. The order below must match the stored order, and a type mismatch becomes
			// null through the as cast.
			runtimeComponents.Reset();
			m_Goal_Text = runtimeComponents.CurrentObject() as UnityEngine.UI.Text;
			m_MyName_Text = runtimeComponents.CurrentObject() as UnityEngine.UI.Text;
			m_EnemyName_Text = runtimeComponents.CurrentObject() as UnityEngine.UI.Text;
			m_MyCoin_Text = runtimeComponents.CurrentObject() as UnityEngine.UI.Text;
			m_EnemyCoin_Text = runtimeComponents.CurrentObject() as UnityEngine.UI.Text;
			m_MyHead_URLRawImage = runtimeComponents.CurrentObject() as URLRawImage;
			m_EnemyHead_URLRawImage = runtimeComponents.CurrentObject() as URLRawImage;
			m_SliderMe_Slider = runtimeComponents.CurrentObject() as UnityEngine.UI.Slider;
			m_SliderEnemy_Slider = runtimeComponents.CurrentObject() as UnityEngine.UI.Slider;
			m_flag_GameObject = runtimeComponents.CurrentObject() as UnityEngine.GameObject;
			m_qipaoEnemy_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
			m_qipaoMe_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
			m_EnemyFire_GameObject = runtimeComponents.CurrentObject() as UnityEngine.GameObject;
			m_MyFire_GameObject = runtimeComponents.CurrentObject() as UnityEngine.GameObject;
			m_qipaoMyCoin_Text = runtimeComponents.CurrentObject() as UnityEngine.UI.Text;
			m_qipaoEnemyCoin_Text = runtimeComponents.CurrentObject() as UnityEngine.UI.Text;
			m_icon_flag_big_GameObject = runtimeComponents.CurrentObject() as UnityEngine.GameObject;
			m_icon_jbjss_big_GameObject = runtimeComponents.CurrentObject() as UnityEngine.GameObject;
			m_icon_jbjss_detail_GameObject = runtimeComponents.CurrentObject() as UnityEngine.GameObject;
			m_icon_flag_detail_GameObject = runtimeComponents.CurrentObject() as UnityEngine.GameObject;
			m_LeftHelpCoin_Text = runtimeComponents.CurrentObject() as UnityEngine.UI.Text;
		}

        #region 按钮
        private void RegisterButton()
        {
            UIRuntimeComponents runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            // Adopts the component's list, so AddButtonListener's Contains check finds each button
            // already present and adds nothing while the list is walked.
            ButtonList = runtimeComponents.ButtonList;
            MButton mbutton;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                mbutton = ButtonList[i];
                AddButtonListener(mbutton);
            }
        }

        /// <summary>
        /// 移除按钮监听
        /// </summary>
        private void UnRegisterButton()
        {
            MButton mbutton;
            // Walks backwards because RemoveButtonListener removes the current entry from
            // ButtonList.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                mbutton = ButtonList[i];
                RemoveButtonListener(mbutton);
            }
            // This is the list object shared with UIRuntimeComponents, so the component's list is
            // emptied as well.
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }
        // 按钮监听
        /// <summary>
        /// 添加按钮监听
        /// </summary> 
        /// <param name="mButton"></param>
        public void AddButtonListener(MButton mButton)
        {
            // A null button is ignored, and clearing listeners first keeps repeated calls from
            // stacking handlers.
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
        /// 移除按钮监听
        /// </summary>
        /// <param name="mButton"></param>
        public void RemoveButtonListener(MButton mButton)
        {
            // Clears the button's onClick listeners and drops it from ButtonList.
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

            // Buttons are registered before InitView here. InitView reads the widget fields, so
            // they must already be bound by this point.
            RegisterButton();

            InitView();

        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
            // Discards the shared result, so code reading AnchorInPkInfoResult afterwards gets
            // null unless it has been set again.
            MonoSingleton<ZhuBoPkMgr>.Instance.AnchorInPkInfoResult = null;
        }

        private void InitView()
        {
            // Mode 1 shows the two flag icons and mode 0 the two race icons; any other mode hides
            // all four.
            m_icon_flag_big_GameObject.SetActiveEx(MonoSingleton<ZhuBoPkMgr>.Instance.mode == 1);
            m_icon_jbjss_big_GameObject.SetActiveEx(MonoSingleton<ZhuBoPkMgr>.Instance.mode == 0);
            m_icon_jbjss_detail_GameObject.SetActiveEx(MonoSingleton<ZhuBoPkMgr>.Instance.mode == 0);
            m_icon_flag_detail_GameObject.SetActiveEx(MonoSingleton<ZhuBoPkMgr>.Instance.mode == 1);
            AnchorInPkInfo info = MonoSingleton<ZhuBoPkMgr>.Instance.AnchorInPkInfoResult;
            // These are locals, so this view keeps no player state after InitView.
            AnchorInPkUserInfo myInfo=null;
            AnchorInPkUserInfo rivalInfo=null;
            if (info != null)
            {
                foreach (var item in info.anchorInfos)
                {
                    // The left side is the entry matching info.anchorUid, not the logged-in user.
                    // Every other entry becomes rivalInfo, and the last one wins.
                    if (item.userId == info.anchorUid)
                    {
                        myInfo = item;
                    }
                    else
                    {
                        rivalInfo = item;
                    }
                }
                if (myInfo != null && rivalInfo != null)
                {
                    float left, right;
                    string mycoin, rivalcoin;
                    // The first pass uses info.anchorChipBefore for the left side, so the sliders
                    // start from the earlier standing. Example: a before value of 200 and rival
                    // chips of 100 give a total of 300 and start values of 0.667 and 0.333.
                    if(MonoSingleton<ZhuBoPkMgr>.Instance.mode == 0)//竞速赛
                    {
                        long total = info.anchorChipBefore + rivalInfo.chips;
                        left = total == 0 || info.anchorChipBefore < 0 ? 0 : info.anchorChipBefore / (float)total;
                        right = total == 0 || rivalInfo.chips < 0 ? 0 : rivalInfo.chips / (float)total;
                        m_flag_GameObject.SetActiveEx(false);
                        m_SliderMe_Slider.value = left;
                        m_SliderEnemy_Slider.value = right;
                    }
                    else
                    {
                        // In flag mode the first pass measures against flagGoal and halves the
                        // ratio for the sliders, as the live view does.
                        left = info.anchorChipBefore < 0 ? 0 : info.anchorChipBefore / (float)info.flagGoal;
                        right = rivalInfo.chips < 0 ? 0 : rivalInfo.chips / (float)info.flagGoal;
                        m_flag_GameObject.SetActiveEx(true);
                        m_Goal_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(info.flagGoal);
                        m_SliderMe_Slider.value = left / 2;
                        m_SliderEnemy_Slider.value = right / 2;
                    }
                    mycoin = GameCommon.ConvertLongNum2DisplayStrNew(myInfo.chips);
                    rivalcoin = GameCommon.ConvertLongNum2DisplayStrNew(rivalInfo.chips);
                    m_MyName_Text.text = myInfo.name;
                    m_EnemyName_Text.text = rivalInfo.name;
                    m_qipaoMyCoin_Text.text = mycoin;
                    m_qipaoEnemyCoin_Text.text = rivalcoin;
                    m_MyCoin_Text.text = mycoin;
                    m_EnemyCoin_Text.text = rivalcoin;
                    m_MyHead_URLRawImage.ImgUrl = myInfo.pic;
                    m_EnemyHead_URLRawImage.ImgUrl = rivalInfo.pic;
                    LayoutRebuilder.ForceRebuildLayoutImmediate(m_qipaoEnemy_RectTransform);
                    LayoutRebuilder.ForceRebuildLayoutImmediate(m_qipaoMe_RectTransform);

                    // The assist amount comes from info.assistChip for the whole result rather
                    // than from a player entry, and it is shown with a leading plus sign.
                    m_LeftHelpCoin_Text.text = "+" + GameCommon.ConvertLongNum2DisplayStrNew(info.assistChip);

                    // The second pass recomputes from the final chips, including forcing a lone
                    // positive side to 1. Continuing the example, final chips of 300 and 100 give
                    // 0.75 and 0.25, and both sliders tween from 0.667 and 0.333 over 0.3 seconds.
                    // When left is 0, no tween runs and both sliders keep their start values.
                    if (MonoSingleton<ZhuBoPkMgr>.Instance.mode == 0)//竞速赛
                    {
                        long total = myInfo.chips + rivalInfo.chips;
                        left = total == 0 || myInfo.chips < 0 ? 0 : myInfo.chips / (float)total;
                        right = total == 0 || rivalInfo.chips < 0 ? 0 : rivalInfo.chips / (float)total;
                        if (myInfo.chips <= 0 && rivalInfo.chips > 0)
                            right = 1;
                        if (myInfo.chips > 0 && rivalInfo.chips <= 0)
                            left = 1;
                        m_Goal_Text.text = myInfo.chips >= rivalInfo.chips ? "领先" + GameCommon.ConvertLongNum2DisplayStrNew(myInfo.chips - rivalInfo.chips) : "落后" +
                            GameCommon.ConvertLongNum2DisplayStrNew(rivalInfo.chips - myInfo.chips);
                        if (left > 0)
                        {
                            m_SliderMe_Slider.DOValue(left, 0.3f);
                            m_SliderEnemy_Slider.DOValue(right, 0.3f);
                        }
                    }
                    else
                    {
                        // Only the left slider is tweened, to half of chips divided by flagGoal.
                        // Right keeps its first-pass value, and that value is passed to SetBubble.
                        // A left ratio of 0 leaves the start value in place.
                        left = myInfo.chips < 0 ? 0 : myInfo.chips / (float)info.flagGoal;
                        if (left > 0)
                        {
                            m_SliderMe_Slider.DOValue(left / 2, 0.3f);
                        }
                    }
                    // The bubbles use the final ratios, not the start values.
                    SetBubble(left, right);
                }
            }
        }

        /// <summary>
        /// A ratio above 0.8 lights that side's fire, and in mode 0 it also shows the opposite
        /// side's bubble in place of its plain coin text. At 0.8 or below, the fire and bubble are
        /// hidden and the plain text is shown. Example: final ratios of 0.9 and 0.1 light the left
        /// fire and show the enemy bubble.
        /// </summary>
        private void SetBubble(float leftRatio, float rightRatio)
        {
            //火光效果
            if (leftRatio > 0.8f)
            {
                m_MyFire_GameObject.SetActiveEx(true);
                if (MonoSingleton<ZhuBoPkMgr>.Instance.mode == 0)//竞速赛
                {
                    m_qipaoEnemy_RectTransform.gameObject.SetActiveEx(true);
                    m_EnemyCoin_Text.gameObject.SetActiveEx(false);
                }
            }
            else
            {
                m_qipaoEnemy_RectTransform.gameObject.SetActiveEx(false);
                m_MyFire_GameObject.SetActiveEx(false);
                m_EnemyCoin_Text.gameObject.SetActiveEx(true);
            }
            if (rightRatio > 0.8f)
            {
                m_EnemyFire_GameObject.SetActiveEx(true);
                if (MonoSingleton<ZhuBoPkMgr>.Instance.mode == 0)//竞速赛
                {
                    m_qipaoMe_RectTransform.gameObject.SetActiveEx(true);
                    m_MyCoin_Text.gameObject.SetActiveEx(false);
                }
            }
            else
            {
                m_qipaoMe_RectTransform.gameObject.SetActiveEx(false);
                m_EnemyFire_GameObject.SetActiveEx(false);
                m_MyCoin_Text.gameObject.SetActiveEx(true);
            }
        }

        /// <summary>
        /// Null buttons and clicks reported by HasBeenClicked are ignored. Mask closes this window,
        /// and no other id is handled.
        /// </summary>
        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }
            //防误触检测
            bool has = mButton.HasBeenClicked();
            if (has == true)
            {
                return;
            }
            switch ((MButtonEventID)mButton.eventID)
            {
                case MButtonEventID.Mask:
                    {
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIZhuBoPkJieSuanFansView>();
                    }
                    break;

            }
        }
    }
}
