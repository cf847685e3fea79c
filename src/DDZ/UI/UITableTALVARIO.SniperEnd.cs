/*
 * Holds one part of the table view for the four-seat card game. The constructor seeds the view's
 * spacing, standby offsets, prefab-name sets and per-game collections, and the methods run at the
 * end of a game. These hide the sniper anchors, show a target-task reward for a set time, and show
 * a fire border effect cached in a static dictionary. They also route a bankruptcy result either
 * to a startup-fund request or to a tip window. GetRealMyUserId resolves whose seat counts as the
 * player's own, including during a replay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ.Table;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Newtonsoft.Json;
using DG.Tweening;
using UnityEngine.Events;

namespace DDZ.UI
{
    public partial class UITableTALVARIO : UITableBaseView
    {
        /// <summary>
        /// Static, so loaded effects are shared by every instance of this view and outlive any
        /// single table.
        /// </summary>
        private static Dictionary<string, GameObject> bbEffectDict = new Dictionary<string, GameObject>();
        public static float flyTime = 0.2f;

        public UITableTALVARIO()
        {
            wideSpace = new Vector2(166f, 228f);
            narrowSpace = new Vector2(16f, 214f);
            bombLevel1StandbyLoc = new Vector3(0f, 10f, 0f);
            bombOthersStandbyLoc = new Vector3(0f, 0f, 0f);
            // Sets of prefab paths kept for membership checks against effect and animation names.
            BombLevel1StandbyNames = new HashSet<string>
            {
                "DDZ_qiwangtie_konglong_yaokongqi/DDZ_qiwangtie_konglong_yaokongqi_use_01.prefab",
                "DDZ_qiwangtie_konglong_yaokongqi/DDZ_qiwangtie_konglong_yaokongqi_use_02.prefab",
                "DDZ_qiwangtie_konglong_yaokongqi/DDZ_qiwangtie_konglong_yaokongqi_use_03.prefab",
                "DDZ_gandengyan_zhadan_4/gandengyan_zhadan_04_01_use.prefab"
            };
            QiaoZhuoZiPrefabNames = new HashSet<string>
            {
                QIAO_ZHUO_ZI_PREFAB_MY,
                QIAO_ZHUO_ZI_PREFAB_RIGHT,
                QIAO_ZHUO_ZI_PREFAB_OPPOSITE,
                QIAO_ZHUO_ZI_PREFAB_LEFT
            };
            GuanMenPrefabNames = new HashSet<string>
            {
                GUAN_MEN_PREFAB_MY,
                GUAN_MEN_PREFAB_RIGHT,
                GUAN_MEN_PREFAB_OPPOSITE,
                GUAN_MEN_PREFAB_LEFT
            };
            mycardZhaDict = new Dictionary<int, List<int>>();
            mycardslist = new List<TALVARIOCardEndgameClickable>();
            basecardShow = new List<int>();
            // -1 and the other -1 seat id mean that no value has been set yet for this game.
            perBombValue = -1;
            gameWinPileScoreQueue = new Queue<int>();
            finalWinSeatId = -1;
            finalLoseSeatIds = new List<int>();
            finalWinLoseChips = new Dictionary<string, QiWangTrickSettle>();
            shouldShowTargetTask = true;
            flyInsertTime = 0.2f;
            SELECTED_POS = new Vector3(0f, 30f, 0f);
        }

        // 结束
        private void SniperEnd()
        {
            // All four seats hide their sniper anchor, whichever seat had one.
            myPlayerHead.sniperAnchorHunter.gameObject.SetActive(false);
            rightPlayerHead.sniperAnchorHunter.gameObject.SetActive(false);
            oppositePlayerHead.sniperAnchorHunter.gameObject.SetActive(false);
            leftPlayerHead.sniperAnchorHunter.gameObject.SetActive(false);
            
            // Unity's bool conversion is false for both a null and an already destroyed object, so
            // Destroy runs only on a live object.
            if (sniperAnchorObj)
            {
                Destroy(sniperAnchorObj);
            }
        }

        private void ShowTargetTask()
        {
            if (!shouldShowTargetTask)
                return;

            bool haveTargetTask = Singleton<TargetTaskMgr>.Instance.CheckHaveTargetTask();
            
            if (haveTargetTask)
            {
                // StartCoroutine runs the coroutine up to its first yield right away. The reward
                // count and the sprite path are therefore read from targetTaskResult before the
                // next line clears it.
                StartCoroutine(IEShowTargetTask());
                Singleton<TargetTaskMgr>.Instance.targetTaskResult = null;

            }
        }

        IEnumerator IEShowTargetTask()
        {
            var temp = targetTask;
            temp?.SetActiveEx(true);

            // Both lookups use ?., so a missing targetTask leaves box and num null; the sprite
            // load and the wait still run.
            Image box = targetTask?.transform.Find("target_task_node/box").GetComponent<Image>();
            Text num = targetTask?.transform.Find("target_task_node/num").GetComponent<Text>();


            if (num != null)
            {
                num.text = String.Format("+{0}",
                                 Singleton<TargetTaskMgr>.Instance.targetTaskResult.rewards[0].count);
            }

            // Waits until the chest sprite for the first reward's item id has loaded, and only
            // then starts the display timer.
            yield return StartCoroutine(MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(Singleton<TargetTaskMgr>.Instance.dicChest[Singleton<TargetTaskMgr>.Instance.targetTaskResult.rewards[0].itemId], typeof(Sprite), obj =>
             {
                 Sprite sprite = obj as Sprite;
                 if (box != null)
                 {
                     box.sprite = sprite;
                 }
             }, true, false));

            // The node stays visible for the manager's aniTime after the sprite has loaded.
            yield return new WaitForSeconds(Singleton<TargetTaskMgr>.Instance.aniTime);
            var temp2 = targetTask;
            temp2?.SetActiveEx(false);
        }

        /// <summary>
        /// 获取真正的自己的userId
        /// 回放的时候获取的是回放那个玩家的userId
        /// </summary>
        /// <returns></returns>
        private int GetRealMyUserId()
        {
            // During a replay, this returns the id of the replayed player, so "my" seat follows
            // that player rather than the local user.
            return MonoSingleton<ReplayManager>.Instance.isReplay ? MonoSingleton<ReplayManager>.Instance.replayUserId : UserData.Instance.userId;
        }

        private void ShowFirebiankuangEffect()
        {
            if (bbEffectDict == null)
            {
                bbEffectDict = new Dictionary<string, GameObject>();
            }
            // A cached effect is only re-activated; playingEffectCount is raised only when it was
            // inactive, so repeated calls while it is showing do not count twice.
            if (bbEffectDict.ContainsKey(FIRE_BIANKUANG_EFFECT))
            {
                if (!bbEffectDict[FIRE_BIANKUANG_EFFECT].activeSelf)
                {
                    bbEffectDict[FIRE_BIANKUANG_EFFECT].SetActiveEx(true);
                    playingEffectCount++;
                }
            }
            else
            {
                MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(FIRE_BIANKUANG_EFFECT, (go) =>
                {
                    // If the pool parent or the loaded object is missing, all effects are
                    // preloaded and this method is run again as the callback.
                    if (effectPoolTrans == null || go == null)
                    {
                        StartCoroutine(PreLoadAllEffect(ShowFirebiankuangEffect));
                        return;
                    }
                    _initEff(FIRE_BIANKUANG_EFFECT, go, effectPoolTrans, Vector3.zero);
                    // The lookup here relies on _initEff having put the effect into bbEffectDict.
                    bbEffectDict[FIRE_BIANKUANG_EFFECT].SetActiveEx(true);
                    playingEffectCount++;
                },false,false,false);

            }
        }

        // 展示破产窗口
        private void ShowBankruptWindow()
        {
            if (MonoSingleton<GameFinishGiftMgr>.Instance.bankruptGiftResult == null)
            {
                // 当前没有破产信息
                return;
            }

            // A startup fund takes priority; the tip window opens only when there is no fund and
            // the bankrupt window flag is set.
            bool haveStartupFund = MonoSingleton<GameFinishGiftMgr>.Instance.bankruptGiftResult.haveStartupFund;
            bool bankruptWindow = MonoSingleton<GameFinishGiftMgr>.Instance.bankruptGiftResult.bankruptWindow;
            if (haveStartupFund)
            {
                MonoSingleton<StartupFundMgr>.Instance.SendApplyStartupFund();
            }
            else if (bankruptWindow)
            {
                GameCommon.ColorDebug("devuser say 打开破产推送界面");
                // 救济金不通行 但是这个人可能有发宝箱破产推送的机会
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIStartupFundTipView>(null, null);
            }

            // The result is cleared only when one of the two paths was taken; with both flags
            // false it is kept for a later call.
            if (haveStartupFund || bankruptWindow)
            {
                MonoSingleton<GameFinishGiftMgr>.Instance.bankruptGiftResult = null;
            }
        }
    }
}
