/*
 * Shows a choice of dice faces in the DaFuWeng board mode, previewing for each face the event on
 * the cell it would land on. InitView walks the children of m_items_RectTransform, and InitItem
 * fills each one from DaFuWengMgr's current role location and map info. Each item also gets a
 * click handler that moves the single selection. The OK button sends the chosen face, which is the
 * index plus one, through SendUseDiceInfo and closes the view. The DaFuWeng_Close event also
 * closes it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

namespace DDZ.UI
{

    public class UIDFWDiceView : UIAniBaseView
    {
        #region  UDPateUI 

        #region ExportFields
        //ExportFieldsType=0

        [Header("-----ExportFields-----")]
        public RectTransform m_items_RectTransform = null;


        #endregion

        #region PrivateFields

        /// <summary>
        /// Holds the buttons routed to OnButtonClick. RegisterButton fills it and UnRegisterButton
        /// empties it.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();

        #endregion

        #region AutoGenCode

        public override void initView()
        {
            base.initView();
            InitUi();

        }
        public void InitUi()
        {
            //ExportFieldsType=1
            UIRuntimeComponents rc = gameObject.GetComponent<UIRuntimeComponents>();
            // After Reset, CurrentObject supplies the single stored container of dice items.
            rc.Reset();
            m_items_RectTransform = rc.CurrentObject() as RectTransform;
        }
        private void RegisterButton()
        {
            UIRuntimeComponents rc = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = rc.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton tempButton = ButtonList[i];

                AddButtonListener(tempButton);
            }
        }
        private void UnRegisterButton()
        {
            // The loop walks from the end because RemoveButtonListener removes each button from
            // ButtonList during the loop.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton tempButton = ButtonList[i];

                RemoveButtonListener(tempButton);

            }

            ButtonList.Clear();
            ButtonList.TrimExcess();

        }
        /// <summary>
		/// 添加监听事件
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
                // Existing listeners are dropped first, so repeated calls attach OnButtonClick
                // once.
                mButton.RemoveAllListeners();
                mButton.AddListener(this.OnButtonClick);
            }
        }

        /// <summary>
        /// 移除监听事件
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

        #endregion

        #region Callback

        #endregion

        #region LifeCycle Methods

        protected override void Awake()
        {
            base.Awake();
            // The items are built before buttons and the close event are hooked up.
            InitView();
            RegisterButton();
            RegisterEventHandler();
        }

        #region 注册事件
        public void RegisterEventHandler()
        {
            // Only the close event is handled, and it shares CloseView with the OK button.
            EventCenter.Instance.Register(GameEvent.DaFuWeng_Close, CloseView);
        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(GameEvent.DaFuWeng_Close, CloseView);
        }
        #endregion



        protected override void OnEnable()
        {
            base.OnEnable();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
            UnRegisterEventHandler();
        }

        #endregion

        #region Event Method

        public override void OnAddListener()
        {

        }

        public override void OnRemoveListener()
        {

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
            // Ids other than 1 match no case and do nothing.
            MButtonEventID mID = (MButtonEventID)mButton.eventID;
            switch(mID) 
            {
                case MButtonEventID.btn_ok:
                    {
                        //设置选择骰子
                        GameCommon.ColorDebug("alex say 确定选择");
                        // The face defaults to 1. A selection from 0 to 5 becomes face 1 to 6, so
                        // index 4 sends 5.
                        int selectVale = 1;
                        if(curSelectIndex>=0 && curSelectIndex < 6)
                        {
                            selectVale = curSelectIndex + 1;
                        }
                        MonoSingleton<DaFuWengMgr>.Instance.SendUseDiceInfo(MonoSingleton<DaFuWengMgr>.Instance.curMapType, "ctrlDice", selectVale);
                        // The view closes right after sending, without waiting for a reply.
                        CloseView();
                    }
                    break;
            }
		}
		
		#endregion

		#region 业务逻辑处理

		/// <summary>
		/// 初始化界面
		/// </summary>
		public void InitView()
		{
            // Selection starts on the first item, and InitItem turns on that item's select frame.
            curSelectIndex = 0;
            for (int i = 0; i < m_items_RectTransform.childCount; i++)
            {
                Transform item = m_items_RectTransform.GetChild(i);
                InitItem(item, i);
            }
        }
		public void SetView()
		{
			
		}
        /// <summary>
        /// Zero-based index of the chosen item, set by each item's click handler.
        /// </summary>
        private int curSelectIndex = 0;
        private void InitItem(Transform item, int index)
        {
            UIRuntimeComponents rc = item.GetComponent<UIRuntimeComponents>();
            // Objects are read in stored order after Reset. The local gameObject here is the
            // item's first stored object, not the view's own GameObject.
            rc.Reset();
            GameObject gameObject = rc.CurrentObject() as GameObject;
            GameObject _select = rc.CurrentObject() as GameObject;
            GameObject _dice_add = rc.CurrentObject() as GameObject;
            GameObject _dice_reduce = rc.CurrentObject() as GameObject;
            GameObject _koutou = rc.CurrentObject() as GameObject;
            GameObject _zhuge = rc.CurrentObject() as GameObject;
            GameObject _back = rc.CurrentObject() as GameObject;
            GameObject _libao = rc.CurrentObject() as GameObject;
            GameObject _jinbi = rc.CurrentObject() as GameObject;
            GameObject _coin = rc.CurrentObject() as GameObject;
            GameObject _jinbi2 = rc.CurrentObject() as GameObject;
            GameObject _jinbi2_sp = rc.CurrentObject() as GameObject;
            UISoundButton sb = rc.CurrentObject() as UISoundButton;

            int curLoc = MonoSingleton<DaFuWengMgr>.Instance.curRoleLoc;
            DFWMapInfoResult mapInfoResult = MonoSingleton<DaFuWengMgr>.Instance.dfwMapInfoResult;
            // Every cell read below is curLoc+1+index. With index up to 5, this guard keeps those
            // cells on the board: a blockCount of 40 allows curLoc up to 33, whose farthest cell,
            // 39, is the last. When the guard fails, the item is neither activated nor given a
            // click handler.
            if (mapInfoResult == null || curLoc<0 || curLoc> MonoSingleton<DaFuWengMgr>.Instance.blockCount - 1 -6)
            {
                GameCommon.ColorDebug("alex say 玩家位置不允许选择点数");
                return;
            }

            gameObject.SetActiveEx(true);
            _select.SetActiveEx(index == curSelectIndex);

            // Because index is the method parameter, each item's handler keeps its own position. A
            // click selects that item and shows bg_select only on its child.
            sb.AddListener(() => {
                curSelectIndex = index;
                for (int i = 0; i < m_items_RectTransform.childCount; i++)
                {
                    GameObject _select1 = m_items_RectTransform.GetChild(i).Find("bg_select").gameObject;
                    _select1.SetActiveEx(i == index);
                }
            }, true, true);

            // For example, curLoc 10 with index 2 (face 3) previews cell 13.
            int rebateLoc = curLoc + 1 + index;
            int type = mapInfoResult.gridTypeList[rebateLoc];
            long value = mapInfoResult.gridValueList[rebateLoc];

            // Markers are only switched on here. Type 1 and any type without a case show none.
            switch (type)
            {
                case 1:/* 无事件(方格子类型) */
                    break;
                case 2:
                    {
                        _dice_add.SetActiveEx(true);
                        string countStr = GameCommon.ConvertLongNum2DisplayStrNew(value);
                        _dice_add.transform.Find("count").GetComponent<Text>().text = countStr;
                    }
                    break;
                case 3:
                    {
                        _dice_reduce.SetActiveEx(true);  
                        string countStr = GameCommon.ConvertLongNum2DisplayStrNew(value);
                        _dice_reduce.transform.Find("count").GetComponent<Text>().text = countStr;
                    }
                    break;
                case 4:
                    {
                       _back.SetActiveEx(true);
                    }
                    break;
                case 5:/* 前进后退类型 */
                    {
                        // A positive value shows _koutou, a negative value shows _zhuge, and zero
                        // shows neither.
                        _koutou.SetActiveEx(value > 0);
                        _zhuge.SetActiveEx(value < 0);
                    }
                    break;
                case 6:/* 传送空投类型 */
                    {
                        _libao.SetActiveEx(true);
                    }
                    break;
                case 7:/* 神秘空投类型 */
                    {
                        _jinbi.SetActiveEx(true);
                    }
                    break;
                // Types 8 and 9 share the _coin marker.
                case 8:/* 钻石空投类型 */
                case 9:/* 金币空投类型 */
                    {
                        _coin.SetActiveEx(true);
                    }
                    break;
                case 10:/* 钥匙类型 */
                    {
                        // Only the variant for the current map type is shown, but both count
                        // labels receive the value.
                        _jinbi2.SetActiveEx(MonoSingleton<DaFuWengMgr>.Instance.curMapType == "normal");
                        _jinbi2_sp.SetActiveEx(MonoSingleton<DaFuWengMgr>.Instance.curMapType == "advanced");
                        _jinbi2.transform.Find("count").GetComponent<Text>().text = GameCommon.ConvertLongNum2DisplayStrNew(value);
                        _jinbi2_sp.transform.Find("count").GetComponent<Text>().text = GameCommon.ConvertLongNum2DisplayStrNew(value);
                    }
                    break;
            }
        }
        /// <summary>
        /// 关闭UI
        /// </summary>
        private void CloseView()
        {
            // The view is closed only when DDZUIMgr reports it active, so a close event after
            // closing does nothing here.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIDFWDiceView>())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDFWDiceView>();
            }
        }
        #endregion

        private enum MButtonEventID : int
        {
            /// <summary>
            /// Must match the eventID set on the OK button.
            /// </summary>
            btn_ok = 1,
        }
    }
}
