/*
 * Binds seat data to the four table heads and operators, then plays the ZhuLu card presentation
 * for one seat at a time. ShowSitInfo matches each seat entry to the local, right, up or left
 * widgets. ShowZhuLuWujiang sends seat index 0 to a full-size coroutine and other seats to a
 * half-scale one placed beside that seat. Both coroutines chain into ZhuLuFlyGuangDian, into
 * ZhuLuFlyBaoCard when cardType is 0, and then into PlayZhenfaEffect. Shared objects such as
 * zhuLuRootBg, zhuLuCardAnim and zhuLuFlyCardObj are re-scaled, re-positioned or re-coloured at
 * the start or end of each run, so successive presentations reuse them. ShowChipChangeForLingji
 * and DealMoPai push chip updates and draw handling into the operators and into GuideXLManager
 * state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ.Table;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// 【新手引导】三国地主
    /// </summary>
    public partial class GuideUITableXL : UITableBaseView
    {
        #region 逻辑相关 Logic

        /// <summary>
        /// 如果是玩家赢了，就解锁下家可见的牌
        /// </summary>
        private void RestAllCardLock()
        {
            // Nothing is unlocked here directly; the method only raises XL_FirstWin through
            // EventCenter, and it does nothing when hasWinned is false.
            if (MonoSingleton<GuideXLManager>.Instance.hasWinned)
            {
                EventCenter.Instance.SendEvent(UIEventType.XL_FirstWin);
            }
        }

        /// <summary>
        /// Every entry is tested against the local user id and against each of rightSeatId,
        /// upSeatId and leftSeatId in turn, so one entry can fill more than one set of widgets; an
        /// empty list changes nothing.
        /// </summary>
        private void ShowSitInfo(List<XLSitInfo> list)
        {
            var count = list.Count;
            for (var i = 0; i < count; i++)
            {
                var info = list[i];
                var headData = info.playerInfo;
                headData.decoration = info.decoration;
                var seatId = info.seatId;
                // The seat-to-user map is filled only when a match result exists. Dictionary.Add
                // throws on a key that is already present, so a repeated seat is logged and
                // skipped instead of stopping the loop.
                if (SniperAnchorMgr.Instance.matchResult != null)
                {
                    try
                    {
                        MonoSingleton<GuideXLManager>.Instance.seatIdUserIdDict.Add(
                            MonoSingleton<GuideXLManager>.Instance.GetRealSeatId(seatId), info.userId);
                    }
                    catch (Exception e)
                    {
                        QDebug.Log(e.ToString());
                    }
                }
                
               
               var seat =  info.playerInfo;
               seat.chip = info.userChips;
                // The local player's seat is stored under the raw seatId, and the head stays at
                // its current parent and local position; only this call passes true as the last
                // argument.
                if (info.userId == GetRealMyUserId())
                {
                    myOperator.SetRoleId(seat.roleId);

                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(seatId, seat);
                    myPlayerHead.SetPlayerNormalInfo(seat, seatId, myPlayerHead.transform.parent,
                        myPlayerHead.transform.localPosition, true);
                    MonoSingleton<GuideXLManager>.Instance.myGender = info.sex;
                    myPlayerHead.SetActive(true);
                }

                // The side-seat checks compare the raw info.seatId, while the user map above is
                // keyed by GetRealSeatId, so the GuideXLManager seat ids must be in the raw form.
                if (info.seatId == MonoSingleton<GuideXLManager>.Instance.rightSeatId)
                {
                    Debug.LogError($"有右侧玩家 {seatId}");
                    rightOperator.SetRoleId(seat.roleId);
                    // Side seats get uid stamped from userId before the seat is stored; the local
                    // branch does not set uid.
                    info.playerInfo.uid = info.userId;
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(seatId, seat);
                    rightPlayerHead.SetPlayerNormalInfo(seat, seatId, rightPlayerHead.transform.parent,
                        rightPlayerHead.transform.localPosition, false);
                    MonoSingleton<GuideXLManager>.Instance.rightGender = info.sex;
                    rightPlayerHead.SetActive(true);
                }

                if (info.seatId == MonoSingleton<GuideXLManager>.Instance.upSeatId)
                {
                    Debug.LogError($"有上侧玩家 {seatId}");
                    upOperator.SetRoleId(seat.roleId);
                    info.playerInfo.uid = info.userId;
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(seatId, seat);
                    upPlayerHead.SetPlayerNormalInfo(seat, seatId, upPlayerHead.transform.parent,
                        upPlayerHead.transform.localPosition, false);
                    MonoSingleton<GuideXLManager>.Instance.upGender = info.sex;
                    upPlayerHead.SetActive(true);
                }

                if (info.seatId == MonoSingleton<GuideXLManager>.Instance.leftSeatId)
                {
                    Debug.LogError($"有左侧玩家 {seatId}");
                    leftOperator.SetRoleId(seat.roleId);
                    info.playerInfo.uid = info.userId;
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(seatId, seat);
                    leftPlayerHead.SetPlayerNormalInfo(seat, seatId, leftPlayerHead.transform.parent,
                        leftPlayerHead.transform.localPosition, false);
                    MonoSingleton<GuideXLManager>.Instance.leftGender = info.sex;
                    leftPlayerHead.SetActive(true);
                }
            }
        }

        /// <summary>
        /// 展示祝禄增强
        /// </summary>
        /// <param name="info"></param>
        private void ShowZhuLuWujiang(XLMoQualeTraInfo info)
        {
            // Only index 0 takes the full-size path; every other value goes to
            // ShowZhuLuWujiangOther, which positions its widgets only for 1, 2 and 3.
            if (MonoSingleton<GuideXLManager>.Instance.GetRealSeatId(info.seatId) == 0)
            {
                StartCoroutine(ShowZhuLuWujiangSelf(info));
            }
            else
            {
                StartCoroutine(ShowZhuLuWujiangOther(info));
            }
        }

        /// <summary>
        /// 这里是自己
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        private IEnumerator ShowZhuLuWujiangSelf(XLMoQualeTraInfo info)
        {
            // The Other path shrinks zhuLuCardAnim's Zong to 0.5 and moves it toward a seat, so it
            // is reset to unit scale at the origin before the self path uses it.
            zhuLuRootBg.SetActiveEx(true);
            var cardAnimBg = zhuLuCardAnim.transform.Find("Zong").GetComponent<RectTransform>();
            cardAnimBg.transform.localScale = Vector3.one;
            cardAnimBg.anchoredPosition = Vector2.zero;
            zhuLuFlyCardObj.transform.localScale = Vector3.one;
            // The three joined tweens stretch Y to 1.7 and squeeze X to 0 within 0.15s, turning
            // the card edge-on so the face can be swapped in while it is not visible.
            var seq = DOTween.Sequence();
            try
            {
                xlZhuLuCard.gameObject.SetActiveEx(true);
                xlZhuLuCardBack.gameObject.SetActiveEx(true);
                seq.Append(xlZhuLuCard.DOScaleY(1.7f, 0.2f));
                seq.Join(xlZhuLuCard.DOLocalMove(Vector3.zero, 0.2f)); //本橫版本不再移動至相應位置
                seq.Join(xlZhuLuCard.DOScaleX(0, 0.15f));
            }
            catch (Exception e)
            {
                // If the tween setup throws, only the background is hidden; the coroutine still
                // runs the rest of the presentation.
                QDebug.Log(e.ToString());
                zhuLuRootBg.SetActiveEx(false);
            }

            // The wait matches the 0.15s X-squeeze, so the image and back are swapped at the
            // moment the card is edge-on.
            yield return new WaitForSeconds(0.15f);
            //替换名字与图片信息
            GameCommon.LoadImage(xlZhuLuCardImg, GetZhuLuCardImgPath(info.characterId));
            xlZhuLuCardImg.SetActiveEx(true);
            xlZhuLuCardBack.SetActiveEx(false);
            seq.Append(xlZhuLuCard.DOScaleX(1.7f, 0.1f));
            yield return new WaitForSeconds(0.2f);
            // After the reveal, the flip card is hidden and returned to scale 0.4 at (-10, 92)
            // with its back showing, ready for the next call.
            xlZhuLuCard.gameObject.SetActiveEx(false);
            xlZhuLuCard.localScale = new Vector3(0.4f, 0.4f, 1f);
            xlZhuLuCard.GetComponent<RectTransform>().anchoredPosition = new Vector2(-10f, 92f);
            xlZhuLuCardImg.SetActiveEx(false);
            xlZhuLuCardBack.SetActiveEx(true);
            // The card and name images are looked up by characterId and both type images by
            // cardType, through the path helpers further down.
            GameCommon.LoadImage(zhuLuWuJiangCardImg, GetZhuLuCardImgPath(info.characterId));
            GameCommon.LoadImage(zhuLuWuJiangNameImg, GetZhuLuNameImgPath(info.characterId),
                ImageSizeType.NativeSize);
            GameCommon.LoadImage(zhuLuWuJiangTypeBgImg, GetZhuLuWuJiangTypeBgPath(info.cardType));
            GameCommon.LoadImage(zhuLuWuJiangTypeNameImg, GetZhuLuWuJiangTypeStringPath(info.cardType));
            yield return null;
            yield return null;
            // The coroutine waits for the texture load. The callback writes the texture to the
            // shared material under shaderPropertyId, which changes it for every renderer using
            // that material, and to the RawImage. A null result leaves the previous texture in
            // place.
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(GetZhuLuAnimImgPath(info.characterId),
                typeof(Texture), (loadPrefab) =>
                {
                    if (loadPrefab == null)
                    {
                        return;
                    }

                    var tex = loadPrefab as Texture;
                    zhuLuWuJiangRaodong.sharedMaterial.SetTexture(shaderPropertyId, tex);
                    zhuLuWuJiangImg.texture = tex;
                }, true, false);

            zhuLuWuJiangAnim.gameObject.SetActiveEx(true);
            zhuLuWuJiangAnim.Play("DDZ_Decisive_battle_bao_anima");
            
            SoundMgr.Instance.PlayVoice($"ddz_zhulu_voice_{ZhuLuWuJiangNameDic[info.characterId]}");

            // Both branches take 2.5s before PlayZhenfaEffect. Type 0 waits 0.4 + 1.6 + 0.5 and
            // flies the newBao number card. Other types wait 2 + 0.5 and show the percentage, e.g.
            // effectValue 15 is shown as "+15%".
            if (info.cardType == 0)
            {
                zhuLuWuJiangTypeCount.gameObject.SetActiveEx(false);
                yield return new WaitForSeconds(0.4f);
                GameCommon.LoadImage(zhuLuCardNumImg, GetZhuLuCardNumImgPath(info.newBao));
                zhuLuCardAnim.gameObject.SetActiveEx(true);
                zhuLuCardAnim.Play("DDZ_Decisive_battle_bao_bianbao_card");
                yield return new WaitForSeconds(1.6f);
                zhuLuCardAnim.gameObject.SetActiveEx(false);
                // The mask alpha is cleared while the light point flies and is set back to 0.9
                // after 0.5s.
                zhuLuWuJiangAnim
                    .transform.Find("Zong/BgRoot/mask").GetComponent<Image>().color = new Color(0, 0, 0, 0f);
                // Seat 0 sends the light point to myPlayerHead's zhenfa icon.
                ZhuLuFlyGuangDian(zhuLuWuJiangAnim.transform, 0, false);
                ZhuLuFlyBaoCard(info.newBao);
                yield return new WaitForSeconds(0.5f);
                
                zhuLuWuJiangAnim
                    .transform.Find("Zong/BgRoot/mask").GetComponent<Image>().color = new Color(0, 0, 0, 0.9f);
                zhuLuRootBg.SetActiveEx(false);
                
                PlayZhenfaEffect(info);
            }
            else
            {
                zhuLuWuJiangTypeCount.gameObject.SetActiveEx(true);
                zhuLuWuJiangTypeCount.text = $"+{info.effectValue}%";
                yield return new WaitForSeconds(2f);
                zhuLuWuJiangAnim
                    .transform.Find("Zong/BgRoot/mask").GetComponent<Image>().color = new Color(0, 0, 0, 0f);
                ZhuLuFlyGuangDian(zhuLuWuJiangAnim.transform, 0, false);
                yield return new WaitForSeconds(0.5f);
                zhuLuWuJiangAnim
                    .transform.Find("Zong/BgRoot/mask").GetComponent<Image>().color = new Color(0, 0, 0, 0.9f);
                zhuLuRootBg.SetActiveEx(false);
                
                PlayZhenfaEffect(info);
            }
        }

        /// <summary>
        /// 这里是其他三家
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        private IEnumerator ShowZhuLuWujiangOther(XLMoQualeTraInfo info)
        {
            // The small copy of the card animation runs at half scale, and the position chosen
            // below places it beside the seat that drew.
            zhuLuRootBg.SetActiveEx(true);
            var cardAnimBg = zhuLuCardAnim.transform.Find("Zong").GetComponent<RectTransform>();
            cardAnimBg.transform.localScale = Vector3.one * 0.5f;

            var seatId = MonoSingleton<GuideXLManager>.Instance.GetRealSeatId(info.seatId);

            // Right and left use mirrored x offsets (±345 for the widget, ±335 for the card
            // animation), and up uses (0, 180) for both. A seat outside 1–3 keeps whatever
            // positions were set last.
            if (seatId == 1)
            {
                zhuLuWuJiangAnim_xiao.GetComponent<RectTransform>().anchoredPosition = new Vector2(345f, 68f);
                rightOperator.ShowFlyCardToHand();
                cardAnimBg.anchoredPosition = new Vector2(335f, 65f);
            }
            else if (seatId == 2)
            {
                zhuLuWuJiangAnim_xiao.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 180f);
                upOperator.ShowFlyCardToHand();
                cardAnimBg.anchoredPosition = new Vector2(0f, 180f);
            }
            else if (seatId == 3)
            {
                zhuLuWuJiangAnim_xiao.GetComponent<RectTransform>().anchoredPosition = new Vector2(-345f, 68f);
                leftOperator.ShowFlyCardToHand();
                cardAnimBg.anchoredPosition = new Vector2(-335f, 65f);
            }

            yield return new WaitForSeconds(0.2f);
            //替换名字与图片信息
            GameCommon.LoadImage(zhuLuWuJiangCardImg_xiao, GetZhuLuCardImgPath(info.characterId));
            GameCommon.LoadImage(zhuLuWuJiangNameImg_xiao, GetZhuLuNameImgPath(info.characterId),
                ImageSizeType.NativeSize);
            GameCommon.LoadImage(zhuLuWuJiangTypeBgImg_xiao, GetZhuLuWuJiangTypeBgPath(info.cardType));
            GameCommon.LoadImage(zhuLuWuJiangTypeNameImg_xiao, GetZhuLuWuJiangTypeStringPath(info.cardType));
            yield return null;
            yield return null;
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(GetZhuLuAnimImgPath(info.characterId),
                typeof(Texture), (loadPrefab) =>
                {
                    if (loadPrefab == null)
                    {
                        return;
                    }

                    var tex = loadPrefab as Texture;
                    zhuLuWuJiangRaodong_xiao.sharedMaterial.SetTexture(shaderPropertyId, tex);
                    zhuLuWuJiangImg_xiao.texture = tex;
                }, true, false);

            zhuLuWuJiangAnim_xiao.gameObject.SetActiveEx(true);
            zhuLuWuJiangAnim_xiao.Play("DDZ_Decisive_battle_bao_anima");
            SoundMgr.Instance.PlayVoice($"ddz_zhulu_voice_{ZhuLuWuJiangNameDic[info.characterId]}");

            if (info.cardType == 0)
            {
                zhuLuWuJiangTypeCount_xiao.gameObject.SetActiveEx(false);
                yield return new WaitForSeconds(0.4f);
                GameCommon.LoadImage(zhuLuCardNumImg, GetZhuLuCardNumImgPath(info.newBao));
                zhuLuCardAnim.gameObject.SetActiveEx(true);
                zhuLuCardAnim.Play("DDZ_Decisive_battle_bao_bianbao_card");
                yield return new WaitForSeconds(1.6f);
                zhuLuCardAnim.gameObject.SetActiveEx(false);
                // Passing the real seat makes the light point fly to that seat's head rather than
                // to the local one.
                ZhuLuFlyGuangDian(zhuLuWuJiangAnim_xiao.transform, seatId, false);
                // The fly card starts from the small number image at that seat at half scale;
                // ZhuLuFlyBaoCard's final callback returns it to (181, -79) at full scale.
                zhuLuFlyCardObj.transform.position = zhuLuCardNumImg.transform.position;
                zhuLuFlyCardObj.transform.localScale = Vector3.one * 0.5f;
                ZhuLuFlyBaoCard(info.newBao);
                yield return new WaitForSeconds(0.5f);
                zhuLuWuJiangAnim_xiao
                    .transform.Find("Zong/BgRoot/mask").GetComponent<Image>().color = new Color(0, 0, 0, 0f);
                zhuLuRootBg.SetActiveEx(false);
                
                PlayZhenfaEffect(info);
            }
            else
            {
                zhuLuWuJiangTypeCount_xiao.gameObject.SetActiveEx(true);
                zhuLuWuJiangTypeCount_xiao.text = $"+{info.effectValue}%";
                yield return new WaitForSeconds(2f);
                ZhuLuFlyGuangDian(zhuLuWuJiangAnim_xiao.transform, seatId, false);
                yield return new WaitForSeconds(0.5f);
                zhuLuWuJiangAnim_xiao
                    .transform.Find("Zong/BgRoot/mask").GetComponent<Image>().color = new Color(0, 0, 0, 0f);
                zhuLuRootBg.SetActiveEx(false);
                
                PlayZhenfaEffect(info);
            }
        }


        /// <summary>
        /// 祝禄结束
        /// </summary>
        public void ZhuLuFlyGuangDian(Transform effect, int seatID, bool isDestroy = false)
        {
            // The effect must contain a child at path Bianchengqiu; Transform.Find returns null
            // otherwise, and the next line would then throw.
            var point = effect.Find("Bianchengqiu");

            point.localScale = Vector3.one;
            point.gameObject.SetActiveEx(true);
            // The target defaults to the local head, so seat 0 and any value outside 1–3 both fly
            // there.
            var to = myPlayerHead;
            if (seatID == 1)
            {
                to = rightPlayerHead;
            }
            else if (seatID == 2)
            {
                to = upPlayerHead;
            }
            else if (seatID == 3)
            {
                to = leftPlayerHead;
            }

            var zhenfaIcon = to.GetZhenfaIcon();
            // The move takes 0.4s and the callback fires at 0.45s, so the point has arrived before
            // it is hidden.
            point.DOMove(zhenfaIcon.transform.position, 0.4f);

            var seq = DOTween.Sequence();
            seq.AppendInterval(0.45f);
            // The point is hidden by scaling it to zero. When the effect is kept, the point
            // returns to its anchored origin and the whole effect is deactivated so it can be
            // shown again; the head's zhenfa effect plays in both cases.
            seq.AppendCallback(() =>
            {
                point.localScale = Vector3.zero;
                if (!isDestroy)
                {
                    point.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
                    effect.gameObject.SetActiveEx(false);
                }

                to.PlayZhenFaEffect();
            });
            // With isDestroy, the head text is set at once and the effect object is destroyed 3s
            // after the callback, about 3.45s after this call. Both callers in this file pass
            // false.
            if (isDestroy)
            {
                SetZhenfaString(seatID);
                seq.AppendInterval(3f);
                seq.AppendCallback(() => { DestroyImmediate(effect.gameObject); });
            }
        }

        /// <summary>
        /// 获得祝禄多宝飞行结束时的位置
        /// </summary>
        /// <returns></returns>
        private Transform GetFlyZhuLuDuoBaoEndTransform()
        {
            // The result depends only on duobaoCards being non-empty, not on how many entries it
            // holds.
            if (MonoSingleton<GuideXLManager>.Instance.duobaoCards == null ||
                MonoSingleton<GuideXLManager>.Instance.duobaoCards.Count == 0)
            {
                return null;
            }

            // The first inactive child in order is the landing slot; e.g. with children 0 and 1
            // active and 2 inactive, the card flies to child 2.
            var cardContainer = topDuobao_8.Find("cards");
            for (int i = 0; i < cardContainer.childCount; i++)
            {
                var child = cardContainer.GetChild(i);
                if (!child.gameObject.activeSelf)
                {
                    return child.transform;
                }
            }

            return null;
        }


        /// <summary>
        /// 祝禄飞多宝
        /// </summary>
        /// <param name="cardNum"></param>
        private void ZhuLuFlyBaoCard(int cardNum)
        {
            // The number shown is cardNum taken modulo 13 by GetZhuLuCardNumImgPath.
            GameCommon.LoadImage(zhuLuFlyCardObj.transform.Find("num").GetComponent<Image>(),
                GetZhuLuCardNumImgPath(cardNum));
            zhuLuFlyCardObj.SetActiveEx(true);
            var seq = DOTween.Sequence();
            // GetFlyZhuLuDuoBaoEndTransform returns null when there are no duobao cards or when
            // every slot under "cards" is active; the card then stays in place while it shrinks.
            var flyEnd = GetFlyZhuLuDuoBaoEndTransform();
            seq.Append(zhuLuFlyCardObj.transform.DOMove(
                flyEnd != null ? flyEnd.position : zhuLuFlyCardObj.transform.position, 0.5f));
            // Moving and shrinking to 0.2 run together over 0.5s.
            seq.Join(zhuLuFlyCardObj.transform.DOScale(new Vector3(0.2f, 0.2f, 0.2f), 0.5f));
            // On arrival the three parts fade over 0.1s, and the tip cards, the hand and all four
            // operators' table cards are refreshed so they show the new bao.
            seq.AppendCallback(() =>
            {
                zhuLuFlyCardObj.transform.Find("num").GetComponent<Image>().DOFade(0, 0.1f);
                zhuLuFlyCardObj.transform.Find("cardBg").GetComponent<Image>().DOFade(0, 0.1f);
                zhuLuFlyCardObj.transform.Find("bao").GetComponent<Image>().DOFade(0, 0.1f);

                ShowZhuLuDuoBaoTipCards();
                RefreshHandDuoBao();
                myOperator.RefreshTableCardBao();
                leftOperator.RefreshTableCardBao();
                upOperator.RefreshTableCardBao();
                rightOperator.RefreshTableCardBao();
            });
            // The 0.4s pause lets the fades finish before the reset.
            seq.AppendInterval(0.4f);
            seq.AppendCallback(() =>
            {
                zhuLuFlyCardObj.SetActiveEx(false);
                zhuLuFlyCardObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(181, -79f);
                zhuLuFlyCardObj.transform.localScale = Vector3.one;

                // The fades leave alpha at 0, so full colour is restored here; without it, the
                // next fly card would be invisible.
                zhuLuFlyCardObj.transform.Find("num").GetComponent<Image>().color = new Color(1, 1, 1, 1);
                zhuLuFlyCardObj.transform.Find("cardBg").GetComponent<Image>().color = new Color(1, 1, 1, 1);
                zhuLuFlyCardObj.transform.Find("bao").GetComponent<Image>().color = new Color(1, 1, 1, 1);
            });
        }

        /// <summary>
        /// 祝禄阵法
        /// </summary>
        /// <param name="info"></param>
        private void PlayZhenfaEffect(XLMoQualeTraInfo info)
        {
            // Each seat's zhenfa coroutine runs on this view with addFormation. The four tests
            // exclude each other, and an index outside 0–3 starts nothing.
            var realSeatId = MonoSingleton<GuideXLManager>.Instance.GetRealSeatId(info.seatId);
            if (realSeatId == 0)
            {
                StartCoroutine(myOperator.PlayZhuLuZhenFaEff(info.addFormation));
            }

            if (realSeatId == 1)
            {
                StartCoroutine(rightOperator.PlayZhuLuZhenFaEff(info.addFormation));
            }

            if (realSeatId == 2)
            {
                StartCoroutine(upOperator.PlayZhuLuZhenFaEff(info.addFormation));
            }

            if (realSeatId == 3)
            {
                StartCoroutine(leftOperator.PlayZhuLuZhenFaEff(info.addFormation));
            }
        }

        /// <summary>
        /// Uses the same index-to-head mapping as ZhuLuFlyGuangDian; in this file it is reached
        /// only through that method's isDestroy path.
        /// </summary>
        public void SetZhenfaString(int seatID)
        {
            if (seatID == 0)
            {
                myPlayerHead.SetZhuLuZhenFaString();
            }

            if (seatID == 1)
            {
                rightPlayerHead.SetZhuLuZhenFaString();
            }

            if (seatID == 2)
            {
                upPlayerHead.SetZhuLuZhenFaString();
            }

            if (seatID == 3)
            {
                leftPlayerHead.SetZhuLuZhenFaString();
            }
        }

        /// <summary>
        /// The three character paths all key ZhuLuWuJiangNameDic by characterId and differ only in
        /// folder, prefix and suffix: qixingcard_ for the card, _1 for the animated texture and _2
        /// for the name.
        /// </summary>
        private string GetZhuLuCardImgPath(int idx)
        {
            return $"UI/Atlas/tableZhuLuWuJiang/tableZhuLuWuJiangCard/qixingcard_{ZhuLuWuJiangNameDic[idx]}.png";
        }

        private string GetZhuLuAnimImgPath(int idx)
        {
            return $"UI/Atlas/tableZhuLuWuJiang/ddz_qixing_{ZhuLuWuJiangNameDic[idx]}_1.png";
        }

        private string GetZhuLuNameImgPath(int idx)
        {
            return $"UI/Atlas/tableZhuLuWuJiang/tableZhuLuWuJiangName/ddz_qixing_{ZhuLuWuJiangNameDic[idx]}_2.png";
        }

        private string GetZhuLuCardNumImgPath(int idx)
        {
            // The index wraps by 13, e.g. newBao 14 gives red_1 and 13 gives red_0.
            return $"UI/Atlas/table_base_big/card/red_{idx % 13}.png";
        }


        public string GetZhuLuZhenfaNameImgPath(int idx)
        {
            // Unlike the other helpers, this one reads ZhuLuZhenFaNameDic and is public.
            return $"UI/Atlas/tableZhuLuWuJiang/tableZhuLuZhenFa/qixing_zhenfa_{ZhuLuZhenFaNameDic[idx]}.png";
        }

        /// <summary>
        /// Types 0, 1 and 2 each have their own background, and any other type reuses type 1's
        /// file; the _2 files are backgrounds and the _1 files are names.
        /// </summary>
        private string GetZhuLuWuJiangTypeBgPath(int _type)
        {
            if (_type == 0)
            {
                return "UI/Atlas/tableZhuLu/suijibianbao_2.png";
            }
            else if (_type == 1)
            {
                return "UI/Atlas/tableZhuLu/lianjishanghai_2.png";
            }
            else if (_type == 2)
            {
                return "UI/Atlas/tableZhuLu/zengjiafangyu_2.png";
            }
            else
            {
                return "UI/Atlas/tableZhuLu/lianjishanghai_2.png";
            }
        }

        /// <summary>
        /// Uses the same type mapping as the background helper, with the _1 files.
        /// </summary>
        private string GetZhuLuWuJiangTypeStringPath(int _type)
        {
            if (_type == 0)
            {
                return "UI/Atlas/tableZhuLu/suijibianbao_1.png";
            }
            else if (_type == 1)
            {
                return "UI/Atlas/tableZhuLu/lianjishanghai_1.png";
            }
            else if (_type == 2)
            {
                return "UI/Atlas/tableZhuLu/zengjiafangyu_1.png";
            }
            else
            {
                return "UI/Atlas/tableZhuLu/lianjishanghai_1.png";
            }
        }

        /// <summary>
        /// func turns a display seat (0 local, 1 right, 2 up, 3 left) into the index used by every
        /// array in xLChipsInfo; e.g. if GetArraySeatId(1) returned 2, the right operator would
        /// read deltal[2], mod[2] and userChips[2].
        /// </summary>
        private void ShowChipChangeForLingji(XLChipsInfo xLChipsInfo)
        {
            var mod = xLChipsInfo.deltaChipsMode;
            var deltal = xLChipsInfo.deltaChips;
            var right = xLChipsInfo.userChips;
            var sanguodelta = xLChipsInfo.qualeTraDeltaChips;
            Func<int, int> func = MonoSingleton<GuideXLManager>.Instance.GetArraySeatId;
            // qualeTraDeltaChips is passed on only when it holds entries; when it is null or empty
            // each operator is given null, so the other three arrays must still hold an entry for
            // every seat.
            if (xLChipsInfo.qualeTraDeltaChips != null && xLChipsInfo.qualeTraDeltaChips.Count > 0)
            {
                myOperator.FlyScoreLingji(deltal[func(0)], mod[func(0)], sanguodelta[func(0)]);
                rightOperator.FlyScoreLingji(deltal[func(1)], mod[func(1)], sanguodelta[func(1)]);
                upOperator.FlyScoreLingji(deltal[func(2)], mod[func(2)], sanguodelta[func(2)]);
                leftOperator.FlyScoreLingji(deltal[func(3)], mod[func(3)], sanguodelta[func(3)]);
            }
            else
            {
                myOperator.FlyScoreLingji(deltal[func(0)], mod[func(0)], null);
                rightOperator.FlyScoreLingji(deltal[func(1)], mod[func(1)], null);
                upOperator.FlyScoreLingji(deltal[func(2)], mod[func(2)], null);
                leftOperator.FlyScoreLingji(deltal[func(3)], mod[func(3)], null);
            }

            // Head gold is set from userChips, the resulting totals; only the local head passes
            // true.
            myPlayerHead.NewUpdatePlayerNormalGold(right[func(0)], true);
            rightPlayerHead.NewUpdatePlayerNormalGold(right[func(1)], false);
            upPlayerHead.NewUpdatePlayerNormalGold(right[func(2)], false);
            leftPlayerHead.NewUpdatePlayerNormalGold(right[func(3)], false);
        }

        /// <summary>
        /// Drawing a card first re-renders the hands when needed, then sets timers and hand checks
        /// for the local seat, applies the drawn card and actions, and sets the turn state in
        /// GuideXLManager.
        /// </summary>
        private IEnumerator DealMoPai(XLMoPaiInfo info4)
        {
            if (!MonoSingleton<GuideXLManager>.Instance.isMoPai)
            {
                MonoSingleton<GuideXLManager>.Instance.isMoPai = true;
            }

            var seatId = MonoSingleton<GuideXLManager>.Instance.GetRealSeatId(info4.seatId);
            int activeCardCount = 0;
            // A seat outside 0–3 leaves the count at 0, so a first draw then always re-renders
            // unless cardCount is 1.
            switch (seatId)
            {
                case 0:
                    activeCardCount = myOperator.GetActiveCardsCount();
                    break;

                case 1:
                    activeCardCount = rightOperator.GetActiveCardsCount();
                    break;

                case 2:
                    activeCardCount = upOperator.GetActiveCardsCount();
                    break;

                case 3:
                    activeCardCount = leftOperator.GetActiveCardsCount();
                    break;
            }

            var firstMoPai = info4.firstMoPai;
            // A first draw re-renders the hands and waits 1s unless the seat already shows
            // cardCount - 1 cards, e.g. with cardCount 14, 13 active cards skip the re-render but
            // 10 do not.
            if (firstMoPai && activeCardCount != MonoSingleton<GuideXLManager>.Instance.cardCount - 1)
            {
                ShowPlayerCards();
                yield return new WaitForSeconds(1f);
            }

            if (seatId == 0)
            {
                // The countdown starts only when no manual action is expected; the hand is checked
                // against handPile and zhaPile in either case.
                if (!info4.willManualCuo)
                {
                    StartTimer(seatId, info4.timeout);
                }

                myOperator.CheckAndModifyHandCards(info4.handPile, info4.zhaPile);
                
            }

            // The recommend button and panel open on any seat's first draw, not only the local
            // one.
            if (firstMoPai)
            {
                xLBottomComponent.SetRecommendButton(true);
                xLBottomComponent.AutoOpenRecommendPanel();
            }

            yield return null;
            GetOneCard(seatId, info4);
            // DealActions runs after GetOneCard, so the drawn card is in place before actions are
            // handled.
            var isJoinJiao = DealActions(info4.actions);
            if (seatId == 0)
            {
                // This timer on the operator starts for every local draw, whatever willManualCuo
                // is.
                myOperator.StartTimerInLingjiBtn(info4.timeout);
            }

            if (seatId == 0)
            {
                // The local seat moves to S_SEND, switching to S_SELECT only when DealActions
                // returned true and hasWinned is set; any other seat's draw leaves the state at
                // S_SELECT.
                MonoSingleton<GuideXLManager>.Instance.myState = XLTableState.S_SEND;
                if (isJoinJiao && MonoSingleton<GuideXLManager>.Instance.hasWinned)
                {
                    MonoSingleton<GuideXLManager>.Instance.myState = XLTableState.S_SELECT;
                }

                MonoSingleton<GuideXLManager>.Instance.StoreAllCardsInTable(info4.tile);
                if (firstMoPai)
                {
                    myOperator.ShowFirstOpTip();
                }
            }
            else
            {
                MonoSingleton<GuideXLManager>.Instance.myState = XLTableState.S_SELECT;
            }

            // huInfo is overwritten on every seat's draw, so the most recent draw wins.
            MonoSingleton<GuideXLManager>.Instance.huInfo = info4.huInfo;
        }

        #endregion
    }
}
