/*
 * Builds voice clip names for table events and the welcome greeting and returns them without
 * playing them, so the caller does the playback. Most names follow table_voice_{gender}_{event},
 * with dragonking_ and darkcard_ sets for two other modes. Several choices depend on which
 * DDZUIMgr window is active, and many add a random variant through UnityEngine.Random, so equal
 * inputs can give different names. Welcome reads and writes a per-user PlayerPrefs flag, GuanPai
 * can fall back to ChuPai, and the list form of ChuPai may rewrite the caller's card list. The
 * private GetCardNum turns card numbers into ranks, and the counting helpers build on it.
 */
using System.Collections.Generic;
using UnityEngine;
using DDZ.UI;

namespace DDZ
{
    public class TableVoiceHelper
    {
        public static string Welcome(bool isGuide = false)
        {
            // The flag key is per user. PlayerPrefs.GetInt returns 0 for a missing key, so a user
            // never marked reads as new.
            string str = UserData.Instance.userId.ToString()+ "/isOldUser";
            int showOldUser = PlayerPrefs.GetInt(str);
            int voiceInt = 0;
            // The guide path reads the flag before setting it. The first guide run therefore gets
            // clip 1 and later runs get clip 5. Only this path marks the user as old.
            if(isGuide)
            {
                voiceInt = showOldUser == 1 ? 5 : 1;
                PlayerPrefs.SetInt(str, 1);
            }
            else
            {
                // Returning users outside the guide get a random clip from 2 to 5, because the
                // integer upper bound 6 is excluded.
                voiceInt = showOldUser == 1 ? UnityEngine.Random.Range(2, 6) : 1;
            }
            string voiceName = string.Format("hall_voice_welcome-{0}", voiceInt);
            return voiceName;
        }

        public static string JiaoFen(int playerGender, int newMultiple, int currentMultiple = 0)
        {
            string voiceName = null;
            // A bid of 0 means a pass and uses the no-call clip whatever currentMultiple is.
            if (newMultiple == 0)
            {
                voiceName = "table_voice_" + GenderToString(playerGender) + "_call_bujiao";
            }
            else
            {
                int callScoreVoiceId = UnityEngine.Random.Range(1, 4);
                // When an earlier bid exists and the new bid is not 3, variant 2 is replaced by 1.
                // For example, current 1, new 2 and a roll of 2 give ..._call_score_2-1. A bid of
                // 3 keeps all three variants.
                if (currentMultiple != 0 && callScoreVoiceId == 2 && newMultiple != 3)
                {
                    callScoreVoiceId = 1;
                }
                voiceName = string.Format("table_voice_{0}_call_score_{1}-{2}", GenderToString(playerGender), newMultiple, callScoreVoiceId);
            }
            return voiceName;
        }

        public static string QiangDiZhu(int playerGender, bool qiangDiZhu, int currentMutiple = 0)
        {
            string voiceName = null;
            if (qiangDiZhu)
            {
                // The current multiple picks the clip. 0 or below is the first call, 1 gives grab
                // clip 1, 2 gives grab clip 1 or 2 at random, and 3 or more gives grab clip 3.
                if (currentMutiple <= 0)
                {
                    voiceName = "table_voice_" + GenderToString(playerGender) + "_call_jiaodizhu";
                }
                if (currentMutiple == 1)
                {
                    voiceName = "table_voice_" + GenderToString(playerGender) + "_call_qiangdizhu-1";
                }
                if (currentMutiple == 2)
                {
                    voiceName = string.Format("table_voice_{0}_call_qiangdizhu-{1}", GenderToString(playerGender), UnityEngine.Random.Range(1, 3));
                }
                if (currentMutiple >= 3)
                {
                    voiceName = "table_voice_" + GenderToString(playerGender) + "_call_qiangdizhu-3";
                }
            }
            else
            {
                // Declining with no multiple yet counts as not calling. Otherwise a not-grab clip
                // 1 or 2 is chosen.
                int index = UnityEngine.Random.Range(1, 3);
                if (currentMutiple <= 0)
                {
                    voiceName = "table_voice_" + GenderToString(playerGender) + "_call_bujiao";
                }
                else
                {
                    voiceName = string.Format("table_voice_{0}_call_buqiang-{1}", GenderToString(playerGender), index);
                }
            }
            return voiceName;
        }

