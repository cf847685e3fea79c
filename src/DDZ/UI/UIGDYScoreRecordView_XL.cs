/*
 * Score record popup that lists GDYManager_XL's score strings in an EnhancedScroller and acts as
 * the scroller's own delegate. initView finds the child nodes by path, wires the close and mask
 * buttons and runs RefreshList. While the view is enabled it listens for UPDATE_SCORE_SHEET,
 * switching between the no-data node and the list and showing the current coin. The cell prefab
 * loads lazily on the first reload, and cells show the newest score first.
 */
using DDZ.EnhancedUI.EnhancedScroller;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIGDYScoreRecordView_XL : UIAniBaseView, IEnhancedScrollerDelegate
    {
        const string cellPrefabPath = "UI/Prefabs/Common/GDY/GDYScoreRecordCell.prefab";

        private Button btn_close;
        private GameObject scrollListGo;
        private EnhancedScroller scrollList;
        public EnhancedScrollerCellView enCellViewComponent;
        private GameObject nodataObjGo;
        private Text curCoin;
        /// <summary>
        /// Null until the first async load finishes; after that it is reused with no further
        /// loading.
        /// </summary>
        private object cellPrefab;

        /// <summary>
        /// Guards against double registration, since OnEnable and AniFinsh both call
        /// RegisterEventHandler; unregistering resets it to 0.
        /// </summary>
        private int registerNum;
        Button Button_mask;
        RectTransform coinBgTrans;
        Text topTitle;

        public override void initView()
        {
            base.initView();

            Transform rootTf = this.transform.Find("ContentRoot");
            scrollListGo = rootTf.Find("scrollList").gameObject;
            scrollList = scrollListGo.GetComponent<EnhancedScroller>();
            scrollList.Delegate = this;

            curCoin = rootTf.Find("curCoin").GetComponent<Text>();

            nodataObjGo = rootTf.Find("noData").gameObject;
            btn_close = rootTf.Find("UIWindowMiddleBg/bg/btn_close").GetComponent<Button>();
            Button_mask = transform.Find("BgRoot/Image").GetComponent<Button>();
            coinBgTrans = rootTf.Find("curCoinBg").GetComponent<RectTransform>();
            topTitle = rootTf.Find("UIWindowMiddleBg/bg/topBg/topTitle").GetComponent<Text>();
            RegisterBtnClickEvent();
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
            // Resets the scroll to normalized (1, 1), so a reopened window starts at that corner.
            SetOriCotentTextPosition();
        }
        protected override void AniFinsh()
        {
            RegisterEventHandler();

            nodataObjGo.SetActive(MonoSingleton<GDYManager_XL>.Instance.scoreRecordsLength == 0);
            scrollListGo.SetActive(MonoSingleton<GDYManager_XL>.Instance.scoreRecordsLength != 0);
            // Reloads only while DDZUIMgr reports this window as active.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIGDYScoreRecordView_XL>())
            {
                StartCoroutine(updateScrollListView());
            }
        }

        private void RegisterEventHandler()
        {
            if (registerNum > 0)
                return;

            EventCenter.Instance.Register(NWGameEventOpt.UPDATE_SCORE_SHEET, RefreshList);
            registerNum++;
        }

        private void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(NWGameEventOpt.UPDATE_SCORE_SHEET, RefreshList);
            registerNum = 0;
        }

        private void RefreshList()
        {
            // Returns when nodataObjGo is not set, for example before initView has assigned it.
            if (!nodataObjGo)
                return;

            nodataObjGo.SetActive(MonoSingleton<GDYManager_XL>.Instance.scoreRecordsLength == 0);
            scrollListGo.SetActive(MonoSingleton<GDYManager_XL>.Instance.scoreRecordsLength != 0);
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIGDYScoreRecordView_XL>())
            {
                StartCoroutine(updateScrollListView());
            }

            curCoin.text = "本局当前金币：<color=#FF0000>" + MonoSingleton<GDYManager_XL>.Instance.currentCoin + "</color>";
            // The background widens by 20 per character of the coin string. For example, "12345"
            // gives 290 + 100 = 390 wide and 48 high.
            coinBgTrans.sizeDelta = new Vector2(290 + MonoSingleton<GDYManager_XL>.Instance.currentCoin.Length * 20, 48);
        }

        private void RegisterBtnClickEvent()
        {
            // The window closes in the sound's callback, after the close effect, not on the click
            // itself.
            btn_close.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoiceWithCallback("effect_btn_close", () =>
                {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGDYScoreRecordView_XL>();
                });
            });
            Button_mask.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoiceWithCallback("effect_btn_close", () =>
                {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGDYScoreRecordView_XL>();
                });
            });
        }

        private void SetOriCotentTextPosition()
        {
            scrollListGo.GetComponent<ScrollRect>().normalizedPosition = Vector2.one;
        }

        /// <summary>
        /// The first call waits on CoLoadAsync and reloads in its callback once the prefab and cell
        /// component are cached. Later calls reload at once.
        /// </summary>
        private IEnumerator updateScrollListView()
        {
            if (cellPrefab == null)
            {
                //加载
                yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(cellPrefabPath, typeof(GameObject), (pref) =>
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

        #region LISTVIEW
        /// <summary>
        /// Returns 0 until enCellViewComponent is set, so a reload before the prefab loads shows no
        /// cells.
        /// </summary>
        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            if (!enCellViewComponent)
                return 0;

            return MonoSingleton<GDYManager_XL>.Instance.scoreRecordsLength;
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            return 80;
        }

        /// <summary>
        /// Cells run newest first: with 5 score strings, cellIndex 0 reads entry 4 and cellIndex 4
        /// reads entry 0. On an exception the index is logged and the cell is still returned.
        /// </summary>
        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            GDYScoreRecordItemView cellView = scroller.GetCellView(enCellViewComponent) as GDYScoreRecordItemView;

            cellView.name = "Cell " + dataIndex.ToString();

            try
            {
                var cnt = MonoSingleton<GDYManager_XL>.Instance.scoreString.Count - 1;

                cellView.SetData(MonoSingleton<GDYManager_XL>.Instance.scoreString[cnt - cellIndex]);
            }
            catch (System.Exception)
            {
                QDebug.LogError("GetCellView cellIndex= " + cellIndex.ToString());
            }

            return cellView;
        }

        #endregion LISTVIEW
    }
}
