/*
 * Renders one row of the Balinko leaderboard inside an EnhancedScroller: the player's name, lucky
 * score, avatar URL, a rank shown as either a medal image or text, and a strip of reward items.
 * SetData(int) reads the row from ActivityBalinkoMgr's rank list and looks up the reward tier with
 * the same rank. The two-argument SetData then fills the widgets. Reward slots are ItemNode
 * wrappers pooled in lisItem and cloned from a template under img/node. Clicking a slot raises
 * UI_BALINKO_ONCLICKRANKCELL with a CellData holding the slot's world position and item id, which
 * a listener can use to place a tooltip.
 */
using System;
using System.Collections.Generic;
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class BalinkoRankCell : EnhancedScrollerCellView
    {
        /// <summary>
        /// Wraps one reward slot. The transform must have an Image plus children named icon and
        /// num, and the click handler is attached once here for the slot's whole lifetime.
        /// </summary>
        public class ItemNode
        {
            GameObject resGo;
            Image imgBg;
            Image imgIcon;
            Text txtNum;
            string itemId;

            public ItemNode(Transform item)
            {
                resGo = item.gameObject;
                imgBg = item.GetComponent<Image>();
                imgIcon = item.Find("icon").GetComponent<Image>();
                txtNum = item.Find("num").GetComponent<Text>();

                EventTriggerListener.GetListener(resGo).onPointerClick += OnClick;
            }

            /// <summary>
            /// Keeps itemId so a later click reports the item now shown, because pooled slots are
            /// refilled with different rewards.
            /// </summary>
            public void SetData(string itemId, long count)
            {
                this.itemId = itemId;
                GameCommon.LoadItemQualityBgByItemId(imgBg, itemId, count);
                GameCommon.LoadImageByItemId(imgIcon, "item", itemId, "imagePath");
                txtNum.text = GameCommon.ConvertLongNum2DisplayStr(count);
            }

            public void SetActive(bool active)
            {
                GameObjectEx.SetActiveEx(resGo, active);
            }

            /// <summary>
            /// Builds a new CellData on each click, so listeners get a separate object every time.
            /// </summary>
            void OnClick(GameObject go, PointerEventData e)
            {
                CellData cellData = new CellData();
                cellData.pos = resGo.transform.position;
                cellData.itemId = itemId;
                EventCenter.Instance.SendEvent(UIEventType.UI_BALINKO_ONCLICKRANKCELL, cellData);
            }
        }

        public class CellData
        {
            public Vector3 pos;
            public string itemId;
        }

        Text nickName;
        Text rank;
        Image img_rank;
        URLRawImage icon;
        Text count;
        RectTransform node;
        Text desc;
        Transform itemNode;
        /// <summary>
        /// Pooled reward slots reused across SetData calls. The list only grows; surplus slots are
        /// hidden rather than destroyed.
        /// </summary>
        List<ItemNode> lisItem = new List<ItemNode>();
        /// <summary>
        /// The child paths are fixed. The same lookups run when this component is added at runtime,
        /// so any object carrying it needs this hierarchy.
        /// </summary>
        void Awake()
        {
            nickName = transform.Find("img/name").GetComponent<Text>();
            rank = transform.Find("img/rank/rank").GetComponent<Text>();
            img_rank = transform.Find("img/rank/img_rank").GetComponent<Image>();
            icon = transform.Find("img/icon").GetComponent<URLRawImage>();
            count = transform.Find("img/count").GetComponent<Text>();
            node = transform.Find("img/node").GetComponent<RectTransform>();
            desc = transform.Find("img/desc").GetComponent<Text>();
            itemNode = transform.Find("img/node/item");
        }
        /// <summary>
        /// Medal sprites for ranks 1 to 3, indexed by rank minus one.
        /// </summary>
        static string[] rankImgs = new string[]
        {
            "Extend/Minigame/Balinko/Atlas/pack/CapsuleToysRankCellRank1.png",
            "Extend/Minigame/Balinko/Atlas/pack/CapsuleToysRankCellRank2.png",
            "Extend/Minigame/Balinko/Atlas/pack/CapsuleToysRankCellRank3.png",
        };

        public void SetData(int index)
        {
            // index must be a valid position in the manager's ranks list. Find returns null when
            // no reward tier matches the rank, and the overload then shows the description text.
            MarblesRankItem rankInfo = Singleton<ActivityBalinkoMgr>.Instance.rankInfo.rankinfo.ranks[index];
            var rewardInfo = Singleton<ActivityBalinkoMgr>.Instance.rankInfo.rewardsinfo.Find(i => i.rank == rankInfo.rank);
            SetData(rankInfo, rewardInfo);
        }

        public void SetData(MarblesRankItem rankInfo,MarblesRankRewardInfo rewardInfo)
        {
            nickName.text = GameCommon.ConvertLongStr2Short(rankInfo.name, 5);
            count.text = GameCommon.ConvertLongNum2DisplayStr(rankInfo.luckyScore);
            // Ranks 1 to 3 show only the medal image; for example, rank 2 loads rankImgs[1]. Rank
            // 7 shows the text "7" and hides the image. Zero or a negative rank shows a fixed
            // unranked label.
            if(rankInfo.rank > 0)
            {
                rank.text = rankInfo.rank.ToString();
                rank.gameObject.SetActiveEx( rankInfo.rank > 3);
                img_rank.gameObject.SetActiveEx( rankInfo.rank <= 3);
                if (rankInfo.rank <= 3)
                {
                    GameCommon.LoadImage(img_rank, rankImgs[rankInfo.rank - 1]);
                }
            }else
            {
                rank.text = "未上榜";
                rank.gameObject.SetActiveEx(true);
                img_rank.gameObject.SetActiveEx(false);
            }
            icon.ImgUrl = rankInfo.purl;

            if(rewardInfo != null)
            {
                node.gameObject.SetActiveEx(true);
                desc.gameObject.SetActiveEx(false);
                // There are enough pooled slots, so the first rewards.Count are filled and the
                // rest hidden; for example, 4 slots and 2 rewards leave slots 2 and 3 hidden.
                if (lisItem.Count >= rewardInfo.rewards.Count)
                {
                    for (int i = 0; i < rewardInfo.rewards.Count; i++)
                    {
                        lisItem[i].SetActive(true);
                        lisItem[i].SetData(rewardInfo.rewards[i].itemId, rewardInfo.rewards[i].count);
                    }
                    for (int i = rewardInfo.rewards.Count; i < lisItem.Count; i++)
                    {
                        lisItem[i].SetActive(false);
                    }
                }
                else
                {
                    // There are too few slots, so every pooled one is refilled and the template is
                    // cloned once per missing reward; for example, 1 slot and 3 rewards fill slot
                    // 0 and add two clones beside the template.
                    for (int i = 0; i < lisItem.Count; i++)
                    {
                        lisItem[i].SetActive(true);
                        lisItem[i].SetData(rewardInfo.rewards[i].itemId, rewardInfo.rewards[i].count);
                    }
                    for (int i = lisItem.Count; i < rewardInfo.rewards.Count; i++)
                    {
                        ItemNode itemNode = new ItemNode(GameObject.Instantiate(this.itemNode, this.itemNode.parent));
                        itemNode.SetActive(true);
                        itemNode.SetData(rewardInfo.rewards[i].itemId, rewardInfo.rewards[i].count);
                        lisItem.Add(itemNode);
                    }
                }
            }else
            {
                // With no reward tier, the slot strip is hidden and the description text shown
                // instead.
                node.gameObject.SetActiveEx(false);
                desc.gameObject.SetActiveEx(true);
            }
        }


        public override void RefreshCellView()
        {
            base.RefreshCellView();

        }
    }
}
