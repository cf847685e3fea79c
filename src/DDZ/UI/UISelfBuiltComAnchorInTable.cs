/*
 * Shows a competition panel over the game table, with a collapsed node (rank or countdown, plus an
 * icon) and an expanded node (record, rank, time label and countdown) that swap by scale tweens.
 * Awake loads the panel prefab asynchronously, finds its texts and buttons, wires the clicks and
 * decides whether the panel is visible. RefrashData takes its info from the new year manager if it
 * has one, otherwise from the anchor manager, then restarts the countdown coroutines. Any call to
 * RefrashData that arrives before loading has finished is recorded in a flag and replayed at the
 * end of the load callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

namespace DDZ.UI
{
    public class UISelfBuiltComAnchorInTable : MonoBehaviour
    {
        private Transform infoNodeBigInTable;
        private Transform infoNodeSmallInTable;

        private Text textSmall;
        private Text textWin;
        private Text textRankCount;
        private Text textTime;
        private Text textTimeCount;
        private URLRawImage icon;

        private Button btnBig;
        private Button btnSmall;

        /// <summary>
        /// Set while a shrink or grow tween runs, so clicks during an animation are ignored; each
        /// tween's completion clears it, so the 0.2 s shrink clears it before the 0.3 s grow ends.
        /// </summary>
        private bool isScaling = false;

        private float curTime;

        private Coroutine coroutineSmall;
        private Coroutine coroutineBig;
        private bool pauseCoroutine;

        private bool IsInitFinish = false;        // 是否初始化完成
        private bool IsNeedRefrash = false;       // 是否需要马上刷新
        /// <summary>
        /// Throttles refresh requests: after a request is sent, further clicks only toggle the
        /// nodes until refrashTime seconds pass.
        /// </summary>
        private bool isCanRefrash = true;         // 是否可以刷新数据
        private int refrashTime = 10;             // 刷新冷却时间（秒）

        /// <summary>
        /// Shared by the display code and the countdown loops; a loop stops ticking as soon as this
        /// becomes null.
        /// </summary>
        private RefrashAnchorTableInfo InfoInTable;
        public void Awake()
        {
            // If the prefab fails to load, IsInitFinish stays false, and any later RefrashData
            // call only sets IsNeedRefrash.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync("UI/Prefabs/View/selfBuiltCompetition/competitionInfoInGame.prefab", typeof(GameObject), pref =>
            {
                if (pref == null)
                {
                    return;
                }
                GameObject go = Instantiate(pref as GameObject, this.transform);
                go.transform.LocalNormalize();

                infoNodeBigInTable = go.transform.Find("bigNode");
                infoNodeSmallInTable = go.transform.Find("smallNode");

                textSmall = infoNodeSmallInTable.transform.Find("TextSmall").GetComponent<Text>();
                textWin = infoNodeBigInTable.transform.Find("TextWin").GetComponent<Text>();
                textRankCount = infoNodeBigInTable.transform.Find("TextRankCount").GetComponent<Text>();
                textTime = infoNodeBigInTable.transform.Find("TextTime").GetComponent<Text>();
                textTimeCount = infoNodeBigInTable.transform.Find("TextTimeCount").GetComponent<Text>();
                icon = infoNodeSmallInTable.transform.Find("imgIcon").GetComponent<URLRawImage>();

                // The expanded node's button collapses the panel (ShowInfo 2) and the collapsed
                // node's button expands it (ShowInfo 1).
                GameCommon.RegisterButtonClickEvent(infoNodeBigInTable.transform.Find("Button"), (btn) =>
                {
                    ShowInfo(2);
                });

                GameCommon.RegisterButtonClickEvent(infoNodeSmallInTable.transform.Find("Button"), (btn) =>
                {
                    ShowInfo(1);
                });
                IsInitFinish = true;

                // While the new year match is absent or ended, visibility follows the anchor
                // match: the panel shows only if that match is neither absent nor ended. Otherwise
                // the panel is always shown.
                if (Singleton<NewYearCompetitionMgr>.Instance.newYearCompetitionState == (int)AnchorCompetitionMgr.CompetitionState.typeNull ||
                Singleton<NewYearCompetitionMgr>.Instance.newYearCompetitionState == (int)AnchorCompetitionMgr.CompetitionState.typeEnd)
                {
                    this.gameObject.SetActive(Singleton<AnchorCompetitionMgr>.Instance.competitionState != (int)AnchorCompetitionMgr.CompetitionState.typeNull && 
                    Singleton<AnchorCompetitionMgr>.Instance.competitionState != (int)AnchorCompetitionMgr.CompetitionState.typeEnd);
                }else
                {
                    this.gameObject.SetActiveEx(true);
                }

                // Replays a RefrashData call that arrived while the prefab was still loading.
                if (IsNeedRefrash)
                {
                    IsNeedRefrash = false;
                    RefrashData();
                }
            });
        }

        /// <summary>
        /// The type picks the direction: 1 shrinks the collapsed node and grows the expanded one,
        /// and 2 does the reverse. Other values send at most a request and animate nothing.
        /// </summary>
        private void ShowInfo(int type)
        {
            if (isCanRefrash)
            {
                // The new year match is preferred while it exists and has not ended; the anchor match
                // is only asked once the new year one is absent or over.
                if(Singleton<NewYearCompetitionMgr>.Instance.newYearCompetitionState != (int)AnchorCompetitionMgr.CompetitionState.typeNull &&
                Singleton<NewYearCompetitionMgr>.Instance.newYearCompetitionState != (int)AnchorCompetitionMgr.CompetitionState.typeEnd)
                {
                    Singleton<NewYearCompetitionMgr>.Instance.SendReqRefrashNewYearTableInfo();
                }else if(Singleton<AnchorCompetitionMgr>.Instance.anchorInfoInTable.state != (int)AnchorCompetitionMgr.CompetitionState.typeEnd)
                {
                    Singleton<AnchorCompetitionMgr>.Instance.SendReqRefrashAnchorTableInfo();
                }
                isCanRefrash = false;
                GameCommon.DelayExecute(refrashTime, (obj) => { isCanRefrash = true; });
            }

            // Checked after the request step, so a click during an animation can still start a
            // refresh while the cooldown allows.
            if (isScaling)
            {
                return;
            }

            switch (type)
            {
                case 1:
                    DoSmallAction(infoNodeSmallInTable);
                    DoBigAction(infoNodeBigInTable);
                    break;
                case 2:
                    DoSmallAction(infoNodeBigInTable);
                    DoBigAction(infoNodeSmallInTable);
                    break;
            }
        }

        /// <summary>
        /// Collapses the node to scale 0 over 0.2 s with a back-in ease.
        /// </summary>
        private void DoSmallAction(Transform trans)
        {
            isScaling = true;
            DOTween.Sequence().Append(trans.DOScale(0f, 0.2f).SetEase(Ease.InBack).OnComplete(() => {
                isScaling = false;
            }));
        }

        /// <summary>
        /// Waits 0.1 s and then grows the node to scale 1 over 0.2 s, so the swap overlaps the
        /// shrink and ends at 0.3 s.
        /// </summary>
        private void DoBigAction(Transform trans)
        {
            isScaling = true;
            var aa = DOTween.Sequence();
            aa.AppendInterval(0.1f);
            aa.Append(trans.DOScale(1f, 0.2f).SetEase(Ease.OutBack).OnComplete(() => {
                isScaling = false;
            }));
        }

        public void RefrashData()
        {
            if(IsInitFinish == false)
            {
                IsNeedRefrash = true;
                return;
            }
            // New year info takes priority whenever its manager holds any, whatever its state.
            if(Singleton<NewYearCompetitionMgr>.Instance.newYearInfoInTable is not null)
                InfoInTable = Singleton<NewYearCompetitionMgr>.Instance.newYearInfoInTable;
            else
                InfoInTable = Singleton<AnchorCompetitionMgr>.Instance.anchorInfoInTable;
            // Only the collapsed node is forced active here; the nodes keep their current scales.
            infoNodeSmallInTable.gameObject.SetActive(true);

            textWin.text = $"{InfoInTable.matchRecordDesc}: {GameCommon.ConvertLongNum2DisplayStrNew(InfoInTable.matchRecordValue)}";

            icon.ImgUrl = InfoInTable.icon;
            // Running loops are stopped before new ones start, so two loops never write to the
            // same Text.
            pauseCoroutine = true;
            ClearnCoroutine();
            NewCoroutine();
        }

        private void NewCoroutine()
        {
            pauseCoroutine = false;
            // States above 3 mean the match has started or ended; lower states mean it has not
            // started yet.
            if (InfoInTable.state > 3)
            {
                // Shows the rank as "第N名", for example rank 3 gives "第3名".
                textSmall.text = string.Format("第{0}名", InfoInTable.rank);
                textRankCount.text = $"{InfoInTable.rank}";
                
                textTime.text = "剩余时间:";
                if (InfoInTable.state == (int)AnchorCompetitionMgr.CompetitionState.typeEnd)  // 结束停止轮询
                {
                    if (coroutineBig is not null)
                    {
                        StopCoroutine(coroutineBig);
                        coroutineBig = null;
                    }
                    textTimeCount.text = "比赛结束";
                    // Expands the panel so the end result is visible. After 10 s the panel hides;
                    // the check lets Unity's bool conversion skip an object destroyed in the
                    // meantime.
                    ShowInfo(1);
                    GameCommon.DelayExecute(10, (obj) =>
                    {
                        if (this.gameObject)
                        {
                            this.gameObject.SetActive(false);
                        }
                    });
                }else
                {
                    // Counts down the seconds to the match end in the expanded node.
                    coroutineBig = StartCoroutine(StartCountDown(InfoInTable.matchEndExpire, textTimeCount));
                }
            }
            else
            {
                textSmall.text = $"{Singleton<AnchorCompetitionMgr>.Instance.CountDownTime(InfoInTable.matchStartExpire, CountDownType.typeNone)}";
                // The collapsed node counts down to the start too, so both nodes show the same
                // time.
                coroutineSmall = StartCoroutine(StartCountDown(InfoInTable.matchStartExpire, textSmall));

                textRankCount.text = "---";
                textTime.text = "距离开赛:";

                // Unity will not start a coroutine on an inactive object, so the second loop
                // starts only while the panel is active.
                if (this.gameObject.activeSelf)
                {
                    coroutineBig = StartCoroutine(StartCountDown(InfoInTable.matchStartExpire, textTimeCount));
                }
            }
        }

        /// <summary>
        /// Drops the handles when the panel is disabled, so later stop calls never act on loops
        /// that have already ended.
        /// </summary>
        private void OnDisable()
        {
            ClearnCoroutine();
        }

        /// <summary>
        /// 清除协程
        /// </summary>
        private void ClearnCoroutine()
        {
            if (coroutineBig is not null)
            {
                StopCoroutine(coroutineBig);
                coroutineBig = null;
            }

            if (coroutineSmall is not null)
            {
                StopCoroutine(coroutineSmall);
                coroutineSmall = null;
            }
        }

        /// <summary>
        /// Counts from expires down to 0 inclusive, one step per second: expires 3 shows 3, 2, 1,
        /// 0. A negative value such as the -1 set on match end runs no steps.
        /// </summary>
        private IEnumerator StartCountDown(int expires, Text text)
        {
            for (int i = expires; i >= 0; i--)
            {
                if(InfoInTable is null)
                {
                    break;
                }
                text.text = $"{Singleton<AnchorCompetitionMgr>.Instance.CountDownTime(i, CountDownType.typeNone)}";
                // 时间到了，刷新数据
                if (i == 0)
                {
                    // Before the match starts, reaching zero hides the panel and asks both
                    // managers for fresh info. The requests still go out in this same step,
                    // because the disable only takes effect at the next yield.
                    if (InfoInTable.state < 4)          // 未开赛时隐藏并刷新
                    {
                        this.gameObject.SetActive(false);
                        Singleton<AnchorCompetitionMgr>.Instance.SendReqRefrashAnchorTableInfo();
                        Singleton<NewYearCompetitionMgr>.Instance.SendReqRefrashNewYearTableInfo();
                    }else
                    {
                        // After the start, reaching zero marks the match ended, so RefrashData's
                        // restart takes the end branch. The ClearnCoroutine call inside it stops
                        // this loop at its next yield.
                        InfoInTable.state = (int)AnchorCompetitionMgr.CompetitionState.typeEnd;
                        InfoInTable.matchEndExpire = -1;
                        RefrashData();
                    }
                }
                yield return new WaitForSeconds(1);
            }
        }

        // 初始化数据
        private void initData()
        {
            InfoInTable = new RefrashAnchorTableInfo();
            InfoInTable.state = 1;
            InfoInTable.rank = 1;
            InfoInTable.code = 1;
            InfoInTable.icon = "1";
            InfoInTable.matchStartExpire = 200;
            InfoInTable.matchEndExpire = 200;
            InfoInTable.matchRecordDesc = "获胜次数";
            InfoInTable.matchRecordValue = 1;
        }
    }
}
