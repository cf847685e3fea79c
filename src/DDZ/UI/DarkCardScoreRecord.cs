/*
 * Dark-card score history window. initView resolves its nodes, sets itself as the EnhancedScroller
 * delegate, binds the close and mask buttons and runs RefreshList. RefreshList is also registered
 * for DarkCard_UPDATE_RECORD while the window is enabled. RefreshList switches between the list
 * and the empty state, updates the coin line and, when the window is active, loads the cell prefab
 * once and reloads the scroller. The scroller then pulls the cell count from
 * DarkCardManager.scoreRecordsLength and shows the scoreString rows newest first.
 */
using System.Collections;
using System.Collections.Generic;
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DarkCardScoreRecord : UIAniBaseView, IEnhancedScrollerDelegate
    {
        private const string cellPrefabPath = "UI/Prefabs/View/DarkCard/DarkCardScoreRecordCell.prefab"; //!<每一个CELL的PREFAB路径

        private Button btn_close;

        private GameObject scrollListGo;
        private EnhancedScroller scrollList;

        public EnhancedScrollerCellView enCellViewComponent; //!<每一个CELL

        private GameObject nodataObjGo;

        private Text curCoin;

        /// <summary>
        /// Caches the loaded cell prefab. Once it is set, later refreshes skip the async load.
        /// </summary>
        private object cellPrefab;

        private Button Button_mask;

        private RectTransform coinBgTrans;

        /// <summary>
        /// Guards against double registration: OnEnable and AniFinsh both call
        /// RegisterEventHandler, and only the first call registers until UnRegisterEventHandler
        /// resets this to 0.
        /// </summary>
        private int registerNum = 0;

        public override void initView()
        {
            base.initView();
            var contentroot = transform.Find("ContentRoot");
            scrollListGo = contentroot.Find("scrollList").gameObject;
            scrollList = scrollListGo.GetComponent<EnhancedScroller>();
            // Makes this object supply the cell count, sizes and views through the delegate
            // methods below.
            scrollList.Delegate = this;
            curCoin = contentroot.Find("curCoin").GetComponent<Text>();

            nodataObjGo = contentroot.Find("noData").gameObject;

            btn_close = contentroot.Find("UIWindowMiddleBg/bg/btn_close").GetComponent<Button>();
            Button_mask = transform.Find("BgRoot/Image").GetComponent<Button>();
            coinBgTrans = contentroot.Find("curCoinBg").GetComponent<RectTransform>();
            RegisterBtnClickEvent();
            // Runs last because RefreshList uses every node resolved above.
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
            SetOriCotentTextPosition();
        }

        protected override void AniFinsh()
        {
            RegisterEventHandler();
            // Zero records shows the no-data node and hides the list; any other count does the
            // opposite.
            nodataObjGo.SetActive(MonoSingleton<DarkCardManager>.Instance.scoreRecordsLength == 0);
            scrollListGo.SetActive(MonoSingleton<DarkCardManager>.Instance.scoreRecordsLength != 0);
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<DarkCardScoreRecord>())
            {
                StartCoroutine(updateScrollListView());
            }
        }

        void RegisterEventHandler()
        {
            if (registerNum > 0) return;
            EventCenter.Instance.Register(UIEventType.DarkCard_UPDATE_RECORD, RefreshList);
            registerNum++;
        }

        void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.DarkCard_UPDATE_RECORD, RefreshList);
            registerNum = 0;
        }

        private void RefreshList()
        {
            // A null nodataObjGo means initView has not resolved the nodes yet, so the event is
            // ignored.
            if (!nodataObjGo)
            {
                return;
            }

            nodataObjGo.SetActive(MonoSingleton<DarkCardManager>.Instance.scoreRecordsLength == 0);
            scrollListGo.SetActive(MonoSingleton<DarkCardManager>.Instance.scoreRecordsLength != 0);

            // The coroutine is started only while the window is active.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<DarkCardScoreRecord>())
            {
                StartCoroutine(updateScrollListView());
            }

            // Fans-match mode changes only the label; the value shown is totalDeltaChip either
            // way, in a red color tag.
            if (MonoSingleton<FansMatchManager310>.Instance.isFansMatchMode)
            {
                curCoin.text = "本局当前玉币：<color=#FF0000>" +
                               GameCommon.ConvertLongNum2DisplayStrNew(MonoSingleton<DarkCardManager>.Instance
                                   .totalDeltaChip) + "</color>";
            }
            else
            {
                curCoin.text = "本局当前金币：<color=#FF0000>" +
                               GameCommon.ConvertLongNum2DisplayStrNew(MonoSingleton<DarkCardManager>.Instance
                                   .totalDeltaChip) + "</color>";
            }

            var curCoinRect = curCoin.GetComponent<RectTransform>();
            // Forces layout now so the sizeDelta read next reflects the new text. For example, a
            // text 300 wide gives a background of 360 by 48.
            LayoutRebuilder.ForceRebuildLayoutImmediate(curCoinRect);
            coinBgTrans.sizeDelta = new Vector2(curCoinRect.sizeDelta.x + 60, 48);
        }

        void RegisterBtnClickEvent()
        {
            btn_close.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoiceWithCallback("effect_btn_close", () =>
                {
                    //音效后再做的操作dd
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DarkCardScoreRecord>(true);
                });
            });

            Button_mask.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoiceWithCallback("effect_btn_close", () =>
                {
                    //音效后再做的操作dd
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DarkCardScoreRecord>(true);
                });
            });
        }

        void SetOriCotentTextPosition()
        {
            // Resets the list to normalized position (1, 1), the top on the vertical axis, so
            // reopening starts at the top.
            scrollListGo.GetComponent<ScrollRect>().normalizedPosition = new Vector2(1, 1);
        }

        private IEnumerator updateScrollListView()
        {
            // The first refresh loads the prefab asynchronously; later ones reuse the cached
            // object.
            if (cellPrefab == null)
            {
                yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(cellPrefabPath, typeof(GameObject),
                    (pref) =>
                    {
                        cellPrefab = pref;
                        enCellViewComponent = (cellPrefab as GameObject).GetComponent<EnhancedScrollerCellView>();
                        // ReloadData must come after enCellViewComponent is set, because
                        // GetNumberOfCells reports 0 while it is unset.
                        scrollList.ReloadData();
                    });
            }
            else
            {
                enCellViewComponent = (cellPrefab as GameObject).GetComponent<EnhancedScrollerCellView>();
                scrollList.ReloadData();
            }
        }

        #region ScrollCollectionViewDelegate methods

        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            // Returns no cells until the cell prefab component is loaded.
            if (!enCellViewComponent)
            {
                return 0;
            }

            return MonoSingleton<DarkCardManager>.Instance.scoreRecordsLength;
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            // Every row has the same height of 80.
            return 80;
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            var cellView = scroller.GetCellView(enCellViewComponent) as DarkCardScoreRecordCell;
            cellView.name = "Cell " + dataIndex;

            try
            {
                // Rows are reversed so cell 0 shows the last entry. With 5 entries, cellIndex 0
                // reads index 4 and cellIndex 4 reads index 0.
                int lastIndex = MonoSingleton<DarkCardManager>.Instance.scoreString.Count - 1;


                cellView.SetData(MonoSingleton<DarkCardManager>.Instance.scoreString[lastIndex - cellIndex]);
            }
            catch (System.Exception)
            {
                // An exception while filling the cell, such as an index outside scoreString or a
                // failing SetData, is logged, and the cell is returned with its old contents.
                QDebug.LogError("GetCellView cellIndex= " + cellIndex);
            }

            return cellView;
        }

        #endregion ScrollCollectionViewDelegate methods
    }
}
