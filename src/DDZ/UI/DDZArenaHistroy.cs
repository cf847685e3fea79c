/*
 * Shows a player's finished arena run as two line charts and summary text inside a popup that
 * scales in while its background fades in. On setup, initView caches child widgets by path, wires
 * the close actions, and then builds the charts once from the match-over result held by
 * MatchJiesuanManager. The first chart plots the entry value at slot 0 and the second plots slot
 * 1, and the first series also collects the slot 2 win flags. Those flags give the win total and,
 * through the recursive GetContinueWinCount, the longest run of wins. Closing the popup opens
 * DDZArenaReward in its place.
 */
using DG.Tweening;
using EvmeTia;
using System;
using QFramework;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using UniFramework.Event;
using UnityEngine.Events;
using System.Collections.Generic;

namespace DDZ.UI
{
    public class DDZArenaHistroy : UIAniBaseView
    {
        private Button btn_close;
        private Button btn_mask;

        private Transform bg;

        private Transform contentRoot;
        
        private Text name;
        private Text totalWin, continueWin;

        private DDZDrawLine _drawView;
        private RectTransform _drawRect;

        public override void initView()
        {
            base.initView();

            contentRoot = transform.Find("ContentRoot");
            
            btn_close = transform.Find("ContentRoot/btn_close").GetComponent<Button>();
            bg = transform.Find("ContentRoot/bg");
            name = transform.Find("ContentRoot/bg/Name").GetComponent<Text>();
            totalWin = transform.Find("ContentRoot/bg/TotalWin").GetComponent<Text>();
            continueWin = transform.Find("ContentRoot/bg/ContinueWin").GetComponent<Text>();
            
            // TryAddComponent attaches the chart component at runtime when the node lacks one, so
            // the prefab does not need it already set.
            _drawView = transform.Find("ContentRoot/RewardDrawLine").gameObject.TryAddComponent<DDZDrawLine>();
            _drawRect = transform.Find("ContentRoot/RewardDrawLine").GetComponent<RectTransform>();
            
            btn_mask = transform.Find("BgRoot/mask").GetComponent<Button>();
                        
            RegisterButtonsEvent();
            
            // This must run after the lookups above, because InitView writes into name, totalWin,
            // continueWin, _drawView and _drawRect.
            InitView();
        }

        protected override void ViewAni()
        {
            // Grows qwt to 1.03 over 0.05s, then shrinks it back to 1 over another 0.05s, and only
            // then calls AniFinsh.
            qwt.DOScale(Vector3.one * 1.03f, 0.05f).SetEase(Ease.OutCubic).OnComplete(() =>
            {
                qwt.DOScale(Vector3.one, 0.05f).OnComplete(AniFinsh);
            });
            
            
            //背景渐变显示
            if (bgrootImage != null)
            {
                // The alpha is reset to 0 before the tween so the fade to 0.95 restarts each time
                // the view animates.
                bgrootImage.color = new Color(0f, 0f, 0f, 0f);
                bgrootImage.DOColor(new Color(0f, 0f, 0f, 0.95f), 0.2f);
            }


            MonoSingleton<GameMgr>.Instance.SmoothStartFun();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            RegisterEventHandler();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEventHandler();
        }

        #region 界面事件处理

        private void RegisterEventHandler()
        {
        }

        private void UnRegisterEventHandler()
        {
        }

        #endregion

        private void RegisterButtonsEvent()
        {
            btn_mask.onClick.AddListener(CloseWindow);
            btn_close.onClick.AddListener(CloseWindow);
        }

