using System;
using System.Collections;
using System.Collections.Generic;
using DDZ.Table;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;
#if !TUANJIE
#endif
using DG.Tweening;

namespace DDZ.UI
{
    public partial class GuideUITableXL : UITableBaseView
    {
        private void RefrashCardsAfterMirror()
        {
            if (MonoSingleton<GuideXLManager>.Instance.mirrorInfo != null)
            {
                StartCoroutine(SetMirrorCards());
            }
        }

        public IEnumerator SetMirrorCards()
        {
            //等待发牌结束
            yield return new WaitWhile(() => { return !MonoSingleton<GuideXLManager>.Instance.faPaiFinish; });
            //刷新牌的数据    
            MonoSingleton<GuideXLManager>.Instance.MyStartCards = MonoSingleton<GuideXLManager>.Instance.mirrorInfo.cardsAfterTrans;
            myOperator.RefreshMirrorCards();
            SetMirrorCardNodeState(true, MonoSingleton<GuideXLManager>.Instance.mirrorInfo.to);
        }

        private int GetRealMyUserId()
        {
            if (MonoSingleton<GuideXLManager>.Instance.isOBTable)//OB视角
            {            
                return Singleton<DefendingAnchorMgr>.Instance.obUserId;
            }
            else
            {
                return UserData.Instance.userId;
            }
        }

        private void DealSupeiForNormal(bool show)
        {
            if (MonoSingleton<GuideXLManager>.Instance.isOBTable)//OB
            {
                prompt.SupeiTipShow(false);
            }
            else
            {
                prompt.SupeiTipShow(show);
            }
        }

        private void DealSupeiLoadingForOb(bool show)
        {
            if (MonoSingleton<GuideXLManager>.Instance.isOBTable)//OB
            {
                promptLoading.SupeiTipShow(show);
            }
            else
            {
                promptLoading.SupeiTipShow(false);
            }
        }

        /// <summary>
        /// 进入窗口清理牌桌
        /// </summary>
        private void EnterObClearTable()
        {
            DealSupeiLoadingForOb(true);

            startBtn.gameObject.SetActive(!MonoSingleton<LobbyMgr>.Instance.isQuickStart && !MonoSingleton<TableLogicCtrl>.Instance.IsReconnect() && !MonoSingleton<GuideXLManager>.Instance.isSwitchTable && !MonoSingleton<GuideXLManager>.Instance.isOBTable);
            btnChangeTablecloth.gameObject.SetActive(!MonoSingleton<LobbyMgr>.Instance.isQuickStart && !MonoSingleton<TableLogicCtrl>.Instance.IsReconnect() && !MonoSingleton<GuideXLManager>.Instance.isOBTable);
            btnShuffleCards.gameObject.SetActive(!MonoSingleton<LobbyMgr>.Instance.isQuickStart && !MonoSingleton<TableLogicCtrl>.Instance.IsReconnect() && !MonoSingleton<GuideXLManager>.Instance.isOBTable);
            obMask.gameObject.SetActiveEx(MonoSingleton<GuideXLManager>.Instance.isOBTable);
            UpdateObInfo();

            ShowMyHead();
        }

        /// <summary>
        /// 离开窗口重置牌桌
        /// </summary>
        private void LeaveObResetTable()
        {           
            DealSupeiLoadingForOb(false);

            startBtn.gameObject.SetActive(!MonoSingleton<LobbyMgr>.Instance.isQuickStart && !MonoSingleton<TableLogicCtrl>.Instance.IsReconnect() && !MonoSingleton<GuideXLManager>.Instance.isSwitchTable);
            btnChangeTablecloth.gameObject.SetActive(!MonoSingleton<LobbyMgr>.Instance.isQuickStart && !MonoSingleton<TableLogicCtrl>.Instance.IsReconnect());
            btnShuffleCards.gameObject.SetActive(!MonoSingleton<LobbyMgr>.Instance.isQuickStart && !MonoSingleton<TableLogicCtrl>.Instance.IsReconnect());
            obMask.gameObject.SetActiveEx(false);
            UpdateObInfo();
            ClearTable();

            ShowMyHead();
        }