        /// <summary>
        /// A separate type from the enum of the same name in PDKTableVoiceHelper. It adds a third
        /// option with its own clip.
        /// </summary>
        public enum JiaBeiType
        {
            BuJiaBei,
            JiaBei,
            ChaoJiJiaBei,
        }

        public static string JiaBei(int playerGender, JiaBeiType jiabeiType)
        {
            string voiceName = null;
            switch (jiabeiType)
            {
                case JiaBeiType.BuJiaBei:
                    voiceName = "table_voice_" + GenderToString(playerGender) + "_jiabei_bujiabei";
                    break;
                case JiaBeiType.JiaBei:
                    voiceName = "table_voice_" + GenderToString(playerGender) + "_jiabei_jiabei";
                    break;
                case JiaBeiType.ChaoJiJiaBei:
                    voiceName = "table_voice_" + GenderToString(playerGender) + "_jiabei_chaojijiabei";
                    break;
                default: voiceName = null; break;
            }
            return voiceName;
        }

        public static string KaiDiPai(int playerGender, List<int> cards, bool isFarmer = true)
        {
            string voiceName = null;
            return voiceName;
        }


        /// <summary>
        /// Names a single-card clip from the rank alone, using the wild-card-aware GetCardNum
        /// below.
        /// </summary>
        public static string ChuPai(int playerGender, int card)
        {
            int cardNum = GetCardNum(card);
            string voiceName = string.Format("table_voice_{0}_card_{1}", GenderToString(playerGender), cardNum);
            return voiceName;
        }

