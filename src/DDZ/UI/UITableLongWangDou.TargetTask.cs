/*
 * Partial view code for the Long Wang Dou table that handles bomb presentation on the player's
 * hand and a few side widgets. ResetLianZhaCards recomputes bomb groups from mycards into
 * mycardZhaDict and marks cards. SetZhaSelectFrame reads that same mycardZhaDict to draw pulsing
 * frames over each group, so it depends on the reset having run first. ShowAtmosphere plays a
 * bomb-type animation, and GetCardCellSize sizes hand cards by screen width. The remaining methods
 * show the target-task button and push competition ranks into the side player heads.
 */
namespace DDZ.UI
{
    using System.Collections.Generic;
    using System;
    using DG.Tweening;
    using Newtonsoft.Json;
    using UnityEngine;
    using UnityEngine.UI;

    public partial class UITableLongWangDou : UITableBaseView
    {
        /// <summary>
        /// Only bombType 4, 9, 15 and 18 map to an Animator state. 0 returns at once, and any other
        /// value leaves animName empty, so nothing plays. A missing Animator on ptrans is silently
        /// ignored.
        /// </summary>
        void ShowAtmosphere(GameObject ptrans, int bombType = 0)
        {
            if (bombType == 0) return;

            string animName = "";
            if (bombType == 4)       animName = "DDZ_bigbang_effect_fenwei_lang_Animation";
            else if (bombType == 9)  animName = "DDZ_bigbang_effect_fenwei_baihu_Animation";
            else if (bombType == 15) animName = "DDZ_bigbang_effect_fenwei_fenghuang_Animation";
            else if (bombType == 18) animName = "DDZ_bigbang_effect_fenwei_long_Animation";

            if (!string.IsNullOrEmpty(animName))
            {
                Animator anim = ptrans.GetComponent<Animator>();
                if (anim != null)
                {
                    anim.Play(animName);
                }
            }
        }


        /// <summary>
        /// Width bounds used by GetCardCellSize; the shown code only reads narrowSpace, copying it
        /// and overwriting x.
        /// </summary>
        private Vector2 wideSpace = new Vector2(165, 214);
        private Vector2 narrowSpace = new Vector2(153, 214);

