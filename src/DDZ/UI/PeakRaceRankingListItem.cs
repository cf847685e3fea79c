/*
 * Two recyclable scroller cells for peak-race lists: a ranking row (rank, avatar, name,
 * popularity, qualification marker) and a reward row (rank or rank range plus a joined reward
 * description). Each cell caches its child widgets once in Awake by name lookup, and the owning
 * list then calls SetData (or UpdateInfo) whenever the cell is bound to a row. Ranks up to 3 are
 * drawn as an icon loaded asynchronously from a formatted atlas path, and higher ranks are drawn
 * as plain text.
 */
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Core;
using FMODUnity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;
using UnityEngine.UI;
using TMPro;

namespace DDZ.UI
{
    /// <summary>
    /// Ranking row cell; sections such as info, popularity, rewards and advancement may be absent
    /// or inactive in a given prefab, and SetData only writes to the ones that exist.
    /// </summary>
    public class PeakRaceRankingListItem : DDZ.EnhancedUI.EnhancedScroller.EnhancedScrollerCellView
    {
        /// <summary>
        /// Format string for the top-rank icon; for example rank 2 gives
        /// "UI/Atlas/comment/other/rank_02.png".
        /// </summary>
        private const string imgRankPath = "UI/Atlas/comment/other/rank_0{0}.png";

        private GameObject rank;
        private Image rankIcon;
        private Text rankNum;

        private GameObject info;
        private URLRawImage head;
        private Text nickname;

        private GameObject popularity;
        private Text popularityNum;

        private GameObject rewards;
        private Text rewardDesc;

        private GameObject advancement;

        /// <summary>
        /// Caches child widgets by name. The ?. guards leave a field null when its container is
        /// missing, but SetData still uses rankIcon, rankNum and nickname unguarded, so the rank
        /// and info sections are required.
        /// </summary>
        private void Awake()
        {
            rank = transform.Find("rank")?.gameObject;
            rankIcon = rank?.transform.Find("icon").GetComponent<Image>();
            rankNum = rank?.transform.Find("txt").GetComponent<Text>();

            info = transform.Find("info")?.gameObject;
            head = info?.transform.Find("head").GetComponent<URLRawImage>();
            nickname = info?.transform.Find("name").GetComponent<Text>();

            popularity = transform.Find("popularity")?.gameObject;
            popularityNum = popularity?.transform.Find("num").GetComponent<Text>();

            rewards = transform.Find("rewards")?.gameObject;
            rewardDesc = rewards?.transform.Find("desc").GetComponent<Text>();

            advancement = transform.Find("advancement")?.gameObject;
        }

        /// <summary>
        /// Unpacks a list entry into SetData so callers holding a PeakRaceRankListItem don't repeat
        /// the field mapping.
        /// </summary>
        public void UpdateInfo(PeakRaceRankListItem data, PeakRaceRankListType type)
        {
            SetData(data.rank, data.avatar, data.name, data.score, type);
        }

        public void SetData(int rank, string avatar, string name, long score, PeakRaceRankListType type)
        {
            // Ranks up to 3, including 0, use an icon; rank 0 gets a wider 84x35 icon shifted down
            // 3 units, and ranks 1 to 3 get a square 52x52 icon.
            if (rank <= 3)
            {
                if (rank == 0)
                {
                    rankIcon.rectTransform.anchoredPosition = new Vector2(0, -3f);
                    rankIcon.rectTransform.sizeDelta = new Vector2(84, 35);
                }
                else
                {
                    rankIcon.rectTransform.anchoredPosition = Vector2.zero;
                    rankIcon.rectTransform.sizeDelta = new Vector2(52, 52);
                }

                rankIcon.gameObject.SetActiveEx(true);
                rankNum.gameObject.SetActiveEx(false);
                // Hiding the icon with a clear colour keeps a recycled cell from briefly showing
                // the previous row's sprite while the new one loads.
                rankIcon.color = Color.clear;
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(string.Format(imgRankPath, rank), typeof(Sprite), obj =>
                {
                    // The load finishes later, so the callback checks that the sprite loaded and
                    // that the Image still exists before applying it and making it visible again.
                    if (obj && rankIcon)
                    {
                        rankIcon.sprite = obj as Sprite;
                        rankIcon.color = Color.white;
                    }
                });
            }
            else
            {
                rankIcon.gameObject.SetActiveEx(false);
                rankNum.gameObject.SetActiveEx(true);
                rankNum.text = rank.ToString();
            }

            // The avatar is only refreshed when the head widget exists and is active; it is
            // cleared before the new URL is assigned.
            if (head && head.gameObject.activeSelf)
            {
                head.ClearImgUrlForce();
                head.ImgUrl = avatar;
            }

            nickname.text = name;

            if (popularity && popularity.activeSelf)
            {
                popularityNum.text = GameCommon.ConvertLongNum2DisplayStrStore(score);
            }

            if (rewards && rewards.activeSelf)
            {
                rewardDesc.text = "";
            }

            // The advancement marker shows only on the CoveyRankList type for ranks up to 20; for
            // example rank 15 shows it there but hides it on FanOfAnchorRankList.
            if (advancement)
            {
                if (rank <= 20 && type == PeakRaceRankListType.CoveyRankList)
                {
                    advancement.SetActiveEx(true);
                }
                else
                {
                    advancement.SetActiveEx(false);
                }
            }
        }