        /// <summary>
        /// 斗地主出牌
        /// </summary>
        public static string ChuPai(int playerGender, List<int> cards, int outCardType, int outBombType = 0)
        {
            //保险而已
            if (DDZUIMgr.Instance.GetWindowActive<UITableGDY_XL>() || DDZUIMgr.Instance.GetWindowActive<GuideUITableGDY_XL>())
            {
                // Values of 100 or more are reduced by 100 inside the caller's own list, so the
                // change is still there after this returns. This step runs only while one of the
                // two checked windows is active.
                for (int i = 0; i < cards.Count; ++i)
                {
                    var card = cards[i];
                    if(card >= 100)
                    {
                        cards[i] -= 100;
                    }
                }
            }

            // outCardType is the caller's classification. Each if tests a different value, so at
            // most one branch sets the name. Values not listed return null.
            string voiceName = null;
            //单牌
            if (outCardType == 1)
            {
                // Single, pair and triple clips read the first card, so cards must hold at least
                // one entry.
                int c1Num = GetCardNum(cards[0]);
                voiceName = string.Format("table_voice_{0}_card_{1}", GenderToString(playerGender), c1Num);
            }
            //对子
            if (outCardType == 2)
            {
                int c1Num = GetCardNum(cards[0]);
                voiceName = string.Format("table_voice_{0}_card_double_{1}", GenderToString(playerGender), c1Num);
            }
            //"三张"
            if (outCardType == 3)
            {
                int c1Num = GetCardNum(cards[0]);
                voiceName = string.Format("table_voice_{0}_card_triple_{1}", GenderToString(playerGender), c1Num);
            }
            //炸弹处理逻辑
            if (outCardType == 13)
            {
                // The bomb clip depends on which table window is active. Windows are checked in
                // order and the first active one wins. If none is active, the plain bomb clip is
                // used.
                if (DDZUIMgr.Instance.GetWindowActive<UITableNormal4>())
                {
                    // This table names the bomb by its card count, e.g. five cards give
                    // ..._card_bomb_5.
                    voiceName = string.Format("table_voice_{0}_card_bomb_{1}", GenderToString(playerGender), cards.Count);
                }
                //加法
                else if (DDZUIMgr.Instance.GetWindowActive<UITableJD>() || DDZUIMgr.Instance.GetWindowActive<UITableMatchJD>())
                {
                    // An outBombType above 1 becomes the dbz clip number directly; 0 or 1 uses the
                    // plain bomb clip.
                    if (outBombType > 1)
                    {
                        voiceName = string.Format("table_voice_{0}_dbz_{1}", GenderToString(playerGender), outBombType);
                    }
                    else
                    {
                        voiceName = "table_voice_" + GenderToString(playerGender) + "_card_bomb";
                    }
                }
                //无忘炸
                else if (DDZUIMgr.Instance.GetWindowActive<UITableWuWangZha>() || DDZUIMgr.Instance.GetWindowActive<GuideUITableWuWangZha>())
                {
                    // Bomb types 3, 5, 7 and 9 map to dbz clips 4, 9, 15 and 18. Any other value
                    // of 3 or more matches no branch and leaves the name null. Values below 3 use
                    // the plain bomb clip.
                    if (outBombType >= 3)
                    {
                        if (outBombType == 3)
                        {
                            voiceName = string.Format("table_voice_{0}_dbz_{1}", GenderToString(playerGender), 4);
                        }
                        else if (outBombType == 5)
                        {
                            voiceName = string.Format("table_voice_{0}_dbz_{1}", GenderToString(playerGender), 9);
                        }
                        else if (outBombType == 7)
                        {
                            voiceName = string.Format("table_voice_{0}_dbz_{1}", GenderToString(playerGender), 15);
                        }
                        else if (outBombType == 9)
                        {
                            voiceName = string.Format("table_voice_{0}_dbz_{1}", GenderToString(playerGender), 18);
                        }
                    }
                    else
                    {
                        voiceName = "table_voice_" + GenderToString(playerGender) + "_card_bomb";
                    }
                }
                else if (DDZUIMgr.Instance.GetWindowActive<UITableBigBang>())
                {
                    // Here the bomb type itself is the dbz clip number, from 3 up.
                    if (outBombType >= 3)
                    {
                        voiceName = string.Format("table_voice_{0}_dbz_{1}", GenderToString(playerGender), outBombType);
                    }
                    else
                    {
                        voiceName = "table_voice_" + GenderToString(playerGender) + "_card_bomb";
                    }
                }
                else
                {
                    voiceName = "table_voice_" + GenderToString(playerGender) + "_card_bomb";
                }
            }
            ///天顺子
            if (outCardType == 14)
            {
                // Type 14 also depends on the active window, tested in this order.
                if (DDZUIMgr.Instance.GetWindowActive<UITableNormal4>())
                {
                    voiceName = "table_voice_" + GenderToString(playerGender) + "_card_tianzun";
                }
                else if (DDZUIMgr.Instance.GetWindowActive<UITableBigBang>())
                {
                    voiceName = string.Format("table_voice_{0}_dbz_{1}", GenderToString(playerGender), outBombType);
                }
                else if (DDZUIMgr.Instance.GetWindowActive<UITableGDY>() || DDZUIMgr.Instance.GetWindowActive<GuideUITableGDY>() ||
                    DDZUIMgr.Instance.GetWindowActive<UITableGDY_XL>() || DDZUIMgr.Instance.GetWindowActive<GuideUITableGDY_XL>())
                {
                    voiceName = "table_voice_" + GenderToString(playerGender) + "_card_bomb_top-1";
                }
                else if(DDZUIMgr.Instance.GetWindowActive<UITableWuWangZha>() || DDZUIMgr.Instance.GetWindowActive<GuideUITableWuWangZha>())
                {
                    // Values 4, 6 and 8 have their own clips named by the value; every other value
                    // uses top clip 1.
                    switch (outBombType)
                    {
                        case 4:
                        case 6:
                        case 8:
                            voiceName = string.Format("table_voice_{0}_wuwangzha_{1}", GenderToString(playerGender), outBombType);
                            break;
                        default:
                            {
                                voiceName = "table_voice_" + GenderToString(playerGender) + "_card_bomb_top-1";
                                break;
                            }
                    }
                }
                else
                {
                    // With none of the listed windows active, top clip 1 or 2 is picked at random.
                    voiceName = string.Format("table_voice_{0}_card_bomb_top-{1}", GenderToString(playerGender), UnityEngine.Random.Range(1, 3));
                }
            }
            ///"三带一"
            if (outCardType == 4)
            {
                if (UnityEngine.Random.Range(1, 100) <= 100)
                {
                    // The triple's rank is the most frequent rank among the cards, so 7,7,7,4
                    // gives ..._card_triple_7_1. Type 5 does the same with suffix _2.
                    voiceName = string.Format("table_voice_{0}_card_triple_{1}_1", GenderToString(playerGender), FindMaxCountNum(cards));
                }
                else
                {
                    voiceName = "table_voice_" + GenderToString(playerGender) + "_card_with_3_1";
                }
            }
            ///"三带二"
            if (outCardType == 5)
            {
                if (UnityEngine.Random.Range(1, 100) <= 100)
                {
                    voiceName = string.Format("table_voice_{0}_card_triple_{1}_2", GenderToString(playerGender), FindMaxCountNum(cards));
                }
                else
                {
                    voiceName = "table_voice_" + GenderToString(playerGender) + "_card_with_3_2";
                }
            }
            //四带二单牌
            if (outCardType == 11)
            {
                voiceName = "table_voice_" + GenderToString(playerGender) + "_card_with_4_2-1";
            }
            //四带二对子
            if (outCardType == 12)
            {
                voiceName = "table_voice_" + GenderToString(playerGender) + "_card_with_4_2_2";
            }
            ///"顺子"
            if (outCardType == 6)
            {
                // These tables use the generic straight clip without looking at the ends.
                if (DDZUIMgr.Instance.GetWindowActive<UITableGDY>() || DDZUIMgr.Instance.GetWindowActive<GuideUITableGDY>() ||
                    DDZUIMgr.Instance.GetWindowActive<UITableGDY_XL>() || DDZUIMgr.Instance.GetWindowActive<GuideUITableGDY_XL>())
                {
                    voiceName = "table_voice_" + GenderToString(playerGender) + "_card_stright";
                }
                else
                {
                    // A straight topped by rank 14 gets the top clip. Others name both ends, e.g.
                    // 3 to 7 gives ..._card_stright_3_7.
                    FindMinMaxNum(cards, out int min, out int max);
                    if (max == 14)
                    {
                        voiceName = "table_voice_" + GenderToString(playerGender) + "_card_stright_top";
                    }
                    else if (UnityEngine.Random.Range(1, 100) <= 100)
                    {
                        voiceName = string.Format("table_voice_{0}_card_stright_{1}_{2}", GenderToString(playerGender), min, max);
                    }
                    else
                    {
                        voiceName = "table_voice_" + GenderToString(playerGender) + "_card_stright";
                    }
                }
            }
            ///"连对"
            if (outCardType == 7)
            {
                voiceName = "table_voice_" + GenderToString(playerGender) + "_card_stright_double";
            }
            //"飞机（不带牌）"
            if (outCardType == 8)
            {
                voiceName = "table_voice_" + GenderToString(playerGender) + "_card_plane-2";
            }
            //飞机带二（单牌或对子）
            if (outCardType == 9 || outCardType == 10)
            {
                voiceName = "table_voice_" + GenderToString(playerGender) + "_card_plane-3";
            }
            return voiceName;
        }

