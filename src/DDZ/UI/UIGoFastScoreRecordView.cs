/*
 * Popup that lists the go-fast score records in an EnhancedScroller and shows the current round's
 * coin total above them. initView finds the child objects, makes this view the scroller's delegate
 * and does a first refresh. AniFinsh and the GoFastDayColumeChanged event both switch between the
 * no-data object and the list, and they reload the list through a coroutine that loads the cell
 * prefab once and then reuses it. Cells read GoFastChipManager.scoreString newest first. The close
 * button and the background mask both close the window after the close sound plays.
 */
using DDZ.EnhancedUI.EnhancedScroller;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIGoFastScoreRecordView : UIAniBaseView, IEnhancedScrollerDelegate
    {
        const string cellPrefabPath = "UI/Prefabs/Common/GoFast/GoFastScoreRecordCell.prefab";
        private Button btn_close;

        private GameObject scrollListGo;
        private EnhancedScroller scrollList;
        public EnhancedScrollerCellView enCellViewComponent;
        private GameObject nodataObjGo;
        
        private Text curCoin;//当前金币
        private object cellPrefab;
        private object cellPrefabZhulu;
        private Button Button_mask;
        private RectTransform coinBgTrans;
        
        /// <summary>
        /// OnEnable and AniFinsh both call RegisterEventHandler, and this counter keeps the event
        /// from being registered twice; unregistering sets it back to 0.
        /// </summary>
        private int registerNum;
        public override void initView()
        {
            base.initView();

            Transform root = this.transform.Find("ContentRoot");
            scrollListGo = root.Find("scrollList").gameObject;
            scrollList = scrollListGo.GetComponent<EnhancedScroller>();
            scrollList.Delegate = this;

            curCoin = root.Find("curCoin").GetComponent<Text>();
            nodataObjGo = root.Find("noData").gameObject;
            btn_close = root.Find("UIWindowMiddleBg/bg/btn_close").GetComponent<Button>();
            Button_mask = transform.Find("BgRoot/Image").GetComponent<Button>();
            coinBgTrans = root.Find("curCoinBg").GetComponent<RectTransform>();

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
            // Scrolls the list back to the top, so the window opens at the top again next time.
            SetOriCotentTextPosition();
        }
        protected override void AniFinsh()
        {
            RegisterEventHandler();
            nodataObjGo.SetActive(
                MonoSingleton<GoFastChipManager>.Instance.scoreRecordsLength == 0);
            scrollListGo.SetActive(
                MonoSingleton<GoFastChipManager>.Instance.scoreRecordsLength != 0);

            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIGoFastScoreRecordView>())
            {
                StartCoroutine(updateScrollListView());
            }
        }
        private void RegisterEventHandler()
        {
            if (registerNum > 0)
                return;
            EventCenter.Instance.Register(EventId.GoFastDayColumeChanged, RefreshList);
            registerNum++;
        }
        private void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(EventId.GoFastDayColumeChanged, RefreshList);
            registerNum = 0;
        }
        private void RefreshList()
        {
            // The event can arrive before initView has found the children, and in that case the
            // refresh is skipped.
            if (!nodataObjGo)
                return;

            nodataObjGo.SetActive(
                MonoSingleton<GoFastChipManager>.Instance.scoreRecordsLength == 0);
            scrollListGo.SetActive(
                MonoSingleton<GoFastChipManager>.Instance.scoreRecordsLength != 0);

            // The coroutine is started only while the window is active, because Unity cannot start
            // coroutines on an inactive object.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIGoFastScoreRecordView>())
            {
                StartCoroutine(updateScrollListView());
            }

            curCoin.text = "本局当前金币：<color=#FF0000>" + MonoSingleton<GoFastChipManager>.Instance.currentCoin + "</color>";
            // The background widens by 20 per character of the coin text, for example "12345"
            // gives 290 + 100 = 390 by 48.
            coinBgTrans.sizeDelta = new Vector2(290 + MonoSingleton<GoFastChipManager>.Instance.currentCoin.Length * 20, 48);
        }
        private void RegisterBtnClickEvent()
        {
            /*
            * 注册按键事件
            */
            btn_close.onClick.AddListener(() => SoundMgr.Instance.PlayVoiceWithCallback("effect_btn_close", () =>
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGoFastScoreRecordView>(true);
            }));

            Button_mask.onClick.AddListener(() => SoundMgr.Instance.PlayVoiceWithCallback("effect_btn_close", () =>
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGoFastScoreRecordView>(true);
            }));
        }
        private void SetOriCotentTextPosition()
        {
            scrollListGo.GetComponent<ScrollRect>().normalizedPosition = Vector2.one;
        }

        IEnumerator updateScrollListView()
        {
            // The prefab is loaded asynchronously only the first time and cached. Each later
            // refresh only reloads the scroller.
            if (cellPrefab == null)
            {
                yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(cellPrefabPath, typeof(GameObject),
                    pref =>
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

        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            // The list reports no cells until the prefab's cell view is known, so a reload that
            // runs early draws nothing.
            if (!enCellViewComponent)
                return 0;
            return MonoSingleton<GoFastChipManager>.Instance.scoreRecordsLength;
        }
        
        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            // Every row has a fixed height of 80.
            return 80;
        }
        
        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            var cellView = scroller.GetCellView(enCellViewComponent) as GoFastScoreRecordItemView;
            cellView.name = "Cell " + dataIndex.ToString();

            try
            {
                // Rows are read back to front. With 5 entries, cellIndex 0 reads scoreString[4]
                // and cellIndex 4 reads scoreString[0]. If the index falls outside the list, the
                // error is logged and the cell is returned without new data.
                var countNum = MonoSingleton<GoFastChipManager>.Instance.scoreString.Count - 1;
                cellView.SetData(MonoSingleton<GoFastChipManager>.Instance.scoreString[countNum - cellIndex]);
            }
            catch (Exception)
            {
                QDebug.LogError("GetCellView cellIndex= " + cellIndex.ToString());
            }
            return cellView;
        }
    }
}
