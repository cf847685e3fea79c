/*
 * Collects end-of-game statistics for three seats and turns them into compact strings for sending.
 * Per-seat counters for bombs, plan plays, passes, four chained bomb types and a multiplier sit in
 * three-slot arrays, filled during play through the Add and Set methods. Each of these maps a seat
 * code to a slot and ignores any other code. The Get methods then format the slots in index order,
 * and the card methods merge each player's remaining hand with the hands they played. ClearData
 * resets everything between games.
 */
using System.Collections.Generic;
using LitJson;

namespace DDZ
{
    public class GameFinishGaSendInfo
    {
        /// <summary>
        /// Keyed by the same player index used to read leftCards; each inner list is one play in
        /// the order stored, and an empty inner list is kept but not counted as a play.
        /// </summary>
        public Dictionary<int, List<List<int>>> outCardsDic = new Dictionary<int, List<List<int>>>();
        /// <summary>
        /// One remaining hand per player index; null until assigned and again after ClearData,
        /// which makes GetUserAllCardsByIndex return null.
        /// </summary>
        public List<List<int>> leftCards { get; set; }

        /// <summary>
        /// 位置信息对应下标信息1001右手边 1003左手边 1002自己
        /// </summary>
        int[] bombNum = new int[3];
        /// <summary>
        /// Same seat-to-slot layout as bombNum, as are the other counter arrays below.
        /// </summary>
        int[] planNum = new int[3];
        /// <summary>
        /// Written by SetMulti, not incremented, so it holds the last value set for each seat.
        /// </summary>
        int[] multiNum = new int[3];
        int[] passNum = new int[3];
        /// <summary>
        /// The four gogogo arrays each count one chained bomb code from AddGogogoBombNum.
        /// </summary>
        int[] gogogoBombErLian = new int[3];
        int[] gogogoBombSanLian = new int[3];
        int[] gogogoBombSiLian = new int[3];
        int[] gogogoBombWuLian = new int[3];

        public void ClearData()
        {
            // Clears the whole dictionary rather than each player's list, so a later game starts
            // with no keys at all.
            outCardsDic.Clear();
            leftCards = null;
            // The bound 3 matches the array sizes; growing the arrays needs this loop changed too.
            for (int i = 0; i < 3; ++i)
            {
                bombNum[i] = 0;
                planNum[i] = 0;
                multiNum[i] = 0;
                passNum[i] = 0;
                gogogoBombErLian[i] = 0;
                gogogoBombSanLian[i] = 0;
                gogogoBombSiLian[i] = 0;
                gogogoBombWuLian[i] = 0;
            }
        }

        public void AddBombNum(int seatPosition)
        {
            if (seatPosition == 1001)
            {
                bombNum[0]++;
            }
            else if (seatPosition == 1003)
            {
                bombNum[1]++;
            }
            else if (seatPosition == 1002)
            {
                bombNum[2]++;
            }
        }

        public bool IsGogogoSpecialBombType(int bombType)
        {
            // Must accept the same four codes that AddGogogoBombNum switches on, or a type would
            // pass this check and still go uncounted.
            if (bombType == 4    // 2连炸
                || bombType == 9 // 3连炸
                || bombType == 15 // 4连炸
                || bombType == 18 // 五连炸
                || false)
            {
                return true;
            }
            return false;
        }

        public void AddGogogoBombNum(int seatPosition, int bombType)
        {
            // Stays -1 for any seat code other than the three known ones, and the early return
            // then drops the call.
            int index = -1;
            if (seatPosition == 1001)
            {
                index = 0;
            }
            else if (seatPosition == 1003)
            {
                index = 1;
            }
            else if (seatPosition == 1002)
            {
                index = 2;
            }
            if (index < 0)
            {
                return;
            }
            switch (bombType)
            {
                // Only the chained counter is raised here; bombNum is left untouched.
                case 4:
                    gogogoBombErLian[index]++;
                    break;
                case 9:
                    gogogoBombSanLian[index]++;
                    break;
                case 15:
                    gogogoBombSiLian[index]++;
                    break;
                case 18:
                    gogogoBombWuLian[index]++;
                    break;
                default:
                    break;
            }
        }

