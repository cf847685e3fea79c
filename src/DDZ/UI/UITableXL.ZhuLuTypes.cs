/*
 * Part of the table view that handles end-of-round and side-activity presentation. It opens the
 * defending-anchor windows according to match state, shows mirror and hundred-flowers results,
 * pops up a target-task reward, handles bankrupt or startup-fund prompts, and shifts the info, tip
 * and card-count widgets. hundredFlowerResultInfo is shared state: ShowAllFlowerCards reads its
 * mirror groups and choices, and two seconds later ShowBao8TipCards reads existTiles, so the field
 * must be filled before that coroutine starts. It also declares the character, formation and
 * effect lookup data for the Zhulu mode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ.Table;
using DG.Tweening;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public partial class UITableXL : UITableBaseView
    {

        List<JDCardEndgameClickable> mycardslist = new List<JDCardEndgameClickable>();
        Transform[] _fourPlayerTrans = new Transform[4];

        private bool shouldShowTargetTask = true; //是否需要显示目标任务

        /// <summary>
        /// Opens a window only when anchor info exists and isOk is nonzero. RESULT opens the result
        /// view, MATCHING opens nothing, and any other state opens either the seven-star or the
        /// regular main view, each only if it is not already active. Otherwise a timeout tip is
        /// shown. Either way, the observer reset and ResetObData follow.
        /// </summary>
        private void OpenDefendingAnchorMain()
        {
            if (DefendingAnchorMgr.Instance._defendingAnchorInfo != null && DefendingAnchorMgr.Instance._defendingAnchorInfo.isOk != 0)
            {
                MatchStateEnum state = DefendingAnchorMgr.Instance._defendingAnchorInfo.matchState.state;
                switch (state)
                {
                    case MatchStateEnum.RESULT:

                        if (!DDZUIMgr.Instance.GetWindowActive<UIDefendingAnchorResultView>())
                        {
                            DDZUIMgr.Instance.OpenWindow<UIDefendingAnchorResultView>();
                        }
                        break;
                    case MatchStateEnum.MATCHING:

                        break;
                    default:

                        if (DefendingAnchorMgr.Instance.IsSevenStarDefendingAnchor())
                        {
                            if (!DDZUIMgr.Instance.GetWindowActive<UIDefendingAnchorMainView2>())
                            {
                                DDZUIMgr.Instance.OpenWindow<UIDefendingAnchorMainView2>();
                            }
                        }
                        else
                        {
                            if (!DDZUIMgr.Instance.GetWindowActive<UIDefendingAnchorMainView>())
                            {                          
                                DDZUIMgr.Instance.OpenWindow<UIDefendingAnchorMainView>();
                            }                             
                        }
                        
                        break;
                }
            }
            else
            {
                GameCommon.ShowTips("等待超时，活动自动关闭");
            }

            // ResetObData runs right away, but LeaveObResetTable is only sent two frames later by
            // the coroutine.
            if (XLManager.Instance.isOBTable)
            {
                StartCoroutine(ChangeTableStateDelay());
            }
            DefendingAnchorMgr.Instance.ResetObData();
        }
        /// <summary>
        /// Yields two frames before sending LeaveObResetTable, so listeners such as XLBackClick
        /// re-enable themselves only after the windows opened above.
        /// </summary>
        IEnumerator ChangeTableStateDelay()
        {
            yield return null;
            yield return null;

            EventCenter.Instance.SendEvent(EventIDETP.LeaveObResetTable);
        }

        /// <summary>
        /// Only acts while the prompt is visible: it hides the prompt and shows the start,
        /// tablecloth and shuffle buttons. Calling it again does nothing.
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

        //位置调整参数
        private Vector3 posInfo = Vector3.zero;
        /// <summary>
        /// Original positions captured on the first AdapterBao call. Vector3.zero in posInfo means
        /// they have not been captured yet.
        /// </summary>
        private Vector3 posDuobao_8 = Vector3.zero;
        private Vector3 posCardNum = Vector3.zero;
        /// <summary>
        /// Offset applied in AdapterBao state 1, moving each widget 83 units left.
        /// </summary>
        private Vector3 posdiff = new Vector3(-83, 0, 0);

        /// <summary>
        /// Does nothing when existTiles is empty. Otherwise it shows one card child per tile and
        /// hides the rest, ignoring tiles beyond the child count. Each face image is picked by tile
        /// % 13, so tile 27 loads lz_1.png. The Zhulu images and the hundred-flowers background
        /// follow the current room's mode, and the strip fades in from alpha 0 over 0.1 s.
        /// </summary>
        private void ShowBao8TipCards()
        {
            if (hundredFlowerResultInfo.existTiles.Count == 0)
            {
                return;
            }
            topDuobao_8.Find("ImageZhulu1").gameObject.SetActiveEx(RoomMgr.Instance.isZhuLuPlayMode(RoomMgr.Instance.curRoomId));
            topDuobao_8.Find("ImageZhulu2").gameObject.SetActiveEx(RoomMgr.Instance.isZhuLuPlayMode(RoomMgr.Instance.curRoomId));
            topDuobao_8.Find("ImageHundredBg").gameObject.SetActiveEx(RoomMgr.Instance.isHundredFlowersPlayMode(RoomMgr.Instance.curRoomId));
            Transform cards = topDuobao_8.Find("cards");
            for (int i = 0; i < cards.childCount; i++)
            {
                Transform child = cards.GetChild(i);
                if (i > hundredFlowerResultInfo.existTiles.Count - 1)
                {
                    child.gameObject.SetActiveEx(false);
                }
                else
                {
                    child.gameObject.SetActiveEx(true);
                    GameCommon.LoadImage(child.Find("num").GetComponent<Image>(), "UI/Atlas/table_base/card/lz_" + hundredFlowerResultInfo.existTiles[i] % 13 + ".png");
                }
            }
            topDuobao_8.gameObject.SetActiveEx(true);
            topDuobao_8.GetComponent<CanvasGroup>().alpha = 0f;
            topDuobao_8.GetComponent<CanvasGroup>().DOFade(1f, 0.1f);
            SoundMgr.Instance.PlayVoice("duobao_over");  
        }

        /// <summary>
        /// targetTaskResult is nulled right after StartCoroutine. This works because a coroutine
        /// runs synchronously up to its first yield, and IEShowTargetTask reads rewards[0] for the
        /// text and the load key before yielding. Moving those reads after a yield would hit null.
        /// </summary>
        private void ShowTargetTask()
        {
            if (!shouldShowTargetTask)
            {
                return;
            }
            if (TargetTaskMgr.Instance.CheckHaveTargetTask())
            {               
                StartCoroutine(IEShowTargetTask());
                TargetTaskMgr.Instance.targetTaskResult = null;
            }
        }
        /// <summary>
        /// Shows the popup with the first reward's count (count 50 gives "+50"). It loads the chest
        /// sprite keyed in dicChest by the first reward's itemId, waits aniTime seconds, then hides
        /// the popup. targetTask may be null, in which case the text and sprite steps are skipped.
        /// </summary>
        private IEnumerator IEShowTargetTask()
        {
            targetTask?.SetActiveEx(true);
            Image box = targetTask?.transform.Find("target_task_node/box").GetComponent<Image>();
            Text num= targetTask?.transform.Find("target_task_node/num").GetComponent<Text>();
            if(num != null)
                num.text = $"+{TargetTaskMgr.Instance.targetTaskResult.rewards[0].count}";
            yield return StartCoroutine(ResourceMgr.Instance.CoLoadAsync(TargetTaskMgr.Instance.dicChest[TargetTaskMgr.Instance.targetTaskResult.rewards[0].itemId],typeof(Sprite), (obj) =>
            {
                Sprite BoxSprite = obj as Sprite;
                if (box != null)
                    box.sprite = BoxSprite;
            }));
            yield return new WaitForSeconds(TargetTaskMgr.Instance.aniTime);
            targetTask?.SetActiveEx(false);
        }
        /// <summary>
        /// Each index into mirrorGroups is a seat id and goes to the operator whose seat matches;
        /// an index that matches no seat is skipped. mirrorChoices must have at least as many
        /// entries as mirrorGroups. The tip strip appears after a 2-second wait.
        /// </summary>
        IEnumerator ShowAllFlowerCards()
        {
            DDZUIMgr.Instance.CloseWindow<UIHundredFlowerExchangeNode>();
            for (int i = 0; i < hundredFlowerResultInfo.mirrorGroups.Count; i++)
            {
                if (i == XLManager.Instance.mySeatId)
                {
                    myOperator.ShowFlowerCards(hundredFlowerResultInfo.mirrorGroups[i], hundredFlowerResultInfo.mirrorChoices[i]);
                }
                else if (i == XLManager.Instance.rightSeatId)
                {
                    rightOperator.ShowFlowerCards(hundredFlowerResultInfo.mirrorGroups[i], hundredFlowerResultInfo.mirrorChoices[i]);
                }
                else if (i == XLManager.Instance.upSeatId)
                {
                    upOperator.ShowFlowerCards(hundredFlowerResultInfo.mirrorGroups[i], hundredFlowerResultInfo.mirrorChoices[i]);
                }
                else if (i == XLManager.Instance.leftSeatId)
                {
                    leftOperator.ShowFlowerCards(hundredFlowerResultInfo.mirrorGroups[i], hundredFlowerResultInfo.mirrorChoices[i]);
                }                
            }
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(
              2f);
            ShowBao8TipCards();
        }
        /// <summary>
        /// Closes the exchange node and clears the flower cards at all four seats, with no mode
        /// check.
        /// </summary>
        private void HideFlowerCardsAni()
        {
            DDZUIMgr.Instance.CloseWindow<UIHundredFlowerExchangeNode>();
            myOperator.HideFlowerCards();
            leftOperator.HideFlowerCards();
            upOperator.HideFlowerCards();
            rightOperator.HideFlowerCards();
        }

        /// <summary>
        /// Only acts in mirror or hundred-flowers rooms. Base positions are captured once, so state
        /// 1 always lands at base plus posdiff and repeated calls do not accumulate; any other
        /// state restores the base. Example: an info button at (200,0,0) moves to (117,0,0).
        /// </summary>
        private void AdapterBao(int state)
        {
            if ((RoomMgr.Instance.isMirrorPlayMode(RoomMgr.Instance.curRoomId) || RoomMgr.Instance.isHundredFlowersPlayMode(RoomMgr.Instance.curRoomId)))
            {
                if (posInfo == Vector3.zero)
                {
                    posInfo = infoButton.transform.localPosition;
                    posDuobao_8 = topDuobao_8.transform.localPosition;
                    posCardNum = cardNumObj.transform.localPosition;
                }
                if (state == 1)
                {
                    infoButton.transform.localPosition = posInfo + posdiff;
                    topDuobao_8.transform.localPosition = posDuobao_8 + posdiff;
                    cardNumObj.transform.localPosition = posCardNum + posdiff;
                }
                else
                {
                    infoButton.transform.localPosition = posInfo;
                    topDuobao_8.transform.localPosition = posDuobao_8;
                    cardNumObj.transform.localPosition = posCardNum;
                }
            }
        }

        //新增打开破产推送或者破产启航金界面
        private void ShowBankruptWindow()
        {
            // The startup fund takes priority, and the bankrupt push window opens only when there
            // is no fund. The result is cleared only if one of the two acted, so a result with
            // both flags false stays for later calls.
            if (GameFinishGiftMgr.Instance.bankruptGiftResult == null) return;

            bool hasFund = GameFinishGiftMgr.Instance.bankruptGiftResult.haveStartupFund;
            bool bankruptWindow = GameFinishGiftMgr.Instance.bankruptGiftResult.bankruptWindow;
            if (hasFund)//优先弹起航金
            {
                StartupFundMgr.Instance.SendApplyStartupFund();
            }
            else
            {
                if (bankruptWindow)
                {
                    GameCommon.ColorDebug("quietfox say 打开破产推送界面");
                    DDZUIMgr.Instance.OpenWindow<UIStartupFundTipView>();
                }
            }
            if (hasFund || bankruptWindow)
                GameFinishGiftMgr.Instance.bankruptGiftResult = null;
        }
        #region 助战&武将_阵法
        /// <summary>
        /// Values 0 to 11 match the keys of ZhuLuWuJiangNameDic, which maps each one to its asset
        /// name.
        /// </summary>
        private enum CharacterId
        {
            LIU_BEI = 0,
            CAO_CAO,
            SUN_QUAN,
            DONG_ZHUO,
            GUAN_YU,
            XIAHOU_DUN,
            ZHOU_YU,
            LV_BU,
            SUN_SHANGXIANG,
            ZHEN_JI,
            XIAOQIAO,
            DIAOCHAN
        }
        /// <summary>
        /// Values 0 to 6 match the keys of ZhuLuZhenFaNameDic.
        /// </summary>
        private enum Formation
        {
            SHUANGLONG = 0,
            SANCAI,
            HENGXING,
            SIFANG,
            LIUDING,
            JIUGONG,
            SHIMIAN
        }
        private Dictionary<int, string> ZhuLuWuJiangNameDic = new Dictionary<int, string>
        {
            {0,"liubei" },{ 1,"caocao" },{2,"sunquan" },{3,"dongzhuo" },{4,"guanyu" },
            {5,"xiahoudun" },{6,"zhouyu" },{7,"lvbu" },{8,"sunshangxiang" },{9,"zhenji" },
            {10,"xiaoqiao" },{11,"diaochan" }
        };
        private Dictionary<int, string> ZhuLuZhenFaNameDic = new Dictionary<int, string>
        {
            {0,"shuanglongchuhai" },{ 1,"tiandisancai" },{2,"hengxingbadao" },{3,"sifanghunyuan" },{4,"liudingliujia" },
            {5,"jiugongbagua" },{6,"shimianmaifu"}
        };
        private float defaultSize = 5;

        private enum CardType
        {
            LORD,
            MALE,
            FEMALE
        }
        private System.Random rd = new System.Random();
        private int rdIndex = 1;
        public string[] fontImgs = new string[] {
            "EffPref/hupai/DDZ_paizhuo_effect_2023_newyear_hupai/xinnian_hupai_zi256_2.png"
            , "EffPref/hupai/DDZ_paizhuo_effect_2023_newyear_hupai/xinnian_hupai_zi256_3.png"
            , "EffPref/hupai/DDZ_paizhuo_effect_2023_newyear_hupai/xinnian_hupai_zi257.png" };
        private string fanxingEffect = "DDZ_hupai_ziti_fanxing_effect/DDZ_hupai_ziti_fanxing_effect.prefab";
        private string jueshengshikeEffect = "DDZ_BaiHuaQiXing_juedoushike/DDZ_BaiHuaQiXing_juedoushike.prefab";
        private string firebiankuangEffect = "DDZ_BaiHuaQiXing_fire_biankuang/DDZ_BaiHuaQiXing_fire_biankuang.prefab";
        /// <summary>
        /// Starts at 1 rather than 0; _zhuLuAniState begins as Null.
        /// </summary>
        public enum ZhuLuAniState
        {
            Null = 1,
            DBQJ = 2,
        }
        private ZhuLuAniState _zhuLuAniState = ZhuLuAniState.Null;
        #endregion

        /// <summary>
        /// Created up front so the field itself is not null before the first result notification
        /// replaces its contents.
        /// </summary>
        private HundresFlowerResultNotifyInfo hundredFlowerResultInfo = new HundresFlowerResultNotifyInfo();
    }
}