        public override void RefreshCellView()
        {
            base.RefreshCellView();
        }
    }

    /// <summary>
    /// Reward row cell showing which rank or rank range earns which rewards.
    /// </summary>
    public class PeakRaceRewardListItem : DDZ.EnhancedUI.EnhancedScroller.EnhancedScrollerCellView
    {
        private const string imgRankPath = "UI/Atlas/comment/other/rank_0{0}.png";

        private GameObject rank;
        private Image rankIcon;
        private Text rankNum;

        private GameObject rewards;
        private Text rewardDesc;

        private void Awake()
        {
            rank = transform.Find("rank")?.gameObject;
            rankIcon = rank?.transform.Find("icon").GetComponent<Image>();
            rankNum = rank?.transform.Find("txt").GetComponent<Text>();

            rewards = transform.Find("rewards")?.gameObject;
            rewardDesc = rewards?.transform.Find("desc").GetComponent<Text>();
        }

        public void SetData(int rankStart, int rankEnd, List<RewardItem> items)
        {
            // A single rank (start equals end) follows the same icon-or-text rules as the ranking
            // cell; a range such as 4 to 10 is shown as the text "4-10".
            if (rankStart == rankEnd)
            {
                if (rankStart <= 3)
                {
                    if (rankStart == 0)
                    {
                        rankIcon.rectTransform.anchoredPosition = new Vector2(0, -3f);
                        rankIcon.rectTransform.sizeDelta = new Vector2(84, 35);
                    }
                    else
                    {
                        rankIcon.rectTransform.anchoredPosition = Vector2.zero;
                        rankIcon.rectTransform.sizeDelta = new Vector2(52, 52);
                    }

                    rankIcon.gameObject.SetActiveEx(true);
                    rankNum.gameObject.SetActiveEx(false);
                    rankIcon.color = Color.clear;
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(string.Format(imgRankPath, rankStart), typeof(Sprite), obj =>
                    {
                        // Unlike the ranking cell, this callback only checks that the asset
                        // loaded.
                        if (obj)
                        {
                            rankIcon.sprite = obj as Sprite;
                            rankIcon.color = Color.white;
                        }
                    });
                }
                else
                {
                    rankIcon.gameObject.SetActiveEx(false);
                    rankNum.gameObject.SetActiveEx(true);
                    rankNum.text = rankStart.ToString();
                }
            }
            else
            {
                rankIcon.gameObject.SetActiveEx(false);
                rankNum.gameObject.SetActiveEx(true);
                rankNum.text = $"{rankStart}-{rankEnd}";
            }

            // Each reward is written as description, "x", formatted count, then a "、" separator.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (var item in items)
            {
                sb.Append(item.desc + "x" + GameCommon.ConvertLongNum2DisplayStrStore(item.count) + "、");
            }

            // The separator is one character, so dropping the last character removes the trailing
            // one; for example "Coin x10、Gem x2、" becomes "Coin x10、Gem x2". An empty list gives
            // an empty string.
            rewardDesc.text = sb.Length > 0 ? sb.ToString().Substring(0, sb.Length - 1) : "";
        }

        public override void RefreshCellView()
        {
            base.RefreshCellView();
        }
    }
}
