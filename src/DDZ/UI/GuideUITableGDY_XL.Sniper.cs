/*
 * Drives the sniper-anchor overlay and a few other table decorations for this table view. The
 * sniper result code stored in SniperAnchorMgr selects one of five result windows. The match
 * result's streamer uid is matched against the seat table: that player's seat receives a cloned
 * effect that flies in, and every other seated player gets a hunter marker. SniperEnd hides the
 * markers and destroys the clone. The eye animator clip is chosen by comparing a multiplier with
 * the table's red and fire thresholds, and a target-task popup shows an asynchronously loaded
 * chest sprite before hiding after a delay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Coffee.UIEffects;
using DDZ.Table;
using DG.Tweening;
using DG.Tweening.Core;
using QFramework;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using DDZ.UI;
using Random = UnityEngine.Random;


namespace DDZ.UI
{
    public partial class GuideUITableGDY_XL : UITableBaseView
    {
        public static float flyTime = 0.2f;
        private static Dictionary<string, GameObject> bbEffectDict = new ();

        // 判断是否仍在发牌阶段
        private bool IsDealingCards()
        {
            // True while any of the four seats has not finished dealing; false only once all four
            // flags are true.
            return turnFaPai_My == false || turnFaPai_Left == false || turnFaPai_Right == false || turnFaPai_Opp == false;
        }


        #region 猎手锚

        private void SniperAnchorGameResultImp()
        {
            // Result codes handled are 0 to 3; any other value returns without opening a window.
            var result = Singleton<SniperAnchorMgr>.Instance.sniperResult;
            if (result.result == 0) // 失败
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorSniperFailView>();
                return;
            }

            if (result.result == 1)
            {
                // Within result 1, a count of zero opens the big-success window and any other
                // count opens the ordinary success window.
                if (result.count == 0) // 大满贯
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorSniperBigSuccessView>();

                    return;
                }
                
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorSniperSuccessView>();

                return;
            }

            if (result.result == 2) // 守锚失败
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorDefendFailView>();
                return;
            }

            if (result.result == 3) // sueccss
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorDefendSuccessView>();
                return;
            }
        }

        private void OnGameWinDelayed(object[] obj1)
        {
            // The passed arguments are not read; the method only changes the top component's
            // state.
            topCom.UpdateState(200);
        }

        private void ShowSniperHunters(int streamId)
        {
            // A zero id shows no markers.
            if (streamId == 0) return;
            foreach (var kvp in MonoSingleton<GDYManager_XL>.Instance.tableseatDict)
            {
                Int32 seatId = kvp.Key;
                Int32 uid = kvp.Value.uid;
                // Each seated player whose uid differs from the streamer gets a marker on the head
                // matching their seat, and seats equal to none of the four ids are skipped.
                // Markers are only switched on here, and SniperEnd switches them off.
                if (streamId != uid)
                {
                    if (seatId == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
                    {
                        myPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                    }
                    else if (seatId == MonoSingleton<GDYManager_XL>.Instance.rightSeatId)
                    {
                        rightPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                    }
                    else if (seatId == MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId)
                    {
                        oppositePlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                    }
                    else if(seatId == MonoSingleton<GDYManager_XL>.Instance.leftSeatId)
                    {
                        leftPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                    }
                }
            }
        }
        
        private void ShowSniperStreamEffect(int streamId)
        {
            if(streamId == 0) return;
            // Stays null when no seat holds the streamer uid; if several entries matched, the last
            // one iterated would win.
            Transform FXTran = null;

            foreach (var kvp in MonoSingleton<GDYManager_XL>.Instance.tableseatDict)
            {
                Int32 seatId = kvp.Key;
                Int32 uid = kvp.Value.uid;
                if (streamId == uid)
                {
                    if (seatId == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
                    {
                        FXTran = myPlayerHead.sniperAnchorPos;
                    }
                    else if (seatId == MonoSingleton<GDYManager_XL>.Instance.rightSeatId)
                    {
                        FXTran = rightPlayerHead.sniperAnchorPos;
                    }
                    else if (seatId == MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId)
                    {
                        FXTran = oppositePlayerHead.sniperAnchorPos;
                    }
                    else if (seatId == MonoSingleton<GDYManager_XL>.Instance.leftSeatId)
                    {
                        FXTran = leftPlayerHead.sniperAnchorPos;
                    }
                }
            }

            if (FXTran == null)
            {
                return;
            }

            // Keeps a single clone: any previous one is destroyed before a new one is made.
            if (sniperAnchorObj)
            {
                Destroy(sniperAnchorObj);
            }
            // Passing true keeps the prefab's world position, so the clone starts where the prefab
            // sits and is then tweened toward the anchor.
            sniperAnchorObj = Instantiate(sniperAnchorFx, FXTran, true);
            sniperAnchorObj.SetActive(true);
            var animator = sniperAnchorObj.GetComponent<Animator>();
            animator.Play("DDZ_UI_touxiang_jvjizhubo_start", 0,0);
            
            // The opposite seat gets a straight one-second eased move. Other seats follow a
            // parabolic arc of height 3 from FXBox over one second. Both paths call
            // animator.Play(0) on completion.
            if (FXTran == oppositePlayerHead.sniperAnchorPos)
            {
                sniperAnchorObj.transform.DOMove(FXTran.transform.position, 1)
                    .SetEase(Ease.InSine).onComplete += delegate ()
                {
                    animator.Play(0);
                };
            }
            else
            {
                // Tweens a value from 0 to 1 and feeds it to Parabola as t, reading FXBox's
                // position on every step.
                DOTween.To(
                    value =>
                    {
                        sniperAnchorObj.transform.position = Parabola(FXBox.transform.position, FXTran.position, 3, value);
                    },
                    0,1,1
                ).SetEase(Ease.InSine).onComplete += delegate ()
                {
                    animator.Play(0);
                };

            }
        }
        
        // 抛物线方程
        public static Vector3 Parabola(Vector3 start, Vector3 end, float height, float t)
        {
            // Zero at t=0 and t=1, peaking at height when t=0.5; with height 3 and t=0.25,
            // 4*(-0.1875+0.75) gives 2.25.
            float Func(float x) => 4 * (-height * x * x + height * x);

            var mid = Vector3.Lerp(start, end, t);

            // x and z follow the straight line, while y adds the arc to the linearly interpolated
            // height, so both endpoints are reached exactly.
            return new Vector3(mid.x, Func(t) + Mathf.Lerp(start.y, end.y, t), mid.z);
        }
        
        public void ShowRadarEmpty()
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorRadarView>();
        }

        private void SniperAnchorPlaySniperEffect()
        {
            // Without a match result nothing plays; otherwise the streamer id goes to
            // ShowSniperStreamEffect, where 0 also shows nothing.
            if (Singleton<SniperAnchorMgr>.Instance.matchResult == null) return;
            var streamId = Singleton<SniperAnchorMgr>.Instance.matchResult != null ? Singleton<SniperAnchorMgr>.Instance.matchResult.streamerId : 0;
            
            ShowSniperStreamEffect(streamId);
        }

        private void SniperEnd()
        {
            // Reverses ShowSniperHunters and ShowSniperStreamEffect: it hides all four markers and
            // removes the clone if one exists.
            myPlayerHead.sniperAnchorHunter.gameObject.SetActive(false);
            rightPlayerHead.sniperAnchorHunter.gameObject.SetActive(false);
            oppositePlayerHead.sniperAnchorHunter.gameObject.SetActive(false);
            leftPlayerHead.sniperAnchorHunter.gameObject.SetActive(false);
            if (sniperAnchorObj)
            {
                Destroy(sniperAnchorObj);
            }
        }
        #endregion

        public void StopChipHeap()
        {
            this.StopCoroutine(this.chipHeap);
        }

        public void ChangeSkin(SkeletonGraphic skeleton)
        {
            // Resetting slots to the setup pose after the skin change makes the new skin's
            // attachments replace those left by the previous skin.
            skeleton.Skeleton.SetSkin("02_paodan");
            skeleton.Skeleton.SetSlotsToSetupPose();
        }

        public void SetEyeState(long multi, bool isFapaiFinish)
        {
            // The eye is shown only when eye config exists and open equals 1; otherwise it is
            // hidden.
            if (MonoSingleton<GDYManager_XL>.Instance.tableInfo.eye != null && MonoSingleton<GDYManager_XL>.Instance.tableInfo.eye.open == 1)
            {
                eyeAnimator.gameObject.SetActiveEx(true);
                // Once dealing is finished, the 01 start clip plays regardless of multi.
                if (isFapaiFinish)
                {
                    eyeAnimator.Play("DDZ_zhahongyan_paizhuo_jiqiren_01_start", 0, 0);
                }
                else
                {
                    // Below red, a loop plays (01 on reconnect, otherwise 00); from red up to
                    // fire, the 02 clip plays; at or above fire, the 03 clip plays. For example,
                    // with red=4 and fire=8, a multi of 5 plays 02.
                    if (multi < MonoSingleton<GDYManager_XL>.Instance.tableInfo.eye.red)
                    {
                        if (MonoSingleton<TableLogicCtrl>.Instance.IsReconnect())
                        {
                            eyeAnimator.Play("DDZ_zhahongyan_paizhuo_jiqiren_01_loop", 0, 0);
                        }
                        else
                        {
                            eyeAnimator.Play("DDZ_zhahongyan_paizhuo_jiqiren_00_loop", 0, 0);
                        }
                    }
                    else if (multi >= MonoSingleton<GDYManager_XL>.Instance.tableInfo.eye.red && multi < MonoSingleton<GDYManager_XL>.Instance.tableInfo.eye.fire)
                    {
                        eyeAnimator.Play("DDZ_zhahongyan_paizhuo_jiqiren_02_start", 0, 0);
                    }
                    else if (multi >= MonoSingleton<GDYManager_XL>.Instance.tableInfo.eye.fire)
                    {
                        eyeAnimator.Play("DDZ_zhahongyan_paizhuo_jiqiren_03_start", 0, 0);
                    }
                }
            }
            else
            {
                eyeAnimator.gameObject.SetActiveEx(false);
            }
        }

        private void ShowTargetTask()
        {
            // Runs only when the flag is set and the manager reports a target task.
            if(!shouldShowTargetTask) return;
            if (Singleton<TargetTaskMgr>.Instance.CheckHaveTargetTask())
            {
                this.StartCoroutine(this.IEShowTargetTask());
                // Clearing after StartCoroutine works because the coroutine runs synchronously up
                // to its first yield, and every read of targetTaskResult has already been made by
                // then. Clearing before the call would leave those reads with nothing.
                Singleton<TargetTaskMgr>.Instance.targetTaskResult = null;
            }
        }

        IEnumerator IEShowTargetTask()
        {
            targetTask?.SetActiveEx(true);
            // box and num are captured by the load callback below.
            Image box = targetTask?.transform.Find("target_task_node/box").GetComponent<Image>();
            Text num = targetTask?.transform.Find("target_task_node/num").GetComponent<Text>();
            if(num != null)
                num.text = $"+{Singleton<TargetTaskMgr>.Instance.targetTaskResult.rewards[0].count}";
            // Loads the chest sprite keyed by the first reward's itemId and waits for it; the
            // callback assigns the sprite to box when box was found.
            yield return StartCoroutine(MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(
                Singleton<TargetTaskMgr>.Instance.dicChest
                [Singleton<TargetTaskMgr>.Instance.targetTaskResult.rewards[0].itemId], typeof(Sprite),
                delegate(UnityEngine.Object obj)
                {
                    var s = obj as Sprite;
                    if (box != null)
                    {
                        box.sprite = s;
                    }
                }, true, false));
            // Keeps the popup visible for the manager's aniTime seconds after loading, then hides
            // it.
            yield return new WaitForSeconds(Singleton<TargetTaskMgr>.Instance.aniTime);
            targetTask?.SetActiveEx(false);
        }
    }
}