        public static string GuanPai(int playerGender, bool prePlayerIsFarmer, List<int> preCards, bool currentPlayerIsFarmer, List<int> currentCards, int outCardType, int outBombType = 0)
        {
            string voiceName = null;
            int cardTypeWeight, cardTypeValue;
            // The type is recomputed from currentCards with DDZJDCardHelper, so outCardType only
            // reaches the ChuPai call further down.
            int cardType = DDZJDCardHelper.GetCardType(currentCards, out cardTypeWeight, out cardTypeValue); ;
            if (cardType == 13)
            {
                if (DDZUIMgr.Instance.GetWindowActive<UITableBigBang>())
                {
                    if (outBombType >= 3)
                    {
                        voiceName = string.Format("table_voice_{0}_dbz_{1}", GenderToString(playerGender), outBombType);
                    }
                    else
                    {
                        voiceName = "table_voice_" + GenderToString(playerGender) + "_card_bomb";
                    }
                }
                else
                {
                    voiceName = "table_voice_" + GenderToString(playerGender) + "_card_bomb";
                }
                
            }
            else if (cardType == 14)
            {
                int maxCardNum = GetCardNum(currentCards[0]);
                voiceName = string.Format("table_voice_{0}_card_bomb_top-{1}", GenderToString(playerGender), UnityEngine.Random.Range(1, 3));
            }
            else if (cardType == 12)
            {
                voiceName = "table_voice_" + GenderToString(playerGender) + "_card_with_4_2-2";
            }
            else if (preCards.Count == 1 || currentCards.Count == 1)
            {
                // Single-card reactions apply when either play is one card. The XOR is true when
                // the two players are on opposite sides.
                if (prePlayerIsFarmer ^ currentPlayerIsFarmer)
                {
                    // Reads the first card of both plays, so both lists need an entry. A beat
                    // within 3 ranks gets follow clip 1, 2 or 3.
                    int diff = GetCardNum(currentCards[0]) - GetCardNum(preCards[0]);
                    if (diff <= 3)
                    {
                        int k = Random.Range(1, 4);
                        voiceName = string.Format("table_voice_{0}_follow_guanpai-{1}", GenderToString(playerGender), k);
                    }
                    // A card of rank 12 or more over a card of 8 or less gets a follow clip,
                    // replacing any clip picked just above. For example, 5 then 13 gives a diff of
                    // 8, so only this check applies. 10 then 14 meets neither check and leaves
                    // null for the fallback.
                    if (GetCardNum(currentCards[0]) >= 12 && GetCardNum(preCards[0]) <= 8)
                    {
                        int k = Random.Range(1, 4);
                        //四种语音比较重复，只保留三种
                        k = k == 4 ? 6 : k;
                        voiceName = string.Format("table_voice_{0}_follow_guanpai-{1}", GenderToString(playerGender), k);
                    }
                }
                else
                {
                    // Between teammates a close beat gets a follow clip. A wider beat reuses the
                    // ChuPai clip with the caller's outCardType.
                    int diff = GetCardNum(currentCards[0]) - GetCardNum(preCards[0]);
                    if (diff <= 3)
                    {
                        int k = Random.Range(1, 4);
                        //四种语音比较重复，只保留三种
                        k = k == 4 ? 5 : k;
                        voiceName = string.Format("table_voice_{0}_follow_guanpai-{1}", GenderToString(playerGender), k);
                    }
                    else
                    {
                        voiceName = ChuPai(playerGender, currentCards, outCardType);
                    }
                }
            }
            else if(cardType == 6)
            {
                // Only a straight ending at rank 14 gets a clip here; other straights fall through
                // to the fallback.
                FindMinMaxNum(currentCards, out int min, out int max);
                if (max == 14)
                {
                    voiceName = "table_voice_" + GenderToString(playerGender) + "_card_stright_top";
                }
            }
            //当没有声音的时候播一段代替
            if(voiceName == null)
            {
                // Every path that set nothing ends here with follow clip 1 or 2, so GuanPai never
                // returns null.
                voiceName = string.Format("table_voice_{0}_follow_guanpai-{1}", GenderToString(playerGender), Random.Range(1, 3));
            }
            return voiceName;
        }

