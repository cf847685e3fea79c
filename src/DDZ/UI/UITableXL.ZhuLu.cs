/*
 * Drives the table's ZhuLu presentation, plus end-of-game and seating setup, using seat indexes 0
 * to 3 for self, right, up and left. Match data from XLManager enters through toShowMatchView and
 * ShowSitInfo, which fill each seat's operator, head and gender fields. ShowZhuLuWujiang picks a
 * full-size flow for the local player or a half-size "_xiao" flow for others. Both flows end with
 * ZhuLuFlyGuangDian and PlayZhenfaEffect, and card type 0 also calls ZhuLuFlyBaoCard. The
 * remaining members build asset paths.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ;
using DDZ.Table;
using DG.Tweening;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public partial class UITableXL : UITableBaseView
    {
        private IEnumerator GameWinHandler()
        {
            // Yielding on the effect coroutine holds off the play-over window until the
            // roleEffects playback has finished. The same playOverInfo object is then passed on
            // unchanged.
            yield return PlayJiesuanEffect(MonoSingleton<XLManager>.Instance.playOverInfo.roleEffects);
            MonoSingleton<XLManager>.Instance.HandlePlayOverWindow(MonoSingleton<XLManager>.Instance.playOverInfo);
        }

        private void RestAllCardLock()
        {
            // Only raises the event when the hasWinned flag is set on XLManager; otherwise the
            // method has no effect.
            if(MonoSingleton<XLManager>.Instance.hasWinned)
            {
                EventCenter.Instance.SendEvent(UIEventType.XL_FirstWin);
            }
        }

        private void ShowSitInfo(List<XLSitInfo> list)
        {
            // Each entry is matched against the table by user id (self) and by raw seat id (right,
            // up, left). The four checks are separate ifs, so one entry can fill more than one
            // seat if its ids match more than one test.
            int size = list.Count;
            for (int i = 0; i < size; ++i)
            {
                XLSitInfo data = list[i];
                // The decoration is copied onto playerInfo before tableSeat is taken from it, so
                // every head built below shows it.
                data.playerInfo.decoration = data.decoration;
                int seatId = data.seatId;
                // The real-seat-to-user map is only filled while a sniper match result exists.
                if (Singleton<SniperAnchorMgr>.Instance.matchResult != null)
                {
                    try
                    {
                        // Dictionary.Add throws on a key that is already present, for example if
                        // ShowSitInfo runs twice for the same seat. The exception is logged and
                        // the loop goes on to the next entry.
                        MonoSingleton<XLManager>.Instance.seatIdUserIdDict.Add(MonoSingleton<XLManager>.Instance.GetRealSeatId(seatId), data.userId);
                    }
                    catch (Exception e)
                    {
                        QDebug.Log(e.ToString());
                    }
                }
                TableSeat tableSeat = data.playerInfo;
                // tableSeat is the same object as data.playerInfo, so the chip value and the later
                // uid assignments all land on one TableSeat instance.
                tableSeat.chip = data.userChips;

                if (data.userId == GetRealMyUserId())//自己
                {
                    myOperator.SetRoleId(tableSeat.roleId);
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(seatId, tableSeat);
                    myPlayerHead.SetPlayerNormalInfo(tableSeat, seatId, myPlayerHead.transform.parent, myPlayerHead.transform.localPosition, true);
                    MonoSingleton<XLManager>.Instance.myGender = data.sex;
                    myPlayerHead.SetActive(true);
                    EventCenter.Instance.SendEvent(4206);
                }
                if (data.seatId == MonoSingleton<XLManager>.Instance.rightSeatId)
                {
                    Debug.LogError(string.Format("有右侧玩家 {0}", seatId));
                    rightOperator.SetRoleId(tableSeat.roleId);
                    data.playerInfo.uid = data.userId;
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(seatId,tableSeat);
                    rightPlayerHead.SetPlayerNormalInfo(tableSeat, seatId, rightPlayerHead.transform.parent, rightPlayerHead.transform.localPosition, false);
                    MonoSingleton<XLManager>.Instance.rightGender = data.sex;
                    rightPlayerHead.SetActive(true);
                }
                if (data.seatId == MonoSingleton<XLManager>.Instance.upSeatId)
                {
                    Debug.LogError(string.Format("有上侧玩家 {0}", seatId));
                    upOperator.SetRoleId(tableSeat.roleId);
                    data.playerInfo.uid = data.userId;
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(seatId, tableSeat);
                    upPlayerHead.SetPlayerNormalInfo(tableSeat, seatId, upPlayerHead.transform.parent, upPlayerHead.transform.localPosition, false);
                    MonoSingleton<XLManager>.Instance.upGender = data.sex;
                    upPlayerHead.SetActive(true);
                }
                if (data.seatId == MonoSingleton<XLManager>.Instance.leftSeatId)
                {
                    Debug.LogError(string.Format("有左侧玩家 {0}", seatId));
                    leftOperator.SetRoleId(tableSeat.roleId);
                    data.playerInfo.uid = data.userId;
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(seatId, tableSeat);
                    leftPlayerHead.SetPlayerNormalInfo(tableSeat, seatId, leftPlayerHead.transform.parent, leftPlayerHead.transform.localPosition, false);
                    MonoSingleton<XLManager>.Instance.leftGender = data.sex;
                    leftPlayerHead.SetActive(true);
                }
            }
        }

        private IEnumerator toShowMatchView()
        {
            // ToArray hands the match view a copy, so clearing xlSitInfoList afterwards does not
            // change what the view received.
            yield return Singleton<UIMatchMgr>.Instance.ShowMatchView(MonoSingleton<XLManager>.Instance.xlSitInfoList.ToArray());
            // Seats are filled only after the match view coroutine completes, and the list is
            // cleared only after ShowSitInfo has read it.
            ShowSitInfo(MonoSingleton<XLManager>.Instance.xlSitInfoList);

            MonoSingleton<XLManager>.Instance.xlSitInfoList.Clear();
        }

        private void ShowZhuLuDBQJ(int seatId)
        {
            // The background and animation are shown at once, and the delayed callback hides them
            // and resets _zhuLuAniState after 1.1 seconds whichever seat is given.
            GameObjectEx.SetActiveEx(zhuLuRootBg, true);
            zhuLuDBQJAnim.gameObject.SetActive(true);
            _zhuLuAniState = ZhuLuAniState.DBQJ;

            GameCommon.DelayExecute(1.1f, obj =>
            {
                GameObjectEx.SetActiveEx(zhuLuRootBg, false);
                zhuLuDBQJAnim.gameObject.SetActive(false);
                _zhuLuAniState = ZhuLuAniState.Null;
            }, null);

            // Seat 0 gets the full-scale animation centred on screen and is the only branch that
            // calls Play. Other seats get half scale and a position near that seat's head.
            if (seatId == 0)
            {
                zhuLuDBQJAnim.transform.localScale = Vector3.one;
                zhuLuDBQJAnim.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
                zhuLuDBQJAnim.Play("DDZ_zhuluqixing_diaobingqianjiang");
                SoundMgr.Instance.PlayVoice(string.Format("diaobingqianjiang_{0}", MonoSingleton<XLManager>.Instance.myGender));
                return;
            }

            // For a seat id outside 1 to 3, only this 0.5 scale is applied and no voice, position
            // or fly-card call follows.
            zhuLuDBQJAnim.transform.localScale = Vector3.one*0.5f;

            if (seatId == 1)
            {
                // The small ZhuLu animation is moved to the same spot so that a later
                // ShowZhuLuWujiangOther for this seat appears in the matching place.
                zhuLuWuJiangAnim_xiao.GetComponent<RectTransform>().anchoredPosition = new Vector2(345f, 68f);
                rightOperator.ShowFlyCardToHand();
                zhuLuDBQJAnim.GetComponent<RectTransform>().anchoredPosition = new Vector2(335f, 65f);
                SoundMgr.Instance.PlayVoice(string.Format("diaobingqianjiang_{0}", MonoSingleton<XLManager>.Instance.rightGender));
            }
            else if (seatId == 2)
            {
                zhuLuWuJiangAnim_xiao.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 180f);
                upOperator.ShowFlyCardToHand();
                zhuLuDBQJAnim.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 180f);
                SoundMgr.Instance.PlayVoice(string.Format("diaobingqianjiang_{0}", MonoSingleton<XLManager>.Instance.upGender));
            }
            else if (seatId == 3)
            {
                zhuLuWuJiangAnim_xiao.GetComponent<RectTransform>().anchoredPosition = new Vector2(-345f, 68f);
                leftOperator.ShowFlyCardToHand();
                zhuLuDBQJAnim.GetComponent<RectTransform>().anchoredPosition = new Vector2(-335f, 65f);
                SoundMgr.Instance.PlayVoice(string.Format("diaobingqianjiang_{0}", MonoSingleton<XLManager>.Instance.leftGender));
            }
        }
        private void ShowZhuLuWujiang(XLMoQualeTraInfo info)
        {
            // The raw seat id is turned into a real seat first, and real seat 0 takes the
            // full-size self flow. Any other value takes the half-size flow, which positions
            // itself only for 1 to 3.
            if (MonoSingleton<XLManager>.Instance.GetRealSeatId(info.seatId) == 0)//自己
            {
                StartCoroutine(ShowZhuLuWujiangSelf(info));
            }
            else
            {
                StartCoroutine(ShowZhuLuWujiangOther(info));
            }
        }

        private IEnumerator ShowZhuLuWujiangSelf(XLMoQualeTraInfo info)
        {
            GameObjectEx.SetActiveEx(zhuLuRootBg, true);
            // The card-animation root is reset to full scale at the centre because
            // ShowZhuLuWujiangOther shrinks and moves it for other seats.
            var zong = zhuLuCardAnim.transform.Find("Zong").GetComponent<RectTransform>();
            zong.localScale = Vector3.one;
            zong.anchoredPosition = Vector2.zero;
            zhuLuFlyCardObj.transform.localScale = Vector3.one;

            Sequence seq = DOTween.Sequence();
            try
            {
                // The card first grows to 1.7 in Y and moves to the centre over 0.2 seconds, while
                // its X scale drops to 0 in 0.15 seconds so it is edge-on.
                GameObjectEx.SetActiveEx(xlZhuLuCard.gameObject, true);
                GameObjectEx.SetActiveEx(xlZhuLuCardBack.gameObject, true);
                seq.Append(xlZhuLuCard.DOScaleY(1.7f, 0.2f));
                seq.Join(xlZhuLuCard.DOLocalMove(Vector3.zero, 0.2f));
                seq.Join(xlZhuLuCard.DOScaleX(0f, 0.15f));
            }
            catch (Exception e)
            {
                // If setting up the tweens throws, the background is hidden but the coroutine
                // still carries on with the steps below.
                QDebug.Log(e.ToString());
                GameObjectEx.SetActiveEx(zhuLuRootBg, false);
            }

            // This wait matches the 0.15 second X squash, so the face image replaces the back
            // while the card is edge-on and cannot be seen.
            yield return new WaitForSeconds(0.15f);
            
            GameCommon.LoadImage(xlZhuLuCardImg,GetZhuLuCardImgPath(info.characterId));
            GameObjectEx.SetActiveEx(xlZhuLuCardImg, true);
            GameObjectEx.SetActiveEx(xlZhuLuCardBack, false);
            seq.Append(xlZhuLuCard.DOScaleX(1.7f, 0.1f));
            yield return new WaitForSeconds(0.2f);
            // After the flip, the card is hidden and returned to 0.4 scale at (-10, 92) with its
            // back face showing, ready for the next call.
            GameObjectEx.SetActiveEx(xlZhuLuCard.gameObject,false);
            xlZhuLuCard.localScale = new Vector3(0.4f,0.4f,1f);
            xlZhuLuCard.GetComponent<RectTransform>().anchoredPosition = new Vector2(-10,92f);
            GameObjectEx.SetActiveEx(xlZhuLuCardImg,false);
            GameObjectEx.SetActiveEx(xlZhuLuCardBack,true);

            GameCommon.LoadImage(zhuLuWuJiangCardImg, GetZhuLuCardImgPath(info.characterId));
            GameCommon.LoadImage(zhuLuWuJiangNameImg, GetZhuLuNameImgPath(info.characterId),ImageSizeType.NativeSize);
            GameCommon.LoadImage(zhuLuWuJiangTypeBgImg, GetZhuLuWuJiangTypeBgPath(info.cardType));
            GameCommon.LoadImage(zhuLuWuJiangTypeNameImg, GetZhuLuWuJiangTypeStringPath(info.cardType));
            // Two frames pass after the image loads before the animation texture is requested.
            yield return null;
            yield return null;
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(GetZhuLuAnimImgPath(info.characterId), typeof(Texture), loadPrefab =>
            {
                // If the texture fails to load, the material and RawImage keep whatever texture
                // they had before.
                if (loadPrefab == null)
                {
                    return;
                }
                Texture texture = loadPrefab as Texture;
                // Writing to sharedMaterial changes the texture for every renderer that uses this
                // material, not only this one.
                zhuLuWuJiangRaodong.sharedMaterial.SetTexture(shaderPropertyId, texture);
                zhuLuWuJiangImg.texture = texture;
            });
            
            GameObjectEx.SetActiveEx(zhuLuWuJiangAnim.gameObject, true);
            zhuLuWuJiangAnim.Play("DDZ_Decisive_battle_bao_anima");
            SoundMgr.Instance.PlayVoice(string.Format("ddz_zhulu_voice_{0}", ZhuLuWuJiangNameDic[info.characterId]));

            // Type 0 shows a card-number change and flies a card. Other types show the "+N%" text
            // instead, so an effectValue of 15 reads "+15%". Both paths take 2.5 seconds after the
            // animation starts, 0.4+1.6+0.5 or 2+0.5.
            if (info.cardType == 0)
            {
                GameObjectEx.SetActiveEx(zhuLuWuJiangTypeCount.gameObject, false);
                yield return new WaitForSeconds(0.4f);

                GameCommon.LoadImage(zhuLuCardNumImg, GetZhuLuCardNumImgPath(info.newBao));
                GameObjectEx.SetActiveEx(zhuLuCardAnim.gameObject, true);
                zhuLuCardAnim.Play("DDZ_Decisive_battle_bao_bianbao_card");
                yield return new WaitForSeconds(1.6f);
                GameObjectEx.SetActiveEx(zhuLuCardAnim.gameObject, false);
                // The mask is cleared while the light point flies to seat 0's head and is put back
                // to 0.9 alpha once the 0.5 second flight is over.
                zhuLuWuJiangAnim.transform.Find("Zong/BgRoot/mask").GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
                ZhuLuFlyGuangDian(zhuLuWuJiangAnim.transform, 0);
                ZhuLuFlyBaoCard(info.newBao);
                yield return new WaitForSeconds(0.5f);
                zhuLuWuJiangAnim.transform.Find("Zong/BgRoot/mask").GetComponent<Image>().color = new Color(0f, 0f, 0f, 0.9f);
                GameObjectEx.SetActiveEx(zhuLuRootBg, false);
                // The formation effect starts only after the fly steps have finished and the
                // background is hidden.
                PlayZhenfaEffect(info);
            }
            else
            {
                GameObjectEx.SetActiveEx(zhuLuWuJiangTypeCount.gameObject, true);
                zhuLuWuJiangTypeCount.text = string.Format("+{0}%", info.effectValue);
                yield return new WaitForSeconds(2f);
                zhuLuWuJiangAnim.transform.Find("Zong/BgRoot/mask").GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
                ZhuLuFlyGuangDian(zhuLuWuJiangAnim.transform, 0);
                yield return new WaitForSeconds(0.5f);
                zhuLuWuJiangAnim.transform.Find("Zong/BgRoot/mask").GetComponent<Image>().color = new Color(0f, 0f, 0f, 0.9f);
                GameObjectEx.SetActiveEx(zhuLuRootBg, false);
                PlayZhenfaEffect(info);
            }
        }

        private IEnumerator ShowZhuLuWujiangOther(XLMoQualeTraInfo info)
        {
            GameObjectEx.SetActiveEx(zhuLuRootBg, true);
            var zong = zhuLuCardAnim.transform.Find("Zong").GetComponent<RectTransform>();
            // The card-animation root is halved and moved toward the acting seat. A real seat
            // outside 1 to 3 leaves it at its last position.
            zong.localScale = Vector3.one * 0.5f;
            int realSeatId = MonoSingleton<XLManager>.Instance.GetRealSeatId(info.seatId);
            if (realSeatId == 1)
            {
                zhuLuWuJiangAnim_xiao.GetComponent<RectTransform>().anchoredPosition = new Vector2(345f, 68f);
                rightOperator.ShowFlyCardToHand();
                zong.anchoredPosition = new Vector2(335f, 65f);
            }
            else if (realSeatId == 2)
            {
                zhuLuWuJiangAnim_xiao.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 180f);
                upOperator.ShowFlyCardToHand();
                zong.anchoredPosition = new Vector2(0f, 180f);
            }
            else if (realSeatId == 3)
            {
                zhuLuWuJiangAnim_xiao.GetComponent<RectTransform>().anchoredPosition = new Vector2(-345f, 68f);
                leftOperator.ShowFlyCardToHand();
                zong.anchoredPosition = new Vector2(-335f, 65f);
            }
            yield return new WaitForSeconds(0.2f);
            // The "_xiao" objects are used here, so the self flow's full-size objects are left
            // untouched.
            GameCommon.LoadImage(zhuLuWuJiangCardImg_xiao, GetZhuLuCardImgPath(info.characterId));
            GameCommon.LoadImage(zhuLuWuJiangNameImg_xiao, GetZhuLuNameImgPath(info.characterId), ImageSizeType.NativeSize);
            GameCommon.LoadImage(zhuLuWuJiangTypeBgImg_xiao, GetZhuLuWuJiangTypeBgPath(info.cardType));
            GameCommon.LoadImage(zhuLuWuJiangTypeNameImg_xiao, GetZhuLuWuJiangTypeStringPath(info.cardType));
            yield return null;
            yield return null;
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(GetZhuLuAnimImgPath(info.characterId), typeof(Texture), loadPrefab =>
            {
                if (loadPrefab == null)
                {
                    return;
                }
                Texture texture = loadPrefab as Texture;
                zhuLuWuJiangRaodong_xiao.sharedMaterial.SetTexture(shaderPropertyId, texture);
                zhuLuWuJiangImg_xiao.texture = texture;
            });
            GameObjectEx.SetActiveEx(zhuLuWuJiangAnim_xiao.gameObject, true);
            zhuLuWuJiangAnim_xiao.Play("DDZ_Decisive_battle_bao_anima");
            SoundMgr.Instance.PlayVoice(string.Format("ddz_zhulu_voice_{0}", ZhuLuWuJiangNameDic[info.characterId]));
            
            if (info.cardType == 0)
            {
                GameObjectEx.SetActiveEx(zhuLuWuJiangTypeCount_xiao.gameObject, false);
                yield return new WaitForSeconds(0.4f);
                // The number card is shared with the self flow, and only its root position and
                // scale are seat-specific.
                GameCommon.LoadImage(zhuLuCardNumImg, GetZhuLuCardNumImgPath(info.newBao));
                GameObjectEx.SetActiveEx(zhuLuCardAnim.gameObject, true);
                zhuLuCardAnim.Play("DDZ_Decisive_battle_bao_bianbao_card");
                yield return new WaitForSeconds(1.6f);
                GameObjectEx.SetActiveEx(zhuLuCardAnim.gameObject, false);
                ZhuLuFlyGuangDian(zhuLuWuJiangAnim_xiao.transform, realSeatId);
                // The fly card starts at the number image's world position and at half scale. In
                // the self flow it keeps the scale of 1 set at the start.
                zhuLuFlyCardObj.transform.position = this.zhuLuCardNumImg.transform.position;
                zhuLuFlyCardObj.transform.localScale = Vector3.one * 0.5f;
                ZhuLuFlyBaoCard(info.newBao);
                yield return new WaitForSeconds(0.5f);
                zhuLuWuJiangAnim_xiao.transform.Find("Zong/BgRoot/mask").GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
                GameObjectEx.SetActiveEx(zhuLuRootBg, false);
                PlayZhenfaEffect(info);
            }
            else
            {
                GameObjectEx.SetActiveEx(zhuLuWuJiangTypeCount_xiao.gameObject, true);
                zhuLuWuJiangTypeCount_xiao.text = string.Format("+{0}%", info.effectValue);
                yield return new WaitForSeconds(2f);
                // The light point is aimed at this seat's head, not seat 0's as in the self flow.
                ZhuLuFlyGuangDian(zhuLuWuJiangAnim_xiao.transform, realSeatId);
                yield return new WaitForSeconds(0.5f);
                zhuLuWuJiangAnim_xiao.transform.Find("Zong/BgRoot/mask").GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
                GameObjectEx.SetActiveEx(zhuLuRootBg, false);
                PlayZhenfaEffect(info);
            }
        }

        public void ZhuLuFlyGuangDian(Transform effect, int seatID, bool isDestroy=false)
        {
            // Needs a child named "Bianchengqiu" under effect. It is shown at full scale and then
            // moved in world space to the head's zhenfa icon over 0.4 seconds.
            Transform point = effect.Find("Bianchengqiu");
            point.localScale = Vector3.one;
            GameObjectEx.SetActiveEx(point.gameObject, true);
            // Seat 0 and any id outside 1 to 3 fall back to the local player's head.
            XLHeadPlayerInfo head = myPlayerHead;
            if (seatID == 1)
            {
                head = rightPlayerHead;
            }
            else if (seatID == 2)
            {
                head = upPlayerHead;
            }
            else if (seatID == 3)
            {
                head = leftPlayerHead;
            }
            GameObject zhenFaIcon = head.GetZhenfaIcon();
            point.DOMove(zhenFaIcon.transform.position, 0.4f);
            
            Sequence seq = DOTween.Sequence();
            seq.AppendInterval(0.45f);
            // This runs at 0.45 seconds, just after the 0.4 second move ends. It hides the point
            // and plays the head's effect. Unless isDestroy is set, it also returns the point to
            // the origin and deactivates effect so the object can be used again.
            seq.AppendCallback(() =>
            {
                point.localScale = Vector3.zero;
                if (!isDestroy)
                {
                    point.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
                    GameObjectEx.SetActiveEx(effect.gameObject, false);
                }
                head.PlayZhenFaEffect();
            });
            // With isDestroy, the zhenfa text is set at call time rather than at 0.45 seconds, and
            // effect is destroyed 3.45 seconds after the call.
            if (isDestroy)
            {
                SetZhenfaString(seatID);
                seq.AppendInterval(3f);
                seq.AppendCallback(()=> { GameObject.DestroyImmediate(effect.gameObject); });
            }
        }

        private Transform GetFlyZhuLuDuoBaoEndTransform()
        {
            // Returns null when there are no duobao cards. The caller then keeps the fly card
            // where it is.
            if (MonoSingleton<XLManager>.Instance.duobaoCards ==null || MonoSingleton<XLManager>.Instance.duobaoCards.Count == 0)
            {
                return null;
            }
            Transform topDuobao = topDuobao_8.Find("cards");
            // Returns the first inactive slot under topDuobao_8/cards. If children 0 and 1 are
            // active and 2 is not, child 2 is the target; if all are active, the result is null.
            for (var idx = 0; idx < topDuobao.childCount; idx++)
            {
                Transform child = topDuobao.GetChild(idx);
                if (!child.gameObject.activeSelf)
                {
                    return child.transform;
                }
            }
            return null;
        }

        private void ZhuLuFlyBaoCard(int cardNum)
        {
            // The card face is set from the same card-number path as zhuLuCardNumImg, so the
            // flying card shows the new value.
            GameCommon.LoadImage(zhuLuFlyCardObj.transform.Find("num").GetComponent<Image>(), GetZhuLuCardNumImgPath(cardNum));
            GameObjectEx.SetActiveEx(zhuLuFlyCardObj, true);
            Sequence seq = DOTween.Sequence();
            // The move and the shrink to 0.2 scale run together for 0.5 seconds. The fade then
            // lasts 0.1 seconds and is followed by 0.4 seconds of holding.
            // With no free slot the card stays in place while it shrinks.
            var flyEnd = GetFlyZhuLuDuoBaoEndTransform();
            seq.Append(zhuLuFlyCardObj.transform.DOMove(
                flyEnd != null ? flyEnd.position : zhuLuFlyCardObj.transform.position, 0.5f));
            seq.Join(zhuLuFlyCardObj.transform.DOScale(new Vector3(0.2f, 0.2f, 0.2f), 0.5f));
            seq.AppendCallback(() =>
                {
                    zhuLuFlyCardObj.transform.Find("num").GetComponent<Image>().DOFade(0f,0.1f);
                    zhuLuFlyCardObj.transform.Find("cardBg").GetComponent<Image>().DOFade(0f, 0.1f);
                    zhuLuFlyCardObj.transform.Find("bao").GetComponent<Image>().DOFade(0f, 0.1f);
                    // The duobao tips, hand and all four operators' table cards are refreshed at
                    // the moment the fade begins, once the card has reached its slot.
                    ShowZhuLuDuoBaoTipCards();
                    RefreshHandDuoBao();
                    myOperator.RefreshTableCardBao();
                    leftOperator.RefreshTableCardBao();
                    upOperator.RefreshTableCardBao();
                    rightOperator.RefreshTableCardBao();
                });
            seq.AppendInterval(0.4f);
            seq.AppendCallback(() =>
            {
                GameObjectEx.SetActiveEx(zhuLuFlyCardObj, false);
                // The final reset restores position, scale and full alpha on all three images. The
                // fade and the shrink would otherwise carry over to the next ZhuLuFlyBaoCard call.
                zhuLuFlyCardObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(181f, -79f);
                zhuLuFlyCardObj.transform.localScale = Vector3.one;
                zhuLuFlyCardObj.transform.Find("num").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                zhuLuFlyCardObj.transform.Find("cardBg").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                zhuLuFlyCardObj.transform.Find("bao").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            });
        }
        
        /*播放阵法特效*/
        private void PlayZhenfaEffect(XLMoQualeTraInfo info)
        {
            // Real seats 0 to 3 map to self, right, up and left; any other value starts nothing.
            // The coroutine runs on this component, not on the operator.
            int realSeatId = MonoSingleton<XLManager>.Instance.GetRealSeatId(info.seatId);
            if (realSeatId == 0)
            {
                StartCoroutine(myOperator.PlayZhuLuZhenFaEff(info.addFormation));
            }
            else if (realSeatId == 1)
            {
                StartCoroutine(rightOperator.PlayZhuLuZhenFaEff(info.addFormation));
            }
            else if (realSeatId == 2)
            {
                StartCoroutine(upOperator.PlayZhuLuZhenFaEff(info.addFormation));
            }
            else if (realSeatId == 3)
            {
                StartCoroutine(leftOperator.PlayZhuLuZhenFaEff(info.addFormation));
            }
        }
        
        /*设置阵法字*/
        public void SetZhenfaString(int seatID)
        {
            // Expects a real seat id like those used for the heads, and values outside 0 to 3 do
            // nothing.
            if (seatID == 0)
            {
                myPlayerHead.SetZhuLuZhenFaString();
            }
            else if (seatID == 1)
            {
                rightPlayerHead.SetZhuLuZhenFaString();
            }
            else if (seatID == 2)
            {
                upPlayerHead.SetZhuLuZhenFaString();
            }
            else if (seatID == 3)
            {
                leftPlayerHead.SetZhuLuZhenFaString();
            }
        }

        private string GetZhuLuCardImgPath(int idx)
        {
            // The character id is looked up in ZhuLuWuJiangNameDic; that same name key also forms
            // the animation texture, name image and voice paths.
            return string.Format("UI/Atlas/tableZhuLuWuJiang/tableZhuLuWuJiangCard/qixingcard_{0}.png",
                ZhuLuWuJiangNameDic[idx]);
        }

        private string GetZhuLuAnimImgPath(int idx)
        {
            return string.Format("UI/Atlas/tableZhuLuWuJiang/ddz_qixing_{0}_1.png", ZhuLuWuJiangNameDic[idx]);
        }
        private string GetZhuLuNameImgPath(int idx)
        {
            return string.Format("UI/Atlas/tableZhuLuWuJiang/tableZhuLuWuJiangName/ddz_qixing_{0}_2.png",
                ZhuLuWuJiangNameDic[idx]);
        }

        private string GetZhuLuCardNumImgPath(int idx)
        {
            // The id is reduced modulo 13, so 27 gives 1 and 13 gives 0. In C# a negative id keeps
            // its sign, so -1 gives -1.
            int rank = idx % 13;
            return string.Format("UI/Atlas/table_base_big/card/red_{0}.png", rank);
        }

        public string GetZhuLuZhenfaNameImgPath(int idx)
        {
            // Uses ZhuLuZhenFaNameDic, not the ZhuLuWuJiang dictionary used by the card paths.
            return string.Format("UI/Atlas/tableZhuLuWuJiang/tableZhuLuZhenFa/qixing_zhenfa_{0}.png", ZhuLuZhenFaNameDic[idx]);
        }

        private string GetZhuLuWuJiangTypeBgPath(int _type)
        {
            // Types 0, 1 and 2 each have their own background, and any other value, such as 5,
            // falls back to the type 1 image.
            if (_type == 0)
            {
                return "UI/Atlas/tableZhuLu/suijibianbao_2.png";
            }
            if (_type == 1)
            {
                return "UI/Atlas/tableZhuLu/lianjishanghai_2.png";
            }
            if (_type == 2)
            {
                return "UI/Atlas/tableZhuLu/zengjiafangyu_2.png";
            }
            return "UI/Atlas/tableZhuLu/lianjishanghai_2.png";
        }
        private string GetZhuLuWuJiangTypeStringPath(int _type)
        {
            // Uses the same type mapping as GetZhuLuWuJiangTypeBgPath, with "_1" images for the
            // label instead of "_2" backgrounds.
            if (_type == 0)
            {
                return "UI/Atlas/tableZhuLu/suijibianbao_1.png";
            }
            if (_type == 1)
            {
                return "UI/Atlas/tableZhuLu/lianjishanghai_1.png";
            }
            if (_type == 2)
            {
                return "UI/Atlas/tableZhuLu/zengjiafangyu_1.png";
            }

            return "UI/Atlas/tableZhuLu/lianjishanghai_1.png";
        }

    }
}
