/*
 * Shows the Balinko leaderboard window. An EnhancedScroller lists every entry of
 * ActivityBalinkoMgr.rankInfo, and a separate row shows the player's own rank. Both use
 * BalinkoRankCell: list rows are recycled from the CapsuleToysRankCell template, and the own-rank
 * row gets the component added to ui_item in Awake. A click on a reward slot in any row arrives as
 * UI_BALINKO_ONCLICKRANKCELL. It places a name and description bubble at the slot, which hides
 * after one second or when the list is pressed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine.Networking;
using UnityEngine.EventSystems;
namespace DDZ.UI
{
    public class UIBalinkoRankView : UIBaseView, IEnhancedScrollerDelegate
    {
        EnhancedScroller ui_content_scroll;
        Transform ui_item;
        Button ui_btn_close;
        Transform ui_node_qipao;
        Text ui_qipao_name;
        Text ui_text_qipao;
        BalinkoRankCell rankCell;
        BalinkoRankCell myRank;
        public override void initView()
        {
            base.initView();
            ui_content_scroll = transform.Find("bg/ui_content_scroll").GetComponent<EnhancedScroller>();
            ui_item = transform.Find("bg/ui_item");
            ui_btn_close = transform.Find("bg/ui_btn_close").GetComponent<Button>();
            ui_node_qipao = transform.Find("bg/ui_node_qipao");
            ui_qipao_name = transform.Find("bg/ui_node_qipao/Image/ui_qipao_name").GetComponent<Text>();
            ui_text_qipao = transform.Find("bg/ui_node_qipao/Image/ui_text_qipao").GetComponent<Text>();
            rankCell = transform.Find("bg/CapsuleToysRankCell").GetComponent<BalinkoRankCell>();
        }
        /// <summary>
        /// Uses fields filled by initView, so initView has to run before this. The added
        /// BalinkoRankCell looks up its children under ui_item.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            ui_btn_close.onClick.AddListener(OnbtnCloseClicked);

            myRank = ui_item.gameObject.AddComponent<BalinkoRankCell>();
            EventTriggerListener.GetListener(ui_content_scroll.gameObject).onPointerDown += OnScroll;
        }

        /// <summary>
        /// The own-rank row is refilled on every enable, so it shows the manager's data at the time
        /// the window opens.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            UpdateUI();
            ui_content_scroll.Delegate = this;
        }

        public override void OnAddListener()
        {
            base.OnAddListener();
            EventCenter.Instance.Register(UIEventType.UI_BALINKO_ONCLICKRANKCELL, OnClickRankCell);
        }

        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
            EventCenter.Instance.Unregister(UIEventType.UI_BALINKO_ONCLICKRANKCELL, OnClickRankCell);
        }

        void UpdateUI()
        {
            MarblesRankInfoResult rankInfo = Singleton<ActivityBalinkoMgr>.Instance.rankInfo;
            // The reward tier is matched to the player's own rank. With no match, the row shows
            // its description text instead of rewards.
            var rewardInfo = rankInfo.rewardsinfo.Find(i => i.rank == rankInfo.rankinfo.myRank.rank.rank);
            myRank.SetData(rankInfo.rankinfo.myRank.rank, rewardInfo);
        }

        void OnbtnCloseClicked()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBalinkoRankView>();
        }

        /// <summary>
        /// Assumes the payload is a BalinkoRankCell.CellData. The listener is registered only
        /// between OnAddListener and OnRemoveListener.
        /// </summary>
        void OnClickRankCell(object obj)
        {
            BalinkoRankCell.CellData cellData = obj as BalinkoRankCell.CellData;
            ShowItemTip(cellData.pos, cellData.itemId);
        }

        /// <summary>
        /// Pending auto-hide timer for the bubble, kept so that a new tip or a press on the list
        /// can cancel it.
        /// </summary>
        private TimeEvent timeEvent;
        private void ShowItemTip(Vector3 pos, string itemId)
        {
            ui_node_qipao.gameObject.SetActiveEx(true);
            ui_node_qipao.position = pos;

            // Name and description are updated only when the config entry and field exist;
            // otherwise the bubble keeps its previous text.
            if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("item", out var item, itemId))
            {
                if (item.TryGetString(out var display_name, "name"))
                {
                    ui_qipao_name.text = display_name;
                }

                if (item.TryGetString(out var desc, "desc"))
                {
                    ui_text_qipao.text = desc;
                }
            }

            // Cancels an earlier hide timer so a quick second click gets a full second of display.
            if (timeEvent != null)
            {
                Timer.DestroyTimer(timeEvent);
                timeEvent = null;
            }

            timeEvent = Timer.DelayCallBack(1f, _ =>
            {
                // Unity's destroyed-object check skips the hide if the bubble is gone before the
                // timer fires.
                if (ui_node_qipao)
                {
                    ui_node_qipao.gameObject.SetActiveEx(false);
                }

                timeEvent = null;
            });
        }

        /// <summary>
        /// A pointer press on the scroller cancels the timer and hides the bubble at once.
        /// </summary>
        private void OnScroll(GameObject go, PointerEventData e)
        {
            if (timeEvent != null)
            {
                Timer.DestroyTimer(timeEvent);
                timeEvent = null;
            }

            ui_node_qipao.gameObject.SetActiveEx(false);
        }
        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            BalinkoRankCell cellView = scroller.GetCellView(rankCell) as BalinkoRankCell;
            cellView.gameObject.SetActiveEx(true);
            cellView.SetData(dataIndex);
            return cellView;
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            // Every row has the same fixed height, whatever its index.
            return 116;
        }

        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            return Singleton<ActivityBalinkoMgr>.Instance.rankInfo.rankinfo.ranks.Count;
        }
    }
}
