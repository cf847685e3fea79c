/*
 * Runs a dialog for buying battle pass exp in steps of 50. InitView reads the step price, the cap
 * and the player's exp from the pass manager's package result, and shows the icon and name for
 * expId. The add and reduce buttons move the chosen amount by one step, and SetBtnState greys or
 * disables them at the bounds. The buy button sends the exp purchase directly when diamonds cover
 * the cost; otherwise it queries payment methods with a JSON description of the order. Refresh,
 * registered on UI_DUALDANPEACH_BUYEXP, re-reads exp when that event fires.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIJinPaiBattlePassBuyProducts : UIAniBaseView
    {

        // 生成的面板属性，不要改动下面的代码
        #region  Panel_Auto_Code
        private enum MButtonEventID
        {
            /// <summary>
            /// Must match each button's eventID, which OnButtonClick casts to this enum.
            /// </summary>
            btn_close = 1,
            reduceBtn = 2,
            addBtn = 3,
            BuyProducts = 4,
        }

        public Text m_countTxt_Text;
        public Text m_Price_Text;
        public Image m_reduceBtnImg_Image;
        public Image m_addBtnImg_Image;
        public GameObject m_selectCount_GameObject;
        public GameObject m_hiddenTxt_GameObject;
        /// <summary>
        /// Bound by InitUi; SetBtnState sets their interactable flags from the chosen amount and
        /// the cap.
        /// </summary>
        public MButton m_reduceBtn_MButton;
        public MButton m_addBtn_MButton;
        public Image m_icon_Image;
        public Text m_nameTxt_Text;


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
            // Ten entries are read in sequence, so the assignment order must match the component's
            // entry order.
            UIRuntimeComponents data = gameObject.GetComponent<UIRuntimeComponents>();
            data.Reset();
            this.m_countTxt_Text = data.CurrentObject() as Text;
            this.m_Price_Text = data.CurrentObject() as Text;
            this.m_reduceBtnImg_Image = data.CurrentObject() as Image;
            this.m_addBtnImg_Image = data.CurrentObject() as Image;
            this.m_selectCount_GameObject = data.CurrentObject() as GameObject;
            this.m_hiddenTxt_GameObject = data.CurrentObject() as GameObject;
            this.m_reduceBtn_MButton = data.CurrentObject() as MButton;
            this.m_addBtn_MButton = data.CurrentObject() as MButton;
            this.m_icon_Image = data.CurrentObject() as Image;
            this.m_nameTxt_Text = data.CurrentObject() as Text;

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
                AddButtonListener(mButton);
            }
        }
        /// <summary>
        /// 记得必须在panel被destroy前将按钮事件反注册
        /// </summary>
        private void UnRegisterButton()
        {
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
            InitView();
            RegisterButton();
        }

        /// <summary>
        /// 监听列表
        /// </summary>
        List<MButton> ButtonList = new();

        /// <summary>
        /// The step size: the amount starts at 50 and moves by 50, and every cost treats
        /// _selectBuyProductPrice as the price of one step.
        /// </summary>
        private readonly int _buyCountOnce = 50;//一次购买数量

        /// <summary>
        /// Filled from buyExpPrice in InitView; stays 0 when the package result is null then.
        /// </summary>
        private int _selectBuyProductPrice;//所选的商品价格

        private int _selectBuyNum;//购买数量
        
        /// <summary>
        /// The exp of the last reward entry. Adding is blocked once exp plus the chosen amount
        /// reaches it.
        /// </summary>
        private int _selectBuyNumLimit;//商品上限
        private int myExp;
        public string expId;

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

        void Refresh(object ob=null)
        {
            // Only exp, the button states and the selector or hidden text change here; the chosen
            // amount and its count and price texts stay as they were.
            myExp = MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.exp;
            SetBtnState();
            m_selectCount_GameObject.SetActiveEx(MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.exp < _selectBuyNumLimit);
            m_hiddenTxt_GameObject.SetActiveEx(MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.exp >= _selectBuyNumLimit);
        } 
        
       
        private void InitView()
        {
            // Starts at one step even when the package result is null.
            _selectBuyNum = _buyCountOnce;
            expId = MonoSingleton<FireBattlePassMgr>.Instance.expId;
            if (MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult != null)
            {
                _selectBuyProductPrice = MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.buyExpPrice;
                var n = MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.rewards.Count;
                // The cap comes from the last reward entry; an empty rewards list makes the index
                // -1 and throws.
                _selectBuyNumLimit = MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.rewards[n-1].exp;
                myExp = MonoSingleton<FireBattlePassMgr>.Instance.fireBattlePassRewardPackageResult.exp;
                // Exactly one of the two is active: the selector while exp is below the cap, the
                // hidden text from the cap upward.
                m_selectCount_GameObject.SetActiveEx(myExp < _selectBuyNumLimit);
                m_hiddenTxt_GameObject.SetActiveEx(myExp >= _selectBuyNumLimit);
                SetBtnState();

            }
            m_countTxt_Text.text = _selectBuyNum.ToString();
            // Cost is the step price divided by 50, times the amount; a step price of 100 with 150
            // selected shows 100 / 50 * 150 = 300.
            m_Price_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(_selectBuyProductPrice / _buyCountOnce * _selectBuyNum);
            GameCommon.LoadImageByItemId(m_icon_Image, "item", expId, "imagePath", null, ImageSizeType.NativeSizeScale);

            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string desc, expId, "name"))
            {
                m_nameTxt_Text.text = "获得"+ desc;
            }

        }

        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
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
                case MButtonEventID.btn_close://退出
                    CloseView();
                    break;
                case MButtonEventID.reduceBtn://减少购买数量
                    // Goes down only from above one step, e.g. 150 to 100; at 50 nothing changes,
                    // so the amount never drops below one step.
                    if (_selectBuyNum > _buyCountOnce)
                    {
                        _selectBuyNum -= _buyCountOnce;
                        m_countTxt_Text.text = _selectBuyNum.ToString();
                        m_Price_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(_selectBuyProductPrice / _buyCountOnce * _selectBuyNum);
                        SetBtnState();
                    }
                    break;
                case MButtonEventID.addBtn://增加购买数量
                    // The test uses the total before adding, so another step is allowed while exp
                    // plus the current amount is at most the cap. With exp 920, cap 1000 and 50
                    // selected, 970 passes and 100 becomes selected; SetBtnState then disables the
                    // button, since 1020 is at least 1000.
                    if ((myExp + _selectBuyNum) > _selectBuyNumLimit)
                    {
                        GameCommon.ShowTips("已达到购买上限");
                        // In this branch the condition is true, so the add image is always greyed.
                        ImageEx.SetGray(m_addBtnImg_Image, (myExp + _selectBuyNum) > _selectBuyNumLimit);
                        return;
                    }
                    else {

                        _selectBuyNum += _buyCountOnce;
                        SetBtnState();
                        m_countTxt_Text.text = _selectBuyNum.ToString();
                        // The price divides before multiplying, matching the other lines.
                        m_Price_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(_selectBuyProductPrice / _buyCountOnce * _selectBuyNum);
                    }
                    break;
                case MButtonEventID.BuyProducts://兑换商品
                    if (_selectBuyNum < _buyCountOnce)
                    {
                        GameCommon.ShowTips("请选择购买数量");
                        return;
                    }
                    // Compares diamonds with step price times amount divided by 50: a step price
                    // of 100 with 150 selected needs 300.
                    if (UserData.Instance.diamond < (_selectBuyProductPrice * _selectBuyNum) / _buyCountOnce)
                    {
                        // The short-of-diamonds path continues only when the item name is found;
                        // otherwise the click does nothing.
                        if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string desc, expId, "name"))
                        {
                            // The JSON carries the amount under acBattlePassExpBuyCount, plus a
                            // dParam object with the name, step price, amount and the scene
                            // "acBattlePass".
                            string extraData = new LitJson.JsonData() { ["acBattlePassExpBuyCount"] = _selectBuyNum, ["dParam"] = new LitJson.JsonData() { ["name"] = desc, ["price"] = _selectBuyProductPrice,["count"] = _selectBuyNum,["scene"] = "acBattlePass" } }.ToJson();
                            // The number of steps bought: 150 selected sets 3.
                            MonoSingleton<CountBuyProductsMgr>.Instance.CountNumber = _selectBuyNum / _buyCountOnce;
                            MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(_selectBuyProductPrice / _buyCountOnce * _selectBuyNum, UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", extraData);
                        }
                    }
                    else
                    {
                        // Diamonds cover the cost, so the amount and the computed cost go straight
                        // to the manager's exp purchase request.
                        MonoSingleton<FireBattlePassMgr>.Instance.SendReqBuyExp(_selectBuyNum, _selectBuyProductPrice / _buyCountOnce * _selectBuyNum);
                    }

                    break;
                default:
                    break;
            }
        }

        private void SetBtnState()
        {
            // Reduce is greyed at exactly one step and is clickable only above it. Add is greyed
            // and not clickable once exp plus the amount reaches the cap: with exp 900 and cap
            // 1000, 50 selected gives 950 and add stays on, while 100 gives 1000 and add turns
            // off.
            ImageEx.SetGray(m_reduceBtnImg_Image, _selectBuyNum == _buyCountOnce);
            ImageEx.SetGray(m_addBtnImg_Image, (myExp + _selectBuyNum) >= _selectBuyNumLimit);
            m_reduceBtn_MButton.interactable = _selectBuyNum > _buyCountOnce;
            m_addBtn_MButton.interactable = (myExp + _selectBuyNum) < _selectBuyNumLimit;
        }
        private void CloseView()
        {
            // Closes only this dialog.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJinPaiBattlePassBuyProducts>();
        }
    }
}
