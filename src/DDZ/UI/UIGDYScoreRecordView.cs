/*
 * Shows the score records held by GDYManager in an EnhancedScroller, newest first, together with
 * the player's current coins. initView finds the widgets, makes this view the scroller's delegate
 * and refreshes. A refresh switches between the empty-state object and the list by record count.
 * While the window is active, it also loads the cell prefab once asynchronously and reloads the
 * scroller. SCORE_RECORD_UPDATE triggers a refresh while the view is enabled, and both the close
 * button and the background mask close the window after the close sound.
 */
using System.Collections;
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIGDYScoreRecordView : UIAniBaseView,IEnhancedScrollerDelegate
    {
        const string cellPrefabPath = "UI/Prefabs/Common/GDY/GDYScoreRecordCell.prefab";
        Button btn_close;

        GameObject scrollListGo;
        /// <summary>
        /// 列表组件
        /// </summary>
        EnhancedScroller scrollList;
        public EnhancedScrollerCellView enCellViewComponent;

        GameObject nodataObjGo;
        Text curCoin;
        object cellPrefab;
        Button Button_mask;
        RectTransform coinBgTrans;

        /// <summary>
        /// Counts registrations so that OnEnable and AniFinsh, which both call
        /// RegisterEventHandler, add the handler only once; unregistering resets it to zero.
        /// </summary>
        int registerNum = 0;

        public override void initView()
        {
            base.initView();

            Transform contentRoot = transform.Find("ContentRoot");
            scrollListGo = contentRoot.Find("scrollList").gameObject;
            scrollList = scrollListGo.GetComponent<EnhancedScroller>();
            scrollList.Delegate = this;
            curCoin = contentRoot.Find("curCoin").GetComponent<Text>();
            nodataObjGo = contentRoot.Find("noData").gameObject;
            btn_close = contentRoot.Find("UIWindowMiddleBg/bg/btn_close").GetComponent<Button>();
            Button_mask = transform.Find("BgRoot/Image").GetComponent<Button>();
            coinBgTrans = contentRoot.Find("curCoinBg").GetComponent<RectTransform>();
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
            // Scrolls back to the top on disable so the list opens at the top next time.
            SetOriCotentTextPosition();
        }

        /// <summary>
        /// Repeats the list part of RefreshList once the opening animation ends, without touching
        /// the coin text.
        /// </summary>
        protected override void AniFinsh()
        {
            RegisterEventHandler();
            nodataObjGo.SetActive(MonoSingleton<GDYManager>.Instance.scoreRecordsLength == 0);
            scrollListGo.SetActive(MonoSingleton<GDYManager>.Instance.scoreRecordsLength != 0);
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIGDYScoreRecordView>() == true)
            {
                StartCoroutine(updateScrollListView());
            }
        }

        private void RegisterEventHandler()
        {
            if (registerNum > 0)
                return;
            EventCenter.Instance.Register(GDYEvent.SCORE_RECORD_UPDATE, RefreshList);
            registerNum++;
        }
        private void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(GDYEvent.SCORE_RECORD_UPDATE, RefreshList);
            registerNum = 0;
        }

        private void RefreshList()
        {
            // Unity's null check makes a call before initView, or after the object is destroyed,
            // do nothing.
            if (!nodataObjGo)
                return;
            nodataObjGo.SetActive(MonoSingleton<GDYManager>.Instance.scoreRecordsLength == 0);
            scrollListGo.SetActive(MonoSingleton<GDYManager>.Instance.scoreRecordsLength != 0);
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIGDYScoreRecordView>() == true)
            {
                StartCoroutine(updateScrollListView());
            }
            curCoin.text = "本局当前金币：<color=#FF0000>" + MonoSingleton<GDYManager>.Instance.currentCoin + "</color>";
            // The background width grows by 20 per character of the coin string: "12345" gives 290
            // + 5 × 20 = 390 wide, 48 high.
            coinBgTrans.sizeDelta = new Vector2(290 + MonoSingleton<GDYManager>.Instance.currentCoin.Length * 20, 48);
        }

        void RegisterBtnClickEvent()
        {
            btn_close.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoiceWithCallback("effect_btn_close", () =>
                {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGDYScoreRecordView>();
                });
            });
            Button_mask.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoiceWithCallback("effect_btn_close", () =>
                {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGDYScoreRecordView>();
                });
            });
        }

        /// <summary>
        /// 内容回滚到顶部
        /// </summary>
        private void SetOriCotentTextPosition()
        {
            scrollListGo.GetComponent<ScrollRect>().normalizedPosition = Vector2.one;
        }



        IEnumerator updateScrollListView()
        {
            // The first call waits for the asynchronous load and reloads in its callback; later
            // calls reuse the cached prefab and reload at once.
            if(cellPrefab == null)
            {
                yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(cellPrefabPath, typeof(GameObject), (pref) =>
                {
                    cellPrefab = pref;
                    enCellViewComponent = (cellPrefab as GameObject).GetComponent<EnhancedScrollerCellView>();
                    scrollList.ReloadData();
                }, true, false);
            }
            else
            {
                enCellViewComponent = (cellPrefab as GameObject).GetComponent<EnhancedScrollerCellView>();
                scrollList.ReloadData();
            }            

        }

        /// <summary>
        /// Uses Unity's bool conversion of the component, so the scroller gets zero rows until a
        /// prefab exists for GetCellView to build from.
        /// </summary>
        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            if (enCellViewComponent == false)
            {
                return 0;
            }
            return MonoSingleton<GDYManager>.Instance.scoreRecordsLength;
        }

        /// <summary>
        /// 注册滑动列表的CellView的大小改变方法。如果每个cell都是相同大小的，使用滚动控件的属性，只需从这里返回相同的大小，否则，根据dataIndex相应返回不同大小
        /// </summary>
        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            // Every row is 80 units high.
            return 80;
        }

        /// <summary>
        /// 注册获取CellView的方法
        /// </summary>
        /// <returns>返回CellView实例</returns>
        /// <param name="scroller">滑动滚动的组件.</param>
        /// <param name="dataIndex">列表的数据源下标.</param>
        /// <param name="cellIndex">当前显示的物体下标.</param>
        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // The prefab's component must be a GDYScoreRecordItemView for this cast to give a
            // view.
            GDYScoreRecordItemView cellView = scroller.GetCellView(enCellViewComponent) as GDYScoreRecordItemView;
            cellView.name = "Cell " + dataIndex.ToString();
            
            // A bad index or a parse error in SetData is only logged, and the recycled cell is
            // returned showing whatever it held before.
            try
            {
                // Rows are reversed: with 5 entries in scoreString, cellIndex 0 shows entry 4 and
                // cellIndex 4 shows entry 0. The index range comes from scoreString, while the row
                // count comes from scoreRecordsLength.
                int index = MonoSingleton<GDYManager>.Instance.scoreString.Count - 1;
                cellView.SetData(MonoSingleton<GDYManager>.Instance.scoreString[index - cellIndex]);
            }
            catch(System.Exception)
            {
                QDebug.LogError("GetCellView cellIndex= " + cellIndex);
            }

            return cellView;
        }
        
    }
}