        public static string YaoBuQi(int playerGender, bool prePlayerIsFarmer, List<int> preCards, bool currentPlayerIsFarmer)
        {
            string voiceName = null;
            // The five-clip set is used only after an opponent's single card of rank 8 or less.
            // preCards may be null, because the null test comes first and && stops there.
            if (preCards != null && preCards.Count == 1 && prePlayerIsFarmer ^ currentPlayerIsFarmer && GetCardNum(preCards[0]) <= 8)
            {
                voiceName = string.Format("table_voice_{0}_follow_yaobuqi-{1}", GenderToString(playerGender), Random.Range(1, 6));
            }
            if (voiceName == null)
            {
                // All other cases pick from clips 1 to 3.
                voiceName = string.Format("table_voice_{0}_follow_yaobuqi-{1}", GenderToString(playerGender), UnityEngine.Random.Range(1, 4));
            }
            return voiceName;
        }

        public static string BaoPai(int playerGender, int cardCount)
        {
            string voiceName = null;
            // Only one or two cards left have a warning clip; every other count returns null.
            if (cardCount < 1 || cardCount >= 3)
            {
                return voiceName;
            }
            voiceName = string.Format("table_voice_{0}_left_{1}", GenderToString(playerGender), cardCount);
            return voiceName;
        }


        public static string ChunTian(int playerGender, bool isVictory)
        {
            // The spring clip's suffix depends only on isVictory.
            string voiceName = "table_voice_" + GenderToString(playerGender) + "_chuntian_" + (isVictory ? "victory" : "failure");
            return voiceName;
        }

        public static string BawangCall(int playerGender)
        {
            string voiceName = "table_voice_" + GenderToString(playerGender) + "_bawangcall";
            return voiceName;
        }

