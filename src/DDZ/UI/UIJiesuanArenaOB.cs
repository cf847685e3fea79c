/*
 * Observer variant of the arena settlement screen, built the same way as UIJiesuanArena. It fills
 * seat and result data from the UIJiesuanMgr and MatchJiesuanManager singletons and keeps a
 * reversed copy of listSeat for the second number label. It shows no status sprites and listens
 * only for the show-buttons event. It adds a once-per-second countdown coroutine that writes the
 * time left into _timeDown and logs when it reaches zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ;
using DDZ.Table;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIJiesuanArenaOB : UIJiesuanBase
    {
        private Transform _attendNode;
        /// <summary>
        /// Same entry lists as listSeat, in reverse order, so index k maps to listSeat[Count-1-k].
        /// </summary>
        private readonly List<List<object>> _listSeatChip = new List<List<object>>();
        Text _timeDown;
        /// <summary>
        /// Holds the running countdown so that a new StartDisplay can stop it before starting
        /// another.
        /// </summary>
        private Coroutine _coroutine;

        public override void OnAddListener()
        {
            base.OnAddListener();
            EventCenter.Instance.Register(UIEventType.UI_TABLE_JD_JIESUAN_SHOW_BTNS, ShowJiesuanBtn); //显示结算倒计时
        }

        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_JD_JIESUAN_SHOW_BTNS, ShowJiesuanBtn); //取消监听 显示结算倒计时
        }

        protected override void InitListSeat()
        {
            InitListSeatChip();
        }

        // 初始化座位筹码数据
        void InitListSeatChip()
        {
            // Reverses listSeat into _listSeatChip. Seats [A, B, C] become [C, B, A]. listSeat
            // must already be filled when the base calls InitListSeat.
            for (int i = listSeat.Count - 1; i >= 0; i--)
            {
                _listSeatChip.Add(listSeat[i]);
            }
        }

        protected override void KeepWinStreakSuccess()
        {
            // Both flags are set before the base handling runs.
            MonoSingleton<JDJiesuanMgr>.Instance.isKeepWin = true;
            MonoSingleton<JDJiesuanMgr>.Instance.isWin = true;
            base.KeepWinStreakSuccess();
        }

        protected override void PaySuccessForKeepWinStreak()
        {
            base.PaySuccessForKeepWinStreak();
            // The pay flag is cleared after the base payment handling, and the streak is then sent
            // to the title service.
            MonoSingleton<JDJiesuanMgr>.Instance.keepWinPay = false;
            // 连胜单独使用称号服务
            Singleton<UserTitleMgr>.Instance.SendKeepWinStreak();
        }

        protected override bool IsSelfWin()
        {
            // A nonzero result code for the local seat counts as a win.
            return MonoSingleton<MatchJiesuanManager>.Instance.GetRusultStatus(MonoSingleton<UIJiesuanMgr>.Instance.mySeatId) != 0;
        }

        protected override void SetJiesuanMgrData()
        {
            MonoSingleton<UIJiesuanMgr>.Instance.SetData();
        }

        protected override TableCallGameWin GetGameWinData()
        {
            return MonoSingleton<UIJiesuanMgr>.Instance.gameWinData;
        }

        protected override void ShowTargetTaskRewards()
        {
        }

        protected override int GetMySeatId()
        {
            return MonoSingleton<UIJiesuanMgr>.Instance.mySeatId;
        }

        protected override int GetLeftSeatId()
        {
            return MonoSingleton<UIJiesuanMgr>.Instance.leftSeatId;
        }

        protected override int GetRightSeatId()
        {
            return MonoSingleton<UIJiesuanMgr>.Instance.rightSeatId;
        }

        protected override int GetDizhuSeatId()
        {
            return MonoSingleton<UIJiesuanMgr>.Instance.dizhuSeatId;
        }

        protected override Dictionary<int, TableSeat> GetTableSeatDic()
        {
            return MonoSingleton<UIJiesuanMgr>.Instance.tableseatDict;
        }

        protected override WoreItemData GetWoreItemData(int seatId)
        {
            return MonoSingleton<UIJiesuanMgr>.Instance.GetWoreItemData(seatId);
        }

        protected override WoreItemData GetGuajianItemData(int seatId)
        {
            return MonoSingleton<UIJiesuanMgr>.Instance.GetGuajianItemData(seatId);
        }

        protected override TableInfo GetTableInfo()
        {
            return MonoSingleton<UIJiesuanMgr>.Instance.tableInfo;
        }

        protected override VideoRankData GetVideoRankData()
        {
            return null;
        }

        /// <summary>
        /// Keeps the base button display but hides return and continue. Unlike the arena screen,
        /// the button parent stays visible.
        /// </summary>
        protected override void ShowJiesuanBtn()
        {
            base.ShowJiesuanBtn();
            buttonReturnGobj.gameObject.SetActiveEx(false);
            buttonContinueGameGobj.gameObject.SetActiveEx(false);
        }

        /// <summary>
        /// 初始化倒计时
        /// </summary>
        void StartDisplay(int time)
        {
            // Stopping the old coroutine first means only one countdown writes to _timeDown at a
            // time.
            if (_coroutine != null)
                StopCoroutine(_coroutine);
            // time is an absolute timestamp in seconds, and NowTimer is divided by 1000 to match
            // it. With time 1000 and now 940000 ms, countTime is 60.
            int serverTime = (int)(GameCommon.NowTimer() / 1000);
            long countTime = time - serverTime;
            _coroutine = StartCoroutine(StartTimeCountDown(countTime));
        }
        /// <summary>
        /// Counts down from closeSec to 0 inclusive, updating the label each second, so 60 gives 61
        /// ticks before finishing. A negative start skips the loop and finishes at once.
        /// </summary>
        IEnumerator StartTimeCountDown(long closeSec)
        {
            for (;closeSec >= 0; closeSec--)
            {
                var many = closeSec;
                // Splits the seconds into hours, minutes and seconds. 3725 gives 1 h, 2 min, 5 s,
                // which shows as "01:02:05".
                long miao = many % 60;
                long fen = (many / 60) % 60;
                // Hours are not wrapped, so 90000 seconds shows "25" hours. Values of 100 hours or
                // more print three digits.
                long shi = (many / 3600);

                string miaoStr = miao < 10 ? "0" + miao : miao.ToString();
                string fenStr = fen < 10 ? "0" + fen : fen.ToString();
                string shiStr = shi < 10 ? "0" + shi : shi.ToString();
                _timeDown.text = (shiStr + ":" + fenStr + ":" + miaoStr) + "后进入下一局";

                yield return new WaitForSeconds(1);
            }
            // Reached only after the loop ends naturally; a countdown stopped by StartDisplay
            // never gets here.
            OnTimeDownFinish();
        }

        void OnTimeDownFinish()
        {
            QDebug.Log("倒计时结束");
        }


        protected override bool GetPlayerIsWin(int seatId)
        {
            // Nonzero result codes count as a win for any seat.
            return MonoSingleton<MatchJiesuanManager>.Instance.GetRusultStatus(seatId) != 0;
        }

        /// <summary>
        /// Code 0 and every unlisted code share the elimination image.
        /// </summary>
        string GetOtherPlayerStatusPicPath(int status)
        {
            switch (status)
            {
                case 1:
                    // 进级
                    return "UI/Atlas/jiesuanNew/iesuan_chuangguan_other_jinji.png";
                case 2:
                    // 带定
                    return "UI/Atlas/jiesuanNew/iesuan_chuangguan_other_daiding.png";
                case 3:
                    // 过级
                    return "UI/Atlas/jiesuanNew/jiesuan_chuangguan_other_guan.png";
                case 4:
                    // 压制[并且其他玩家都会掉落不同程度的分数：第二名掉0-1分，第三名掉1-2分]
                    return "UI/Atlas/jiesuanNew/jiesuan_chuangguan_other_ya.png";
                case 5:
                    // 挤压
                    return "UI/Atlas/jiesuanNew/jiesuan_chuangguan_other_ji.png";
                case 0:
                    // 淘汰，默认，当做淘汰处理
                default:
                    return "UI/Atlas/jiesuanNew/iesuan_chuangguan_other_taotai.png";
            }
        }
        
        protected override void SetPlayersInfo(bool isGuide = false)
        {
            base.SetPlayersInfo(false);
            for (int i = 0; i < sitForRankList.Count; i++)
            {
                var listIndex = sitForRankList[i].showInfoIndex;
                var seatInfo = sitForRankList[i].showInfoSeatId;
                
                // Per row: the first label comes from listSeat. Only positive values get "+", and
                // a null entry shows as 0.
                var scText = playerInfos[i].Find("Root/txt_chip").GetComponent<Text>();
                long scNum = 0;
                if (listSeat[listIndex][0] != null)
                {
                    scNum = Convert.ToInt64(listSeat[listIndex][0]);
                }

                if (scNum > 0)
                {
                    scText.text = "+" + GameCommon.ConvertLongNum2DisplayStrNew(scNum);
                }
                else
                {
                    scText.text = GameCommon.ConvertLongNum2DisplayStrNew(scNum);
                }

                var keidutext = playerInfos[i].Find("Root/txt_fen").GetComponent<Text>();
                // Reads the reversed copy with the same index, so row listIndex 0 shows listSeat's
                // last entry.
                var seatChip = _listSeatChip[listIndex];
                var jingduNum = Convert.ToInt64(seatChip[0]);
                // A null converter result for values at or below zero becomes an empty label.
                var jingduStr = jingduNum <= 0
                    ? (GameCommon.ConvertLongNum2DisplayStrNew(jingduNum) ?? "")
                    : ("+" + GameCommon.ConvertLongNum2DisplayStrNew(jingduNum));
                Convert.ToInt64(seatChip[1]);
                keidutext.text = jingduStr;
                // Copies the chip label's current colour so both labels match.
                keidutext.color = scText.color;
            }
        }

        /// <summary>
        /// Hides direct children whose names start with "btn" (ordinal, case-sensitive) and leaves
        /// other children untouched.
        /// </summary>
        void HideOtherBtn(Transform txtChipTrans)
        {
            var childCount = txtChipTrans.childCount;
            for (var i = 0; i < childCount; i++)
            {
                if (!txtChipTrans.GetChild(i).name.StartsWith("btn", StringComparison.Ordinal))
                {
                    continue;
                }

                txtChipTrans.GetChild(i).gameObject.SetActiveEx(false);
            }
        }
    }
}
