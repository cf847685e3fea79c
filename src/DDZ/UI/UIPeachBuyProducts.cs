/*
 * Lets the player choose how much experience to buy in steps of 50 and pay for it. Awake reads the
 * unit price, the experience cap (the exp of the last reward) and the player's experience from the
 * FireBattlePassMgr result, fills the count and price texts, then routes every component button to
 * OnButtonClick. The add and reduce buttons change _selectBuyNum, and SetBtnState regrays and
 * re-enables the buttons after each change. The buy button spends diamonds when the balance covers
 * the cost and otherwise hands the order to StoreMgr's pay-method query. A registered
 * UI_DUALDANPEACH_BUYEXP event re-toggles the two hint objects.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// UIPeachBuyProducts UI
    /// </summary>
    public class UIPeachBuyProducts : UIAniBaseView
    {
        /// <summary>
        /// 计数
        /// </summary>
        public Text m_countTxt_Text;

        /// <summary>
        /// 价格
        /// </summary>
        public Text m_Price_Text;

        /// <summary>
        /// 减号按钮对象
        /// </summary>
        public Image m_reduceBtnImg_Image;

        /// <summary>
        /// 加号按钮对象
        /// </summary>
        public Image m_addBtnImg_Image;

        /// <summary>
        /// 超付提示
        /// </summary>
        public GameObject m_selectCount_GameObject;

        /// <summary>
        /// 服务器连接提示
        /// </summary>
        public GameObject m_hiddenTxt_GameObject;

        /// <summary>
        /// 减号按钮
        /// </summary>
        public MButton m_reduceBtn_MButton;

        /// <summary>
        /// 加号按钮
        /// </summary>
        public MButton m_addBtn_MButton;

        /// <summary>
        /// icon Image
        /// </summary>
        public Image m_icon_Image;

        /// <summary>
        /// name Text
        /// </summary>
        public Text m_nameTxt_Text;

        /// <summary>
        /// 当前选择的价格
        /// </summary>
        private int _selectBuyProductPrice;

        /// <summary>
        /// 当前选择的数量
        /// </summary>
        private int _selectBuyNum;

        /// <summary>
        /// 购买道具上线
        /// </summary>
        private int _selectBuyNumLimit;

        /// <summary>
        /// 我的经验
        /// </summary>
        private int myExp;

        /// <summary>
        /// 购买按钮枚举
        /// </summary>
        private enum MButtonEventID
        {
            /// <summary>
            /// Values must match the eventID set on each MButton: btn_close is 1, so reduceBtn,
            /// addBtn and BuyProducts are 2, 3 and 4.
            /// </summary>
            btn_close = 1,
            reduceBtn,
            addBtn,
            BuyProducts
        }

        /// <summary>
        /// 经验道具ID
        /// </summary>
        public string expId;

        /// <summary>
        /// 按钮集合
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();

        /// <summary>
        /// Step size for the count, and the quantity that buyExpPrice is quoted for: the total for
        /// N units is buyExpPrice / 50 * N, so a price of 100 with a count of 150 shows 300.
        /// </summary>
        private readonly int _buyCountOnce = 50;

        #region 初始化相关
        public override void initView()
        {
            base.initView();
           InitUi();
        }

        /// <summary>
        /// Reads the view's objects in sequence after Reset, so these assignments must keep the
        /// order in which the objects are stored on the UIRuntimeComponents; swapping two lines
        /// would cast the wrong object.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents getComponent = this.gameObject.GetComponent<UIRuntimeComponents>();
            getComponent.Reset();
            m_countTxt_Text = (Text)getComponent.CurrentObject();
            m_Price_Text = (Text)getComponent.CurrentObject();
            m_reduceBtnImg_Image = (Image)getComponent.CurrentObject();
            m_addBtnImg_Image = (Image)getComponent.CurrentObject();
            m_selectCount_GameObject = (GameObject)getComponent.CurrentObject();
            m_hiddenTxt_GameObject = (GameObject)getComponent.CurrentObject();
            m_reduceBtn_MButton = (MButton)getComponent.CurrentObject();
            m_addBtn_MButton = (MButton)getComponent.CurrentObject();
            m_icon_Image = (Image)getComponent.CurrentObject();
            m_nameTxt_Text = (Text)getComponent.CurrentObject();
        }

        /// <summary>
        /// 把组件上按钮注册
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents getComponent = this.gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = getComponent.ButtonList;
            // Walks the component's buttons from the end; each one is already in ButtonList, so
            // AddButtonListener only swaps its listeners for OnButtonClick.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        /// <summary>
        /// 把组件上按钮事件清理
        /// </summary>
        private void UnRegisterButton()
        {
            // Runs backwards because RemoveButtonListener removes each button from ButtonList, and
            // removing from the end keeps the remaining indexes valid.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        /// <summary>
        /// 把组件上按钮绑定事件处理函数
        /// </summary>
        /// <param name="mButton"></param>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                // Adds the button only when it is absent, so repeated calls do not put it in
                // ButtonList twice.
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        /// <summary>
        /// 把组件上按钮绑定事件处理函数移除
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

        #region 逻辑相关

        protected override void Awake()
        {
            base.Awake();
            // InitView writes to the bound Text, Image and GameObject fields, so they must already
            // be set when Awake runs; buttons are hooked only after the initial state is drawn.
            InitView();
            RegisterButton();
        }
      
        protected override void OnDestroy()
        {
            base.OnDestroy();

            UnRegisterButton();


        }

        #region View相关
        #region Event Listenter
        public override void OnAddListener()
        {
            EventCenter.Instance.Register(UIEventType.UI_DUALDANPEACH_BUYEXP, Refresh);
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_DUALDANPEACH_BUYEXP, Refresh);
        }
        #endregion
        #region Event Handler

        private void Refresh(object ob = null)
        {
            // Reads experience directly from the manager each time the event fires, while myExp
            // and the button states keep the values read in InitView.
            m_selectCount_GameObject.SetActiveEx(MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.exp < _selectBuyNumLimit);
            m_hiddenTxt_GameObject.SetActiveEx(MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.exp >= _selectBuyNumLimit);
        }
        #endregion

        /// <summary>
        /// 初始化信息
        /// </summary>
        private void InitView()
        {
            // The count starts at one step of 50, which is also the lowest value the reduce button
            // allows.
            _selectBuyNum = _buyCountOnce;

            expId = MonoSingleton<FireBattlePassMgr>.Instance.expId;
            // Without a result, price, cap and myExp stay 0 and the buttons keep their prefab
            // state, but the texts still show a count of 50 and a price of 0.
            if (MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult != null)
            {
                _selectBuyProductPrice = MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.buyExpPrice;
                int lenth = MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.rewards.Count;
                // The purchase cap is the exp of the last entry in rewards, so rewards must hold
                // at least one entry here.
                _selectBuyNumLimit = MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.rewards[lenth - 1].exp;
                myExp = MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.exp;
                // m_selectCount shows while the player is below the cap and m_hiddenTxt once the
                // cap is reached, so exactly one of them is active.
                m_selectCount_GameObject.SetActiveEx(myExp < _selectBuyNumLimit);
                m_hiddenTxt_GameObject.SetActiveEx(myExp >= _selectBuyNumLimit);
                SetBtnState();
            }
            m_countTxt_Text.text = _selectBuyNum.ToString();
            m_Price_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(_selectBuyProductPrice / _buyCountOnce * _selectBuyNum);
            // Icon and name come from the item config under expId; the name text is only replaced
            // when the lookup succeeds.
            GameCommon.LoadImageByItemId(m_icon_Image, "item", expId, "imagePath");
            string showName;
            if(Singleton<ConfigFormMgr>.Instance.TryGetString("item", out showName, expId, "name"))
            {
                m_nameTxt_Text.text = $"获得{showName}";
            }
        }
        #endregion
        #region 控件事件

        public override void OnButtonClick(MButton mButton)
        {
            // Ignores clicks that HasBeenClicked reports, before any state changes.
            if (mButton == null || mButton.HasBeenClicked())
            {
                return;
            }
            switch (mButton.eventID)
            {
                case (int)MButtonEventID.btn_close:
                    CloseView();
                    break;
                case (int)MButtonEventID.reduceBtn:
                    // Keeps the count at 50 or more: at 50 the branch is skipped, and at 100 it
                    // returns to 50, after which SetBtnState grays and disables reduce.
                    if (_selectBuyNum > _buyCountOnce)
                    {
                        _selectBuyNum -= _buyCountOnce;
                        m_countTxt_Text.text = _selectBuyNum.ToString();
                        m_Price_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(_selectBuyProductPrice / _buyCountOnce * _selectBuyNum);
                        SetBtnState();
                    }
                    break;
                case (int)MButtonEventID.addBtn:
                    // Tests the count before it is raised. With a cap of 1000 and myExp 900, a
                    // count of 50 becomes 100, and SetBtnState then disables add because 100 is
                    // not below 100. This branch only catches clicks where myExp plus the current
                    // count already exceeds the cap.
                    if (myExp + _selectBuyNum > _selectBuyNumLimit)
                    {
                        GameCommon.ShowTips("已达到购买上限");
                        m_addBtnImg_Image.SetGray(myExp + _selectBuyNum > _selectBuyNumLimit);
                        break;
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
                        break;
                    }

                    // Cost in diamonds is buyExpPrice * count / 50. When the balance is below it,
                    // the total, the balance, isFullPay and a JSON extra describing the order go
                    // to StoreMgr.SendReqStoreQueryPayMethod instead of SendReqBuyExp.
                    if (UserData.Instance.diamond < _selectBuyProductPrice * _selectBuyNum / _buyCountOnce)
                    {
                        string showName;
                        // If the item name is missing from the config, nothing is sent and the
                        // click has no effect.
                        if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out showName, expId, "name"))
                        {
                            var extra = new JsonData
                            {
                                ["acBattlePassExpBuyCount"] = _selectBuyNum,
                                ["dParam"] = new JsonData
                                {
                                    ["name"] = showName,
                                    ["price"] = _selectBuyProductPrice,
                                    ["count"] = _selectBuyNum,
                                    ["scene"] = "acBattlePass"
                                }
                            }.ToJson();
                            // CountNumber holds the number of 50-unit steps, for example 3 for a
                            // count of 150.
                            MonoSingleton<CountBuyProductsMgr>.Instance.CountNumber = _selectBuyNum / _buyCountOnce;
                            MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(_selectBuyProductPrice / _buyCountOnce * _selectBuyNum, UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", extra);
                        }
                        break;
                    }
                    // The balance covers the cost, so the count and the total price go to
                    // SendReqBuyExp; the window stays open.
                    MonoSingleton<FireBattlePassMgr>.Instance.SendReqBuyExp(_selectBuyNum, _selectBuyProductPrice / _buyCountOnce * _selectBuyNum);
                    break;
            }
        }

        /// <summary>
        /// 设置按钮状态
        /// </summary>
        private void SetBtnState()
        {
            // Reduce is grayed at exactly 50 and disabled at 50 or less. Add is grayed once myExp
            // plus the count reaches the cap and disabled once the count is no longer below cap
            // minus myExp; both tests mark the same point.
            m_reduceBtnImg_Image.SetGray(_selectBuyNum == _buyCountOnce);
            m_addBtnImg_Image.SetGray(myExp + _selectBuyNum >= _selectBuyNumLimit);
            m_reduceBtn_MButton.interactable = (_selectBuyNum > _buyCountOnce);
            m_addBtn_MButton.interactable = (_selectBuyNum < _selectBuyNumLimit - myExp);
        }
        /// <summary>
        /// 关闭
        /// </summary>
        private void CloseView()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPeachBuyProducts>();
        }
        #endregion

        #endregion

    }
}
