/*
 * Window for the Balinko reward track. A scrolling list has one row per entry in normalRewards,
 * with the paid entry at the same index, alongside a progress bar toward the next tier, claim and
 * buy buttons, and a short-lived item tip. All data comes from
 * ActivityBalinkoMgr.Instance.battleRwsInfo. RefreshUI recomputes the buttons and progress, then a
 * coroutine binds or refreshes the scroller and scrolls to the first active row. RefreshUI runs on
 * enable and whenever the track-info success event fires. A buy success for the shown product
 * requests that info again, and closing requests marbles info.
 */
using System;
using System.Collections;
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIBalinkoZhanlingView : UIBaseView, IEnhancedScrollerDelegate
    {
        // UI组件声明
        private UnityEngine.UI.Button ui_btn_close;
        private EnhancedScroller ui_content_scroll;
        private UnityEngine.UI.Button ui_btn_ok;
        private UnityEngine.UI.Button ui_btn_buy;
        private Text ui_price;
        private Transform ui_img_tips;
        private Text ui_tips;
        private Transform ui_Img_node;
        private Text ui_times;
        private RectTransform ui_progress;
        private Text ui_text_progress;
        private Text ui_index;
        private Transform ui_tips_node;
        private Image ui_image_reward_icon;
        private Text ui_text_reward_name;
        private Text ui_text_reward_description;
        /// <summary>
        /// Row template handed to the scroller, which creates or recycles cells from it.
        /// </summary>
        private BalinkoZhanlingCell zhanlingCell;
        // 缓存布尔值
        private bool isPay;
        
        //计时器
        private TimeEvent timeEvent;

        // UI初始化
        public override void initView()
        {
            base.initView();

            ui_btn_close = transform.Find("bg/ui_btn_close").GetComponent<UnityEngine.UI.Button>();
            ui_content_scroll = transform.Find("bg/ui_content_scroll").GetComponent<EnhancedScroller>();
            ui_btn_ok = transform.Find("bg/Image3/ui_btn_ok").GetComponent<UnityEngine.UI.Button>();
            ui_btn_buy = transform.Find("bg/Image3/ui_btn_buy").GetComponent<UnityEngine.UI.Button>();
            ui_price = transform.Find("bg/Image3/ui_btn_buy/ui_price").GetComponent<Text>();
            ui_img_tips = transform.Find("bg/Image3/ui_btn_buy/ui_img_tips");
            ui_tips = transform.Find("bg/Image3/ui_btn_buy/ui_img_tips/ui_tips").GetComponent<Text>();
            ui_Img_node = transform.Find("bg/ui_Img_node");
            ui_times = transform.Find("bg/ui_Img_node/ui_times").GetComponent<Text>();
            ui_progress = transform.Find("bg/ui_Img_node/Image/ui_progress").GetComponent<RectTransform>();
            ui_text_progress = transform.Find("bg/ui_Img_node/Image/ui_text_progress").GetComponent<Text>();
            ui_index = transform.Find("bg/ui_Img_node/Image/Image/ui_index").GetComponent<Text>();
            ui_tips_node = transform.Find("bg/ui_tips_node");
            ui_image_reward_icon = transform.Find("bg/ui_tips_node/Image_tips_bg/ui_image_reward_icon").GetComponent<Image>();
            ui_text_reward_name = transform.Find("bg/ui_tips_node/Image_tips_bg/ui_text_reward_name").GetComponent<Text>();
            ui_text_reward_description = transform.Find("bg/ui_tips_node/Image_tips_bg/ui_text_reward_description").GetComponent<Text>();
            zhanlingCell = transform.Find("bg/BalinkoZhanLingCell").GetComponent<BalinkoZhanlingCell>();
        }

        // Awake事件
        protected override void Awake()
        {
            base.Awake();
            // Listeners are added in Awake, which depends on initView having already filled these
            // fields.
            ui_btn_close.onClick.AddListener(OnbtnCloseClicked);
            ui_btn_ok.onClick.AddListener(OnbtnOkClicked);
            ui_btn_buy.onClick.AddListener(OnbtnBuyClicked);
        }

        // OnEnable事件
        protected override void OnEnable()
        {
            base.OnEnable();
            RefreshUI();
        }

        // 绑定事件
        public override void OnAddListener()
        {
            base.OnAddListener();
            // Every event registered here must be unregistered with the same handler in
            // OnRemoveListener.
            EventCenter.Instance.Register(DDZUIEventEnum.DDZUI_BALINKO_ZHANLING_SUCCESS_EVENT, RefreshUI);
            EventCenter.Instance.Register(DDZUIEventEnum.DDZ_UI_BALINKO_ZHANLING_CELL_CLICK, OnClickZhanlingCell);
            EventCenter.Instance.Register(DDZUIEventEnum.DDZUI_BUY_SUCCESS_EVENT, OnBuySuccess);
        }

        // 解除事件
        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
            EventCenter.Instance.Unregister(DDZUIEventEnum.DDZUI_BALINKO_ZHANLING_SUCCESS_EVENT, RefreshUI);
            EventCenter.Instance.Unregister(DDZUIEventEnum.DDZ_UI_BALINKO_ZHANLING_CELL_CLICK, OnClickZhanlingCell);
            EventCenter.Instance.Unregister(DDZUIEventEnum.DDZUI_BUY_SUCCESS_EVENT, OnBuySuccess);
        }

        // 刷新UI
        private void RefreshUI()
        {
            MarblesBattleRwsInfoResult results = ActivityBalinkoMgr.Instance.battleRwsInfo;

            // 暂定整体逻辑
            if ( results.product != null)
            {
                // 显示购买按钮
                ui_price.text = results.product.price + "元解锁";
                ui_btn_buy.gameObject.SetActiveEx(true);

                isPay = false;
            }
            else
            {
                // 隐藏购买按钮
                ui_btn_buy.gameObject.SetActiveEx(false);

                isPay = true;
            }

            bool bReward = false;

            // 免费奖励
            for (int i = 0; i < results.normalRewards.Count; i++)
            {
                if (!bReward)
                {
                    // A state of 1 on a free row, or on a paid row once isPay is true, makes the
                    // OK button visible; that button requests receiving the rewards.
                    if (results.normalRewards[i].state == 1 || (isPay && results.payRewards[i].state == 1))
                    {
                        bReward = true;
                        break;
                    }
                }
            }

            ui_btn_ok.gameObject.SetActiveEx(bReward);

            UpdateProUI();

            // Scrolling runs as a coroutine because it has to wait a frame after the delegate is
            // set or the cells are refreshed.
            StartCoroutine(IEReloadData());
        }

        IEnumerator IEReloadData()
        {
            MarblesBattleRwsInfoResult results = ActivityBalinkoMgr.Instance.battleRwsInfo;

            // 赋值委托
            if (ui_content_scroll.Delegate == null)
            {
                ui_content_scroll.Delegate = this;
            }
            else
            {
                ui_content_scroll.RefreshActiveCellViews();
            }

            int index = 0;
            // Finds the first row where the free or paid entry has rewards with state 1 or 2. If
            // no row matches, index ends at the last row.
            for (int i = 0; i < results.normalRewards.Count; i++)
            {
                index = i;
                if ((results.normalRewards[i].rewards.Count > 0 && (results.normalRewards[i].state == 1 || results.normalRewards[i].state == 2))
                    || (results.payRewards[i].rewards.Count > 0 && (results.payRewards[i].state == 1 || results.payRewards[i].state == 2)))
                {
                    break;
                }
            }

            // If fewer than eight rows remain from index, the list scrolls to its end. For
            // example, with 20 rows a match at 15 leaves 5, so it scrolls to the end, while a
            // match at 3 jumps to row 3.
            if (results.normalRewards.Count - index < 8)
            {
                index = results.normalRewards.Count - 8;
                // Waits one frame so the scroll is set after this frame's delegate binding or
                // refresh.
                yield return null;
                ui_content_scroll.ScrollPosition = ui_content_scroll.ScrollSize;
            }
            else
            {
                yield return null;
                ui_content_scroll.JumpToDataIndex(index);
            }
        }

        private void UpdateProUI()
        {
            MarblesBattleRwsInfoResult results = ActivityBalinkoMgr.Instance.battleRwsInfo;

            int nMarblesNum = results.marblesNum;

            int maxNum = 0;
            int currentGrade = 1;
            int min = 0;

            // Finds the first tier whose threshold num is above marblesNum. That tier's num
            // becomes the target and the previous tier's num the base, or 0 for the first tier.
            for (int i = 0; i < results.normalRewards.Count; i++)
            {
                if (nMarblesNum < results.normalRewards[i].num)
                {
                    maxNum = results.normalRewards[i].num;
                    currentGrade = results.normalRewards[i].grade;

                    if(i <= 0)
                    {
                        break;
                    }

                    min = results.normalRewards[i - 1].num;

                    break;
                }
            }

            // maxNum still being 0 means marblesNum has reached every threshold, so the last two
            // tiers are used; this needs at least two entries.
            if(maxNum == 0)
            {
                int nIndex = results.normalRewards.Count;
                maxNum = results.normalRewards[nIndex - 1].num;
                currentGrade = results.normalRewards[nIndex - 1].grade > 0 ? results.normalRewards[nIndex - 1].grade : 1;

                min = results.normalRewards[nIndex - 2].num;
            }

            ui_index.text = currentGrade.ToString();

            int denominator = maxNum - min;
            int numerator = nMarblesNum - min;

            // Bar width is 196 times the progress ratio, capped at 1 and never below 15. For tiers
            // 10, 20, 30 and 14 marbles: min 10, max 20, ratio 4/10, width 78.4, text "4/10". With
            // 35 marbles, the last-tier branch gives "15/10" and a full bar.
            ui_progress.sizeDelta = new Vector2(Mathf.Max(196 * Mathf.Min(1, numerator * 1.0f / denominator), 15), ui_progress.sizeDelta.y);

            ui_text_progress.text = string.Format("{0}/{1}", numerator, denominator);
        }

        private void OnbtnCloseClicked()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBalinkoZhanlingView>(true);

            // Closing requests fresh marbles info from the manager.
            ActivityBalinkoMgr.Instance.ReqMarblesInfo();
        }

        private void OnbtnOkClicked()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            ActivityBalinkoMgr.Instance.ReqReceiveMarblesBattleRws();
        }

        private void OnbtnBuyClicked()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");

            var productInfo = ActivityBalinkoMgr.Instance.battleRwsInfo.product;
            // Reads product without a null check, which relies on the button being visible only
            // when RefreshUI found a product.
            StoreMgr.Instance.BuyProduct( productInfo.buy_type, productInfo.id,productInfo.price, productInfo.name, "1");
        }

        /// <summary>
        /// 显示奖励物品Tip
        /// </summary>
        private void OnClickZhanlingCell( object obj)
        {
            // The event payload is expected to be a BalinkoZhanlingCell.CellData carrying the
            // clicked item's position and id.
            BalinkoZhanlingCell.CellData data = obj as BalinkoZhanlingCell.CellData;
            ShowItemTip(data.pos, data.itemId);
        }

        private void ShowItemTip(Vector3 pos,  string itemId)
        {
            ui_tips_node.gameObject.SetActiveEx(true);
            ui_tips_node.position = pos;
            ui_image_reward_icon.LoadImageByItemId("item", itemId, "imagePath");
            BaseConfigItem config;
            // The name and description are only overwritten when the item config and its fields
            // exist; otherwise the previous tip's text stays.
            if (ConfigFormMgr.Instance.TryGetConfigItem("item", out config, itemId))
            {
                if (config.TryGetString(out string itemName, "name"))
                {
                    ui_text_reward_name.text = itemName;
                }

                if (config.TryGetString(out string itemDesc, "desc"))
                {
                    ui_text_reward_description.text = itemDesc;
                }
            }
            // Cancels any earlier hide timer, so a tip shown in quick succession is not hidden
            // early by the previous one.
            if (timeEvent != null)
            {
                Timer.DestroyTimer(timeEvent);
            }
            timeEvent = Timer.DelayCallBack(1, delegate
            {
                ui_tips_node.gameObject.SetActiveEx(false);
            });
        }

        // 购买成功事件
        private void OnBuySuccess(string productId)
        {
            var product = ActivityBalinkoMgr.Instance.battleRwsInfo.product;
            // Purchases of other products are ignored; a match re-requests track info, whose
            // success event triggers RefreshUI.
            if(product != null && productId == product.id)
            {
                ActivityBalinkoMgr.Instance.ReqMarblesBattleRwsInfo();
            }
        }

        #region 滑动

        /// <summary>
        /// 滑动渲染
        /// </summary>
        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // Takes a recycled or new cell built from the zhanlingCell template and fills it by
            // data index.
            BalinkoZhanlingCell cellView =  scroller.GetCellView(zhanlingCell) as BalinkoZhanlingCell;
            cellView.gameObject.SetActiveEx(true);
            cellView.SetData(dataIndex);
            return cellView;
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            // Every row is 144 units tall, which the scroller uses for its layout and jump
            // positions.
            return 144;
        }

        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            // One row per free reward tier; the paid list is indexed in parallel elsewhere.
            return ActivityBalinkoMgr.Instance.battleRwsInfo.normalRewards.Count;
        }
        #endregion
    }
}
