/*
 * Shows the endgame level selection as pages in an EnhancedScroller. initView reads the level
 * count and progress from CanjuMgr, then starts a coroutine that loads four prefabs one after
 * another. Once loaded, the coroutine makes this view the scroller's delegate and calls
 * InitLevelsInfo, which works out the page count and scrolls to the selected level. Each page
 * holds up to 8 levels and alternates between two cell prefabs, and one extra cell at the end uses
 * the end prefab. While enabled, the view listens for ENTER_CANJU_GAME and swaps itself for the
 * table window.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DDZ.UI;
using DDZ.EnhancedUI;
using DDZ.EnhancedUI.EnhancedScroller;

namespace DDZ.UI
{
    public class UICanjuLevelSelView : UIBaseView, IEnhancedScrollerDelegate
    {

        private string prefabLevelNodePath = "UI/Prefabs/View/Canju/CJLevelNode.prefab";
        private string prefabScrollItem1 = "UI/Prefabs/View/Canju/CJScrollItem1.prefab";
        private string prefabScrollItem2 = "UI/Prefabs/View/Canju/CJScrollItem2.prefab";
        private string prefabScrollItemEnd = "UI/Prefabs/View/Canju/CJScrollItemEnd.prefab";
        /// <summary>
        /// Stays -1 until initView copies MaxLevelNum; GetCellView uses it to size the last page.
        /// </summary>
        private int levelCount = -1;
        /// <summary>
        /// The CurLevelId progress value, passed to every page so it can mark reached levels.
        /// </summary>
        private int compLevelCount = -1;
        private List<Transform> allLevelNodes = new List<Transform>();

        private Button btn_back;
        private Button btn_rule;
        private GameObject levelNode = null;
        private GameObject scrollItem1 = null;
        private GameObject scrollItem2 = null;
        private GameObject scrollItemEnd = null;
        private bool initComp = false;
        private int curLvIdx = 0;
        private int curLvIdxL = 0;
        private EnhancedScroller scrollList;
        private int _maxPageCount;
        
        /// <summary>
        /// Filled in InitLevelsInfo from the loaded prefabs; GetCellView passes them to the
        /// scroller as templates.
        /// </summary>
        public EnhancedScrollerCellView enCellViewComponent1;
        public EnhancedScrollerCellView enCellViewComponent2;
        public EnhancedScrollerCellView enCellViewComponentEnd;

        public override void initView()
        {
            base.initView();
            levelCount = MonoSingleton<CanjuMgr>.Instance.MaxLevelNum;
            compLevelCount = MonoSingleton<CanjuMgr>.Instance.CurLevelId;
            StartCoroutine(LoadPrefabs());
            RegisterButtonsEvent();

            // The coroutine stops at its first yield, so this assignment happens before
            // LoadPrefabs reaches the line that sets the Delegate.
            scrollList = transform.Find("ScrollLevels").GetComponent<EnhancedScroller>();   
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Registering in OnEnable and unregistering in OnDisable keeps EnterTable tied to the
            // view being active.
            RegisterEventHandler();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEventHandler();
        }

        void RegisterButtonsEvent()
        {
            btn_back = UITools.GetChild("btn_back", this.transform).GetComponent<Button>();
            btn_back.onClick.AddListener(CloseWindow);

            btn_rule = UITools.GetChild("btn_rule", this.transform).GetComponent<Button>();
            btn_rule.onClick.AddListener(ShowCanjuRule);
        }

        private void RegisterEventHandler()
        {
            EventCenter.Instance.Register(ENUM_SSS_EVENT.ENTER_CANJU_GAME, new EventCenter.EventObjectHandler(EnterTable));
        }

        private void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(ENUM_SSS_EVENT.ENTER_CANJU_GAME, new EventCenter.EventObjectHandler(EnterTable));
        }

        IEnumerator LoadPrefabs()
        {
            
            // Loads run in sequence; each callback stores the asset cast to GameObject, which is
            // null if the cast fails.
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(prefabLevelNodePath, typeof(GameObject),
                (pref) => { levelNode = (pref as GameObject); });

            

            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(prefabScrollItem1, typeof(GameObject),
                (pref) =>
                {
                    scrollItem1 = (pref as GameObject);

                });

            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(prefabScrollItem2, typeof(GameObject),
                (pref) =>
                {
                    scrollItem2 = (pref as GameObject);
       
                });

            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(prefabScrollItemEnd, typeof(GameObject),
                (pref) =>
                {
                    scrollItemEnd = (pref as GameObject);
       
                });
            
            // The delegate is set only after all loads and a frame end, so the scroller asks for
            // cells only once the prefabs are in place.
            yield return new WaitForEndOfFrame();
            scrollList.Delegate = this;
            InitLevelsInfo();
        }
        
        private void InitLevelsInfo()
        {
            // Retries itself by name every 0.1 seconds until these three prefabs are loaded.
            if (levelNode == null || scrollItem1 == null || scrollItem2 == null)
            {
                Invoke("InitLevelsInfo", 0.1f);
                return;
            }
            var levelsView = UITools.GetChild("ScrollLevels", this.transform);
            var content = UITools.GetChild("Content", levelsView);

            // With 50 levels, (48)/8+1 gives 7 pages; with 10 levels, 8/8+1 gives 2; with 9
            // levels, 7/8+1 gives 1.
            _maxPageCount = (levelCount - 2) / 8 + 1;

            enCellViewComponent1 = scrollItem1.GetComponent<EnhancedScrollerCellView>();
            enCellViewComponent2 = scrollItem2.GetComponent<EnhancedScrollerCellView>();
            enCellViewComponentEnd = scrollItemEnd.GetComponent<EnhancedScrollerCellView>();
            
            // The float cast keeps this a fraction instead of integer division, so selected level
            // 25 of 50 scrolls to 0.5.
            scrollList.ReloadData(MonoSingleton<CanjuMgr>.Instance.CurSelLevel / (float) levelCount);
        }

        //开始游戏
        private void EnterTable(object msg)
        {
            // This view always closes. The table opens only if it is not already active, and
            // ENTER_GAME is sent first. Once the table window exists, the callback tracks the
            // click and passes msg to RefreshTableInfo.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UICanjuLevelSelView>(true);
            if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableCanju>())
            {
                EventCenter.Instance.SendEvent(ENUM_SSS_EVENT.ENTER_GAME);
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITableCanju>((obj) =>
                {
                    MonoSingleton<GAHelper>.Instance.TrackClickIntegrationSuccess(GAHelper.GAEventName.cjendgameclick,"endgameId",MonoSingleton<CanjuMgr>.Instance.CurSelLevel);
                    (obj as UITableCanju).RefreshTableInfo(msg);
                });
            }
        }

        private void CloseWindow()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_close");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UICanjuLevelSelView>(true);
            // ReturnView picks the previous screen; lobby and any unlisted value both open the
            // lobby.
            switch (MonoSingleton<CanjuMgr>.Instance.ReturnView)
            {
                case CanjuMgr.CanjuReturnView.mode:
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIModeView>();
                    break;
                case CanjuMgr.CanjuReturnView.newCanju:
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DDZCanjuLevelSelView>();
                    break;
                case CanjuMgr.CanjuReturnView.lobby:
                default:
                    MonoSingleton<LobbyMgr>.Instance.OpenLobbyView();
                    
                    break;
            }
            
        }

        private void ShowCanjuRule()
        {
            // Returns early with no click sound if the rule window is already open, so it is never
            // opened twice.
            if(MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UICanjuRule>())
                return;
            SoundMgr.Instance.PlayVoice("effect_btn_click");
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICanjuRule>();
        }

        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            // One cell for each page plus the trailing end cell.
            return _maxPageCount + 1;
        }
        
        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            // Every cell, including the end cell, has the same fixed size.
            return 650;
        }
        
        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            EnhancedScrollerCellView cellView = null;
            //最后一页显示最后一关
            if (dataIndex == _maxPageCount)
            {
                cellView = enCellViewComponentEnd;
                
                return scroller.GetCellView(cellView);
            }
            
            // Even pages use the first prefab and odd pages the second, so pages alternate in
            // look.
            cellView = dataIndex % 2 == 0 ? enCellViewComponent1 : enCellViewComponent2;
            
            CJScrollItemView cellItem = scroller.GetCellView(cellView) as CJScrollItemView;
            
            // A readable cell name such as "Cell 3___False" for page 3.
            cellItem.name = "Cell " + dataIndex + "___" + (dataIndex % 2 == 0);
            try
            {
                int itemCount = 8;
                // Only the last page can hold fewer or more than 8. With 50 levels and 7 pages,
                // page 6 gets 50 − 48 = 2.
                if (dataIndex == _maxPageCount - 1)
                {
                    itemCount = levelCount - dataIndex * 8;
                }

                cellItem.SetShow(dataIndex, itemCount, compLevelCount, levelCount, false);
            }
            catch ( System.Exception ex)
            {
                // A failing SetShow is logged and the cell is still returned, so one bad page does
                // not stop scrolling.
                QDebug.LogError("GetCellView cellIndex= " + cellIndex + " :::::::: "+ ex);
            }
            return cellItem;
        }

    }
}