        public void InitView()
        {
           var result = MonoSingleton<MatchJiesuanManager>.Instance.matchOverRes.rankHist;

           string roomName = string.IsNullOrEmpty(MonoSingleton<MatchTableManager>.Instance.roomName) ? "斗地主闯关赛" : MonoSingleton<MatchTableManager>.Instance.roomName;

           name.text = roomName;


           var count = MonoSingleton<MatchJiesuanManager>.Instance.matchOverRes.mucount;
           var matchMatchCount = result.Count;
           // The width is split into matchMatchCount + 1 equal steps, and one step is dropped as
           // margin; for example, width 600 with 5 matches gives xUnit 500 and x 100.
           float xUnit = _drawRect.rect.width - _drawRect.rect.width / (matchMatchCount + 1);
           float yUnit = _drawRect.rect.height;
           float x = xUnit / matchMatchCount;
           // For example, height 300 with count 10 gives 30 units per value; a value of 4 at i = 2
           // plots at (200, 300 - 4 * 30 = 180).
           float y = yUnit / count;
           
           var rewardList = new List<Vector3>();
           // Each series begins with a seed point (0,0) labelled "0", and rewardWin gets a
           // matching 0, so index i lines up with match i.
           rewardList.Add(new Vector3(0,0));
           var rewardLable = new List<string>();
           rewardLable.Add("0");
           var rewardWin = new List<int>();
           rewardWin.Add(0);
           for (int i = 1; i <= matchMatchCount; i++)
           {
               var reward = result[i-1][0];
               // Entries whose slot 0 is 0 are left out of both the reward points and rewardWin,
               // so their wins are not counted in the totals below.
               if (reward == 0) continue;
               rewardList.Add(new Vector3(i* x,yUnit - reward * y));
               rewardLable.Add(reward.ToString());
               rewardWin.Add(result[i-1][2]);
           }
           _drawView.SetLineData_Reward(rewardList ,rewardLable ,rewardWin, true);
           
           rewardList.Clear();
           rewardLable.Clear();
           rewardList.Add(new Vector3(0,0));
           rewardLable.Add("0");
           for (int i = 1; i <= matchMatchCount; i++)
            {
                var rank = result[i-1][1];
                rewardList.Add(new Vector3(i* x,yUnit - rank * y));
                rewardLable.Add(rank.ToString());
            }
           // The second series passes in rewardWin as filled by the first pass, not a list rebuilt
           // for the slot 1 points.
           _drawView.SetLineData_Reward(rewardList ,rewardLable ,rewardWin, false);

           int totalWinNum = 0;
           int allContinueWin = 0;
               
           allContinueWin = GetContinueWinCount(0, rewardWin, 0);
               
           // The loop starts at 1 to skip the seed 0, but the denominator shown is the full
           // result.Count, including any skipped zero-value entries.
           for (int i = 1; i < rewardWin.Count; i++)
           {
               if (rewardWin[i] == 1)
               {
                   totalWinNum++;
               }
           }
           
          totalWin.text = $"总胜率：{totalWinNum}/{matchMatchCount}";
          // A single win shows as 0; only runs of two or more are displayed.
          continueWin.text = allContinueWin > 1 ? $"最高连胜：{allContinueWin}": "最高连胜：0";
           
        }

        /// <summary>
        /// Counts 1s forward from startIndex. At the first non-1 it recurses past that index,
        /// carrying the best run found so far, and stops its own loop. Trace for [0,1,1,0,1]: index
        /// 0 fails and recurses from 1 with 0; indices 1 and 2 give a run of 2, and index 3
        /// recurses from 4 with 2. Index 4 gives 1, which returns max(1,2) = 2, and that 2 passes
        /// back up as the result.
        /// </summary>
        public int GetContinueWinCount(int startIndex, List<int> result, int lastContinueWinCount)
        {
            int continueWin = 0;
            for (int i = startIndex; i < result.Count; i++)
            {
                if (result[i] == 1)
                {
                    continueWin++;
                }
                else if (i < result.Count)
                {
                    if (lastContinueWinCount >= continueWin)
                    {
                        continueWin = GetContinueWinCount(i + 1, result, lastContinueWinCount);
                    }
                    else
                    {
                        continueWin = GetContinueWinCount(i + 1, result, continueWin);
                    }
                    break;
                }
            }
            return Math.Max(continueWin, lastContinueWinCount);
        }
        
        private void CloseWindow()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_close");
            // The reward window opens after this one has closed, so the two are not shown
            // together.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZArenaHistroy>();
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DDZArenaReward>();
        }
    }
}