        public void AddPlanNum(int seatPosition)
        {
            if (seatPosition == 1001)
            {
                planNum[0]++;
            }
            else if (seatPosition == 1003)
            {
                planNum[1]++;
            }
            else if (seatPosition == 1002)
            {
                planNum[2]++;
            }
        }

        public void SetMulti(int seatPosition, int num)
        {
            if (seatPosition == 1001)
            {
                multiNum[0] = num;
            }
            else if (seatPosition == 1003)
            {
                multiNum[1] = num;
            }
            else if (seatPosition == 1002)
            {
                multiNum[2] = num;
            }
        }

        public void AddPassNum(int seatPosition)
        {
            if (seatPosition == 1001)
            {
                passNum[0]++;
            }
            else if (seatPosition == 1003)
            {
                passNum[1]++;
            }
            else if (seatPosition == 1002)
            {
                passNum[2]++;
            }
        }

        public string GetBombNum()
        {
            // Example: two bombs in slot 0, none in slot 1, one in slot 2 gives "2_0_1".
            return string.Format("{0}_{1}_{2}", bombNum[0], bombNum[1], bombNum[2]);
        }

        public string GetGogogoBombNum()
        {
            // Each seat gives five underscore-joined fields: the plain bomb count first, then the
            // four chained counts; the three seat groups are joined by commas, for example
            // "1_1_0_0_0,0_0_0_0_0,2_0_1_0_0".
            string s1 = string.Format("{0}_{1}_{2}_{3}_{4}", bombNum[0], gogogoBombErLian[0], gogogoBombSanLian[0], gogogoBombSiLian[0], gogogoBombWuLian[0]);
            string s2 = string.Format("{0}_{1}_{2}_{3}_{4}", bombNum[1], gogogoBombErLian[1], gogogoBombSanLian[1], gogogoBombSiLian[1], gogogoBombWuLian[1]);
            string s3 = string.Format("{0}_{1}_{2}_{3}_{4}", bombNum[2], gogogoBombErLian[2], gogogoBombSanLian[2], gogogoBombSiLian[2], gogogoBombWuLian[2]);

            return s1 + "," + s2 + "," + s3;
        }

        public string GetPlanNum()
        {
            return string.Format("{0}_{1}_{2}", planNum[0], planNum[1], planNum[2]);
        }

        public string GetMultiNum()
        {
            return string.Format("{0}_{1}_{2}", multiNum[0], multiNum[1], multiNum[2]);
        }

        public string GetPassNum()
        {
            return string.Format("{0}_{1}_{2}", passNum[0], passNum[1], passNum[2]);
        }

        public string GetUserAllCardsByIndex(int index)
        {
            // Returns null when the index is out of range, when leftCards is unset or when the
            // player has no recorded plays.
            if (index > -1 && leftCards != null && index < leftCards.Count)
            {
                List<List<int>> outCardInfo = null;
                outCardsDic.TryGetValue(index, out outCardInfo);
                if (outCardInfo != null && outCardInfo.Count > 0)
                {
                    List<int> leftCard = leftCards[index];
                    List<int> userUserFinalCardList = new List<int>();
                    // Copies the remaining cards into a new list so leftCards itself is not
                    // changed by the AddRange calls that follow.
                    foreach (int card in leftCard)
                    {
                        userUserFinalCardList.Add(card);
                    }
                    // Played cards follow the remaining hand in play order: left [3,5] and plays
                    // [[7],[8,8]] give the JSON "[3,5,7,8,8]".
                    foreach (List<int> everyCardList in outCardInfo)
                    {
                        userUserFinalCardList.AddRange(everyCardList);
                    }
                    return JsonMapper.ToJson(userUserFinalCardList);
                }
            }
            return null;
        }

        /// <summary>
        /// Counts stored plays that hold at least one card; a negative index or a missing key gives
        /// 0, and leftCards is not checked.
        /// </summary>
        public int GetUserPlayCardNumOfTimesByIndex(int index)
        {
            int cardPlayNums = 0;
            if (index > -1)
            {
                List<List<int>> outCardInfo = null;
                outCardsDic.TryGetValue(index, out outCardInfo);
                if (outCardInfo != null && outCardInfo.Count > 0)
                {
                    foreach (List<int> everyCardList in outCardInfo)
                    {
                        if (everyCardList.Count > 0)
                        {
                            cardPlayNums++;
                        }
                    }
                }
            }
            return cardPlayNums;
        }
    }
}