        public static string Chat(int playerGender, PlayChatData chatData)
        {
            // Emoji messages have no voice, so null is returned before any name is built.
            if (chatData.isEmoji)
            {
                return null;
            }
            string voiceName = "";
            // Gender-neutral lines use the "all" set, e.g. index 3 gives table_voice_all_0_chat_3.
            if (chatData.ignoreGender)
            {
                voiceName = string.Format("table_voice_all_0_chat_{0}", chatData.chatVoiceIndex);
            }
            else
            {
                voiceName = string.Format("table_voice_{0}_0_chat_{1}", GenderToString(playerGender), chatData.chatVoiceIndex);
            }
            return voiceName;
        }

        private static string GenderToString(int playerGender)
        {
            return playerGender == 1 ? "female" : "male";
        }

        private static int GetCardNum(int serverNum)
        {
            // Each offset below is subtracted from the original serverNum, not from a value
            // already reduced.
            int newServerNum = serverNum;
            //正常赖子转普通牌
            if (GameCommon.IsNormalWildCard(serverNum))
            {
                newServerNum = serverNum - 54;
            }
            //天赖子转普通牌
            else if (GameCommon.IsTianWildCard(serverNum))
            {
                newServerNum = serverNum - 69;
            }
            //小王大王为赖子图标非本身
            if (GameCommon.Is2WildCardGo(serverNum))
            {
                newServerNum = serverNum - 54;
            }
            else if (GameCommon.IsLittleWangWildCardGo(serverNum))
            {
                newServerNum = serverNum - 69;
            }
            else if (GameCommon.IsBigWangWildCardGo(serverNum))
            {
                newServerNum = serverNum - 84;
            }

            // 82 and 98 are mapped last to 52 and 53, overriding both chains.
            if (82 == serverNum)
                newServerNum = 52;
            else if (98 == serverNum)
                newServerNum = 53;

            // Values above 51 are returned without ranking. Values 0 to 51 become ranks 3 to 15
            // from their remainder by 13: 2 to 12 give 3 to 13, 0 gives 14 and 1 gives 15.
            if (newServerNum > 51)
            {
                return newServerNum;
            }
            int cardNum = newServerNum % 13;
            if (cardNum < 2)
            {
                cardNum += 13;
            }
            cardNum += 1;
            return cardNum;
        }

        private static int FindMaxCountNum(List<int> serverNums)
        {
            // 54 slots let value 53, which GetCardNum returns unreduced, be counted beside ranks 3
            // to 15. 52 and any other value above 15 are skipped.
            int[] countArry = new int[54];
            for (int i = 0; i < serverNums.Count; i++)
            {
                int cardNum = GetCardNum(serverNums[i]);
                if (cardNum <= 15 || cardNum == 53)
                    ++countArry[cardNum];
            }
            int maxCountNum = 0;
            int maxCount = 0;
            // The strict comparison keeps the lowest value on a tie. An empty list returns 0.
            for (int i = 3; i < countArry.Length; i++)
            {
                if (countArry[i] > maxCount)
                {
                    maxCountNum = i;
                    maxCount = countArry[i];
                }
            }
            return maxCountNum;
        }

        private static void FindMinMaxNum(List<int> serverNums, out int minNum, out int maxNum)
        {
            // Empty input leaves min at 15 and max at 0.
            minNum = 15;
            maxNum = 0;

            for (int i = 0; i < serverNums.Count; i++)
            {
                int cardNum = GetCardNum(serverNums[i]);
                if (cardNum > maxNum)
                {
                    maxNum = cardNum;
                }
                if (cardNum < minNum)
                {
                    minNum = cardNum;
                }
            }
        }

        private static bool ExistWildCard(List<int> serverNums)
        {
            bool isExist = false;

            for (int i = 0; i < serverNums.Count; ++i)
            {
                if (serverNums[i] > 53)
                {
                    isExist = true;
                    break;
                }
            }

            return isExist;
        }

