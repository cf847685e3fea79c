/*
 * Shows the current round's score records in a recycled scroll list, with a coin total line above
 * it. initView looks up the child objects, wires both close buttons and runs a first RefreshList.
 * After that, RefreshList runs whenever XL_UPDATE_RECORD is raised, for as long as the handler is
 * registered (from OnEnable or AniFinsh until OnDisable). Each refresh switches between the
 * empty-state object and the list, then starts a coroutine that loads the cell prefab once and
 * reloads the scroller. The scroller then calls back GetNumberOfCells, GetCellViewSize and
 * GetCellView to build rows from XLManager data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;


namespace DDZ.UI
{
    public class UIScoreRecordView:UIAniBaseView, IEnhancedScrollerDelegate
    {
        /// <summary>
        /// Asset loaded by updateScrollListView; the result is kept in cellPrefab, so the load
        /// happens only on the first refresh.
        /// </summary>
        private const string cellPrefabPath = "UI/Prefabs/Common/XueLiu/scoreRecordCell.prefab";
        
        private Button btn_close;

        private GameObject scrollListGo;
        private EnhancedScroller scrollList;
        /// <summary>
        /// Taken from the loaded prefab; it stays null until the first load finishes, and
        /// GetNumberOfCells reports zero cells while it is null.
        /// </summary>
        public EnhancedScrollerCellView enCellViewComponent;

        private GameObject nodataObjGo;

        private Text curCoin;

        private object cellPrefab;
        
        private object cellPrefabZhulu;

        private Button Button_mask;
        
        private RectTransform coinBgTrans;

        /// <summary>
        /// Above zero means RefreshList is already registered with EventCenter, so OnEnable and
        /// AniFinsh together add only one handler; UnRegisterEventHandler resets it to zero.
        /// </summary>
        private int registerNum = 0;
        

        public override void initView()
        {
            base.initView();

            Transform ContentRoot = transform.Find("ContentRoot");
            // 获取滚动列表
            scrollListGo = ContentRoot.Find("scrollList").gameObject;
            scrollList = scrollListGo.GetComponent<EnhancedScroller>();
            // Must be set before the RefreshList below, because ReloadData asks this delegate for
            // the cell count and the views.
            scrollList.Delegate = this;

            //当前金币数
            curCoin = ContentRoot.Find("curCoin").GetComponent<Text>();

            nodataObjGo = ContentRoot.Find("noData").gameObject;
            btn_close = ContentRoot.Find("UIWindowMiddleBg/bg/btn_close").GetComponent<Button>();
            Button_mask = transform.Find("BgRoot/Image").GetComponent<Button>();
            coinBgTrans = ContentRoot.Find("curCoinBg").GetComponent<RectTransform>();
            RegisterBtnClickEvent();
            
            // Runs once when the view is built; later refreshes arrive through the
            // XL_UPDATE_RECORD event.
            RefreshList();
        }

        
        protected override void OnEnable()
        {
            base.OnEnable();
            RegisterEventHandler();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEventHandler();
            // Resets the scroll position so the list opens at its start the next time the window
            // is shown.
            SetOriCotentTextPosition();
        }

        /// <summary>
        /// 动画播放完毕事件
        /// </summary>
        protected override void AniFinsh()
        {
            // Registers again after the open animation; the registerNum guard makes this do
            // nothing when OnEnable has already registered.
            RegisterEventHandler();
            nodataObjGo.SetActive(XLManager.Instance.scoreRecordsLength == 0);
            scrollListGo.SetActive(XLManager.Instance.scoreRecordsLength != 0);

            // Unity cannot start a coroutine on an inactive object, so the reload starts only
            // while the window manager reports this window active.
            if (DDZUIMgr.Instance.GetWindowActive<UIScoreRecordView>())
            {
                StartCoroutine(updateScrollListView());
            }
        }

        private void RegisterEventHandler()
        {
            if (registerNum > 0)
            {
                return;
            }
            EventCenter.Instance.Register(UIEventType.XL_UPDATE_RECORD, RefreshList);
            registerNum++;
        }

        private void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.XL_UPDATE_RECORD, RefreshList);
            registerNum = 0;
        }

        private void RefreshList()
        {
            // nodataObjGo is assigned in initView, so an event that arrives before the view is
            // built returns here before touching unset fields.
            if (nodataObjGo == null)
            {
                return;
            }
            nodataObjGo.SetActive(XLManager.Instance.scoreRecordsLength == 0);
            scrollListGo.SetActive(XLManager.Instance.scoreRecordsLength != 0);
            
            if (DDZUIMgr.Instance.GetWindowActive<UIScoreRecordView>())
            {
                StartCoroutine(updateScrollListView());
            }

            curCoin.text = "本局当前金币：<color=#FF0000>" + XLManager.Instance.currentCoin + "</color>";
            // Width grows by 20 per character of the coin string from a base of 290: for "12345"
            // it is 290 + 5 × 20 = 390, and the height stays 48.
            coinBgTrans.sizeDelta = new Vector2(290 + XLManager.Instance.currentCoin.Length * 20, 48);
        }
        

        private void RegisterBtnClickEvent()
        {
            // The window closes only in the callback that runs after the click sound; the
            // background mask below behaves the same way.
            btn_close.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoiceWithCallback("effect_btn_close", () =>
                {
                    DDZUIMgr.Instance.CloseWindow<UIScoreRecordView>();
                });
            });

            Button_mask.onClick.AddListener(()=> {
                SoundMgr.Instance.PlayVoiceWithCallback("effect_btn_close", () =>
                {
                    DDZUIMgr.Instance.CloseWindow<UIScoreRecordView>();
                });
            });
        }
        
        // 设置原始文本的位置
        private void SetOriCotentTextPosition()
        {
            // In a ScrollRect, a normalized vertical position of 1 is the top of the content.
            scrollListGo.GetComponent<ScrollRect>().normalizedPosition = new Vector2(1.0f, 1.0f);
        }

        /// <summary>
        /// 异步协程，用于加载cell的显示预设，由于scrollList的cell都是同一个预设，故仅需加载一次
        /// </summary>
        /// <returns></returns>
        private IEnumerator updateScrollListView()
        {
            // On the first call, the yield waits for the async load, and the scroller is reloaded
            // inside the load callback; later calls reuse the cached prefab and reload at once.
            if (cellPrefab == null)
            {
                yield return ResourceMgr.Instance.CoLoadAsync(cellPrefabPath, typeof(GameObject), (pref) =>
                {
                    cellPrefab = pref;
                    enCellViewComponent = (cellPrefab as GameObject).GetComponent<EnhancedScrollerCellView>();
                    scrollList.ReloadData();
                });
            }
            else
            {
                enCellViewComponent = (cellPrefab as GameObject).GetComponent<EnhancedScrollerCellView>();
                scrollList.ReloadData();
            }
        }

        /// <summary>
        /// 获取element数量
        /// </summary>
        /// <param name="scroller"></param>
        /// <returns></returns>
        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            // Returning zero until the prefab is loaded keeps the scroller from asking for cell
            // views it has no template for.
            if ( enCellViewComponent == null )
            {
                return 0;
            }
            return XLManager.Instance.scoreRecordsLength;
        }

        /// <summary>
        /// 获取element尺寸，固定为80
        /// </summary>
        /// <param name="scroller"></param>
        /// <param name="dataIndex"></param>
        /// <returns></returns>
        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            return 80;
        }

        // 获得Element的刷新方法
        // 数据按cellIndex倒序取
        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // The scroller supplies an instance built from the template component, and the result
            // is cast to ScoreRecordItemView.
            ScoreRecordItemView cellView = scroller.GetCellView(enCellViewComponent) as ScoreRecordItemView;
            cellView.name = "Cell " + dataIndex;
            // 设置Element的数据
            try
            {
                // Reads from the end of scoreString, so cell 0 shows the last entry. With 5
                // entries len is 4, so cellIndex 0 reads entry 4 and cellIndex 4 reads entry 0.
                // The cell count comes from scoreRecordsLength, while the data comes from
                // scoreString.
                int len = XLManager.Instance.scoreString.Count - 1;
                cellView.SetData(XLManager.Instance.scoreString[len - cellIndex], len - cellIndex);
            }
            catch (Exception)
            {
                // An index out of range or a failing SetData is only logged, and the cell is still
                // returned without new data.
                QDebug.LogError("GetCellView cellIndex= "+ cellIndex);
            }
            return cellView;
        }
    }
}
