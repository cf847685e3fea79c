/*
 * A Unity popup for buying battle-pass experience in fixed steps of 50. InitUi binds the widget
 * fields by reading UIRuntimeComponents in order. During Awake, InitView reads price, progress and
 * cap from the FireBattlePassMgr reward package result, and then every registered button is routed
 * to OnButtonClick. The add and reduce buttons change the chosen amount and refresh the count,
 * price and button states. The buy button either charges diamonds directly or goes to a
 * payment-method query. An experience-bought event calls Refresh, which toggles the selector
 * against the manager's current experience.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using YooAsset;

namespace DDZ.UI
{
    public class UIZhouNianBattlePassBuyProducts : UIAniBaseView
    {
        public UnityEngine.UI.Text m_countTxt_Text;
        public UnityEngine.UI.Text m_Price_Text;
        public UnityEngine.UI.Image m_reduceBtnImg_Image;
        public UnityEngine.UI.Image m_addBtnImg_Image;
        public UnityEngine.GameObject m_selectCount_GameObject;
        public UnityEngine.GameObject m_hiddenTxt_GameObject;
        public MButton m_reduceBtn_MButton;
        public MButton m_addBtn_MButton;
        public UnityEngine.UI.Image m_icon_Image;
        public UnityEngine.UI.Text m_nameTxt_Text;

        /// <summary>
        /// Price of one 50-unit step; totals are this value scaled by _selectBuyNum /
        /// _buyCountOnce.
        /// </summary>
        private int _selectBuyProductPrice;
        private int _selectBuyNum;
        /// <summary>
        /// Experience cap, taken from the last entry of the rewards list.
        /// </summary>
        private int _selectBuyNumLimit;
        /// <summary>
        /// Experience snapshot taken once in InitView; Refresh reads the manager's live value but
        /// does not update this field.
        /// </summary>
        private int myExp;
        public string expId;

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            // CurrentObject is read sequentially after Reset, so the assignment order must match
            // the order the components were stored in.
            UIRuntimeComponents UIR = this.gameObject.GetComponent<UIRuntimeComponents>();
            UIR.Reset();
            m_countTxt_Text = UIR.CurrentObject() as UnityEngine.UI.Text;
            m_Price_Text = UIR.CurrentObject() as UnityEngine.UI.Text;
            m_reduceBtnImg_Image = UIR.CurrentObject() as UnityEngine.UI.Image;
            m_addBtnImg_Image = UIR.CurrentObject() as UnityEngine.UI.Image;
            m_selectCount_GameObject = UIR.CurrentObject() as UnityEngine.GameObject;
            m_hiddenTxt_GameObject = UIR.CurrentObject() as UnityEngine.GameObject;
            m_reduceBtn_MButton = UIR.CurrentObject() as MButton;
            m_addBtn_MButton = UIR.CurrentObject() as MButton;
            m_icon_Image = UIR.CurrentObject() as UnityEngine.UI.Image;
            m_nameTxt_Text = UIR.CurrentObject() as UnityEngine.UI.Text;
        }

        private List<MButton> ButtonList = new List<MButton>();

        private void RegisterButton()
        {
            UIRuntimeComponents UIR = this.gameObject.GetComponent<UIRuntimeComponents>();
            // This assigns the component's own list instead of a copy, so the Contains check in
            // AddButtonListener finds each button and adds no duplicates. The Clear in
            // UnRegisterButton also empties the component's list.
            this.ButtonList = UIR.ButtonList;
            for (int i = this.ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mb = this.ButtonList[i];
                AddButtonListener(mb);
            }
        }

        private void UnRegisterButton()
        {
            // The loop walks backwards because RemoveButtonListener removes the current element,
            // which would shift later indices in a forward loop.
            for (int i = this.ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mb = this.ButtonList[i];
                RemoveButtonListener(mb);
            }
            this.ButtonList.Clear();
            this.ButtonList.TrimExcess();
        }

        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!this.ButtonList.Contains(mButton))
                {
                    this.ButtonList.Add(mButton);
                }
                // Existing listeners are cleared first so each button ends up with exactly one
                // OnButtonClick handler, even if registered twice.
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

        #region MonoBehaviout回调

        protected override void Awake()
        {
            base.Awake();
            InitView();
            RegisterButton();
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
        }
        public override void OnAddListener()
        {
            EventCenter.Instance.Register(UIEventType.UI_DUALDANPEACH_BUYEXP, Refresh);
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_DUALDANPEACH_BUYEXP, Refresh);
        }

        private void Refresh(object ob = null)
        {
            // Compares the manager's current experience, not myExp, so the selector hides once a
            // purchase reaches the cap.
            m_selectCount_GameObject.SetActiveEx( MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.exp < _selectBuyNumLimit);
            m_hiddenTxt_GameObject.SetActiveEx( MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.exp >= _selectBuyNumLimit);
        }

        #endregion


        #region button事件
        private enum MButtonEventID
        {
            btn_close = 1,
            reduceBtn = 2,
            addBtn = 3,
            BuyProducts = 4,
        }
        /// <summary>
        /// Step size used both for the minimum purchase and as the divisor that converts the
        /// per-step price into a total.
        /// </summary>
        private readonly int _buyCountOnce = 50;
        private void InitView()
        {

            _selectBuyNum = _buyCountOnce;
            expId = MonoSingleton<FireBattlePassMgr>.Instance.expId;
            if (MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult != null)
            {
                _selectBuyProductPrice = MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.buyExpPrice;
                var Index = MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.rewards.Count;
                // Assumes rewards is non-empty; with zero entries the index is -1 and the list
                // access throws.
                _selectBuyNumLimit = MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.rewards[Index - 1].exp;
                myExp = MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.exp;
                m_selectCount_GameObject.SetActiveEx( myExp < _selectBuyNumLimit);
                m_hiddenTxt_GameObject.SetActiveEx( myExp >= _selectBuyNumLimit);
                SetBtnState();
            }
            m_countTxt_Text.text = _selectBuyNum.ToString();
            // Total price for the selected amount. For example, a price of 100 and 150 selected
            // gives 100 / 50 * 150 = 300.
            m_Price_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(_selectBuyProductPrice / _buyCountOnce * _selectBuyNum);
            GameCommon.LoadImageByItemId(m_icon_Image,"item",expId,"imagePath");
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var productName, expId, "name"))
            {
                m_nameTxt_Text.text = "获得" + productName;
            }
        }
        public override void OnButtonClick(MButton mButton)
        {
            // HasBeenClicked lets the button veto repeated handling; a null button is ignored.
            if (mButton is null || mButton.HasBeenClicked())
                return;

            switch (mButton.eventID)
            {
                case (int)MButtonEventID.btn_close:
                    CloseView();
                    break;
                case (int)MButtonEventID.reduceBtn:
                    // The amount never drops below one step of 50.
                    if (_selectBuyNum > _buyCountOnce)
                    {
                        _selectBuyNum -= _buyCountOnce;
                        m_countTxt_Text.text = _selectBuyNum.ToString();
                        m_Price_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(_selectBuyProductPrice / _buyCountOnce * _selectBuyNum);
                        SetBtnState();
                    }

                    break;
                case (int)MButtonEventID.addBtn:
                    // Only refuses when the current total already exceeds the cap. For example,
                    // with myExp 900, cap 1000 and 100 selected, 1000 is not greater than 1000, so
                    // the amount rises to 150; SetBtnState normally disables the button before
                    // this point.
                    if ((myExp + _selectBuyNum) > _selectBuyNumLimit)
                    {
                        GameCommon.ShowTips("已达到购买上限");
                        m_addBtnImg_Image.SetGray( myExp + _selectBuyNum > _selectBuyNumLimit);
                        return;
                    }
                    _selectBuyNum += _buyCountOnce;
                    SetBtnState();
                    m_countTxt_Text.text = _selectBuyNum.ToString();
                    m_Price_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(_selectBuyProductPrice * _selectBuyNum / _buyCountOnce);
                    break;
                case (int)MButtonEventID.BuyProducts:
                    if (_selectBuyNum < _buyCountOnce)
                    {
                        GameCommon.ShowTips("请选择购买数量");
                        return;
                    }
                    // With too few diamonds, the purchase goes through a payment-method query.
                    // That query is sent only if the item name lookup succeeds; otherwise nothing
                    // happens.
                    if (UserData.Instance.diamond < _selectBuyProductPrice * _selectBuyNum / _buyCountOnce)
                    {
                        if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var productName, expId, "name"))
                        {
                            string Str = new JsonData()
                            {
                                ["acBattlePassExpBuyCount"] = _selectBuyNum,
                                ["dParam"] = new JsonData()
                                {
                                    ["name"] = productName,
                                    ["price"] = _selectBuyProductPrice, 
                                    ["count"] = _selectBuyNum,
                                    ["scene"] = "acBattlePass"
                                }
                            }.ToJson();
                            // Stores the number of 50-unit bundles, for example 150 / 50 = 3.
                            MonoSingleton<CountBuyProductsMgr>.Instance.CountNumber = _selectBuyNum / _buyCountOnce;
                            MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(_selectBuyProductPrice / _buyCountOnce * _selectBuyNum, UserData.Instance.diamond, UserData.Instance.isFullPay,"shop",Str);
                        }
                    }
                    else
                    {
                        // Enough diamonds, so the amount and total price are sent straight to the
                        // battle-pass manager.
                        MonoSingleton<FireBattlePassMgr>.Instance.SendReqBuyExp(_selectBuyNum , _selectBuyProductPrice / _buyCountOnce * _selectBuyNum );
                    }
                    break;
            }
        }
        #endregion
        private void SetBtnState()
        {
            // The reduce button is greyed and disabled at the 50 minimum. The add button is greyed
            // and disabled once myExp plus the selection reaches the cap. For example, myExp 900
            // and cap 1000: at 50 selected, add stays enabled; after adding, 100 selected gives
            // 1000, so add is disabled.
            m_reduceBtnImg_Image.SetGray( _selectBuyNum == _buyCountOnce);
            m_addBtnImg_Image.SetGray( myExp + _selectBuyNum >= _selectBuyNumLimit);
            m_reduceBtn_MButton.interactable = _selectBuyNum > _buyCountOnce;
            m_addBtn_MButton.interactable = myExp + _selectBuyNum < _selectBuyNumLimit;
        }
        #region 方法
       private void CloseView()
        {
            // Closes this window through the shared UI manager rather than destroying it directly.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIZhouNianBattlePassBuyProducts>();
        }
        #endregion
    }
}