        /// <summary>
        /// Every active card's marker and gray state is cleared before re-marking, so markers from
        /// an earlier hand do not survive.
        /// </summary>
        void ResetLianZhaCards(Transform ptrans)
        {
            mycardZhaDict = DDZLongWangDouCardHelper.CheckBomb(mycards);
            LWDCardEndgameClickable card;
            for (int i = 0; i < ptrans.childCount; i++)
            {
                if (ptrans.GetChild(i).gameObject.activeSelf)
                {
                    card = ptrans.GetChild(i).GetComponent<LWDCardEndgameClickable>();
                    card.SetLanZhaShow(false);
                    card.SetCardGray(false);
                }
            }
            // Each group is a list of card values, and only its first value is matched, against
            // the first active child with that value. This gives one marker per group. Groups
            // whose first value is 52 or more get no marker.
            foreach (var item in mycardZhaDict)
            {
                if (item.Count > 0 && item[0] < 52)
                {
                    for (int i = 0; i < ptrans.childCount; i++)
                    {
                        card = ptrans.GetChild(i).GetComponent<LWDCardEndgameClickable>();
                        if (card.gameObject.activeSelf && item[0] == card.cardnum)
                        {
                            card.SetLanZhaShow(true);
                            // Group size divided by four, rounded down: an 8-card group shows 2, a
                            // 6-card group shows 1.
                            card.SetZhaText((int)Math.Floor(item.Count / 4f));
                            break;
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Skipped entirely while defenceInfo is set; frames left from an earlier call under
        /// myBombSelectFrameTran are destroyed first.
        /// </summary>
        void SetZhaSelectFrame(Transform cardsTran, Transform ptrans)
        {
            if (MonoSingleton<LWDManager>.Instance.tableInfo.defenceInfo != null) return;
            LWDCardEndgameClickable card;
            for (int k = 0; k < myBombSelectFrameTran.childCount; k++)
            {
                GameObject.Destroy(myBombSelectFrameTran.GetChild(k).gameObject);
            }
            Vector2 originCellSize = cardsTran.GetComponent<GridLayoutGroup>().cellSize;
            Vector2 originSpacing = cardsTran.GetComponent<GridLayoutGroup>().spacing;
            // Frames are 30 units taller than a card; multiSpace is the horizontal pitch between
            // neighbouring cards.
            float cellWidth = originCellSize.x, cellHeight = originCellSize.y + 30, multiSpace = cellWidth + originSpacing.x;
            int visibleCount = 0;
            for (int i = 0; i < cardsTran.childCount; i++)
            {
                card = cardsTran.GetChild(i).GetComponent<LWDCardEndgameClickable>();
                if (card.gameObject.activeSelf) visibleCount += 1;
            }
            foreach (var it in mycardZhaDict)
            {
                for (int i = 0; i < cardsTran.childCount; i++)
                {
                    card = cardsTran.GetChild(i).GetComponent<LWDCardEndgameClickable>();
                    if (card.gameObject.activeSelf && it[0] == card.cardnum)
                    {
                        // Assumes the group's cards occupy consecutive child slots starting at i.
                        // If the last slot would pass the end, the whole method returns and later
                        // groups get no frame.
                        int dic = i + it.Count - 1;
                        if (dic >= cardsTran.childCount) return;
                        Transform lastTran = cardsTran.GetChild(dic);
                        Vector3 firstPos = cardsTran.GetChild(i).localPosition, lastPos = lastTran.localPosition;
                        Transform frameTran = Transform.Instantiate(mySelectFrameTran, ptrans);
                        // A group ending on the last visible card spans its real positions plus
                        // one card width; any other group uses pitch times count. With cell width
                        // 153 and spacing -100 (pitch 53), a four-card group inside the hand is
                        // 212, plus 22 for the border.
                        float widthCount = lastPos.x - firstPos.x + cellWidth;
                        if (dic != visibleCount - 1) widthCount = multiSpace * it.Count;
                        widthCount += 22;
                        frameTran.GetComponent<RectTransform>().sizeDelta = new Vector2(widthCount, cellHeight);
                        frameTran.localPosition = new Vector3(firstPos.x - cellWidth / 2 - 5, firstPos.y, firstPos.z);
                        frameTran.gameObject.SetActive(true);
                        Image image = frameTran.GetComponent<Image>();
                        // Starts transparent and fades to full alpha over 0.5 s; six yoyo loops
                        // give three in-and-out pulses, about 3 s, then the frame destroys itself.
                        image.color = new Color(image.color.r, image.color.g, image.color.b, 0);
                        image.DOColor(new Color(image.color.r, image.color.g, image.color.b, 1), 0.5f).SetLoops(6, LoopType.Yoyo).OnComplete(() =>
                        {
                            GameObject.Destroy(frameTran.gameObject);
                        });
                        break;
                    }
                }
            }

        }

        private List<LWDCardEndgameClickable> mycardslist = new List<LWDCardEndgameClickable>();
        /// <summary>
        /// The button view is added only while the node has no children; otherwise the
        /// UITargetTaskBtnView already on the node is refreshed.
        /// </summary>
        public void CheckShowTargetTask() {
            if (Singleton<TargetTaskMgr>.Instance.CheckHaveTargetTask()) {
                targetTaskNode.gameObject.SetActiveEx(true);
                if (targetTaskNode.childCount < 1) {
                    targetTaskNode.gameObject.AddComponent<UITargetTaskBtnView>();
                } else {
                    targetTaskNode.gameObject.GetComponent<UITargetTaskBtnView>().RefrashUI();
                }
            } else {
                targetTaskNode.gameObject.SetActiveEx(false);
            }
        }

        public void HideTargetTask() {
            targetTaskNode.gameObject.SetActiveEx(false);
        }

        public void UpdateSystemComRank() {
            if (MonoSingleton<LWDManager>.Instance.videoRankData != null) {
                // Only nonzero ranks are applied, and only to the left or right opponent by uid;
                // other users are ignored. Both seat ids must be keys in tableseatDict or the
                // lookup throws.
                foreach (VideoRank item in MonoSingleton<LWDManager>.Instance.videoRankData.tableRanks) {
                    if (item.ranks != 0) {
                        if (item.userId == MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.leftSeatId].uid) {
                            leftPlayerHead.UpdateSystemComRank(item.ranks);
                        } else if (item.userId == MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.rightSeatId].uid) {
                            rightPlayerHead.UpdateSystemComRank(item.ranks);
                        }
                    }
                }
            }
        }

        public void SendSystemComInfo() {
            // videoRankData is not null-checked here, unlike in UpdateSystemComRank, so it must be
            // set first.
            Singleton<SystemCompetitionMgr>.Instance.SendReqGetPreComDetails(MonoSingleton<LWDManager>.Instance.videoRankData.matchId);
        }

        public Vector2 GetCardCellSize(int count) {
            Vector2 returnSpace = narrowSpace;
            // Integer-divides the screen width minus 200 by count, adds 100, then clamps to
            // 153–165 with height kept at 214. At 1280 wide with 20 cards: 1080/20 = 54, plus 100
            // = 154. At 1920 wide with 17 cards: 101 + 100 = 201, clamped to 165.
            int width = ((Screen.width - 100) - 100) / count + 100;
            width = width > 165 ? 165 : width;
            width = width < 153 ? 153 : width;
            returnSpace.x = width;
            return returnSpace;
        }

        int indes = 19;
        public List<int> basecardShow = new List<int>();
        string tipsKey = "SHOU_CI_CHU_FA_TISHI";
    }
}
