/*
 * Popup that lists rewards just received in the Balinko game. InitViewByData takes the reward list
 * from ViewData, and SetView splits it. Entries with item id "user:chip" are summed into the gold
 * counter, and each other entry gets its own clone of the ui_item template in the scroll content.
 * Clicking a clone shows a tip with the item's icon, name and description at that clone, then
 * hides it after one second. The OK button raises UI_BALINKO_BACKFROMSHOWREWARDS and closes the
 * window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace DDZ.UI
{
    public class UIBalinkoShowRewardsView : UIBaseView
    {
        Text ui_gold_count;
        Button ui_btn_ok;
        RectTransform ui_content;
        Transform ui_item;
        Transform ui_tips_node;
        Image ui_image_reward_icon;
        Text ui_text_reward_name;
        Text ui_text_reward_description;
        TimeEvent timeEvent;
        /// <summary>
        /// Payload passed to InitViewByData. rewards must be non-null, because SetView reads its
        /// Count.
        /// </summary>
        public class ViewData : UIBaseViewData
        {
            public List<RewardItem> rewards;

            public override void ClearData()
            {

            }
        }

        /// <summary>
        /// Unlike the rank cells, this slot raises no global event. It reports its world position
        /// through onClick, which the owning view sets.
        /// </summary>
        public class ItemNode
        {
            public Action<Vector3> onClick;

            private GameObject resGo;


            private Button btnRoot;

            private Image imgBg;

            private Image imgIcon;

            private Text txtNum;

            /// <summary>
            /// Expects a Button on the root and children img_bg_1, img_icon and text_count_1.
            /// </summary>
            public ItemNode(Transform item)
            {
                resGo = item.gameObject;

                btnRoot = item.GetComponent<Button>();

                imgBg = item.Find("img_bg_1").GetComponent<Image>();
                imgIcon = item.Find("img_icon").GetComponent<Image>();
                txtNum = item.Find("text_count_1").GetComponent<Text>();

                btnRoot.onClick.AddListener(OnClick);
            }

            public void SetActive(bool active)
            {
                GameObjectEx.SetActiveEx(resGo, active);
            }

            public void SetData(string itemId, long count)
            {
                GameCommon.LoadItemQualityBgByItemId(imgBg, itemId, count);
                GameCommon.LoadImageByItemId(imgIcon, "item", itemId, "imagePath");
                txtNum.text = GameCommon.ConvertLongNum2DisplayStr(count);
            }

            private void OnClick()
            {
                onClick?.Invoke(resGo.transform.position);
            }
        }

        public override void initView()
        {
            base.initView();
            ui_gold_count = transform.Find("root/image/Image (1)/ui_gold_count").GetComponent<Text>();
            ui_btn_ok = transform.Find("root/image/ui_btn_ok").GetComponent<Button>();
            ui_content = transform.Find("root/Scroll View/Viewport/ui_content").GetComponent<RectTransform>();
            ui_item = transform.Find("root/Scroll View/Viewport/ui_content/ui_item");
            ui_tips_node = transform.Find("root/ui_tips_node");
            ui_image_reward_icon = transform.Find("root/ui_tips_node/Image_tips_bg/ui_image_reward_icon").GetComponent<Image>();
            ui_text_reward_name = transform.Find("root/ui_tips_node/Image_tips_bg/ui_text_reward_name").GetComponent<Text>();
            ui_text_reward_description = transform.Find("root/ui_tips_node/Image_tips_bg/ui_text_reward_description").GetComponent<Text>();
        }

        protected override void Awake()
        {
            base.Awake();
            ui_btn_ok.onClick.AddListener(OnbtnOkClicked);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
        }

        /// <summary>
        /// viewData must be a ViewData, since the cast gives null for any other type.
        /// </summary>
        public override void InitViewByData(UIBaseViewData viewData)
        {
            base.InitViewByData(viewData);
            this.lisReward = (viewData as ViewData).rewards;
            SetView();
        }

        List<RewardItem> lisReward;

        void SetView()
        {
            var _this = this;
            var _rewards = new List<RewardItem>();
            long gold = 0;
            // Walks the list backwards, so kept rewards end up in reverse order; for example, [A,
            // chip 100, B, chip 50] gives gold 150 and slots B then A.
            for (int i = lisReward.Count - 1; i >= 0; i--)
            {
                if (lisReward[i].itemId == "user:chip")
                {
                    gold += lisReward[i].count;
                }
                else
                {
                    _rewards.Add(lisReward[i]);
                }
            }

            ui_gold_count.text = GameCommon.ConvertLongNum2DisplayStr(gold);

            for (int i = 0; i < _rewards.Count; i++)
            {
                // A copy of i for the lambda. Capturing i itself would leave every handler reading
                // the loop's final value.
                int index = i;
                ItemNode item = new ItemNode(GameObject.Instantiate(ui_item, ui_item.parent));
                item.SetActive(true);
                item.SetData(_rewards[i].itemId, _rewards[i].count);
                item.onClick = pos =>
                {
                    ui_tips_node.gameObject.SetActiveEx(true);
                    ui_tips_node.position = pos;
                    var itemId = _rewards[index].itemId;
                    GameCommon.LoadImageByItemId(_this.ui_image_reward_icon, "item", itemId, "imagePath");
                    // Name and description change only when the config entry and field exist;
                    // otherwise the tip keeps the text from the previous click, while the icon is
                    // always reloaded.
                    if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("item", out var itemData, itemId))
                    {
                        if (itemData.TryGetString(out var name, "name"))
                        {
                            _this.ui_text_reward_name.text = name;
                        }
                        if (itemData.TryGetString(out var desc, "desc"))
                        {
                            _this.ui_text_reward_description.text = desc;
                        }
                    }
                    // Cancels the previous hide timer so each click gets a full second before the
                    // tip closes.
                    if (_this.timeEvent != null)
                    {
                        Timer.DestroyTimer(_this.timeEvent);
                    }
                    _this.timeEvent = Timer.DelayCallBack(1f, _ =>
                    {
                        ui_tips_node.gameObject.SetActiveEx(false);
                    });
                };
            }

            // Content width is 140 per slot with a floor of 800: 3 slots give 800, and 7 give 980.
            ui_content.sizeDelta = new Vector2(Math.Max(800, _rewards.Count * 140), ui_content.sizeDelta.y);

            SoundMgr.Instance.PlayVoice("congratulation");
            SoundMgr.Instance.PlayVoice("RewardChip");
        }

        void OnbtnOkClicked()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            EventCenter.Instance.SendEvent(UIEventType.UI_BALINKO_BACKFROMSHOWREWARDS);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBalinkoShowRewardsView>();
        }
    }
}