        /// <summary>
        /// 斗地主出牌
        /// </summary>
        public static string ChuPaiLong(int playerGender, List<int> cards, int outCardType, int outBombType = 0)
        {
            // Clip names in this set put the gender at the end rather than after the prefix.
            string voiceName = null;
            if (outCardType == 1)
            {
                voiceName = "dragonking_yuyin_danpai";
            }
            else if (outCardType == 2)
            {
                voiceName = "dragonking_yuyin_duizi";
            }
            else if (outCardType == 13 || outCardType == 14)
            //炸弹处理逻辑
            {
                // Bomb clips depend on the count from DDZLongWangDouCardHelper.GetCardsLongCount.
                // A count other than 1, 2 or 3 leaves the name null.
                int score = DDZLongWangDouCardHelper.GetCardsLongCount(cards);

                if (score == 1)
                {
                    voiceName = "dragonking_yuyin_yilongzha";
                }
                else if (score == 2)
                {
                    voiceName = "dragonking_yuyin_erlongzha";
                }
                else if (score == 3)
                {
                    voiceName = "dragonking_yuyin_sanlongzha";
                }
            }
            else if (outCardType == 4 || outCardType == 3 || outCardType == 5)
            {
                voiceName = "dragonking_yuyin_sandai";
            }
            else if (outCardType == 6)
            {
                voiceName = "dragonking_yuyin_shunzi";
            }
            else if (outCardType == 7)
            {
                voiceName = "dragonking_yuyin_liandui";
            }
            else if (outCardType == 8 || outCardType == 9 || outCardType == 10)
            {
                voiceName = "dragonking_yuyin_feiji";
            }
            else if (outCardType == 11 || outCardType == 12)
            {
                voiceName = "dragonking_yuyin_sidaier";
            }

            // A null name concatenates as empty text, so an unmatched type yields just "_female"
            // or "_male".
            return voiceName + "_" + GenderToString(playerGender);
        }

        public static string DarkCardBigEffAudio(string cardType, int playerGender)
        {
            string voiceName = "";
            // The substring tests run in order, so any name containing "zhadan" gets the lightning
            // clip before the other checks. A name matching none returns an empty string.
            if (cardType.Contains("zhadan"))
            {
                voiceName = "darkcard_lightning3_" + GenderToString(playerGender);
            }
            else if (cardType.Contains("feiji") || cardType.Contains("sandai"))
            {
                voiceName = "darkcard_fire3_" + GenderToString(playerGender);
            }
            else if (cardType.Contains("liandui") || cardType.Contains("duizi"))
            {
                voiceName = "darkcard_stone3_" + GenderToString(playerGender);
            }
            else if (cardType.Contains("shunzi") || cardType.Contains("danpai"))
            {
                voiceName = "darkcard_ice3_" + GenderToString(playerGender);
            }

            return voiceName;
        }

        public static string DarkCardStartBattleAudio(int playerGender)
        {
            string voiceName = "";
            return voiceName;
        }

        public static string DarkCardCardTypeAudio(string cardType, int playerGender)
        {
            string voiceName = "";
            string genderStr = GenderToString(playerGender);
            // Only exact names match, and an unlisted name returns an empty string. Several names
            // map onto existing table_voice clips rather than darkcard ones.
            if (cardType == "baxingzhadan")
            {
                voiceName = "table_voice_" + genderStr + "_dbz_10";
            }
            else if (cardType == "qixingzhadan")
            {
                voiceName = "table_voice_" + genderStr + "_dbz_6";
            }
            else if (cardType == "liuxingzhadan")
            {
                voiceName = "table_voice_" + genderStr + "_dbz_5";
            }
            else if (cardType == "wuxingzhadan")
            {
                voiceName = "table_voice_" + genderStr + "_dbz_3";
            }
            else if (cardType == "siwangzhadan")
            {
                voiceName = "table_voice_" + genderStr + "_wuwangzha_6";
            }
            else if (cardType == "sanwangzhadan")
            {
                voiceName = "table_voice_" + genderStr + "_wuwangzha_4";
            }
            else if (cardType == "shuangwangzhadan")
            {
                voiceName = "table_voice_" + genderStr + "_card_bomb_top-1";
            }
            else if (cardType == "zhadan")
            {
                voiceName = "table_voice_" + genderStr + "_card_bomb";
            }
            else if (cardType == "feiji")
            {
                voiceName = "table_voice_" + genderStr + "_card_plane-2";
            }
            else if (cardType == "liandui")
            {
                voiceName = "table_voice_" + genderStr + "_card_stright_double";
            }
            else if (cardType == "shunzi")
            {
                voiceName = "table_voice_" + genderStr + "_card_stright";
            }
            else if (cardType == "sandai")
            {
                voiceName = "darkcard_sandai_" + genderStr;
            }
            else if (cardType == "duizi")
            {
                voiceName = "darkcard_duizi_" + genderStr;
            }
            else if (cardType == "danpai")
            {
                voiceName = "darkcard_danpai_" + genderStr;
            }
            return voiceName;
        }
    }
}
