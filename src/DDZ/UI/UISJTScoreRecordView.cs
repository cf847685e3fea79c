/*
 * Score-history popup that lists the hand records kept by TALVARIOManager in an EnhancedScroller,
 * newest first, and shows the current coin total. The cell prefab is loaded once, asynchronously,
 * and cached; until then the scroller reports zero cells. While enabled, the view listens for
 * EVENT_SCORE_RECORD and refreshes on each one; it also refreshes after its opening animation. On
 * disable, the scroll position goes back to the top.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using Object = UnityEngine.Object;
using DDZ.EnhancedUI.EnhancedScroller;

namespace DDZ.UI
{
    public class UISJTScoreRecordView : UIAniBaseView, IEnhancedScrollerDelegate
    {
        /// <summary>
        /// Loaded on the first list update and cached in cellPrefab.
        /// </summary>
        private const string cellPrefabPath = "UI/Prefabs/Common/SevenJokerTie/TALVARIOScoreRecordCell.prefab";

        private Button btn_close;

        private GameObject scrollListGo;
        private EnhancedScroller scrollList;
        /// <summary>
        /// Template cell view taken from the loaded prefab; GetNumberOfCells reports no cells until
        /// it is set.
        /// </summary>
        public EnhancedScrollerCellView enCellViewComponent;

        private GameObject nodataObjGo;

        private Text curCoin;

        object cellPrefab;


        private Button Button_mask;

        private RectTransform coinBgTrans;

        public override void initView()
        {
            base.initView();
            Transform ContentRoot = transform.Find("ContentRoot");
            scrollListGo = ContentRoot.Find("scrollList").gameObject;
            scrollList = scrollListGo.GetComponent<EnhancedScroller>();
            // The delegate is set before the first RefreshList, so the scroller can ask this view
            // for counts and cells.
            scrollList.Delegate = this;

            curCoin = ContentRoot.Find("curCoin").GetComponent<Text>();

            nodataObjGo = ContentRoot.Find("noData").gameObject;

            btn_close = ContentRoot.Find("UIWindowMiddleBg/bg/btn_close").GetComponent<Button>();
            Button_mask = this.transform.Find("BgRoot/Image").GetComponent<Button>();
            coinBgTrans = ContentRoot.Find("curCoinBg").GetComponent<RectTransform>();

            RegisterBtnClickEvent();
            RefreshList();
        }
        protected override void OnEnable()
        {
            base.OnEnable();
            // registerNum guards this, so re-enabling or AniFinsh never registers the handler
            // twice.
            RegisterEventHandler();
        }

        protected override void OnDisable()
        {
            //取消事件
            base.OnDisable();
            UnRegisterEventHandler();
            // Done on disable so the list starts at the top the next time it opens.
            SetOriCotentTextPosition();
        }

        /// <summary>
        /// Above zero means RefreshList is already registered with the event center.
        /// </summary>
        private int registerNum = 0;
        protected override void AniFinsh()
        {
            RegisterEventHandler();

            // The empty state and the list exclude each other: with zero records only noData
            // shows.
            nodataObjGo.SetActive(MonoSingleton<TALVARIOManager>.Instance.scoreRecordsLength == 0);
            scrollListGo.SetActive(MonoSingleton<TALVARIOManager>.Instance.scoreRecordsLength != 0);

            // The list reloads only when the window manager reports this window as active.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UISJTScoreRecordView>())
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

            EventCenter.Instance.Register(EventNames.EVENT_SCORE_RECORD, RefreshList);
            registerNum = registerNum + 1;
        }
        private void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(EventNames.EVENT_SCORE_RECORD, RefreshList);
            // Reset to zero so the next enable registers the handler again.
            registerNum = 0;
        }
        private void RefreshList()
        {
            // Stops an event that arrives before initView has found the nodes.
            if (!nodataObjGo)
            {
                return;
            }

            nodataObjGo.SetActive(MonoSingleton<TALVARIOManager>.Instance.scoreRecordsLength == 0);
            scrollListGo.SetActive(MonoSingleton<TALVARIOManager>.Instance.scoreRecordsLength != 0);

            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UISJTScoreRecordView>())
            {
                StartCoroutine(updateScrollListView());
            }
            curCoin.text = "本局当前金币：<color=#FF0000>" + MonoSingleton<TALVARIOManager>.Instance.currentCoin + "</color>";
            // The background width starts at 290 and grows 20 units per character of the coin
            // string. For example, "12345" gives 290 + 5*20 = 390 wide and 48 tall.
            coinBgTrans.sizeDelta = new Vector2(290 + MonoSingleton<TALVARIOManager>.Instance.currentCoin.Length * 20, 48);
        }

        /// <summary>
        /// 点击监听
        /// </summary>
        private void RegisterBtnClickEvent()
        {
            btn_close.onClick.AddListener(() =>
            {
                // Closing happens in the callback passed to PlayVoiceWithCallback, not directly.
                SoundMgr.Instance.PlayVoiceWithCallback("effect_btn_close", () =>
                {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISJTScoreRecordView>();
                });
            });
            Button_mask.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoiceWithCallback("effect_btn_close", () =>
                {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISJTScoreRecordView>();
                });
            });
        }
        //为了修复 滑动之后在打开 文案 显示不正常问题
        private void SetOriCotentTextPosition()
        {
            // For a ScrollRect, a vertical value of 1 is the top.
            scrollListGo.GetComponent<ScrollRect>().normalizedPosition = Vector2.one;
        }

        #region ScrooerList
        private IEnumerator updateScrollListView()
        {
            if (cellPrefab == null)
            {
                // Waits until the async load finishes; the callback caches the prefab, takes its
                // cell view and reloads the scroller at its start.
                yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(cellPrefabPath, typeof(GameObject), (Object pref) =>
                {
                    cellPrefab = pref;
                    enCellViewComponent = (cellPrefab as GameObject).GetComponent<EnhancedScrollerCellView>();
                    scrollList.ReloadData(0f);
                });
            }
            else
            {
                enCellViewComponent = (cellPrefab as GameObject).GetComponent<EnhancedScrollerCellView>();
                scrollList.ReloadData(0f);
            }

        }

        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            // Reports zero cells until the prefab's cell view exists, so an early reload shows an
            // empty list.
            if (!enCellViewComponent)
            {
                return 0;
            }
            return MonoSingleton<TALVARIOManager>.Instance.scoreRecordsLength;
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            // Every record row has the same fixed height of 80.
            return 80;
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            TALVARIOScoreRecordItemView cellView = scroller.GetCellView(enCellViewComponent) as TALVARIOScoreRecordItemView;
            cellView.name = "Cell " + dataIndex.ToString();

            try
            {
                // Reads the list in reverse so cell 0 shows the latest record. With 5 records,
                // cellIndex 0 reads entry 4 and cellIndex 4 reads entry 0.
                var indx = MonoSingleton<TALVARIOManager>.Instance.scoreString.Count-1;
                cellView.SetData(MonoSingleton<TALVARIOManager>.Instance.scoreString[indx- cellIndex]);
            }
            catch (Exception)
            {
                // Any exception while filling the cell is logged with its cell index, and the cell
                // is still returned.
                QDebug.LogError("GetCellView cellIndex= " + cellIndex);
            }

            return cellView;
        }
        #endregion
    }
}