        private void OpenDefendingAnchorMain()
        {
            if (Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo == null || Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo.isOk == 0)
            {
                GameCommon.ShowTips("等待超时，活动自动关闭");
            }
            else
            {
                var state = Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo.matchState.state;
                if (state == MatchStateEnum.RESULT)
                {
                    if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIDefendingAnchorResultView>())
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorResultView>();
                }
                else if (state == MatchStateEnum.MATCHING)
                {
                }
                else
                {
                    if (Singleton<DefendingAnchorMgr>.Instance.IsSevenStarDefendingAnchor())
                    {
                        if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIDefendingAnchorMainView2>())
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMainView2>();
                    }
                    else
                    {
                        if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIDefendingAnchorMainView>())
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMainView>();
                    }
                }
            }

            // 防守主播4.1版本修改 新增 进入进入进攻防守活动、离开进攻防守活动 的上报
            if (MonoSingleton<GuideXLManager>.Instance.isOBTable)
            {
                StartCoroutine(ChangeTableStateDelay());
            }
            Singleton<DefendingAnchorMgr>.Instance.ResetObData();
        }

        private IEnumerator ChangeTableStateDelay()
        {
            yield return null;
            yield return null;
            // 进入/离开 进攻防守活动  上报 (发送事件逻辑处理)
            EventCenter.Instance.SendEvent(UIEventType.XL_LeaveObResetTable);
        }

        /// <summary>
        /// 更新匹配标识和按钮显隐
        /// </summary>
        public void UpdateSupeiAndBtn()
        {
            if (prompt.gameObject.activeSelf)
            {
                startBtn.gameObject.SetActive(true);
                btnChangeTablecloth.gameObject.SetActive(true);
                btnShuffleCards.gameObject.SetActive(true);
                prompt.gameObject.SetActive(false);
            }
        }


        private void ShowBao8TipCards()
        {
            if (hundredFlowerResultInfo.existTiles.Count == 0) return;
            GameObjectEx.SetActiveEx(topDuobao_8.Find("ImageZhulu1").gameObject,
                MonoSingleton<GuideManager>.Instance.curModeStr == "xueliubabao_zhulu");
            GameObjectEx.SetActiveEx(topDuobao_8.Find("ImageZhulu2").gameObject,
                MonoSingleton<GuideManager>.Instance.curModeStr == "xueliubabao_zhulu");
            GameObjectEx.SetActiveEx(topDuobao_8.Find("ImageHundredBg").gameObject,
                MonoSingleton<GuideManager>.Instance.curModeStr == "xueliubabao_baihua");
            Transform cardsNode = topDuobao_8.Find("cards");
            for (int i = 0; i < cardsNode.childCount; i++)
            {
                Transform child = cardsNode.GetChild(i);
                if (i > hundredFlowerResultInfo.existTiles.Count - 1)
                {
                    GameObjectEx.SetActiveEx(child.gameObject, false);
                }
                else
                {
                    GameObjectEx.SetActiveEx(child.gameObject, true);
                    GameCommon.LoadImage(child.Find("num").GetComponent<Image>(), "UI/Atlas/table_base/card/lz_" + hundredFlowerResultInfo.existTiles[i] % 13 + ".png");
                }
            }
            GameObjectEx.SetActiveEx(topDuobao_8.gameObject, true);
            topDuobao_8.GetComponent<CanvasGroup>().alpha = 0f;
            topDuobao_8.GetComponent<CanvasGroup>().DOFade(1f, 0.1f);
            SoundMgr.Instance.PlayVoice("duobao_over");
        }

        private void ShowTargetTask()
        {
            if (!shouldShowTargetTask) return;
            if (Singleton<TargetTaskMgr>.Instance.CheckHaveTargetTask())
            {
                StartCoroutine(IEShowTargetTask());
                Singleton<TargetTaskMgr>.Instance.targetTaskResult = null;
            }
        }

        /// <summary>
        /// 最后结算
        /// </summary>
        private IEnumerator ShowJiesuan()
        {
            yield return new WaitForSeconds(1f);  // 结算等1秒再打开
            bool ifVictory = false;
            foreach (var itm in MonoSingleton<GuideXLManager>.Instance.playOverInfo.players)
            {
                if (itm.userId == GetRealMyUserId())
                {
                    ifVictory = itm.tableChips >= 0;
                    SoundMgr.Instance.PlayVoice(ifVictory ? "victory" : "failure");
                    break;
                }
            }

            if (!MonoSingleton<GuideXLManager>.Instance.canShowJiesuan) yield break;

            //清理弹窗
            ClearWind();

            //隐藏入口
            HideActivityIcon();

            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<GuideUIJiesuanXL>((UIBaseView view) =>
            {
                var r1 = MonoSingleton<GuideXLManager>.Instance.playOverInfo;
                if (r1.popupMessage != null)
                {
                    ///通知奖励弹窗添加 宝箱掉落奖励。
                    MonoSingleton<GameFinishGiftMgr>.Instance.AddGift2Pop(r1.popupMessage, MonoSingleton<GuideXLManager>.Instance.mySeatId);
                }
                MonoSingleton<PopWindMgr>.Instance.ChangeShowSwitch(true);
            });
        }

        private void ClearWind()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPersonalInfoInGameView>(true);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZSendMagicView>(true);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZMagicSmilesTipView>(true);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITargetTaskView>(true);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStoreViewInGame>(true);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<ChatPanelView>(true);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIXLResurgenceGiftView>(true);
        }

        private void HideActivityIcon()
        {
            xlTopComponent.HideSharkChargeIcon();
        }

        //结算中 流水原因与流水类型： 神秘商品（赠送）, 收回为神秘商品（赠送），新用户连胜触发送礼5, 完成新用户连胜礼包5
        private void GetFlowReasonAndType(string str, out string reason, out string type)
        {
            int idx0 = str.IndexOf("（");
            int idx = str.IndexOf("）");
            if (idx0 > -1 && idx > idx0)
            {
                reason = str.Substring(0, idx0);
                type = str.Substring(idx0 + 1, idx - idx0 - 1);
            }
            else
            {
                reason = str;
                type = "data_is_null";
            }
        }

        //刷新乐豆数量
        public void RefreshMyChip(object chip)
        {
            long showChip = UserData.Instance.chip + (long)chip;

            //小BOB对局内手动掉金，室内再次刷新同一个金币数。需求要求如此。忽略此处刷新。
            if (MonoSingleton<GuideXLManager>.Instance.isOBTable)
            {
                showChip = (long)chip;
            }

            myPlayerHead.NewUpdatePlayerNormalGold(showChip, true);
        }

        private void SetPlayerChongzhizhong(int seatId, int time)
        {
            if (seatId == MonoSingleton<GuideXLManager>.Instance.mySeatId)
            {
                //检查复活礼包
                if (MonoSingleton<GuideXLManager>.Instance.bankruptInfo != null &&
                    MonoSingleton<GuideXLManager>.Instance.bankruptInfo.reviveBundle != null)
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIXLResurgenceGiftView>();
                }

                myOperator.renshuTextGo.SetActive(false);
            }
            else if (seatId == MonoSingleton<GuideXLManager>.Instance.rightSeatId)
            {
                rightOperator.chongZhiZhongText.Play(time, CountdownFormat.SS);
                rightOperator.zhifuZhongText.Stop();
                rightOperator.renshuTextGo.SetActive(false);
            }
            else if (seatId == MonoSingleton<GuideXLManager>.Instance.upSeatId)
            {
                upOperator.chongZhiZhongText.Play(time, CountdownFormat.SS);
                upOperator.zhifuZhongText.Stop();
                upOperator.renshuTextGo.SetActive(false);
            }
            else if (seatId == MonoSingleton<GuideXLManager>.Instance.leftSeatId)
            {
                leftOperator.chongZhiZhongText.Play(time, CountdownFormat.SS);
                leftOperator.zhifuZhongText.Stop();
                leftOperator.renshuTextGo.SetActive(false);
            }
        }

        private void SetPlayerNormal(int seatId, long curChip, int goldBellCount)
        {
            if (seatId == MonoSingleton<GuideXLManager>.Instance.mySeatId)
            {
                myOperator.renshuTextGo.SetActive(false);
                myPlayerHead.NewUpdatePlayerNormalGold(curChip, true);
                myPlayerHead.ShowJinZhongAni(goldBellCount);
            }
            else if (seatId == MonoSingleton<GuideXLManager>.Instance.rightSeatId)
            {
                rightOperator.chongZhiZhongText.Stop();
                rightOperator.zhifuZhongText.Stop();
                rightOperator.lingjiZhongText.Stop();
                rightOperator.renshuTextGo.SetActive(false);
                rightPlayerHead.NewUpdatePlayerNormalGold(curChip);
                rightPlayerHead.ShowJinZhongAni(goldBellCount);
            }
            else if (seatId == MonoSingleton<GuideXLManager>.Instance.upSeatId)
            {
                upOperator.chongZhiZhongText.Stop();
                upOperator.zhifuZhongText.Stop();
                upOperator.lingjiZhongText.Stop();
                upOperator.renshuTextGo.SetActive(false);
                upPlayerHead.NewUpdatePlayerNormalGold(curChip);
                upPlayerHead.ShowJinZhongAni(goldBellCount);
            }
            else if (seatId == MonoSingleton<GuideXLManager>.Instance.leftSeatId)
            {
                leftOperator.chongZhiZhongText.Stop();
                leftOperator.zhifuZhongText.Stop();
                leftOperator.lingjiZhongText.Stop();
                leftOperator.renshuTextGo.SetActive(false);
                leftPlayerHead.NewUpdatePlayerNormalGold(curChip);
                leftPlayerHead.ShowJinZhongAni(goldBellCount);
            }
        }

        private void SetPlayerRenshu(int seatId)
        {
            if (seatId == MonoSingleton<GuideXLManager>.Instance.mySeatId)
            {
                var remainVal = MonoSingleton<RoomMgr>.Instance.curRoomId;
                var gaParams = new string[] { "card1", "give_up", "card11", remainVal.ToString() };
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "matchBroken", gaParams);

                MonoSingleton<GuideXLManager>.Instance.canTuoGuan = false;
                MonoSingleton<GuideXLManager>.Instance.inGame = false;
                myOperator.renshuTextGo.SetActive(true);

                EventCenter.Instance.SendEvent(UIEventType.XL_UpdateBackState, 1);

                //用户中途破产前端直接清空以补兼容服务器其他逻辑
                UserData.Instance.chip = 0;                
                CloseJieSuan();
                EndGame();
                ClearWind();
            }
            else if (seatId == MonoSingleton<GuideXLManager>.Instance.rightSeatId)
            {
                rightOperator.chongZhiZhongText.Stop();
                rightOperator.zhifuZhongText.Stop();
                rightOperator.lingjiZhongText.Stop();
                rightOperator.renshuTextGo.SetActive(true);
            }
            else if (seatId == MonoSingleton<GuideXLManager>.Instance.upSeatId)
            {
                upOperator.chongZhiZhongText.Stop();
                upOperator.zhifuZhongText.Stop();
                upOperator.lingjiZhongText.Stop();
                upOperator.renshuTextGo.SetActive(true);
            }
            else if (seatId == MonoSingleton<GuideXLManager>.Instance.leftSeatId)
            {
                leftOperator.chongZhiZhongText.Stop();
                leftOperator.zhifuZhongText.Stop();
                leftOperator.lingjiZhongText.Stop();
                leftOperator.renshuTextGo.SetActive(true);
            }
        }

        private void SetPlayerZhifuzhong(int seatId, int time)
        {
            if (seatId == MonoSingleton<GuideXLManager>.Instance.mySeatId)
            {
                myOperator.renshuTextGo.SetActive(false);
            }
            else if (seatId == MonoSingleton<GuideXLManager>.Instance.rightSeatId)
            {
                rightOperator.chongZhiZhongText.Stop();
                rightOperator.zhifuZhongText.Play(time, CountdownFormat.SS);
                rightOperator.renshuTextGo.SetActive(false);
            }
            else if (seatId == MonoSingleton<GuideXLManager>.Instance.upSeatId)
            {
                upOperator.chongZhiZhongText.Stop();
                upOperator.zhifuZhongText.Play(time, CountdownFormat.SS);
                upOperator.renshuTextGo.SetActive(false);
            }
            else if (seatId == MonoSingleton<GuideXLManager>.Instance.leftSeatId)
            {
                leftOperator.chongZhiZhongText.Stop();
                leftOperator.zhifuZhongText.gameObject.SetActive(true);
                leftOperator.zhifuZhongText.Play(time, CountdownFormat.SS);
                leftOperator.renshuTextGo.SetActive(false);
            }
        }

        private void SetPlayerLingjizhong(int seatId, int time)
        {
            if (seatId == 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DDZUISelectCardTip>();
            }
            else if (seatId == 1)
            {
                rightOperator.lingjiZhongText.Play(time, CountdownFormat.SS);
                rightOperator.zhifuZhongText.Stop();
                rightOperator.chongZhiZhongText.Stop();
            }
            else if (seatId == 2)
            {
                upOperator.lingjiZhongText.Play(time, CountdownFormat.SS);
                upOperator.zhifuZhongText.Stop();
                upOperator.chongZhiZhongText.Stop();
            }
            else if (seatId == 3)
            {
                leftOperator.lingjiZhongText.Play(time, CountdownFormat.SS);
                leftOperator.zhifuZhongText.Stop();
                leftOperator.chongZhiZhongText.Stop();
            }
        }

        private void DefendingAnchorMatchResultHandler()
        {
            var result = Singleton<DefendingAnchorMgr>.Instance._matchResult;
            if (result.queueResult == 0)
            {
                // 拉取数据失败
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMatchFailView>();
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorMatchingRadarView>(true);
            }
            else if (result.queueResult == 1)
            {
                // 匹配成功
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMatchedView>();
            }
            else if (result.queueResult == 2)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMatchingView>();
            }
            // 匹配或者报名都关闭排行榜
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorMainView2>(true);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorSponsorRankView>(true);
        }

        private void DefendingAnchorGameResult()
        {
            var result = Singleton<DefendingAnchorMgr>.Instance._attackResult;
            if (result.gameResult == 0)
            {
                // 防守成功
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorDefendSuccessView>();
            }
            else if (result.gameResult == 1)
            {
                // 防守失败，剪刀手
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorDefendFailView>();
            }
            else if (result.gameResult == 2)
            {
                // 防守失败，掉线
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorDefendFailOutView>();
            }
            else if (result.gameResult == 3)
            {
                // 进攻成功
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorChallengeSuccessView>();
            }
            else if (result.gameResult == 4)
            {
                // 进攻失败
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorChallengeFailView>();
            }
        }

        private void SniperAnchorMatchResult()
        {
            var result = Singleton<SniperAnchorMgr>.Instance.matchResult;
            if (result.result == 0)
            {
                //失败
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchFailView>();
            }
            else if (result.result == 1)
            {
                //匹配中
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchingView>();
            }
            else if (result.result == 2)
            {
                //匹配成功
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchedView>();
            }
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorRadarView>(true);
        }

        private void SniperAnchorGameResult()
        {
            var result = Singleton<SniperAnchorMgr>.Instance.sniperResult;
            if (result.result == 0)
            {
                //狙击失败
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorSniperFailView>();
            }
            else if (result.result == 1)
            {
                //狙击成功
                if (result.count == 0)
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorSniperBigSuccessView>();
                }
                else
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorSniperSuccessView>();
                }
            }
            else if (result.result == 2)
            {
                //防守失败
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorDefendFailView>();
            }
            else if (result.result == 3)
            {
                //防守成功
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorDefendSuccessView>();
            }
        }

        private void SniperAnchorPlaySniperEffect()
        {
            if (Singleton<SniperAnchorMgr>.Instance.matchResult == null)
            {
                return;
            }
            //找出对战位置的特效播放节点
            Transform pos = null;
            int uid = Singleton<SniperAnchorMgr>.Instance.matchResult != null ? Singleton<SniperAnchorMgr>.Instance.matchResult.streamerId : 0;
            foreach (var item in MonoSingleton<GuideXLManager>.Instance.seatIdUserIdDict)
            {
                int seatId = item.Key;
                int userId = item.Value;
                if (uid == userId)
                {
                    if (seatId == 0)
                    {
                        pos = myPlayerHead.sniperAnchorPos;
                    }
                    else if (seatId == 1)
                    {
                        pos = rightPlayerHead.sniperAnchorPos;
                    }
                    else if (seatId == 2)
                    {
                        pos = upPlayerHead.sniperAnchorPos;
                    }
                    else if (seatId == 3)
                    {
                        pos = leftPlayerHead.sniperAnchorPos;
                    }
                    else
                    {
                        pos = myPlayerHead.sniperAnchorPos;
                    }
                }
            }
            if (sniperAnchorObj)
            {
                Destroy(sniperAnchorObj);
            }
            sniperAnchorObj = Instantiate(sniperAnchorFx, pos, true);
            sniperAnchorObj.SetActive(true);
            var anim = sniperAnchorObj.GetComponent<Animator>();
            anim.Play("DDZ_UI_touxiang_jvjizhubo_start", 0, 0);
            if (pos == upPlayerHead.sniperAnchorPos)
            {
                sniperAnchorObj.transform.DOMove(pos.transform.position, 1).SetEase(Ease.InSine).onComplete =
                     () => { anim.Play(0); };
            }
            else
            {
                // 主持特效出现弧线效果
                DOTween.To(value =>
                {
                    sniperAnchorObj.transform.position = Parabola(FXBox.transform.position, pos.position, 3, value);
                }, 0, 1, 1).SetEase(Ease.InSine).onComplete =
                     () => { anim.Play(0); };
            }
        }

        private void UpdateDecoratin()
        {
            var change = Singleton<DecorationMgr>.Instance.all_wear_change;
            myPlayerHead.UpdateMyPlayerDecoratin();
            xlTopComponent.Updateredpoint();
        }

        // 破产审核下发信息检查是否显示进入无限金币局按钮
        private void CheckWXJBCoin(XLBankruptProcessPlayerInfo playerInfo)
        {
            if (playerInfo.seatId == MonoSingleton<GuideXLManager>.Instance.mySeatId && !CheckWXJBCoinInfoIsNull(playerInfo))
            {
                Singleton<UIWXJBGiftMgr>.Instance.wxjbTipType = 1;
                Singleton<UIWXJBGiftMgr>.Instance.wxjbUse = playerInfo.infiniteCoinInfo.todoTask.@params.userInfiniteCoinInfo;
                Singleton<UIWXJBGiftMgr>.Instance.isRestartGame = false;

                PopWindData popWindData = new PopWindData();
                popWindData.type = "wuxianjinbi";
                popWindData.sortWeights = 9;
                popWindData.paramsDic = null;
                MonoSingleton<PopWindMgr>.Instance.AddPopWindToShowList(popWindData);
            }
        }

        private bool CheckWXJBCoinInfoIsNull(XLBankruptProcessPlayerInfo playerInfo)
        {
            if (playerInfo.infiniteCoinInfo == null) return true;
            if (playerInfo.infiniteCoinInfo.todoTask == null) return true;
            if (playerInfo.infiniteCoinInfo.todoTask.action != "pop_order" ||
                playerInfo.infiniteCoinInfo.todoTask.@params == null) return true;
            if (playerInfo.infiniteCoinInfo.todoTask.@params.userInfiniteCoinInfo == null) return true;
            if ((playerInfo.infiniteCoinInfo.todoTask.@params.userInfiniteCoinInfo.userState == 0) ||
                (playerInfo.infiniteCoinInfo.todoTask.@params.userInfiniteCoinInfo.userState == 2)) return true;
            return false;
        }

        public void CheckShowTargetTask()
        {
            if (Singleton<TargetTaskMgr>.Instance.CheckHaveTargetTask())
            {
                targetTaskNode.gameObject.SetActiveEx(true);
                if (targetTaskNode.childCount < 1)
                {
                    targetTaskNode.gameObject.AddComponent<UITargetTaskBtnView>();
                }
                else
                {
                    targetTaskNode.gameObject.GetComponent<UITargetTaskBtnView>().RefrashUI();
                }
            }
            else
            {
                targetTaskNode.gameObject.SetActiveEx(false);
            }
        }

        public void HideTargetTask()
        {
            targetTaskNode.gameObject.SetActiveEx(false);
        }

        public void UpdateSystemComRank()
        {
            if (MonoSingleton<GuideXLManager>.Instance.videoRankData != null)
            {
                foreach (var item in MonoSingleton<GuideXLManager>.Instance.videoRankData.tableRanks)
                {
                    if (item.ranks == 0)
                    {
                        continue;
                    }
                    if (item.seatId == MonoSingleton<GuideXLManager>.Instance.leftSeatId)
                    {
                        leftPlayerHead.UpdateSystemComRank(item.ranks);
                    }
                    else if (item.seatId == MonoSingleton<GuideXLManager>.Instance.rightSeatId)
                    {
                        rightPlayerHead.UpdateSystemComRank(item.ranks);
                    }
                    else if (item.seatId == MonoSingleton<GuideXLManager>.Instance.upSeatId)
                    {
                        upPlayerHead.UpdateSystemComRank(item.ranks);
                    }
                }
            }
        }

        public void SendSystemComInfo()
        {
            Singleton<SystemCompetitionMgr>.Instance.SendReqGetPreComDetails(MonoSingleton<GuideXLManager>.Instance.videoRankData.matchId);
        }
    }
}
