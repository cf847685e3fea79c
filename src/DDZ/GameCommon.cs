/*
 * Static helpers shared across the card-game client: click wiring for buttons and toggles with
 * click sounds, range tests on card server numbers, number and time formatting into Chinese
 * display strings, screen-ratio and notch adaptation, and asynchronous loading of sprites,
 * prefabs, avatars and head frames. Most methods are stateless. The shared state is the cached
 * screen ratio with its last screen size, the first-login flag, two scratch offset vectors used by
 * the notch helpers, and the public channel-name lists. The config-driven loaders look up a path
 * in ConfigFormMgr by config name, item id and field, then pass it to ResourceMgr.LoadAsync, so
 * results arrive later in callbacks that recheck their targets. The display-number formatter picks
 * a unit of 万, 亿, 万亿 or 亿亿 by magnitude and truncates toward zero through Covert2Float or
 * Covert2FloatDown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using DDZ.UI;
using DG.Tweening;
using EvmeTia;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace DDZ
{
    public class GameCommon
    {
        /// <summary>
        /// Background sizes for a red badge, chosen by ChangeRedPointSize from the count: single
        /// for counts under 10, double for 10 to 98, and max for 99 and above. All three keep a
        /// height of 34 and differ only in width.
        /// </summary>
        public static Vector2 RedPointBgSingle = new Vector2(32, 34);
        public static Vector2 RedPointBgDouble = new Vector2(41, 34);
        public static Vector2 RedPointBgMax = new Vector2(50, 34);

        //牌数：每种花色张数，炸弹张数，两副炸弹张数
        public const int THIRTEEN = 13;
        public const int FOUR = 4;
        public const int EIGHT = 8;

        /// <summary>
        /// Format string for quality background sprites. The {0} slot takes a lowercased level
        /// name, and "d" is the level used as a fallback when an item has no level data.
        /// </summary>
        private static string QualityPath = "UI/Atlas/comment/item_bg_{0}.png";

        #region 按钮、下拉列表事件

        /// <summary>
        /// Looks up the Button component on trans and forwards to the Button overload that takes
        /// UnityAction&lt;Button&gt;. When trans has no Button, the lookup yields null, and that
        /// overload logs and returns without adding a listener.
        /// </summary>
        public static void RegisterButtonClickEvent(Transform trans, UnityAction<Button> cal, bool playSfx = true,
            bool isPositive = true)
        {
            if (null == trans)
            {
                QDebug.Log(CATEGORY.DEFAULT, "RegisterButtonClickEvent trans is null");
                return;
            }

            RegisterButtonClickEvent(trans.GetComponent<Button>(), cal, playSfx,isPositive);
        }

        /// <summary>
        /// Adds a listener without clearing existing ones, so registering twice on the same button
        /// runs both callbacks on each click. With playSfx the callback is not called directly: it
        /// is passed to PlayVoiceWithCallback and runs whenever SoundMgr invokes that completion
        /// callback. Without playSfx it runs at once.
        /// </summary>
        public static void RegisterButtonClickEvent(Button btn, UnityAction callback, bool playSfx = true,bool isPositive = true)
        {
            if (null == btn)
            {
                QDebug.Log(CATEGORY.DEFAULT, "RegisterButtonClickEvent btn is null");
                return;
            }

            btn.onClick.AddListener(delegate()
            {
                if (playSfx)
                {
                    // isPositive only selects which of the two click sound ids is played; the
                    // callback handling is the same for both.
                    string sfxId = isPositive ? "btn_click_positive" : "btn_click_negative";
                    SoundMgr.Instance.PlayVoiceWithCallback(sfxId, () =>
                    {
                        if (null != callback)
                        {
                            callback();
                        }
                    });
                }
                else
                {
                    if (null != callback)
                    {
                        callback();
                    }
                }
            });
        }

        /// <summary>
        /// Transform entry point for the string-parameter overload. A transform without a Button
        /// ends in that overload's null log, and nothing is registered.
        /// </summary>
        public static void RegisterButtonClickEvent(Transform trans, UnityAction<string> cal, string paramStr, bool playSfx = true, bool isPositive = true)
        {
            if (null == trans)
            {
                QDebug.Log(CATEGORY.DEFAULT, "RegisterButtonClickEvent trans is null");
                return;
            }

            RegisterButtonClickEvent(trans.GetComponent<Button>(), cal, paramStr, playSfx, isPositive);
        }


        /// <summary>
        /// Unlike the UnityAction and string overloads, this one calls RemoveAllListeners first.
        /// Each registration therefore replaces whatever was on onClick, including listeners added
        /// elsewhere. The sound is started, and then the callback receives the clicked button in
        /// the same invocation, without waiting for the sound.
        /// </summary>
        public static void RegisterButtonClickEvent(Button btn, UnityAction<Button> callback, bool playSfx = true,
            bool isPositive = true)
        {
            if (null == btn)
            {
                QDebug.Log(CATEGORY.DEFAULT, "RegisterButtonClickEvent btn is null");
                return;
            }

            btn.onClick.RemoveAllListeners();
            btn.onClick.AddListener(() =>
            {
                if (playSfx)
                {
                    string sfxId = isPositive ? "btn_click_positive" : "btn_click_negative";
                    SoundMgr.Instance.PlayVoice(sfxId);
                    if (null != callback)
                    {
                        callback(btn);
                    }
                }
                else
                {
                    if (null != callback)
                    {
                        callback(btn);
                    }
                }
            });
        }

        /// <summary>
        /// Appends a listener that passes paramStr, captured at registration time, to the callback
        /// on every click; existing listeners stay. When enabled, the sound is started before the
        /// callback, which does not wait for it to finish.
        /// </summary>
        public static void RegisterButtonClickEvent(Button btn, UnityAction<string> callback, string paramStr,
            bool playSfx = true, bool isPositive = true)
        {
            if (null == btn)
            {
                QDebug.Log(CATEGORY.DEFAULT, "RegisterButtonClickEvent btn is null");
                return;
            }

            btn.onClick.AddListener(() =>
            {
                if (playSfx)
                {
                    string sfxId = isPositive ? "btn_click_positive" : "btn_click_negative";
                    SoundMgr.Instance.PlayVoice(sfxId);
                    if (null != callback)
                    {
                        callback(paramStr);
                    }
                }
                else
                {
                    if (null != callback)
                    {
                        callback(paramStr);
                    }
                }
            });
        }

        /// <summary>
        /// Forwards each value change with the toggle itself and its new isOn state. callback is
        /// not null-checked here, so a null callback fails on the first change rather than at
        /// registration.
        /// </summary>
        public static void RegisterToggleClickEvent(Toggle toggle, UnityAction<Toggle, bool> callback)
        {
            if (null == toggle)
            {
                QDebug.Log(CATEGORY.DEFAULT, "RegisterToggleClickEvent toggle is null");
                return;
            }

            toggle.onValueChanged.AddListener((isOn) => { callback(toggle, isOn); });
        }
        #endregion

        /// <summary>
        /// Compares against the logged-in user's id held in UserData.Instance, so the answer is
        /// only meaningful after that id has been set.
        /// </summary>
        public static bool IsSelf(int userId)
        {
            return userId == UserData.Instance.userId;
        }

        /// <summary>
        /// 打印带色彩的信息
        /// </summary>
        /// <param name="message"></param>
        public static void ColorDebug(object message, Color? color = null)
        {
            // Color.red is the default when no color is given. The message is wrapped in a
            // rich-text color tag, so Color.green gives <color=#00FF00>text</color>. message must
            // not be null, because ToString is called on it.
            if (color == null)
            {
                color = Color.red;
            }
            string hex = ColorUtility.ToHtmlStringRGB(color.Value);
            string colorStart = "<color=#{0}>";
            string colorEnd = "</color>";

            string file = message.ToString();
            file = string.Format(colorStart, hex) + file + colorEnd;
            Debug.Log(file);
        }

        /// <summary>
        /// 打印带色彩的错误信息
        /// </summary>
        /// <param name="message"></param>
        public static void ColorDebugError(object message, Color? color = null)
        {
            // Uses the same wrapping as ColorDebug but logs through Debug.LogError, so the line
            // appears as an error with an error stack trace.
            if (color == null)
            {
                color = Color.red;
            }
            string hex = ColorUtility.ToHtmlStringRGB(color.Value);
            string colorStart = "<color=#{0}>";
            string colorEnd = "</color>";

            string file = message.ToString();
            file = string.Format(colorStart, hex) + file + colorEnd;
            Debug.LogError(file);
        }

        /// <summary>
        /// Each seat check casts the matching CardConstant.SeatPosition member to int and compares.
        /// An int outside that enum returns false from all four checks.
        /// </summary>
        public static bool IsMySeatPosition(int seatPosition)
        {
            return (int)CardConstant.SeatPosition.MY_SELF == seatPosition;
        }

        public static bool IsLeftSeatPosition(int seatPosition)
        {
            return (int)CardConstant.SeatPosition.LEFT_PERSON == seatPosition;
        }

        public static bool IsRightSeatPosition(int seatPosition)
        {
            return (int)CardConstant.SeatPosition.RIGHT_PERSON == seatPosition;
        }

        public static bool IsOppositeSeatPosition(int seatPosition)
        {
            return (int)CardConstant.SeatPosition.FRONT_PERSON == seatPosition;
        }

        /// <summary>
        /// True only for the match table type in CardConstant.TABLE_TYPE.
        /// </summary>
        public static bool IsTableType_Arena(int tableType)
        {
            return (int)CardConstant.TABLE_TYPE.TABLE_TYPE_MATCH == tableType;
        }

        /// <summary>
        /// 表示正常数值的牌
        /// </summary>
        /// <param name="cardNum"></param>
        /// <returns></returns>
        public static bool IsLegalCard(int cardNum)
        {
            // Any non-negative number counts as legal, including the joker and wild ranges tested
            // further down; only negative numbers are rejected.
            return cardNum >= 0;
        }

        /// <summary>
        /// 飞机
        /// </summary>
        /// <param name="cardType"></param>
        /// <returns></returns>
        public static bool IsAircraft(CardGroupType cardType)
        {
            // True for any of the three AIRCRAFT_* card group types and false for every other
            // CardGroupType.
            return CardGroupType.AIRCRAFT_CARD == cardType || CardGroupType.AIRCRAFT_DOUBLE_CARD == cardType || CardGroupType.AIRCRAFT_SINGLE_CARD == cardType;
        }

        /// <summary>
        /// 非癞子牌型
        /// </summary>
        /// <param name="cardType"></param>
        /// <returns></returns>
        public static bool IsOrdinaryCard(int serverNum)
        {
            // Ordinary cards occupy 0 to 51. 52 and 53 are the jokers tested by IsBlackJoker and
            // IsRedJoker, and the wild ranges start at 54.
            return serverNum < 52 && serverNum >= 0;
        }

        /// <summary>
        /// 非癞子牌型
        /// </summary>
        /// <param name="cardType"></param>
        /// <returns></returns>
        public static bool IsOrdinaryCard_GDY(int serverNum)
        {
            // Accepts 0 to 51 plus a second band from 100 to 151. For example, 105 counts as
            // ordinary here but not in IsOrdinaryCard.
            bool resutl = false;
            if ((serverNum < 52 && serverNum >= 0)
                || ((serverNum < 152 && serverNum >= 100)))
            {
                resutl = true;
            }
            return resutl;
        }

        /// <summary>
        /// 普通癞子+天癞子
        /// </summary>
        /// <param name="serverNum"></param>
        /// <returns></returns>
        public static bool IsWildCard(int serverNum)
        {
            // True for either wild band, 54 to 66 or 69 to 81. The numbers 67 and 68, and
            // everything from 82 up, fall in neither band.
            return IsNormalWildCard(serverNum) || IsTianWildCard(serverNum);
        }

        /// <summary>
        /// 普通癞子
        /// </summary>
        /// <param name="serverNum"></param>
        /// <returns></returns>
        public static bool IsNormalWildCard(int serverNum)
        {
            // Thirteen values, 54 through 66 inclusive.
            return serverNum <= 66 && serverNum >= 54;
        }

        /// <summary>
        /// 天癞子
        /// </summary>
        /// <param name="serverNum"></param>
        /// <returns></returns>
        public static bool IsTianWildCard(int serverNum)
        {
            // Thirteen values, 69 through 81 inclusive.
            return serverNum <= 81 && serverNum >= 69;
        }
    
    #region 掼蛋

        /// <summary>
        /// 非癞子牌型
        /// </summary>
        /// <param name="cardType"></param>
        /// <returns></returns>
        public static bool IsOrdinaryCardGo(int serverNum)
        {
            // Restricts the number to 0 to 51. Wild-card numbers start at 54, so they are excluded
            // here by the range alone.
            return  serverNum >= 0 && serverNum < 52 && !Is2WildCardGo(serverNum);
        }

        /// <summary>
        /// 掼蛋闲家癞子牌
        /// </summary>
        /// <param name="serverNum"></param>
        /// <returns></returns>
        public static bool IsWildCardGo(int serverNum)
        {
            // True for any of the three wild bands used in this region: 54 to 66, 69 to 82, or 84
            // to 98 with 97 left out.
            return Is2WildCardGo(serverNum) || IsLittleWangWildCardGo(serverNum) || IsBigWangWildCardGo(serverNum);
        }

        /// <summary>
        /// 牌值是否相同（闲家）
        /// </summary>
        /// <param name="serverNum1"></param>
        /// <param name="serverNum2"></param>
        /// <returns></returns>
        public static bool IsSameCardGo(int serverNum1, int serverNum2)
        {
            // Two numbers count as the same card when they are equal, or when both fall in the
            // same wild band whatever their exact values. For example, 54 and 60 match, while 60
            // and 75 do not because they lie in different bands.
            return serverNum1 == serverNum2 ||
                   (Is2WildCardGo(serverNum1) && Is2WildCardGo(serverNum2)) ||
                   (IsLittleWangWildCardGo(serverNum1) && IsLittleWangWildCardGo(serverNum2)) ||
                   (IsBigWangWildCardGo(serverNum1) && IsBigWangWildCardGo(serverNum2));
        }

        /// <summary>
        /// 掼蛋普通2癞的牌判断
        /// </summary>
        /// <param name="serverNum"></param>
        /// <returns></returns>
        public static bool Is2WildCardGo(int serverNum)
        {
            // Same 54 to 66 band as IsNormalWildCard.
            return serverNum >= 54 && serverNum <= 66;
        }

        public static bool IsLittleWangWildCardGo(int serverNum)
        {
            // Fourteen values, 69 to 82 inclusive, which is one more than the band used by
            // IsTianWildCard.
            return serverNum >= 69 && serverNum <= 82;
        }

        public static bool IsBigWangWildCardGo(int serverNum)
        {
            // Covers 84 to 98 with 97 excluded, fourteen values in all.
            return serverNum >= 84 && serverNum <= 98 && serverNum != 97;
        }

        public static bool IsBigWangSortNum(int sortNum)
        {
            // Accepts 98, the top of the big-joker wild band, or the sorted value 15.
            return sortNum == 98 || sortNum == 15;
        }
        
        public static bool IsLittleWangSortNum(int sortNum)
        {
            // Accepts 82, the top of the little-joker wild band, or the sorted value 14.
            return sortNum == 82 || sortNum == 14;
        }

        public static bool IsWangWildCardGo(int serverNum)
        {
            return IsLittleWangWildCardGo(serverNum) || IsBigWangWildCardGo(serverNum);
        }

        /// <summary>
        /// Subtracts the base of whichever wild band holds serverNum, giving an offset that starts
        /// at zero. For example, 60 maps to 6, 75 to 6 and 90 to 6. Anything outside the three
        /// bands returns -1, and callers must test for that value.
        /// </summary>
        public static int WildCard2RealNumGo(int serverNum)
        {
            if (Is2WildCardGo(serverNum))
            {
                return serverNum - 54; //掼蛋癞子和掼蛋大小王癞子的shownum都是按牌面值或大小王区分的，所以可以用传过来的值来转换
            }
            else if (IsLittleWangWildCardGo(serverNum))
            {
                return serverNum - 69;
            }
            else if(IsBigWangWildCardGo(serverNum))
            {
                return serverNum - 84;
            }

            return -1;
        }

        /// <summary>
        /// 是否当前为大小王牌
        /// </summary>
        /// <returns></returns>
        public static bool IsJoker(int serverNum)
        {
            // True only for 52 or 53.
            return IsRedJoker(serverNum) || IsBlackJoker(serverNum);
        }

        /// <summary>
        /// 是否红小王
        /// </summary>
        /// <returns></returns>
        public static bool IsRedJoker(int serverNum)
        {
            return serverNum == 53;
        }

        /// <summary>
        /// 是否黑小王
        /// </summary>
        /// <returns></returns>
        public static bool IsBlackJoker(int serverNum)
        {
            return serverNum == 52;
        }

        /// <summary>
        /// 是否为2
        /// </summary>
        /// <returns></returns>
        public static bool IsSortedNumMax_2(int sortedNum)
        {
            // Tests a sorted value rather than a server number; 13 is the sorted value treated as
            // the 2.
            return sortedNum == 13;
        }

        /// <summary>
        /// 是否为A
        /// </summary>
        /// <returns></returns>
        public static bool IsSortedNumMax_A(int sortedNum)
        {
            // 12 is the sorted value treated as the ace, one below the 2.
            return sortedNum == 12;
        }

    #endregion
    
        /// <summary>
        /// 隐藏 GameObject 下所有的 子GameObject
        /// </summary>
        /// <param name="g"></param>
        public static void HideAllChild(Transform t)
        {
            // Only direct children are deactivated, and grandchildren keep their own state. t must
            // not be null, because childCount is read without a check.
            int nTotalChild = t.childCount;
            for (int i = 0; i < nTotalChild; i++)
            {
                t.GetChild(i).gameObject.SetActiveEx(false);
            }
        }

        /// <summary>
		/// 删除 GameObject 下所有的 子GameObject
		/// </summary>
		/// <param name="g"></param>
		public static void DestroyAllChild(Transform t)
        {
            // A null transform is ignored.
            if (t != null)
            {
                // Walks from the last index down because DestroyImmediate removes each child at
                // once. Counting up would shift later children into indices the loop has already
                // visited.
                for (int i = t.childCount - 1; i >= 0; i--)
                {
                    GameObject.DestroyImmediate(t.GetChild(i).gameObject);
                }
            }
        }

        /// <summary>
        /// 根据道具类型 判断是否属于 正向表情
        /// </summary>
        /// <param name="magicEmojiType"></param>
        /// <returns></returns>
        public static bool IsPositiveMagicEmoji(string magicEmojiType)
        {
            // Exact, case-sensitive match against three emoji type ids. magicEmojiType must not be
            // null, because Equals is called on it.
            if (magicEmojiType.Equals("flower") || magicEmojiType.Equals("fingerHeart") || magicEmojiType.Equals("Coingun"))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// null becomes an empty string. Longer strings keep their first length characters plus two
        /// dots, so with the default of 5, "abcdefg" becomes "abcde..".
        /// </summary>
        public static string ConvertLongStr2Short(string str, int length = 5)
        {
            if (str == null)
            {
                return "";
            }

            if (str.Length > length)
            {
                str = str.Substring(0, length) + "..";
            }

            return str;
        }

        /// <summary>
        /// 任意长度长整数 转换成 千分位 显示
        /// </summary>
        /// <returns>The long num2 thousand display string.</returns>
        /// <param name="srcNum">Source number.</param>
        public static string ConvertLongNum2ThousandDisplayStr(long srcNum)
        {
            // Digits are counted on the decimal string, and commas are inserted from the right.
            // For 1234567 the length is 7, giving two passes: a comma at index 4 makes "1234,567",
            // then a comma at index 1 makes "1,234,567".
            string destStr = srcNum.ToString();
            int srcLen = destStr.Length;

            if (srcLen > 3)
            {
                // srcLen / 3 is already integer division. Working from right to left keeps the
                // remaining insertion points valid, because each comma lands to the left of
                // everything already placed.
                for (int i = 0; i < Mathf.Floor(srcLen / 3); i++)
                {
                    int insertPos = srcLen - 3 * (i + 1);
                    // Skips position 0, so a length that is an exact multiple of three gets no
                    // leading comma. For 123456 the second pass would land at index 0, and the
                    // result stays "123,456".
                    if (insertPos > 0)
                    {
                        destStr = destStr.Insert(insertPos, ",");
                    }
                }
            }

            return destStr;
        }

        /// <summary>
        /// 将 任意长度长整数 转换为指定格式显示（用在金豆）
        /// </summary>
        /// <param name="srcNum"></param>
        /// <returns></returns>
        public static string ConvertLongNum2DisplayStr(long srcNum)
        {
            // Wrapper that discards the numeric value and unit and returns only the formatted
            // string from ConvertLongNum2DisplayStrNew.
            double destNum;
            string unit;

            return ConvertLongNum2DisplayStrNew(srcNum, out destNum, out unit);
        }

        /// <summary>
        /// 将 任意长度长整数 转换为指定格式显示（用在金豆）
        /// </summary>
        /// <param name="srcNum"></param>
        /// <returns></returns>
        public static string ConvertLongNum2DisplayStrNew(long srcNum)
        {
            // Gives the same result as ConvertLongNum2DisplayStr; both forward to the
            // three-argument ConvertLongNum2DisplayStrNew.
            double destNum;
            string unit;

            return ConvertLongNum2DisplayStrNew(srcNum, out destNum, out unit);
        }

        /// <summary>
        /// 将 任意长度长整数 转换为指定格式显示（充值表）
        /// </summary>
        /// <param name="srcNum"></param>
        /// <returns></returns>
        public static string ConvertLongNum2DisplayStrStore(long srcNum)
        {
            // Store tables use the same formatting rules as the other two wrappers, through the
            // same three-argument method.
            double destNum;
            string unit;

            return ConvertLongNum2DisplayStrNew(srcNum, out destNum, out unit);
        }

        /// <summary>
        /// 根据字符串长度 最多截取字符数
        /// </summary>
        /// <param name="str"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public static string LongNameToShort(string str, int length)
        {
            // A null or empty input returns an empty string.
            if (string.IsNullOrEmpty(str))
            {
                return "";
            }

            string result = "";
            // chars is built as a width-weighted sequence. A character with a code up to 128 takes
            // one slot, and any other takes two, the second being a '\n' marker. Its Count is
            // therefore the display width that the length limit is checked against.
            List<char> chars = new List<char>();
            for (int i = 0; i < str.Length; i++)
            {
                if ((str[i] >= '\0') && (str[i] <= (char) 128))
                {
                    chars.Add(str[i]);
                }
                else
                {
                    chars.Add(str[i]);
                    chars.Add('\n');
                }
            }

            // When the width exceeds length, the first length - 2 slots are kept, markers are
            // dropped and "..." is appended. For length 6 and "ab中文字", the slots are a, b, 中,
            // marker, 文, marker, 字, marker, 8 in all, so slots 0 to 3 give "ab中...".
            if (chars.Count > length)
            {
                for (int i = 0; i < length - 2; i++)
                {
                    if (chars[i] != '\n')
                    {
                        result += chars[i];
                    }
                }

                result += "...";
            }
            else
            {
                // Within the limit, every original character is copied back and the markers are
                // dropped. A newline that was already in str is dropped as well, since it looks
                // the same as a marker.
                for (int i = 0; i < chars.Count; i++)
                {
                    if (chars[i] != '\n')
                    {
                        result += chars[i];
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// 根据剩余秒数获取时间描述
        /// </summary>
        /// <param name="leftTime"></param>
        /// <returns></returns>
        public static string GetTimeFormat(int leftTime)
        {
            // Splits leftTime into days, hours and minutes and reports only the two largest units.
            // For 90061 seconds, day is 1, remain is 3661 and hour is 1, so the result is "1天1时".
            // For 3700 the result is "1时1分". Below one minute it returns the fixed text "1分钟"
            // rather than 0.
            string formatStr = "";

            // remain is the part below a whole day, and lastSec is the part below a whole hour.
            // Dividing them gives the hour and minute figures.
            int remain = leftTime % 86400;
            int lastSec = remain % 3600;
            int sec = lastSec % 60;
            int day = (int)Mathf.Floor(leftTime / 86400);
            int hour = (int)Mathf.Floor(remain / 3600);
            int minute = (int)Mathf.Floor(lastSec / 60);

            if (day > 0)
            {
                formatStr = string.Format("{0}天{1}时", day, hour);
            }
            else
            {
                if (hour > 0)
                {
                    formatStr = string.Format("{0}时{1}分", hour, minute);
                }
                else
                {
                    if (minute > 0)
                    {
                        formatStr = string.Format("{0}分", minute);
                    }
                    else
                    {
                        formatStr = "1分钟";
                    }
                }
            }

            return formatStr;
        }

        /// <summary>
        /// 根据剩余秒数获取时间描述
        /// </summary>
        /// <param name="leftTime"></param>
        /// <returns></returns>
        public static string GetTimeFormatDayHour(int leftTime)
        {
            // Shows days plus hours when both are present, days alone when the hour part is zero,
            // and hours only otherwise. 90000 gives "1天1小时", 86400 gives "1天" and 7200 gives
            // "2小时". Anything under an hour comes out as "0小时".
            string formatStr = "";

            int remain = leftTime % 86400;
            int lastSec = remain % 3600;
            int sec = lastSec % 60;
            int day = (int)Mathf.Floor(leftTime / 86400);
            int hour = (int)Mathf.Floor(remain / 3600);
            int minute = (int)Mathf.Floor(lastSec / 60);

            if (day > 0)
            {
                if (hour > 0)
                {
                    formatStr = string.Format("{0}天{1}小时", day, hour);
                }
                else
                {
                    formatStr = string.Format("{0}天", day);
                }
            }
            else
            {
                formatStr = string.Format("{0}小时", hour);
            }

            return formatStr;
        }

        /// <summary>
        /// 根据剩余秒数获取时间描述
        /// </summary>
        /// <param name="leftTime"></param>
        /// <returns></returns>
        public static string GetTimeFormatHourMin(int leftTime)
        {
            // Days are dropped because only leftTime % 86400 is used, so 90060 leaves 3660, shown
            // as "1小时1分". Under an hour only minutes are shown, so 59 seconds gives "0分".
            string formatStr = "";

            int remain = leftTime % 86400;
            int lastSec = remain % 3600;
            int hour = (int)Mathf.Floor(remain / 3600);
            int minute = (int)Mathf.Floor(lastSec / 60);

            if (hour > 0)
            {
                if (minute > 0)
                {
                    formatStr = string.Format("{0}小时{1}分", hour, minute);
                }
                else
                {
                    formatStr = string.Format("{0}小时", hour);
                }
            }
            else
            {
                formatStr = string.Format("{0}分", minute);
            }

            return formatStr;
        }

        /// <summary>
        /// 根据剩余秒数获取时间描述
        /// </summary>
        /// <param name="leftTime"></param>
        /// <returns></returns>
        public static string GetTimeFormatDayHourMin(int leftTime)
        {
            // Makes the same two-largest-unit choice as GetTimeFormat but carries down to seconds:
            // 125 gives "2分5秒" and 45 gives "45秒".
            string formatStr = "";

            int remain = leftTime % 86400;
            int lastSec = remain % 3600;
            int sec = lastSec % 60;
            int day = (int)Mathf.Floor(leftTime / 86400);
            int hour = (int)Mathf.Floor(remain / 3600);
            int minute = (int)Mathf.Floor(lastSec / 60);
            int second = (int)Mathf.Floor(sec);

            if (day > 0)
            {
                formatStr = string.Format("{0}天{1}时", day, hour);
            }
            else
            {
                if (hour > 0)
                {
                    formatStr = string.Format("{0}时{1}分", hour, minute);
                }
                else
                {
                    if (minute > 0)
                    {
                        formatStr = string.Format("{0}分{1}秒", minute, second);
                    }
                    else
                    {
                        formatStr = string.Format("{0}秒", second);
                    }
                }
            }

            return formatStr;
        }

        #region ConvertLongNum2DisplayStr 转换代码

        /// <summary>
        /// Truncates srcNum toward zero and attaches a Chinese magnitude unit: 万 for 10^4, 亿 for
        /// 10^8, 万亿 for 10^12 and 亿亿 for 10^16. The branch is chosen by magnitude, and inside a
        /// branch the % tests set how many decimals are shown, so trailing zeros are not printed.
        /// Negative values mirror the positive ranges and use Covert2FloatDown, whose Ceiling moves
        /// toward zero just as Floor does for positives. destNum and unit return the scaled value
        /// and the unit separately.
        /// </summary>
        public static string ConvertLongNum2DisplayStrNew(long srcNum, out double destNum, out string unit)
        {
            destNum = 0f;
            unit = null;

            string destStr = srcNum.ToString();


            // Numbers at or below -10^16 are shown in whole 亿亿.
            if (srcNum < -9999999999999999)
            {
                destNum = Covert2FloatDown(srcNum, 3, 0);
                destStr = destNum.ToString("f0");
                unit = "亿亿";
            }
            else if (srcNum < -999999999999999)
            {
                destNum = Covert2FloatDown(srcNum, 2, 0);
                destStr = destNum.ToString("f0");
                unit = "万亿";
            }
            else if (srcNum < -99999999999999)
            {
                // From -10^14 down to -10^15 + 1, one decimal is kept unless the value is a whole
                // multiple of 10^12. For example, -123400000000000 gives Ceiling(-1234) * 0.1 =
                // -123.4, shown as "-123.4万亿".
                if (srcNum % 1000000000000 != 0)
                {
                    destNum = Covert2FloatDown(srcNum, 2, 1);
                    destStr = destNum.ToString("f1");
                    unit = "万亿";
                }
                else
                {
                    destNum = Covert2FloatDown(srcNum, 2, 0);
                    destStr = destNum.ToString("f0");
                    unit = "万亿";
                }
            }
            else if (srcNum < -9999999999999)
            {
                // Two decimals when the value is not a multiple of 10^11, one when it is a
                // multiple of 10^11 but not of 10^12, and none when it is a multiple of 10^12. The
                // same three-way test repeats in every two-decimal band, with steps matching that
                // band's unit.
                if (srcNum % 100000000000 != 0)
                {
                    destNum = Covert2FloatDown(srcNum, 2, 2);
                    destStr = destNum.ToString("f2");
                    unit = "万亿";
                }
                else if (srcNum % 1000000000000 != 0)
                {
                    destNum = Covert2FloatDown(srcNum, 2, 1);
                    destStr = destNum.ToString("f1");
                    unit = "万亿";
                }
                else
                {
                    destNum = Covert2FloatDown(srcNum, 2, 0);
                    destStr = destNum.ToString("f0");
                    unit = "万亿";
                }
            }
            else if (srcNum < -999999999999)
            {
                if (srcNum % 100000000000 != 0)
                {
                    destNum = Covert2FloatDown(srcNum, 2, 2);
                    destStr = destNum.ToString("f2");
                    unit = "万亿";
                }
                else if (srcNum % 1000000000000 != 0)
                {
                    destNum = Covert2FloatDown(srcNum, 2, 1);
                    destStr = destNum.ToString("f1");
                    unit = "万亿";
                }
                else
                {
                    destNum = Covert2FloatDown(srcNum, 2, 0);
                    destStr = destNum.ToString("f0");
                    unit = "万亿";
                }
            }
            else if (srcNum < -99999999999)
            {
                // From -10^11 down to -10^12 + 1 the value is shown in whole 亿.
                destNum = Covert2FloatDown(srcNum, 1, 0);
                destStr = destNum.ToString("f0");
                unit = "亿";
            }
            else if (srcNum < -9999999999)
            {
                if (srcNum % 100000000 != 0)
                {
                    destNum = Covert2FloatDown(srcNum, 1, 1);//截取一位小数
                    destStr = destNum.ToString("f1");
                    unit = "亿";
                }
                else
                {
                    destNum = Covert2FloatDown(srcNum, 1, 0);
                    destStr = destNum.ToString("f0");
                    unit = "亿";
                }
            }
            else if (srcNum < -999999999)
            {
                // From -10^8 down to -10^10 + 1, the 亿 value keeps up to two decimals by the same
                // three-way test, using 10^7 and 10^8 as the steps.
                if (srcNum % 10000000 != 0)
                {
                    destNum = Covert2FloatDown(srcNum, 1, 2);
                    destStr = destNum.ToString("f2");
                    unit = "亿";
                }
                else if (srcNum % 100000000 != 0)
                {
                    destNum = Covert2FloatDown(srcNum, 1, 1);
                    destStr = destNum.ToString("f1");
                    unit = "亿";
                }
                else
                {
                    destNum = Covert2FloatDown(srcNum, 1, 0);
                    destStr = destNum.ToString("f0");
                    unit = "亿";
                }
            }
            else if (srcNum < -99999999)
            {
                if (srcNum % 10000000 != 0)
                {
                    destNum = Covert2FloatDown(srcNum, 1, 2);
                    destStr = destNum.ToString("f2");
                    unit = "亿";
                }
                else if (srcNum % 100000000 != 0)
                {
                    destNum = Covert2FloatDown(srcNum, 1, 1);
                    destStr = destNum.ToString("f1");
                    unit = "亿";
                }
                else
                {
                    destNum = Covert2FloatDown(srcNum, 1, 0);
                    destStr = destNum.ToString("f0");
                    unit = "亿";
                }
            }
            else if (srcNum < -9999999L)
            {
                // From -10^7 down to -10^8 + 1 the value is shown as whole 万.
                destNum = Covert2FloatDown(srcNum, 0, 0);
                destStr = destNum.ToString("f0");
                unit = "万";
            }
            else if (srcNum < -999999L)
            {
                // From -10^6 down to -10^7 + 1, at most one decimal of 万 is kept.
                if (srcNum % 10000 != 0)
                {
                    destNum = Covert2FloatDown(srcNum, 0, 1);
                    destStr = destNum.ToString("f1");
                    unit = "万";
                }
                else
                {
                    destNum = Covert2FloatDown(srcNum, 0, 0);
                    destStr = destNum.ToString("f0");
                    unit = "万";
                }
            }
            else if (srcNum < -99999L)
            {
                // For example, -123456 is not a multiple of 1000, so Covert2FloatDown(-123456, 0,
                // 2) computes Ceiling(-1234.56) * 0.01 = -12.34, shown as "-12.34万".
                if (srcNum % 1000 != 0)
                {
                    destNum = Covert2FloatDown(srcNum, 0, 2);
                    destStr = destNum.ToString("f2");
                    unit = "万";
                }
                else if (srcNum % 10000 != 0)
                {
                    destNum = Covert2FloatDown(srcNum, 0, 1);
                    destStr = destNum.ToString("f1");
                    unit = "万";
                }
                else
                {
                    destNum = Covert2FloatDown(srcNum, 0, 0);
                    destStr = destNum.ToString("f0");
                    unit = "万";
                }
            }
            else if (srcNum < -9999L)
            {
                if (srcNum % 1000 != 0)
                {
                    destNum = Covert2FloatDown(srcNum, 0, 2);
                    destStr = destNum.ToString("f2");
                    unit = "万";
                }
                else if (srcNum % 10000 != 0)
                {
                    destNum = Covert2FloatDown(srcNum, 0, 1);
                    destStr = destNum.ToString("f1");
                    unit = "万";
                }
                else
                {
                    destNum = Covert2FloatDown(srcNum, 0, 0);
                    destStr = destNum.ToString("f0");
                    unit = "万";
                }
            }
            else if (srcNum < 10000)
            {
                // Every value from -9999 to 9999 is shown as a plain integer with an empty unit.
                destNum = srcNum;
                destStr = destNum.ToString("f0");
                unit = "";
            }
            else if (srcNum >= 10000 && srcNum < 100000)
            {
                // 10500 is not a multiple of 1000, so two decimals are kept: Floor(10500 * 0.01) *
                // 0.01 = 1.05, shown as "1.05万". 15000 gives "1.5万" and 20000 gives "2万".
                if (srcNum % 1000 != 0)
                {
                    destNum = Covert2Float(srcNum, 0, 2);
                    destStr = destNum.ToString("f2");
                    unit = "万";
                }
                else if (srcNum % 10000 != 0)
                {
                    destNum = Covert2Float(srcNum, 0, 1);
                    destStr = destNum.ToString("f1");
                    unit = "万";
                }
                else
                {
                    destNum = Covert2Float(srcNum, 0, 0);
                    destStr = destNum.ToString("f0");
                    unit = "万";

                }
            }
            else if (srcNum >= 100000 && srcNum < 1000000)
            {
                // 123456 is not a multiple of 1000, so Covert2Float(123456, 0, 2) computes
                // Floor(1234.56) * 0.01 = 12.34, shown as "12.34万". 125000 is a multiple of 1000
                // but not of 10000, giving "12.5万", and 120000 gives "12万".
                if (srcNum % 1000 != 0)
                {
                    destNum = Covert2Float(srcNum, 0, 2);
                    destStr = destNum.ToString("f2");
                    unit = "万";
                }
                else if (srcNum % 10000 != 0)
                {
                    destNum = Covert2Float(srcNum, 0, 1);
                    destStr = destNum.ToString("f1");
                    unit = "万";
                }
                else
                {
                    destNum = Covert2Float(srcNum, 0, 0);
                    destStr = destNum.ToString("f0");
                    unit = "万";

                }
            }
            else if (srcNum >= 1000000 && srcNum < 10000000)
            {
                // From 10^6 up to 10^7 at most one decimal is kept. 1234567 becomes
                // Floor(1234.567) * 0.1 = 123.4, shown as "123.4万".
                if (srcNum % 10000 != 0)
                {
                    destNum = Covert2Float(srcNum, 0, 1);
                    destStr = destNum.ToString("f1");
                    unit = "万";
                }
                else
                {
                    destNum = Covert2Float(srcNum, 0, 0);
                    destStr = destNum.ToString("f0");
                    unit = "万";
                }
            }
            else if (srcNum >= 10000000 && srcNum < 100000000)
            {
                // From 10^7 up to 10^8 all decimals are dropped, so 12345678 becomes "1234万".
                destNum = Covert2Float(srcNum, 0, 0);
                destStr = destNum.ToString("f0");
                unit = "万";
            }
            else if (srcNum >= 100000000 && srcNum < 1000000000)
            {
                // From 10^8 up to 10^10 the unit switches to 亿 with up to two decimals. 123456789
                // gives Floor(123.456789) * 0.01 = 1.23, shown as "1.23亿".
                if (srcNum % 10000000 != 0)
                {
                    destNum = Covert2Float(srcNum, 1, 2);
                    destStr = destNum.ToString("f2");
                    unit = "亿";
                }
                else if (srcNum % 100000000 != 0)
                {
                    destNum = Covert2Float(srcNum, 1, 1);
                    destStr = destNum.ToString("f1");
                    unit = "亿";
                }
                else
                {
                    destNum = Covert2Float(srcNum, 1, 0);
                    destStr = destNum.ToString("f0");
                    unit = "亿";

                }
            }
            else if (srcNum >= 1000000000 && srcNum < 10000000000)
            {
                if (srcNum % 10000000 != 0)
                {
                    destNum = Covert2Float(srcNum, 1, 2);
                    destStr = destNum.ToString("f2");
                    unit = "亿";
                }
                else if (srcNum % 100000000 != 0)
                {
                    destNum = Covert2Float(srcNum, 1, 1);
                    destStr = destNum.ToString("f1");
                    unit = "亿";
                }
                else
                {
                    destNum = Covert2Float(srcNum, 1, 0);
                    destStr = destNum.ToString("f0");
                    unit = "亿";

                }
            }
            else if (srcNum >= 10000000000 && srcNum < 100000000000)
            {
                // From 10^10 up to 10^11 one decimal of 亿 is kept; from 10^11 up to 10^12 none is
                // kept.
                if (srcNum % 100000000 != 0)
                {
                    destNum = Covert2Float(srcNum, 1, 1);
                    destStr = destNum.ToString("f1");
                    unit = "亿";
                }
                else
                {
                    destNum = Covert2Float(srcNum, 1, 0);
                    destStr = destNum.ToString("f0");
                    unit = "亿";
                }
            }
            else if (srcNum >= 100000000000 && srcNum < 1000000000000)
            {
                destNum = Covert2Float(srcNum, 1, 0);
                destStr = destNum.ToString("f0");
                unit = "亿";
            }
            else if (srcNum >= 1000000000000 && srcNum < 10000000000000)
            {
                // From 10^12 up to 10^14 the unit switches to 万亿, with the same two-decimal rule
                // using 10^11 and 10^12 as the steps.
                if (srcNum % 100000000000 != 0)
                {
                    destNum = Covert2Float(srcNum, 2, 2);
                    destStr = destNum.ToString("f2");
                    unit = "万亿";
                }
                else if (srcNum % 1000000000000 != 0)
                {
                    destNum = Covert2Float(srcNum, 2, 1);
                    destStr = destNum.ToString("f1");
                    unit = "万亿";
                }
                else
                {
                    destNum = Covert2Float(srcNum, 2, 0);
                    destStr = destNum.ToString("f0");
                    unit = "万亿";

                }
            }
            else if (srcNum >= 10000000000000 && srcNum < 100000000000000)
            {
                if (srcNum % 100000000000 != 0)
                {
                    destNum = Covert2Float(srcNum, 2, 2);
                    destStr = destNum.ToString("f2");
                    unit = "万亿";
                }
                else if (srcNum % 1000000000000 != 0)
                {
                    destNum = Covert2Float(srcNum, 2, 1);
                    destStr = destNum.ToString("f1");
                    unit = "万亿";
                }
                else
                {
                    destNum = Covert2Float(srcNum, 2, 0);
                    destStr = destNum.ToString("f0");
                    unit = "万亿";

                }
            }
            else if (srcNum >= 100000000000000 && srcNum < 1000000000000000)
            {
                // From 10^14 up to 10^15 one decimal is kept; from 10^15 up to 10^16 none is kept.
                if (srcNum % 1000000000000 != 0)
                {
                    destNum = Covert2Float(srcNum, 2, 1);
                    destStr = destNum.ToString("f1");
                    unit = "万亿";
                }
                else
                {
                    destNum = Covert2Float(srcNum, 2, 0);
                    destStr = destNum.ToString("f0");
                    unit = "万亿";
                }
            }
            else if (srcNum >= 1000000000000000 && srcNum < 10000000000000000)
            {
                destNum = Covert2Float(srcNum, 2, 0);
                destStr = destNum.ToString("f0");
                unit = "万亿";
            }
            else
            {
                // Everything from 10^16 up, including long.MaxValue, is shown in whole 亿亿.
                destNum = Covert2Float(srcNum, 3, 0);
                destStr = destNum.ToString("f0");
                unit = "亿亿";
            }

            return destStr + unit;
        }

        /// <summary>
        /// 将 任意长度长整数 转换为  金额区间显示（防沉迷）
        /// </summary>
        /// <param name="srcNum"></param>
        /// <returns></returns>
        public static string ConvertLongNum2AntiCheatingStr(long srcNum)
        {
            // Maps an amount to a coarse bracket label instead of its value. Anything below 10^9,
            // negatives included, gives "数亿". There is then one label per power of ten up to
            // 10^12, and "数万亿" for everything from 10^12 up.
            string destStr = "";
            if (srcNum < 1000000000)
            {
                destStr = "数亿";
            }
            else if (srcNum < 10000000000)
            {
                destStr = "数十亿";

            }
            else if (srcNum >= 10000000000 && srcNum < 100000000000)
            {
                destStr = "数百亿";
            }
            else if (srcNum >= 100000000000 && srcNum < 1000000000000)
            {
                destStr = "数千亿";
            }
            else
            {
                destStr = "数万亿";
            }

            return destStr;
        }

        /// <summary>
        /// changeNumType selects the unit exponent (0 for 10^4, 1 for 10^8, 2 for 10^12, 3 for
        /// 10^16), and remain is the number of decimals kept. The value is scaled so the kept
        /// decimals become whole, floored, and scaled back: srcNum 123456 with type 0 and remain 2
        /// gives Floor(1234.56) * 0.01 = 12.34. Floor moves toward zero only for non-negative
        /// input. Any other type returns srcNum unchanged.
        /// </summary>
        public static double Covert2Float(long srcNum, int changeNumType, int remain)
        {
            switch (changeNumType)
            {
                case 0:
                    return System.Math.Floor(srcNum * System.Math.Pow(0.1, 4 - remain)) * System.Math.Pow(0.1, remain);
                case 1:
                    return System.Math.Floor(srcNum * System.Math.Pow(0.1, 8 - remain)) * System.Math.Pow(0.1, remain);
                case 2:
                    return System.Math.Floor(srcNum * System.Math.Pow(0.1, 12 - remain)) * System.Math.Pow(0.1, remain);
                case 3:
                    return System.Math.Floor(srcNum * System.Math.Pow(0.1, 16 - remain)) * System.Math.Pow(0.1, remain);
                default: return srcNum;
            }
        }

        /// <summary>
        /// Mirror of Covert2Float using Ceiling, which moves negative values toward zero. -123456
        /// with type 0 and remain 2 gives Ceiling(-1234.56) * 0.01 = -12.34.
        /// </summary>
        public static double Covert2FloatDown(long srcNum, int changeNumType, int remain)
        {
            switch (changeNumType)
            {
                case 0:
                    return System.Math.Ceiling(srcNum * System.Math.Pow(0.1, 4 - remain)) * System.Math.Pow(0.1, remain);
                case 1:
                    return System.Math.Ceiling(srcNum * System.Math.Pow(0.1, 8 - remain)) * System.Math.Pow(0.1, remain);
                case 2:
                    return System.Math.Ceiling(srcNum * System.Math.Pow(0.1, 12 - remain)) * System.Math.Pow(0.1, remain);
                case 3:
                    return System.Math.Ceiling(srcNum * System.Math.Pow(0.1, 16 - remain)) * System.Math.Pow(0.1, remain);
                default: return srcNum;
            }
        }

        #endregion

        /// <summary>
        /// 设置动画播放速度
        /// </summary>
        /// <param name="ani">目标动画</param>
        /// <param name="newSpeed">新速度</param>
        public static void SetAnimationSpeed(Animation ani, float newSpeed)
        {
            // A null animation is logged and skipped.
            if (null == ani)
            {
                QDebug.Log(CATEGORY.DEFAULT, "SetAnimationSpeed ERROR, ani is null!");
                return;
            }

            // Enumerating an Animation yields one AnimationState per clip, so every clip gets
            // newSpeed, not only the one currently playing.
            foreach (AnimationState state in ani)
            {
                state.speed = newSpeed;
            }
        }

        /// <summary>
        /// 将秒转为【分:秒】时间格式
        /// </summary>
        /// <returns></returns>
        public static string FormatTimeByMMSS(int seconds, bool onlyNumber = true)
        {
            // Minutes are not wrapped into hours: 3725 seconds gives "62:05", or "62分05秒" when
            // onlyNumber is false. D2 pads each field to at least two digits.
            if (onlyNumber)
            {
                return string.Format("{0:D2}:{1:D2}", seconds/60, seconds%60);
            }
            else
            {
                return string.Format("{0:D2}分{1:D2}秒", seconds/60, seconds%60);
            }
        }

        /// <summary>
        /// Plain decimal seconds, with no padding or unit.
        /// </summary>
        public static string FormatTimeBySS(int seconds)
        {
            return string.Format("{0}", seconds);
        }
        
        /// <summary>
        /// 将秒转为【时:分:秒】时间格式
        /// </summary>
        /// <returns></returns>
        public static string FormatTimeByHHMMSS(int seconds)
        {
            // 3725 seconds gives hour 1, minutes 2 and ss 5, shown as "01:02:05". Hours above 99
            // print with more digits.
            var hour = seconds/3600;
            var minutes = (seconds - hour * 3600) / 60;
            var ss = seconds - hour * 3600 - minutes * 60;
            return string.Format("{0:D2}:{1:D2}:{2:D2}", hour, minutes, ss);
        }

        public static string FormatTimeByHHMM(int seconds, bool onlyNumber = true)
        {
            // Seconds are dropped, not rounded: 3725 gives "01:02", or "01时02分" when onlyNumber is
            // false.
            var hour = seconds / 3600;
            var minutes = (seconds - hour * 3600) / 60;
            if (onlyNumber)
            {
                return string.Format("{0:D2}:{1:D2}", hour, minutes);
            }
            else
            {
                return string.Format("{0:D2}时{1:D2}分",hour,minutes);
            }
        }
        //获取当前时间戳
        public static long NowTimer()
        {
            // Milliseconds since the Unix epoch, computed from UTC so the local time zone does not
            // affect it. The cast to long cuts off the fractional part.
            var startTime = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
            return (long) (System.DateTime.UtcNow - startTime).TotalMilliseconds; //获取当前时间戳
        }
        //获取当前时间戳-秒
        public static long NowTimerSeconds()
        {
            // Whole seconds since the Unix epoch, computed in UTC.
            var startTime = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
            return (long) (System.DateTime.UtcNow - startTime).TotalSeconds; //获取当前时间戳
        }
        //时间戳转换时间
        public static System.DateTime TimeStampToDateTime(long timeStamp)
        {
            // Seconds are turned into ticks (10^7 per second) and added to the epoch converted to
            // local time, so the returned DateTime is local wall-clock time.
            System.DateTime dtStart = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));

            long lTime = timeStamp * 10000000;

            System.TimeSpan toNow = new System.TimeSpan(lTime);

            return dtStart.Add(toNow);
        }

        public static long GetTimeStamp(System.DateTime dateTime)
        {
            // The reference is 1970-01-01 08:00 with unspecified kind, and the subtraction ignores
            // kind. The result equals Unix seconds when dateTime is wall-clock time in a UTC+8
            // zone; in other zones it is shifted by the difference.
            System.DateTime update = new System.DateTime(1970, 1, 1, 8, 0, 0);
            long dateTimestamp = (long) (dateTime - update).TotalSeconds;
            return dateTimestamp;
        }

        //获取今日的这个时间戳-传入的时间格式是 19:00
        public static long GetCurDayStamp(string timeStr)
        {
            
            // Adds the parsed time of day to today's local midnight, then converts through
            // GetTimeStamp, so "19:00" becomes today at 19:00. A string that TimeSpan.Parse
            // rejects makes this method throw.
            return GameCommon.GetTimeStamp(System.DateTime.Today.Add(System.TimeSpan.Parse(timeStr)));
           
        }

        public static long GetNextSundayTimerStamp()
        {
            // Local time is used throughout, so the week boundary follows the device's time zone.
            System.DateTime now = System.DateTime.Now;

            // Shifts DayOfWeek so that Monday is 0 and Sunday is 6: Wednesday (3) gives 2 and
            // Sunday (0) gives 6. On a Monday the value is 0, so the result lands a full week
            // ahead rather than on today.
            int nowDayOfWeek = ((int) now.DayOfWeek + 6) % 7;
            int nowHour = now.Hour;
            int nowMin = now.Minute;
            int nowSec = now.Second;
            int nowMSec = now.Millisecond;

            int usedHour = nowHour;
            int usedMin = nowMin;
            int usedSec = nowSec;
            int usedMSec = nowMSec;

            // The base is the time that lies 7 - nowDayOfWeek days ahead at the current time of
            // day. Removing the elapsed hour, minute, second and millisecond then brings it to the
            // following Monday at 00:00.
            System.DateTime sundayTime = now.AddDays(7 - nowDayOfWeek);
            // Drops any sub-millisecond ticks, so the result is exactly 00:00:00.0000000 after the
            // hour, minute, second and millisecond are removed.
            sundayTime = sundayTime.AddTicks(-(sundayTime.Ticks % System.TimeSpan.TicksPerMillisecond));
            sundayTime = sundayTime.AddHours(-usedHour);
            sundayTime = sundayTime.AddMinutes(-usedMin);
            sundayTime = sundayTime.AddSeconds(-usedSec);
            sundayTime = sundayTime.AddMilliseconds(-usedMSec);

            // The local result is converted to UTC before it is subtracted from the UTC epoch.
            var startTime = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
            var timeSpan = (sundayTime.ToUniversalTime() - startTime);

            // Whole seconds since the Unix epoch for that Monday midnight.
            return (long) timeSpan.TotalSeconds; //获取当前时间戳
        }

        /// <summary>
        /// Cached width-to-height ratio and the screen size it was computed from; -1 marks values
        /// not yet computed. Only GetScreenRate writes these fields.
        /// </summary>
        private static float _screenRate = -1f;
        private static float _preSceenWidth = -1f;
        private static float _preSceenHigth = -1f;

        /// <summary>
        /// Refreshes _screenRate from Screen.width and Screen.height and records the size it used.
        /// IsWideScreen, IsPadScreen and IsSpecialPad each call it just before reading the ratio.
        /// </summary>
        private static void GetScreenRate()
        {
            if ((Screen.width - _preSceenWidth) > 1 || (Screen.height - _preSceenHigth) > 1 || (Screen.width - _preSceenWidth) < 1 || (Screen.height - _preSceenHigth) < 1)
            {
                _screenRate = 1.0f * Screen.width / Screen.height;
                _preSceenWidth = Screen.width;
                _preSceenHigth = Screen.height;
            }
        }

        #region 判断分辨率

        /// <summary>
        /// Process-wide flag, set and read through SetFirstLoginState and GetFirstLoginState. It
        /// starts false, and nothing in this class resets it.
        /// </summary>
        private static bool isFirstLogin = false;

        #endregion

        public static void SetFirstLoginState(bool isFirst)
        {
            isFirstLogin = isFirst;
        }

        public static bool GetFirstLoginState()
        {
            return isFirstLogin;
        }

        /// <summary>
        /// 仅限制手机号登陆渠道
        /// </summary>
        /// <returns></returns>
        public static List<string> onlyLoginChannels = new List<string>()
        {
            "OPPO",
            "VIVO",
            "HUAWEI",
            "XIAOMI",
            "DOUYINZB",
            "KUAISHOUZB",
            "BILIBILI",
            "HONOR",
            "SANLIULING",
            "YINGYONGBAO",
            "SSJJ",
            "OPENHARMONY",
        };

        /// <summary>
        /// True when the current channel name from AppInfoManager is an exact, case-sensitive
        /// member of onlyLoginChannels. The list is public and mutable, so changes made elsewhere
        /// change the answer.
        /// </summary>
        public static bool isOnlyLoginChannel()
        {
            string channelName = AppInfoManager.Instance.GetChannelName();
            if (onlyLoginChannels.Contains(channelName) == true)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 仅限制华为登陆渠道
        /// </summary>
        /// <returns></returns>
        public static List<string> onlyLoginHw = new List<string>()
        {
            "GOOGLEPLAY",
        };

        /// <summary>
        /// Same exact-name membership test, run against onlyLoginHw.
        /// </summary>
        public static bool isOnlyLoginHw()
        {
            string channelName = AppInfoManager.Instance.GetChannelName();
            if (onlyLoginHw.Contains(channelName) == true)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 仅限制微信登陆渠道
        /// </summary>
        /// <returns></returns>
        public static List<string> onlyLoginWx = new List<string>()
        {
        };

        /// <summary>
        /// Membership test against onlyLoginWx. Since that list is initialised empty, this returns
        /// false unless names are added at run time.
        /// </summary>
        public static bool isOnlyLoginWx()
        {
            string channelName = AppInfoManager.Instance.GetChannelName();
            if (onlyLoginWx.Contains(channelName) == true)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 仅限制易盾登陆渠道
        /// </summary>
        /// <returns></returns>
        public static List<string> onlyLoginYiDun = new List<string>()
        {
            "MINI",
            "KUAISHOUMAILIANG",
            "TOUTIAOMAILIANG",
            "KUAISHOUZHUZHAN",
            "TOUTIAOXINGTU",
            "XIMALAYA",
            "BAIDUMAILIANG",
            "BAIDUMAILIANGSS",
            "BAIDUMAILIANGYS",
            "KUAISHOUNEIRONG",
            "GUANGDIANTONG",
            "HONORMINI",
            "DOUYINMINI",
            "MINI2",
            "HAOYOUKUAIBAO",
        };

        /// <summary>
        /// Same exact-name membership test, run against onlyLoginYiDun.
        /// </summary>
        public static bool isOnlyLoginYiDun()
        {
            string channelName = AppInfoManager.Instance.GetChannelName();
            if (onlyLoginYiDun.Contains(channelName) == true)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 仅限制渠道包
        /// </summary>
        /// <returns></returns>
        public static List<string> onlyChannelPackage = new List<string>()
        {
            "OPPO",
            "VIVO",
            "HUAWEI",
            "XIAOMI",
            "DOUYINZB",
            "KUAISHOUZB",
            "GOOGLEPLAY",
            "BILIBILI",
            "HONOR",
            "SANLIULING",
            "YINGYONGBAO",
            "SSJJ",
        };

        /// <summary>
        /// Same exact-name membership test, run against onlyChannelPackage.
        /// </summary>
        public static bool isOnlyChannel()
        {
            string channelName = AppInfoManager.Instance.GetChannelName();
            if (onlyChannelPackage.Contains(channelName) == true)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 有此类SDK协议才可以使用的／判断渠道 对应的协议类型－MustAcceptProtocolType
        /// </summary>
        /// <returns></returns>
        public static List<string> mustAcceptProtocolChannels = new List<string>()
        {
            "XIAOMI",
            "KUAISHOUZB",
            "DOUYINZB",
            "TOUTIAOXINGTU",
            "BILIBILI",
            "GUANGDIANTONG",
            "TOUTIAOMAILIANG",
            "HONOR",
        };

        public static bool isMustAcceptProtocolChannel()
        {
            return true;
        }

        public static bool IsWideScreen()
        {
            GetScreenRate();
            // Ratios above 1.84 count as wide. A 2340 x 1080 screen gives about 2.17 and is wide;
            // 1920 x 1080 gives about 1.78 and is not.
            return _screenRate > 1.84f;
        }

        public static bool IsPadScreen()
        {
            GetScreenRate();
            // Ratios below 1.44 count as pad-like; a 2048 x 1536 screen gives about 1.33.
            return _screenRate < 1.44f;
        }

        public static bool IsSpecialPad()
        {
            GetScreenRate();
            // A stricter threshold than IsPadScreen. At 1.33 a screen is a pad but not special,
            // while 1280 x 1024, at 1.25, is both.
            return _screenRate < 1.3f;
        }

        /// <summary>
        /// 左下角气泡提示
        /// </summary>
        /// <param name="str"></param>
        public static void ShowTips(string str)
        {
            // A null or empty string is dropped before any event is sent.
            if (string.IsNullOrEmpty(str))
            {
                return;
            }

            // The tip is not drawn here; the e_ShowTips event carries the string to whatever
            // listens for it.
            EventCenter.Instance.SendEvent(EEvent.e_ShowTips, str);
        }

        /// <summary>
        /// 显示抽奖效果界面
        /// </summary>
        /// <param name="rewards"></param>
        public static void ShowDrawEffectsView(List<UI.RewardItem> rewards)
        {
            // An empty list opens nothing. rewards must not be null, because Count is read first.
            if (rewards.Count <= 0)
            {
                return;
            }

            // The window opens through a callback, and rewards is handed to SetData only once the
            // view exists.
            UI.DDZUIMgr.Instance.OpenWindow<UI.UIDrawEffectsView>((view) =>
            {
                (view as UIDrawEffectsView).SetData(rewards);
            });
        }

        /// <summary>
        /// These three senders pass their text unfiltered, unlike ShowTips, so null or empty text
        /// still reaches the listener.
        /// </summary>
        public static void ShowDefendingAnchorTips(string str)
        {
            EventCenter.Instance.SendEvent(EEvent.e_ShowDefendingAnchorTips, str);
        }

        public static void ShowAdvancedTips(string str)
        {
            EventCenter.Instance.SendEvent(EEvent.e_ShowAdvancedTips, str);
        }

        public static void ShowBottomTips(string str)
        {
            EventCenter.Instance.SendEvent(EEvent.e_ShowBottomTips, str);
        }

        public static void DelayExecute(float delay, QSequence.SequenceCallback callback, object[] param = null)
        {
            // When QSequenceMgr has no instance, the call is silently dropped and callback never
            // runs.
            if (QSequenceMgr.Instance != null)
            {
                // Each call creates a fresh sequence holding a single delayed step, which receives
                // param when it fires.
                QSequence qSequence = QSequenceMgr.Instance.CreateSequence();
                qSequence.Add(delay, callback, param);
                qSequence.Start();
            }
        }

        public static Tween DelayCallBack(float delayTime, Action callback)
        {
            float timer = 0f;
            // Tweens a throwaway float from 0 to 1 over delayTime purely as a timer; the value
            // itself is never used. Returning the tween lets the caller kill it before completion,
            // which stops callback from running.
            var tween = DOTween.To(() => timer, x => { timer = x; }, 1, delayTime).OnComplete(() =>
            {
                if (callback != null)
                {
                    callback();
                }
            });
            return tween;
        }

        /// <summary>
        /// 去掉字符串中的emoji表情
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string DeleteEmojiFromStr(string str)
        {
            // \p{Cs} matches UTF-16 surrogate code units, so this strips every character outside
            // the Basic Multilingual Plane. That covers most emoji, but also any other character
            // encoded as a surrogate pair, while emoji encoded as a single UTF-16 unit stay. str
            // must not be null.
            System.Text.RegularExpressions.Regex reg =
                new System.Text.RegularExpressions.Regex(@"\p{Cs}", System.Text.RegularExpressions.RegexOptions.None);
            return reg.Replace(str, "");
        }

        /// <summary>
        /// 播放时光币，手机话费，微信红包动画
        /// </summary>
        /// <param name="data"></param>
        public static void ShowCoinEffect(CoinExchangeData data)
        {
            // The data is queued before the event is sent, so the listener already finds it in
            // coinEffectShowList. Queued items stay until that listener dequeues them.
            UI.UIRewardPopupsMgr.Instance.coinEffectShowList.Enqueue(data);
            EventCenter.Instance.SendEvent(EEvent.e_CoinExchange);
        }

        /// <summary>
        /// 处理跳转，连接
        /// </summary>
        /// <param name="goWhere"></param>
        /// <param name="toDo"></param>
        public static void ProductsActivityLinkEvent(string goWhere, string toDo)
        {
            bool noJump = false;
            switch (toDo)
            {
                case "christmas_skin":
                    noJump = false;
                    if (noJump == false)
                        ShowTips("活动已过期");

                    break;

                case "shouchong":
                    DDZUIMgr.Instance.OpenWindow<UIFirstChargeView>(null);
                    break;
                case "infiniteCoinInfo":
                    UIWXJBGiftMgr.Instance.SendMsgWXGiftViewInfo(0);
                    break;
                default:
                    noJump = true;
                    break;
            }

            if (noJump)
            {
                // A goWhere of "hall" opens the lobby; any other destination shows the no-activity
                // tip.
                switch (goWhere)
                {
                    case "hall":
                        LobbyMgr.Instance.OpenLobbyView(AfterLobbyOpenAction.Null);
                        break;

                    default:
                        ShowTips("暂无对应活动，近期请多关注活动中心");
                        break;
                }

                switch (toDo)
                {
                    case "christmas_skin":
                        break;

                    default:
                        ShowTips("暂无对应活动，近期请多关注活动中心");
                        break;
                }
            }
        }

        /// <summary>
        /// 实时获取红点大小背景
        /// </summary>
        /// <param name="count"></param>
        /// <param name="bgRect"></param>
        public static void ChangeRedPointSize(int count, RectTransform bgRect)
        {
            // The size is chosen by digit count: 0 to 9 get the single size, 10 to 98 the double
            // size, and 99 and above the max size. Negative counts also get the single size.
            if (count < 10)
            {
                bgRect.sizeDelta = RedPointBgSingle;
                return;
            }
            else if (count < 99)
            {
                bgRect.sizeDelta = RedPointBgDouble;
                return;
            }

            bgRect.sizeDelta = RedPointBgMax;
        }

        /// <summary>
        /// 得到贝塞尔曲线路径
        /// </summary>
        /// <param name="startPoint"></param>
        /// <param name="controlPoint"></param>
        /// <param name="endPoint"></param>
        /// <param name="segmentNum"></param>
        /// <returns></returns>
        public static Vector3[] GetBeizerList(Vector3 startPoint, Vector3 controlPoint, Vector3 endPoint,
            int segmentNum)
        {
            // Returns segmentNum + 1 points, with the start at index 0 and the end forced at the
            // last index. segmentNum must be at least 1, since it is used as a divisor.
            Vector3[] path = new Vector3[segmentNum + 1];
            path[0] = startPoint;
            for (int i = 1; i <= segmentNum; i++)
            {
                // Samples t at i / segmentNum, so for segmentNum 4 the parameters are 0.25, 0.5,
                // 0.75 and 1.
                Vector3 pixel = CalculateCubicBezierPoint(i / (float) segmentNum, startPoint, controlPoint, endPoint);
                path[i] = pixel;
            }

            path[segmentNum] = endPoint;
            return path;
        }

        public static Vector3 CalculateCubicBezierPoint(float t, Vector3 p0, Vector3 p1, Vector3 p2)
        {
            // Evaluates the quadratic Bézier form u²·p0 + 2ut·p1 + t²·p2 with u = 1 - t, the same
            // curve Bezier2 computes. At t = 0.5 the weights are 0.25, 0.5 and 0.25.
            float u = 1 - t;
            float tt = t * t;

            return u * u * p0 + 2 * u * t * p1 + tt * p2;
        }

        /// <summary>
        /// 获取刘海屏横向所占的长度
        /// </summary>
        /// <returns></returns>
        public static int GetLiuHaiDeltax()
        {
            // 获取刘海1/2长度
            int delta = 0; //横屏屏幕右边相对屏幕左边（相当于镜子的行走）
            Rect rect = Screen.safeArea;       // Screen.safeArea 有效范围

            float currX = rect.width;   //获取宽高  1920 x 1080
            float currY = rect.height;
            int deltaX = (int)(Screen.width - currX);   //计算 刘海儿裁剪的范围   2532 - 1920  = 612
            int deltaY = (int)(Screen.height - currY);  //下面是没有屏蔽的  0

            if (deltaX > 0 || deltaY > 0) //优化，防止变相不是自己手机的那个的 有的 vivo 没有这个值
            {
                delta = deltaX > deltaY ? deltaX : deltaY; //得到最大值，正常来讲上下左右 是一致的 
                delta /= 2; //   612 / 2 = 306 
                delta += 15; //屏幕不应该那么  满
            }

            // Returns 0 when the safe area covers the whole screen, so a zero result means no
            // adjustment is needed.
            return delta;
        }

        /// <summary>
        /// Scratch vectors reused by both notch helpers to build offsets. Being static, they are
        /// shared by all callers, and their values only matter within the call that sets them.
        /// </summary>
        private static Vector2 offsetMin = Vector2.zero;
        private static Vector2 offsetMax = Vector2.zero;

        /// <summary>
        /// 使刘海屏UI放置在正确的位置上(注意这里的坐标说明，这些UI的坐标是传入的坐标，不是父容器的)
        /// </summary>
        /// <param name="ui">目前不支持坐标偏移之后和刘海区域重叠的情况处理（需要单独处理）</param>
        /// <param name="OldMove"></param>
        /// <returns></returns>
        public static int liuhaiScaler(RectTransform ui, int OldMove = 0)
        {
            // Every call recomputes delta from the current Screen.safeArea, so the adjustment
            // follows the present orientation and screen size.
            int delta = GetLiuHaiDeltax(); //横屏屏幕右边相对屏幕左边（相当于镜子的行走）
            
            int move = delta; //简化判断，只在横屏实现
            if (delta != 0)
            {
                //安全的
                if (ui.anchorMin.x == 1 && ui.anchorMax.x == 1)
                {
                    // An element anchored to the right edge moves left by delta, and one anchored
                    // to the left edge moves right by delta. These shifts are relative to the
                    // current position, so calling this twice on the same element moves it twice.
                    ui.localPosition -= new Vector3(move, 0.0f, 0.0f);
                }

                if (ui.anchorMin.x == 0 && ui.anchorMax.x == 0)
                {
                    ui.localPosition += new Vector3(move, 0.0f, 0.0f);
                }

                if (ui.anchorMin.x == 0 && ui.anchorMax.x == 1)
                {
                    // A horizontally stretched element is inset by delta on both sides. These
                    // offsets are assigned outright, so repeated calls do not accumulate. Any
                    // other anchor layout, such as centred, is left unchanged.
                    offsetMin.Set(move, 0.0f);
                    offsetMax.Set(-move, 0.0f);
                    ui.offsetMin = offsetMin;
                    ui.offsetMax = offsetMax;
                }
            }

            return delta;
        }
        
        public static int liuhaiScalerReverse(RectTransform ui, int OldMove = 0)
        {
            int delta = GetLiuHaiDeltax(); //横屏屏幕右边相对屏幕左边（相当于镜子的行走）
            // Follows the same anchor rules as liuhaiScaler with the sign flipped. Right-anchored
            // elements move right, left-anchored ones move left, and stretched ones get negative
            // insets that extend past both sides. The returned value is still the positive delta.
            int move = -delta; //简化判断，只在横屏实现

            if (delta != 0)
            {
                //安全的
                if (ui.anchorMin.x == 1 && ui.anchorMax.x == 1)
                {
                    ui.localPosition -= new Vector3(move, 0.0f, 0.0f);
                }

                if (ui.anchorMin.x == 0 && ui.anchorMax.x == 0)
                {
                    ui.localPosition += new Vector3(move, 0.0f, 0.0f);
                }

                if (ui.anchorMin.x == 0 && ui.anchorMax.x == 1)
                {
                    offsetMin.Set(move, 0.0f);
                    offsetMax.Set(-move, 0.0f);
                    ui.offsetMin = offsetMin;
                    ui.offsetMax = offsetMax;
                }
            }

            return delta;
        }

        /// <summary>
        /// 播放翻转动画
        /// </summary>
        /// <param name="go"></param>
        /// <param name="callback"></param>
        public static void ShowFlipAnimation(GameObject go, Action callback = null)
        {
            //翻转动画
            float animationDuration = 0.1f;

            // Squeezes the X scale to 0 in 0.1 seconds, runs callback while the object is edge-on,
            // then restores the X scale to 1, so the whole flip takes 0.2 seconds. The sequence
            // plays on its own and is not returned to the caller.
            var _animationSequence = DOTween.Sequence();
            _animationSequence.Append(go.transform.DOScaleX(0f, animationDuration));

            if (callback != null)
            {
                _animationSequence.AppendCallback(() => { callback(); });
            }

            _animationSequence.Append(go.transform.DOScaleX(1f, animationDuration));
        }

        public static void ShowFlipAnimation_180(GameObject go, Action callback = null)
        {
            //翻转动画
            float animationDuration = 0.1f;

            // Starts collapsed at an X scale of 0 and overwrites Y and Z with 1, then grows to
            // full width in 0.1 seconds. callback runs only after the growth has ended.
            go.transform.localScale = new Vector3(0, 1, 1);

            var _animationSequence = DOTween.Sequence();
            _animationSequence.Append(go.transform.DOScaleX(1f, animationDuration));

            _animationSequence.AppendCallback(() =>
            {
                if (callback != null)
                {
                    callback();
                }
            });
        }

        public static void SetTextByItemId(Text target,string configName, params string[] paths)
        {
            // The text is set only when the config lookup succeeds and target is not null;
            // otherwise the label keeps its old text.
            if (ConfigFormMgr.Instance.TryGetString(configName, out var text, paths))
            {
                if (target != null)
                {
                    target.text = text;
                }
            }
        }
        
        public static void PlayPartnerVoiceRandom(List<string> list)
        {
            // A null or empty list plays nothing.
            if (list != null && list.Count > 0)
            {
                // The chosen entry is a key into the "voice" config, whose "path" field gives the
                // clip. If that lookup fails, nothing is played and the volume is left untouched.
                var randomIndex = CommonTools.RandomInt(0, list.Count - 1);
                if (ConfigFormMgr.Instance.TryGetString("voice", out var path, list[randomIndex], "path"))
                {
                    //设置音量并播放音效
                    SoundMgr.Instance.UpdateSoundVolume(SoundMgr.Instance.GetSoundVolume()*0.3f,true);
                    // The volume is set to 0.3 times its current value with the true flag before
                    // playing. It is passed back at its current value with false from the
                    // completion callback, so that second call only happens when the voice reports
                    // completion.
                    SoundMgr.Instance.PlayVoice(path, () =>
                    {
                        //还原通道
                        SoundMgr.Instance.UpdateSoundVolume(SoundMgr.Instance.GetSoundVolume(),false);
                    });
                }
            }
        }

        /// <summary>
        /// 得到真实的实时金豆值
        /// </summary>
        /// <param name="chip"></param>
        /// <param name="buyinChip"></param>
        /// <param name="playMode"></param>
        /// <returns></returns>
        public static long GetRealChip(long chip, long buyinChip, string playMode)
        {
            // Defaults to buyinChip. chip is used instead for any mode containing "xueliubabao",
            // or equal to one of the three exact mode names below. playMode must not be null.
            var realChip = buyinChip;
            if (playMode.Contains("xueliubabao"))
            {
                realChip = chip;
            }
            else if (playMode == "gandengyan")
            {
                realChip = chip;
            }
            else if (playMode == "zhahongyan")
            {
                realChip = chip;
            }
            else if (playMode == "qiwangwuersan")
            {
                realChip = chip;
            }

            return realChip;
        }

        #region 图片相关

        /// <summary>
        /// 加载图片
        /// </summary>
        /// <param name="target"></param>
        /// <param name="path"></param>
        /// <param name="setNativeSize"></param>
        /// <param name="callback"></param>
        public static void LoadImage(Image target, string path, ImageSizeType setNativeSize = ImageSizeType.None, Action callback = null, bool isResident = false)
        {
            // A null or empty path loads nothing, and callback never runs.
            if (!string.IsNullOrEmpty(path))
            {
                ResourceMgr.Instance.LoadAsync(path, typeof(Sprite), (ob) =>
                {
                    // Both checks run when the load finishes: target may have been destroyed in
                    // the meantime, and a failed load gives null. In either case the sprite is not
                    // set and callback is skipped.
                    if (target != null && ob != null)
                    {
                        var tempSprite = ob as Sprite;
                        target.SetSprite(tempSprite);
                        if (setNativeSize == ImageSizeType.NativeSize)
                        {
                            target.SetNativeSize();
                        }
                        else if (setNativeSize == ImageSizeType.NativeSizeScale)
                        {
                            // NativeSizeScale keeps the rect's sizeDelta and fits the sprite's
                            // aspect inside it by shrinking one axis of localScale. The scale is
                            // reset to one first, so earlier fits do not compound.
                            target.transform.localScale = Vector3.one;
                            var rectSize = target.transform.GetComponent<RectTransform>().sizeDelta;
                            var xyScale = rectSize.x / rectSize.y;
                            var rectScale = tempSprite.rect.width / tempSprite.rect.height;
                            // With a 200 x 100 rect (ratio 2) and a square sprite (ratio 1), the X
                            // scale becomes 1 * 100 / 200 = 0.5, showing 100 x 100. With a 100 x
                            // 200 rect the Y scale becomes 100 / 1 / 200 = 0.5. Differences up to
                            // 0.001 count as equal and leave the scale at one.
                            if (Mathf.Abs(xyScale - rectScale) > 0.001f)
                            {
                                if (xyScale > rectScale)
                                {
                                    target.transform.localScale =
                                        new Vector3(rectScale * rectSize.y / rectSize.x, 1, 1);
                                }
                                else if (xyScale < rectScale)
                                {
                                    target.transform.localScale =
                                        new Vector3(1, rectSize.x / rectScale / rectSize.y, 1);
                                }
                            }
                        }

                        if (callback != null)
                        {
                            callback();
                        }
                    }
                }, isResident:isResident);
            }
        }

        /// <summary>
        /// 加载图片
        /// </summary>
        /// <param name="target"></param>
        /// <param name="path"></param>
        /// <param name="setNativeSize"></param>
        /// <param name="callback"></param>
        public static void LoadImage(DDZMirrorImage target, string path, ImageSizeType setNativeSize = ImageSizeType.None, Action callback = null, bool isResident = false)
        {
            // Applies the same loading and fitting rules as the Image overload to a
            // DDZMirrorImage.
            if (!string.IsNullOrEmpty(path))
            {
                ResourceMgr.Instance.LoadAsync(path, typeof(Sprite), (ob) =>
                {
                    if (target != null && ob != null)
                    {
                        var tempSprite = ob as Sprite;
                        target.SetSprite(tempSprite);
                        if (setNativeSize == ImageSizeType.NativeSize)
                        {
                            target.SetNativeSize();
                        }
                        else if (setNativeSize == ImageSizeType.NativeSizeScale)
                        {
                            target.transform.localScale = Vector3.one;
                            var rectSize = target.transform.GetComponent<RectTransform>().sizeDelta;
                            var xyScale = rectSize.x / rectSize.y;
                            var rectScale = tempSprite.rect.width / tempSprite.rect.height;
                            if (Mathf.Abs(xyScale - rectScale) > 0.001f)
                            {
                                if (xyScale > rectScale)
                                {
                                    target.transform.localScale =
                                        new Vector3(rectScale * rectSize.y / rectSize.x, 1, 1);
                                }
                                else if (xyScale < rectScale)
                                {
                                    target.transform.localScale =
                                        new Vector3(1, rectSize.x / rectScale / rectSize.y, 1);
                                }
                            }
                        }

                        if (callback != null)
                        {
                            callback();
                        }
                    }
                }, isResident:isResident);
            }
        }

        /// <summary>
        /// 加载图片
        /// </summary>
        /// <param name="target"></param>
        /// <param name="path"></param>
        /// <param name="setNativeSize"></param>
        /// <param name="callback"></param>
        public static void LoadRawImage(RawImage target, string path, ImageSizeType setNativeSize = ImageSizeType.None, Action callback = null, bool isResident = false)
        {
            if (!string.IsNullOrEmpty(path))
            {
                ResourceMgr.Instance.LoadAsync(path, typeof(Sprite), (ob) =>
                {
                    if (target != null && ob != null)
                    {
                        var tempSprite = ob as Sprite;
                        // A RawImage draws a whole texture, so the sprite's texture is assigned
                        // and the colour and UV rect are reset before the packed case below
                        // narrows the UVs.
                        target.texture = tempSprite.texture;
                        target.color = Color.white;
                        target.uvRect = new Rect(0, 0, 1, 1);
                        // For a packed sprite, the UV rect is the sprite's textureRect divided by
                        // the texture size, so only its region of the atlas shows. An x of 256 on
                        // a texture 1024 wide gives a U offset of 0.25.
                        if (tempSprite.packed)
                        {
                            target.uvRect = new Rect(tempSprite.textureRect.x / tempSprite.texture.width,
                                tempSprite.textureRect.y / tempSprite.texture.height,
                                tempSprite.textureRect.width / tempSprite.texture.width,
                                tempSprite.textureRect.height / tempSprite.texture.height);
                        }

                        if (setNativeSize == ImageSizeType.NativeSize)
                        {
                            target.SetNativeSize();
                        }
                        else if (setNativeSize == ImageSizeType.NativeSizeScale)
                        {
                            target.transform.localScale = Vector3.one;
                            var rectSize = target.transform.GetComponent<RectTransform>().sizeDelta;
                            var xyScale = rectSize.x / rectSize.y;
                            // The fit uses the same rule as LoadImage but reads the sprite's
                            // aspect from textureRect when packed and from rect otherwise,
                            // matching the region the UVs expose.
                            float rectScale = xyScale;
                            if (tempSprite.packed)
                            {
                                rectScale = tempSprite.textureRect.width / tempSprite.textureRect.height;
                            }
                            else
                            {
                                rectScale = tempSprite.rect.width / tempSprite.rect.height;
                            }

                            if (Mathf.Abs(xyScale - rectScale) > 0.001f)
                            {
                                if (xyScale > rectScale)
                                {
                                    if (tempSprite.packed)
                                    {
                                        target.transform.localScale =
                                            new Vector3(tempSprite.textureRect.width * rectSize.y /
                                                        tempSprite.textureRect.height / rectSize.x, 1, 1);
                                    }
                                    else
                                    {
                                        target.transform.localScale =
                                            new Vector3(tempSprite.rect.width * rectSize.y / tempSprite.rect.height /
                                                        rectSize.x, 1, 1);
                                    }
                                }
                                else if (xyScale < rectScale)
                                {
                                    if (tempSprite.packed)
                                    {
                                        target.transform.localScale =
                                            new Vector3(1, tempSprite.textureRect.height * rectSize.x /
                                                           tempSprite.textureRect.width / rectSize.y, 1);
                                    }
                                    else
                                    {
                                        target.transform.localScale =
                                            new Vector3(1, tempSprite.rect.height * rectSize.x / tempSprite.rect.width /
                                                           rectSize.y, 1);
                                    }
                                }
                            }
                        }

                        if (callback != null)
                        {
                            callback();
                        }
                    }
                },false,isResident);
            }
        }

        /// <summary>
        /// 加载图片
        /// </summary>
        /// <param name="target"></param>
        /// <param name="config"></param>
        /// <param name="itemId"></param>
        /// <param name="field"></param>
        public static void LoadImageByItemId(MImage target,string configName, string itemId, string field = "imagePath", Action callBack = null,ImageSizeType setNativeSize = ImageSizeType.NativeSizeScale, bool isResident = false)
        {
            // Casting to object compares the reference itself and bypasses any == overload on the
            // type, so only a true null reference returns early. The load then goes through
            // MImage.SetSprite.
            if ((object)target == null)
            {
                return;
            }
            
            // A missing config entry or field loads nothing, and callBack is not called.
            if (ConfigFormMgr.Instance.TryGetString(configName, out var path, itemId, field))
            {
                target.SetSprite(path,setNativeSize, callBack,isResident:isResident);
            }
        }
        
        /// <summary>
        /// 加载图片
        /// </summary>
        /// <param name="target"></param>
        /// <param name="config"></param>
        /// <param name="itemId"></param>
        /// <param name="field"></param>
        public static void LoadImageByItemId(Image target,string configName, string itemId, string field = "imagePath", Action callBack = null,ImageSizeType setNativeSize = ImageSizeType.NativeSizeScale, bool isResident = false)
        {
            // Image is a UnityEngine.Object, so the cast skips Unity's destroyed-object
            // comparison, and only a real null reference returns here. The path then goes through
            // LoadImage, whose own target check runs when loading finishes.
            if ((object)target == null)
            {
                return;
            }
            
            if (ConfigFormMgr.Instance.TryGetString(configName, out var path, itemId, field))
            {
                LoadImage(target, path, setNativeSize, callBack, isResident: isResident);
            }
        }

        /// <summary>
        /// 根据itemId加载图片(一般用于道具奖励)
        /// </summary>
        /// <param name="target"></param>
        /// <param name="config"></param>
        /// <param name="itemId"></param>
        /// <param name="field"></param>
        public static void LoadRawImageByItemId(RawImage target, string configName, string itemId, string field, Action callBack = null, bool isResident = false)
        {
            // Always fits with NativeSizeScale; this overload takes no size-mode parameter.
            if (target == null)
            {
                return;
            }

            if (ConfigFormMgr.Instance.TryGetString(configName, out var path, itemId, field))
            {
                LoadRawImage(target, path, ImageSizeType.NativeSizeScale, callBack, isResident: isResident);
            }
        }
        
        /// <summary>
        /// 根据道具itemId加载图片
        /// </summary>
        public static void LoadItemQualityBgByItemId(Image target, string itemId, long itemNum)
        {
            // A null target is ignored. Items missing from the "item" config, or lacking both
            // numLevelType and levelType, fall back to the "d" quality background.
            if (target == null)
            {
                return;
            }

            if (ConfigFormMgr.Instance.TryGetConfigItem("item", out var config, itemId))
            {
                if (config.TryGetString(out var numLevelType,"numLevelType") &&
                    !string.IsNullOrEmpty(numLevelType))
                {
                    //除了本地背包可以显示多个底图,其余类型只会显示统一一个底图
                    var levelItems = numLevelType.Split('|');
                    foreach (var t in levelItems)
                    {
                        var nums = t.Split(',');
                        // Each triple needs at least three comma-separated parts with numeric
                        // bounds: Convert.ToInt64 throws on a non-numeric bound, and a shorter
                        // triple fails on the index. Every matching triple starts its own load,
                        // and the loop does not stop at the first match.
                        var startNum = System.Convert.ToInt64(nums[0]);
                        var endNum = System.Convert.ToInt64(nums[1]);
                        if (itemNum >= startNum)
                        {
                            if (itemNum < endNum || endNum == -1)
                            {
                                LoadImage(target, string.Format(QualityPath, nums[2].ToLower()));
                            }
                        }
                    }
                }
                else if (config.TryGetString(out var levelType, "levelType"))
                {
                    // Without numLevelType, the single levelType value names the background,
                    // lowercased.
                    LoadImage(target, string.Format(QualityPath, levelType.ToLower()));
                }
                else
                {
                    LoadImage(target, string.Format(QualityPath, "d"));
                }
            }
            else
            {
                LoadImage(target, string.Format(QualityPath, "d"));
            }
        }
        
        /// <summary>
        /// 根据道具itemId显示道具数量
        /// </summary>
        /// <param name="target"></param>
        /// <param name="itemId"></param>
        /// <param name="itemNum"></param>
        public static void SetItemCountByItemId(Text target, string itemId, long itemNum)
        {
            if (target == null)
            {
                 // A null target is logged together with the item id, and nothing is set.
                 QDebug.LogError("赋值道具数量失败，target为null =====target=>>" + target + "  itemID ====>>" + itemId);
                return;
            }
            
            if (ConfigFormMgr.Instance.TryGetConfigItem("item", out var config, itemId)
                && config.TryGetString(out var unitsTypeId, "unitsTypeId")
                    && !string.IsNullOrEmpty(unitsTypeId))
            {
                // The checks are independent ifs over exact strings. "天" shows itemNum days, and
                // "7天" shows itemNum * 7 days, so itemNum 2 becomes "14天". A unitsTypeId matching
                // none of them leaves target.text unchanged.
                if (unitsTypeId.Equals("永久"))
                {
                    target.text = "永久";
                }
                if (unitsTypeId.Equals("天"))
                {
                    target.text = string.Format("{0}天", ConvertLongNum2DisplayStr(itemNum));
                }
                if (unitsTypeId.Equals("7天"))
                {
                    target.text = string.Format("{0}天", ConvertLongNum2DisplayStr(itemNum * 7));
                }
                if (unitsTypeId.Equals("个数") || unitsTypeId.Equals("特殊限时") || unitsTypeId.Equals("时间"))
                {
                    target.text = ConvertLongNum2DisplayStr(itemNum);
                }
            }
            else
            {
                // Items missing from config, or with no unitsTypeId, show the plain count through
                // ConvertLongNum2DisplayStr.
                target.text = ConvertLongNum2DisplayStr(itemNum);
            }
        }

        #endregion//图片相关

        #region 加载预设

        /// <summary>
        /// 加载并实例化预设体
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="path"></param>
        /// <param name="callBack"></param>
        public static void LoadPrefab(Transform parent,string path, Action<GameObject> callBack = null, bool isResident = false)
        {
            // An empty path or a null parent does nothing, and callBack is not called.
            if (string.IsNullOrEmpty(path) || parent == null)
            {
                return;
            }
            
            ResourceMgr.Instance.LoadAsync(path, typeof(GameObject), (obj) =>
            {
                // parent is checked again because it may have been destroyed while loading. In
                // that case, or on a failed load, nothing is instantiated and callBack does not
                // run.
                if (obj != null && parent != null)
                {
                    // The instance is placed at the parent's origin with unit scale and no
                    // rotation, whatever the prefab's own transform values, before callBack
                    // receives it.
                    var go = GameObject.Instantiate(obj, parent) as GameObject;
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = Vector3.one;
                    go.transform.localRotation = Quaternion.identity;
                    if (callBack != null)
                    {
                        callBack(go);
                    }
                }

            },false,isResident);
        }
        
        /// <summary>
        /// 根据道具Id加载并实例化预设体
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="config"></param>
        /// <param name="itemId"></param>
        /// <param name="field"></param>
        /// <param name="callBack"></param>
        public static  void LoadPrefabByItemId(Transform parent, string configName, string itemId, string field, Action<GameObject> callBack = null, bool isResident = false)
        {
            // A null parent, or no path in configName for itemId and field, loads nothing.
            if (parent == null)
            {
                return;
            }
            if (ConfigFormMgr.Instance.TryGetString(configName, out var path, itemId, field))
            {
                LoadPrefab(parent, path, callBack, isResident);
            }
        }
        
        /// <summary>
        /// 加载角色2d头像
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="itemId"></param>
        /// <param name="callBack"></param>
        /// <param name="isResident"></param>
        /// <param name="autoPlay">是否播放刚待动作</param>
        /// <param name="quesheng">自动播放趣趣蛇的刚待动作</param>
        public static void LoadRole2D(Transform parent, string itemId, Action<GameObject> callback = null, bool isResident = false, bool autoPlay=true, bool quesheng=true)
        {
            if (parent != null)
            {
                string path;
                // The 2D variant reuses the item's prefabPath with ".prefab" replaced by
                // "_UI.prefab"; for example, "Role/x.prefab" becomes "Role/x_UI.prefab".
                if (ConfigFormMgr.Instance.TryGetString("item", out path, itemId,"prefabPath"))
                {
                    path = path.Replace(".prefab", "_UI.prefab");
                    LoadPrefab(parent,path,go=>{
                        // A RoleController is added to each instance and initialised with itemId
                        // and autoPlay before callback sees the object.
                        var con=go.AddComponent<RoleController>();
                        con.InitConfigData(itemId, autoPlay);
                        if (callback != null)
                        {
                            callback(go);
                        }
                    }, isResident);
                    return;
                }
                else if(quesheng)
                {
                    //quesheng
                    if (ConfigFormMgr.Instance.TryGetString("item", out path, "item:17999","prefabPath"))
                    {
                        // Fallback when itemId has no prefabPath and quesheng is true: the prefab
                        // of item:17999 is loaded, but its RoleController is still initialised
                        // with the requested itemId.
                        path = path.Replace(".prefab", "_UI.prefab");
                        LoadPrefab(parent,path,go=>{
                            var con=go.AddComponent<RoleController>();
                            con.InitConfigData(itemId, autoPlay);
                            if (callback != null)
                            {
                                callback(go);
                            }
                        }, isResident);
                    }
                }
            }
        }

        /// <summary>
        /// 加载角色3d头像
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="itemId"></param>
        /// <param name="callback"></param>
        /// <param name="isResident"></param>
        public static void LoadRole3D(Transform parent, string itemId, Action<GameObject> callback = null, bool isResident = false, bool autoPlay=true, bool quesheng=true)
        {
            if (parent != null)
            {
                string path;
                if (ConfigFormMgr.Instance.TryGetString("item", out path, itemId,"prefabPath"))
                {
                    // The 3D variant uses prefabPath unchanged; the controller setup and the
                    // item:17999 fallback match LoadRole2D.
                    LoadPrefab(parent,path,go=>{ 
                        var con=go.AddComponent<RoleController>();
                        con.InitConfigData(itemId, autoPlay);
                        if (callback != null)
                        {
                            callback(go);
                        }
                    }, isResident);
                    return;
                }
                else if (quesheng) {
                    //quesheng
                    if (ConfigFormMgr.Instance.TryGetString("item", out path, "item:17999","prefabPath"))
                    {
                        LoadPrefab(parent,path,go=>{
                            var con=go.AddComponent<RoleController>();
                            con.InitConfigData(itemId, autoPlay);
                            if (callback != null)
                            {
                                callback(go);
                            }
                        }, isResident);
                    }
                }
            }
        }
        
        /// <summary>
        /// 判断是否为角色道具
        /// </summary>
        /// <param name="itemId"></param>
        public static bool IsRoleItem(string itemId)
        {
            // True only when the item's decorationTabId is exactly "角色"; a missing item or field
            // gives false.
            if (ConfigFormMgr.Instance.TryGetString("item", out var decorationTabId, itemId,"decorationTabId")
                && decorationTabId.Equals("角色"))
            {
                return true;
            }
            
            return false;
        }
        
        /// <summary>
        /// 加载图片或预设
        /// </summary>
        /// <param name="itemId"></param>
        public static void LoadImageOrPrefabByItemId(string config, string itemId, Image image,ImageSizeType setNativeSize = ImageSizeType.None, Action<GameObject> callBack = null, bool isResident = false)
        {
            // An empty itemId or a null image does nothing.
            if (string.IsNullOrEmpty(itemId) || image == null)
            {
                return;
            }
            
            if (ConfigFormMgr.Instance.TryGetConfigItem(config, out var configItem, itemId))
            {
                //优先加载预制体
                var path = "";
                // Existing children of image are destroyed first, so a prefab loaded earlier does
                // not stay under a new one.
                DestroyAllChild(image.transform);
                if (configItem.TryGetString(out path, "prefabPath"))
                {
                    // When a prefab is used, the image's own sprite is cleared and its colour made
                    // fully transparent, so only the prefab shows.
                    image.sprite = null;
                    image.color = Color.clear;
                    LoadPrefab(image.transform, path, callBack, isResident);
                }
                else if (configItem.TryGetString(out path, "imagePath"))
                {
                    // With only imagePath, callBack gets null once the sprite is set; with a
                    // prefab it gets the new instance. An item with neither path gets no callback.
                    LoadImage(image, path, setNativeSize, () =>
                    {
                        if (callBack != null)
                        {
                            callBack(null);
                        }
                    },isResident);
                }
            }
        }

        /// <summary>
        /// 加载头像框
        /// </summary>
        /// <param name="urlGo"></param>
        /// <param name="localGo"></param>
        /// <param name="kindId"></param>
        /// <param name="url"></param>
        /// <param name="imageSizeType"></param>
        /// <param name="callBack"></param>
        public static void ShowPlayerHeadFrame(GameObject urlGo, GameObject localGo, string kindId, string url,
            ImageSizeType imageSizeType = ImageSizeType.NativeSize, Action<GameObject> callBack = null)
        {
            // Handles a head frame with four fallbacks in order: the item's prefab as an effect,
            // the item's image, the image of item:13636, and finally loading url into the
            // URLRawImage. Each branch leaves exactly one of headImg and urlRawImage active.
            var urlRawImage = urlGo.GetComponent<URLRawImage>();
            var headImg = localGo.GetComponent<Image>();
            urlRawImage.ClearImgUrl();

            var trans = headImg.transform;

            DestroyAllChild(trans);

            //优先根据itemId查看有没有对应的生成prefab路径，没有就使用ImgUrl
            var itemId = "item:" + kindId;

            // kindId is prefixed to form the config key, so "123" looks up "item:123". The prefab
            // branch also calls Convert.ToInt32(kindId), which requires kindId to be numeric.
            if (ConfigFormMgr.Instance.TryGetString("item", out var path, itemId, "prefabPath"))
            {
                headImg.gameObject.SetActiveEx(true);
                urlRawImage.gameObject.SetActiveEx(false);
                
                // headImg is made transparent but kept active as the parent of the effect. The
                // effect is ordered by the sortingOrder of the Canvas on the nearest UICanvasLayer
                // found in its parents.
                headImg.color = new Color(1, 1, 1, 0);
                var order = headImg.gameObject.GetComponentInParent(typeof(UICanvasLayer))
                    .GetComponent<Canvas>().sortingOrder;
                DecorationEffectManager.Instance.SetEffectShow(order, trans, Convert.ToInt32(kindId), path, false,
                    callBack);
                return;
            }

            if (ConfigFormMgr.Instance.TryGetString("item", out var icPath, itemId, "imagePath"))
            {
                LoadImage(headImg, icPath, callback: () =>
                {
                    if (callBack != null)
                    {
                        callBack(null);
                    }
                });
                headImg.gameObject.SetActiveEx(true);
                urlRawImage.gameObject.SetActiveEx(false);
                return;
            }

            itemId = "item:13636";
            if (ConfigFormMgr.Instance.TryGetString("item", out var iPath, itemId, "imagePath"))
            {
                LoadImage(headImg, iPath, callback: () =>
                {
                    if (callBack != null)
                    {
                        callBack(null);
                    }
                });
                headImg.gameObject.SetActiveEx(true);
                urlRawImage.gameObject.SetActiveEx(false);
                return;
            }

            // When no config image exists at all, the URL image is shown, and fishCallBack, set
            // after ImgUrl, reports completion with null.
            headImg.gameObject.SetActiveEx(false);
            urlRawImage.gameObject.SetActiveEx(true);

            urlRawImage.ClearImgUrl();
            urlRawImage.ImgUrl = url;
            urlRawImage.imgSizeType = imageSizeType;
            urlRawImage.fishCallBack = () =>
            {
                if (callBack != null)
                {
                    callBack(null);
                }
            };
        }

        /// <summary>
        /// 加载头像框
        /// </summary>
        /// <param name="url"></param>
        /// <param name="kindId"></param>
        /// <param name="imageSizeType"></param>
        /// <param name="callBack"></param>
        public static void ShowPlayerHeadFrame(Image headImg, string itemId,
            ImageSizeType imageSizeType = ImageSizeType.NativeSize, Action<GameObject> callBack = null)
        {
            // This overload has no URL fallback and clears the sprite up front, so the image is
            // left empty if none of the three lookups succeeds.
            DestroyAllChild(headImg.transform);

            headImg.sprite = null;
            //优先根据itemId查看有没有对应的生成prefab路径，没有就使用ImgUrl

            if (ConfigFormMgr.Instance.TryGetString("item", out var path, itemId, "prefabPath"))
            {
                LoadPrefab(headImg.transform, path,
                    callBack: (go) =>
                    {
                        if (go != null)
                        {
                            // The prefab is ordered relative to the nearest UICanvas through
                            // SetAddGameObjectOrderByBase before callBack gets the instance.
                            var canvas = headImg.gameObject.GetComponentInParent<UICanvas>();
                            canvas.SetAddGameObjectOrderByBase(go);
                            if (callBack != null)
                            {
                                callBack(go);
                            }
                        }
                    });
                return;
            }

            if (ConfigFormMgr.Instance.TryGetString("item", out var icPath, itemId, "imagePath"))
            {
                LoadImage(headImg, icPath, imageSizeType, callback: () =>
                {
                    if (callBack != null)
                    {
                        callBack(null);
                    }
                });
                return;
            }

            // Uses the same item:13636 image fallback as the GameObject overload.
            itemId = "item:13636";
            if (ConfigFormMgr.Instance.TryGetString("item", out var iPath, itemId, "imagePath"))
            {
                LoadImage(headImg, iPath, imageSizeType, callback: () =>
                {
                    if (callBack != null)
                    {
                        callBack(null);
                    }
                });
            }
        }

        /// <summary>
        /// 根据起点目标点和贝塞尔点 计算出动画路径
        /// </summary>
        /// <param name="startPos">起点</param>
        /// <param name="controlPos">控制点</param>
        /// <param name="endPos">终点</param>
        /// <param name="posCount">生成的目标点的个数</param>
        public static Vector3[] Bezier2Path(Vector3 startPos, Vector3 controlPos, Vector3 endPos, int posCount)
        {
            // Returns posCount points at t = i / posCount for i from 1 to posCount, so the start
            // point is not included and the last point is endPos. posCount 4 samples t at 0.25,
            // 0.5, 0.75 and 1. GetBeizerList differs in that its array also holds the start.
            Vector3[] path = new Vector3[posCount];
            for (int i = 1; i <= posCount; i++)
            {
                //获取0到1的分段
                float t = i * 1.0f / posCount;
                path[i - 1] = Bezier2(startPos, controlPos, endPos, t);
            }

            return path;
        }

        /// <summary>
        /// 二阶贝塞尔
        /// </summary>
        /// <param name="startPos"></param>
        /// <param name="controlPos"></param>
        /// <param name="endPos"></param>
        /// <param name="t">0-1区间内的值</param>
        /// <returns></returns>
        public static Vector3 Bezier2(Vector3 startPos, Vector3 controlPos, Vector3 endPos, float t)
        {
            // Quadratic Bézier whose weights (1 - t)², 2t(1 - t) and t² sum to one, so t = 0 gives
            // startPos and t = 1 gives endPos.
            return ((1 - t) * (1 - t)) * startPos + 2 * t * (1 - t) * controlPos + (t * t) * endPos;
        }

        /// <summary>
        /// 显示游戏圈内容支付弹窗
        /// </summary>
        public static void OpenNoticeGame(Action successCallBack, Action failCallBack, int failLimit)
        {
            // The callbacks and failLimit are bound only after the window is created, through the
            // OpenWindow callback.
            DDZUIMgr.Instance.OpenWindow<UINoticeGame>(
                (obj) => { (obj as UINoticeGame).BindCallback(successCallBack, failCallBack, failLimit); });
        }

        #endregion

        #region 适配部分逻辑

        public static float GetScreenRatioScale()
        {
            // Returns 1 for ratios between ratioScaleMax and ratioScaleMin, and a factor above 1
            // outside that range. A 4:3 screen (1.333) gives 1.7765957 / 1.333 ≈ 1.33, and a 2400
            // x 1080 screen (2.222) gives 2.222 / 2.212766 ≈ 1.004.
            float ratioScaleMax = 1.7765957f;
            float ratioScaleMin = 2.212766f;
            float screenRatio = Screen.width / (float) Screen.height;
            float scale = 1;
            if (screenRatio < ratioScaleMax)
            {
                scale = ratioScaleMax / screenRatio;
            }
            else if (screenRatio > ratioScaleMin)
            {
                scale = screenRatio / ratioScaleMin;
            }

            return scale;
        }
        #endregion

        #region 装扮相关

        public static void ShowRole(string itemId, string mangheType="", bool isSpecial = false)
        {
            // Opens one of the role show windows, chosen by the role config's grade. A role
            // missing from config, or without a grade, opens nothing.
            if (ConfigFormMgr.Instance.TryGetConfigItem("role", out var configItem, itemId))
            {
                if (configItem.TryGetInt(out var grade, "grade"))
                {
                    switch (grade)
                    {
                        // Each grade gets its own window and a default mangheType used when the
                        // argument is null or empty: grade 0 uses normal_lanse, 1 uses normal_zise
                        // and 2 uses normal_jinse.
                        case 0:
                            {
                                DDZUIMgr.Instance.OpenWindow<UIRoleShowLan>((baseview) =>
                                {
                                    mangheType = string.IsNullOrEmpty(mangheType) ? "normal_lanse" : mangheType;
                                    (baseview as UIRoleShowLan).ShowRole(itemId, mangheType, isSpecial);
                                });
                            }
                            break;
                        case 1:
                            {
                                DDZUIMgr.Instance.OpenWindow<UIRoleShowZi>((baseview) =>
                                {
                                    mangheType = string.IsNullOrEmpty(mangheType) ? "normal_zise" : mangheType;
                                    (baseview as UIRoleShowZi).ShowRole(itemId, mangheType, isSpecial);
                                });
                            }
                            break;
                        case 2:
                            {
                                DDZUIMgr.Instance.OpenWindow<UIRoleShowJin>((baseview) =>
                                {
                                    mangheType = string.IsNullOrEmpty(mangheType) ? "normal_jinse" : mangheType;
                                    (baseview as UIRoleShowJin).ShowRole(itemId, mangheType, isSpecial);
                                });
                            }
                            break;
                        case 3:
                            {
                                // Grade 3 splits further on subGrade: 0 opens the Hong window and
                                // 1 the Mecha window, both defaulting to normal_hongse. Any other
                                // subGrade, a missing subGrade, or a grade outside 0 to 3 opens
                                // nothing.
                                if (configItem.TryGetInt(out var subGrade, "subGrade"))
                                {                                
                                    if (subGrade == 0)
                                    {
                                        DDZUIMgr.Instance.OpenWindow<UIRoleShowHong>((baseview) =>
                                        {
                                             mangheType = string.IsNullOrEmpty(mangheType) ? "normal_hongse" : mangheType;
                                            (baseview as UIRoleShowHong).ShowRole(itemId, mangheType, isSpecial);
                                        });
                                    }
                                    else if (subGrade == 1)
                                    {
                                        DDZUIMgr.Instance.OpenWindow<UIRoleShowMecha>((baseview) =>
                                        {
                                            mangheType = string.IsNullOrEmpty(mangheType) ? "normal_hongse" : mangheType;
                                            (baseview as UIRoleShowMecha).ShowRole(itemId, mangheType, isSpecial);
                                        });   
                                    }          
                                }
                            }
                            break;
                    }
                }
            }
        }

        public static void ShowUnlockShowView(int level, List<RewardItem> rewardList,string unlockPlayMode, List<string> unlockIconList)
        {
            // Passes the level, rewards, play mode and icons to the unlock view once it opens.
            DDZUIMgr.Instance.OpenWindow<UIUnlockShowView>((baseview) =>
            {
                (baseview as UIUnlockShowView).SetData(level, rewardList,unlockPlayMode,unlockIconList);
            });
        }

        public static void PreviewRole(string itemId)
        {
            if (ConfigFormMgr.Instance.TryGetConfigItem("role", out var configItem, itemId))
            {
                if (configItem.TryGetInt(out var grade, "grade"))
                {
                    // Maps grades 0 to 3 to the same windows as ShowRole for previewing, except
                    // that grade 3 always uses the Hong window without reading subGrade. Other
                    // grades open nothing.
                    switch (grade)
                    {
                        case 0:
                            {
                                DDZUIMgr.Instance.OpenWindow<UIRoleShowLan>((baseview) =>
                                {
                                    (baseview as UIRoleShowLan).PreviewRole(itemId);
                                });
                            }
                            break;
                        case 1:
                            {
                                DDZUIMgr.Instance.OpenWindow<UIRoleShowZi>((baseview) =>
                                {
                                    (baseview as UIRoleShowZi).PreviewRole(itemId);
                                });
                            }
                            break;
                        case 2:
                            {
                                DDZUIMgr.Instance.OpenWindow<UIRoleShowJin>((baseview) =>
                                {
                                    (baseview as UIRoleShowJin).PreviewRole(itemId);
                                });
                            }
                            break;
                        case 3:
                            {
                                DDZUIMgr.Instance.OpenWindow<UIRoleShowHong>((baseview) =>
                                {
                                    (baseview as UIRoleShowHong).PreviewRole(itemId);
                                });
                            }
                            break;  
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// 设置层级
        /// </summary>
        /// <param name="go"></param>
        /// <param name="sortingOrder"></param>
        public static void SetGameObjectLayer(GameObject go, string sortingLayerName, int sortingOrder)
        {
            // Inactive children are included. The sorting layer name is replaced, but sortingOrder
            // is added to each existing order, so a canvas at 5 ends at 15 with sortingOrder 10.
            // Calling this twice adds the offset twice.
            var canvasList = go.GetComponentsInChildren<Canvas>(true);
            foreach (Canvas canvas in canvasList)
            {
                canvas.sortingLayerName = sortingLayerName;
                canvas.sortingOrder += sortingOrder;
            }
                
            var rendererList = go.GetComponentsInChildren<Renderer>(true);
            foreach (Renderer renderer in rendererList)
            {
                renderer.sortingLayerName = sortingLayerName;
                renderer.sortingOrder += sortingOrder;
            }

            
        }
        
        /// <summary>
        /// 设置物体层级
        /// </summary>
        /// <param name="go"></param>
        /// <param name="layerName"></param>
        public static void SetGameObjectLayer(GameObject go,string layerName)
        {
            // Sets the named layer on go and every descendant, inactive ones included.
            var list = go.GetComponentsInChildren<Transform>(true);
            foreach (var tra in list)
            {
                tra.gameObject.layer = LayerMask.NameToLayer(layerName); ;
            }
        }

        public static int GetMiddleValue(int lower, int upper)
        {
            // Midpoint rounded up: 3 and 6 give (9 + 1) >> 1 = 5, and 4 and 6 also give 5. The sum
            // must fit in an int.
            return GetHalfAndRoundUp(lower + upper);
        }

        public static int GetHalfAndRoundUp(int num)
        {
            // Because the arithmetic shift floors, (num + 1) >> 1 equals num / 2 rounded toward
            // positive infinity: 7 gives 4 and -3 gives -1.
            return (num + 1) >> 1;
        }

        /// <summary>
        /// 活动剩余时间按天数或小时数显示
        /// </summary>
        /// <param name="label"></param>
        /// <param name="leftTime">剩余时间秒为单位</param>
        /// <param name="desStr">剩余时间描述</param>
        /// <returns></returns>
        public static IEnumerator IELeftTimeCountdown(Text label, long leftTime, string desStr = "",string colorStr = "")
        {

            // Coroutine that updates label once per unit step rather than every second. It shows
            // the remaining count of the largest unit plus one, waits a whole unit, then subtracts
            // it. For 90000 seconds it shows 2 days, waits 86400, then shows 2 hours for the
            // remaining 3600.
            int dayS = 86400;
            int hourS = 3600;
            int minS = 60;
            while (leftTime > 0)
            {
                if (leftTime >= dayS)
                {
                    // With colorStr, the number is wrapped in a rich-text color tag; colorStr is a
                    // hex value without the leading '#', which the format adds.
                    if (string.IsNullOrEmpty(colorStr)) 
                    {
                        label.text = string.Format("{0}{1}天", desStr, leftTime / dayS + 1);
                    }
                    else
                    {
                        label.text = String.Format("{0}<color=#{1}>{2}</color>天", desStr,colorStr,leftTime / dayS + 1);
                    }
                    yield return WaitForTimeMgr.Instance.GetWaitForSeconds(dayS);
                    leftTime -= dayS;
                }
                else if (leftTime >= hourS)
                {
                    if (string.IsNullOrEmpty(colorStr))
                    {
                        label.text = string.Format("{0}{1}小时", desStr, leftTime / hourS + 1);
                    }
                    else
                    {
                        label.text = String.Format("{0}<color=#{1}>{2}</color>小时", desStr,colorStr,leftTime / hourS + 1);
                    }
                    yield return WaitForTimeMgr.Instance.GetWaitForSeconds(hourS);
                    leftTime -= hourS;
                }
                else if (leftTime >= minS)
                {
                    if (string.IsNullOrEmpty(colorStr)) 
                    {
                        label.text = string.Format("{0}{1}分钟", desStr, leftTime / minS + 1);
                    }
                    else
                    {
                        label.text = String.Format("{0}<color=#{1}>{2}</color>分钟", desStr,colorStr,leftTime / minS + 1);
                    }
                    yield return WaitForTimeMgr.Instance.GetWaitForSeconds(minS);
                    leftTime -= minS;
                }
                else
                {
                    // Under a minute it shows 1 minute, waits exactly the remaining seconds, and
                    // marks the end by setting leftTime to -1.
                    if (string.IsNullOrEmpty(colorStr)) 
                    {
                        label.text = desStr + "1分钟";
                    }
                    else
                    {
                        label.text = desStr + "<color=#" +colorStr  + ">1</color>分钟";
                    }
                    yield return WaitForTimeMgr.Instance.GetWaitForSeconds(leftTime);
                    leftTime = -1;
                    label.text = desStr + "已结束";
                }
            }

            // Also reached at once when leftTime starts at zero or below, so the label shows the
            // ended text without any wait.
            label.text = desStr + "已结束";
        }

        /// <summary>
        /// 倒计时
        /// </summary>
        /// <param name="label"></param>
        /// <param name="leftTime"></param>
        /// <param name="desStr"></param>
        /// <param name="callBack"></param>
        /// <returns></returns>
        public static IEnumerator CountDown(Text label, int leftTime, string desStr = "", Action callBack = null)
        {
            // Shows t from leftTime down to 1, one second apart, through
            // GameUtils.GetLastTimeStrFor2Unit, then shows 0 and calls callBack. A leftTime of
            // zero or less skips the loop and finishes at once.
            for (int t = leftTime, i = 0; i < leftTime; t--, i++)
            {
                label.text = string.Format("{0}{1}", desStr, GameUtils.GetLastTimeStrFor2Unit(t, false));
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1);
            }

            label.text = string.Format("{0}{1}", desStr, GameUtils.GetLastTimeStrFor2Unit(0, false));
            if (callBack != null)
            {
                callBack();
            }
        }

        /// <summary>
        /// 是否同一天
        /// </summary>
        public static bool IsSameDay(long timeStamp)
        {
            var target = timeStamp;

            // Both sides are compared as local calendar dates.
            var now = DateTimeOffset.UtcNow;
            // The current time is truncated to whole seconds in the same way as the target, and
            // both are converted to local DateTime, so timeStamp is read as Unix seconds.
            var now2 = DateTimeOffset.FromUnixTimeSeconds(now.ToUnixTimeSeconds());
            var now3 = now2.LocalDateTime;

            var target2 = DateTimeOffset.FromUnixTimeSeconds(target);
            var target3 = target2.LocalDateTime;

            return now3.Date == target3.Date;
        }

        public static void SetHeadAvatar(URLRawImage urlRawImage, string url, string itemId,
            float scale = 1f, bool isPlaySpecial = true, Action<string> callBack = null, bool isResident = false)
        {
            // Prefers a prefab from the item's prefabPath, then its imagePath through
            // LoadRawImage, then url. callBack receives prefabPath in the first case and an empty
            // string in the url case, and is not called in the image case.
            if (urlRawImage == null)
            {
                return;
            }
            // Old children are destroyed first, so a previous prefab avatar does not stay under
            // the new one.
            DestroyAllChild(urlRawImage.transform);
            if (!string.IsNullOrEmpty(itemId)
                && ConfigFormMgr.Instance.TryGetString("item", out string prefabPath, itemId, "prefabPath"))
            {
                urlRawImage.ClearImgUrl();
                LoadPrefab(urlRawImage.transform, prefabPath, ob =>
                 {
                     // The avatar is scaled by scale, and every Canvas inside it is set one above
                     // the parent UICanvas's MaxLayer, so it draws over that canvas's other
                     // content. With no UICanvas above it, sorting is left alone.
                     ob.transform.localScale = Vector3.one * scale;
                     var uiCanvas = ob.GetComponentInParent<UICanvas>(true);
                     if (uiCanvas != null)
                     {
                         var canvasArr = ob.GetComponentsInChildren<Canvas>(true);
                         foreach (var canvasIt in canvasArr)
                         {
                             canvasIt.sortingOrder = uiCanvas.MaxLayer + 1;
                         }
                     }

                     // DynamicHeadController is optional; the null-conditional skips the call when
                     // the prefab does not have one.
                     ob.GetComponent<DynamicHeadController>()?.IsPlaySpecial(isPlaySpecial);
                     if (callBack != null)
                     {
                         callBack(prefabPath);
                     }
                 }, isResident);
            }
            else if (ConfigFormMgr.Instance.TryGetString("item", out string imagePath, itemId, "imagePath"))
            {
                urlRawImage.ClearImgUrl();
                LoadRawImage(urlRawImage.GetComponent<RawImage>(), imagePath, isResident:isResident);
            }
            else
            {
                urlRawImage.ImgUrl = url;
                if (callBack != null)
                {
                    callBack("");
                }
            }
        }

        /// <summary>
        /// Makes the same three-way choice as the URLRawImage overload, with both the image path
        /// and url going to MImage.SetSprite. Existing children are not destroyed in this overload.
        /// </summary>
        public static void SetHeadAvatar(MImage mImage, string url, string itemId,
           float scale = 1f, bool isPlaySpecial = true, Action<string> callBack = null, bool isResident = false)
        {
            if (mImage == null)
            {
                return;
            }

            if (!string.IsNullOrEmpty(itemId)
                && ConfigFormMgr.Instance.TryGetString("item", out string prefabPath, itemId, "prefabPath"))
            {
                mImage.Clear();
                LoadPrefab(mImage.transform, prefabPath, ob =>
                {
                    ob.transform.localScale = Vector3.one * scale;
                    var uiCanvas = ob.GetComponentInParent<UICanvas>(true);
                    if (uiCanvas != null)
                    {
                        var canvasArr = ob.GetComponentsInChildren<Canvas>(true);
                        foreach (var canvasIt in canvasArr)
                        {
                            canvasIt.sortingOrder = uiCanvas.MaxLayer + 1;
                        }
                    }
                    ob.GetComponent<DynamicHeadController>()?.IsPlaySpecial(isPlaySpecial);
                    if (callBack != null)
                    {
                        callBack(prefabPath);
                    }
                }, isResident);
            }
            else if (ConfigFormMgr.Instance.TryGetString("item", out string imagePath, itemId, "imagePath"))
            {
                mImage.SetSprite(imagePath);
            }
            else
            {
                mImage.SetSprite(url);
                if (callBack != null)
                {
                    callBack("");
                }
            }
        }

        public static void SetHeadAvatar(Image image, string config, string itemId, float scale = 1f,
            ImageSizeType setNativeSize = ImageSizeType.None, Action<GameObject> callBack = null,
            bool isResident = false)
        {
            // Follows the same prefab-first logic as LoadImageOrPrefabByItemId, with the prefab
            // scaled by scale and its canvases set one above the parent UICanvas's MaxLayer.
            // callBack always receives null, even in the prefab case.
            if (string.IsNullOrEmpty(itemId) || image == null)
            {
                return;
            }

            if (ConfigFormMgr.Instance.TryGetConfigItem(config, out var configItem, itemId))
            {
                //优先加载预制体
                var path = "";
                DestroyAllChild(image.transform);
                if (configItem.TryGetString(out path, "prefabPath"))
                {
                    image.sprite = null;
                    image.color = Color.clear;
                    LoadPrefab(image.transform, path, ob =>
                    {
                        ob.transform.localScale = Vector3.one * scale;
                        var uiCanvas = ob.GetComponentInParent<UICanvas>(true);
                        if (uiCanvas != null)
                        {
                            var canvasArr = ob.GetComponentsInChildren<Canvas>(true);
                            foreach (var canvasIt in canvasArr)
                            {
                                canvasIt.sortingOrder = uiCanvas.MaxLayer + 1;
                            }
                        }
                        callBack?.Invoke(null);
                    }, isResident);
                }
                else if (configItem.TryGetString(out path, "imagePath"))
                {
                    LoadImage(image, path, setNativeSize, () => { callBack?.Invoke(null); }, isResident);
                }
            }
        }

        /// <summary>
        /// 判断界面是否超出屏幕外
        /// </summary>
        /// <param name="targetRect"></param>
        /// <returns></returns>
        public static OutOfScreenDirection IsPartiallyOffScreen(RectTransform targetRect)
        {
            // Projects each world-space corner through the UI camera and ORs in a flag for each
            // screen edge it lies past, so a rect crossing both the right and top edges returns
            // Right | Top. None means all four corners are on screen, edges included.
            Vector3[] corners = new Vector3[4];
            targetRect.GetWorldCorners(corners);

            OutOfScreenDirection offScreenDirection = OutOfScreenDirection.None;
            foreach (var tempCorner in corners)
            {
                Vector3 screenPoint = DDZUIMgr.Instance.uicamera.WorldToScreenPoint(tempCorner);
                if (screenPoint.x < 0)
                {
                    offScreenDirection |= OutOfScreenDirection.Left;
                }
                else if (screenPoint.x > Screen.width)
                {
                    offScreenDirection |= OutOfScreenDirection.Right;
                }

                if (screenPoint.y < 0)
                {
                    offScreenDirection |= OutOfScreenDirection.Bottom;
                }
                else if (screenPoint.y > Screen.height)
                {
                    offScreenDirection |= OutOfScreenDirection.Top;
                }
            }

            return offScreenDirection;
        }

        /// <summary>
        /// 判断界面是否至少有个角在屏幕内
        /// </summary>
        /// <param name="targetRect"></param>
        /// <returns></returns>
        public static bool IsInScreen(RectTransform targetRect)
        {
            // Returns true as soon as one corner projects inside the screen, edges included. A
            // rect that covers the whole screen with all four corners outside still returns false.
            Vector3[] corners = new Vector3[4];
            targetRect.GetWorldCorners(corners);

            foreach (var tempCorner in corners)
            {
                Vector3 screenPoint = DDZUIMgr.Instance.uicamera.WorldToScreenPoint(tempCorner);
                if (screenPoint.x >= 0 && screenPoint.x <= Screen.width
                    && screenPoint.y >= 0 && screenPoint.y <= Screen.height)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 悟空气泡ID
        /// </summary>
        public static void ResetBubble(RectTransform bubble, Vector3 pos,string itemId = "", long itemCount = 1)
        {
            // Does nothing when bubble has no UIRuntimeComponents.
            if (bubble.TryGetComponent<UIRuntimeComponents>(out var runtimeComponents))
            {
                // After Reset, six successive CurrentObject calls are cast to description text,
                // name text, child rect, parent rect, background image and icon image, in that
                // order. If the registered order differs, the as casts yield null.
                runtimeComponents.Reset();
                var desText = runtimeComponents.CurrentObject() as Text;
                var nameText = runtimeComponents.CurrentObject() as Text;
                var childRt = runtimeComponents.CurrentObject() as RectTransform;
                var parentRt = runtimeComponents.CurrentObject() as RectTransform;
                var bgImg = runtimeComponents.CurrentObject() as Image;
                var iconImg = runtimeComponents.CurrentObject() as Image;

                // Both scales are reset to one before the off-screen test, so a flip from a
                // previous call does not affect the measurement.
                childRt.localScale = Vector3.one;
                parentRt.localScale = Vector3.one;
                bubble.gameObject.SetActiveEx(true);
                bubble.position = pos;

                if (!string.IsNullOrEmpty(itemId))
                {
                    // The icon, quality background, name and description all come from the "item"
                    // config. With an empty itemId, the texts and images keep whatever they
                    // already held.
                    GameCommon.LoadImageByItemId(iconImg,"item", itemId, "imagePath");
                    GameCommon.LoadItemQualityBgByItemId(bgImg,itemId,itemCount);
                    if (ConfigFormMgr.Instance.TryGetConfigItem("item", out var configItem, itemId))
                    {
                        //名字
                        if (configItem.TryGetString(out var name, "name"))
                        {
                            nameText.text = name;
                        }
                        //描述
                        if (configItem.TryGetString(out var desc, "desc"))
                        {
                            desText.text = desc;
                        }
                    }
                }
            
                // Flips the bubble according to the edge it crosses: top or bottom alone mirrors
                // Y, left or right alone mirrors X, and a diagonal direction mirrors both.
                // Overflow on both top and bottom, with or without left, leaves the bubble as is,
                // and any combination not listed also keeps a scale of one.
                switch (GameCommon.IsPartiallyOffScreen(parentRt))
                {
                    case OutOfScreenDirection.None:
                    case OutOfScreenDirection.Top | OutOfScreenDirection.Bottom:
                    case OutOfScreenDirection.Top | OutOfScreenDirection.Bottom | OutOfScreenDirection.Left:
                        break;
                    case OutOfScreenDirection.Top:
                    case OutOfScreenDirection.Bottom:
                        // The child is flipped together with the parent. If it sits under
                        // parentRt, the two flips cancel for it, and its content keeps its normal
                        // orientation.
                        parentRt.localScale = new Vector3(1,-1,1);
                        childRt.localScale = new Vector3(1,-1,1);    
                        break;
                    case OutOfScreenDirection.Left:
                    case OutOfScreenDirection.Right:
                        parentRt.localScale = new Vector3(-1,1,1);
                        childRt.localScale = new Vector3(-1,1,1);
                        break;
                    case OutOfScreenDirection.TopLeft:
                    case OutOfScreenDirection.BottomLeft:
                    case OutOfScreenDirection.TopRight:
                    case OutOfScreenDirection.BottomRight:
                        parentRt.localScale = new Vector3(-1,-1,1);
                        childRt.localScale = new Vector3(-1,-1,1);
                        break;
                }   
            }
        }
        /// <summary>
        /// 悟空气泡 有图片路径的
        /// </summary>
        public static void ResetBubble(RectTransform bubble, Vector3 pos,string des,string iconName,string imgPath)
        {
            // Uses the same layout and flipping as the itemId overload, but the texts and icon
            // come from the arguments and the background is always the "d" quality image. The
            // content is set only when imgPath is not empty.
            if (bubble.TryGetComponent<UIRuntimeComponents>(out var runtimeComponents))
            {
                runtimeComponents.Reset();
                var desText = runtimeComponents.CurrentObject() as Text;
                var nameText = runtimeComponents.CurrentObject() as Text;
                var childRt = runtimeComponents.CurrentObject() as RectTransform;
                var parentRt = runtimeComponents.CurrentObject() as RectTransform;
                var bgImg = runtimeComponents.CurrentObject() as Image;
                var iconImg = runtimeComponents.CurrentObject() as Image;
    
                childRt.localScale = Vector3.one;
                parentRt.localScale = Vector3.one;
                bubble.gameObject.SetActiveEx(true);
                bubble.position = pos;

                if (!string.IsNullOrEmpty(imgPath))
                {
                    desText.text = des;
                    nameText.text = iconName;
                    GameCommon.LoadImage(iconImg, imgPath,ImageSizeType.NativeSizeScale);
                    GameCommon.LoadImage(bgImg, string.Format(QualityPath, "d"));
                }
            
                switch (GameCommon.IsPartiallyOffScreen(parentRt))
                {
                    case OutOfScreenDirection.None:
                    case OutOfScreenDirection.Top | OutOfScreenDirection.Bottom:
                    case OutOfScreenDirection.Top | OutOfScreenDirection.Bottom | OutOfScreenDirection.Left:
                        break;
                    case OutOfScreenDirection.Top:
                    case OutOfScreenDirection.Bottom:
                        parentRt.localScale = new Vector3(1,-1,1);
                        childRt.localScale = new Vector3(1,-1,1);        
                        break;
                    case OutOfScreenDirection.Left:
                    case OutOfScreenDirection.Right:
                        parentRt.localScale = new Vector3(-1,1,1);
                        childRt.localScale = new Vector3(-1,1,1);
                        break;
                    case OutOfScreenDirection.TopLeft:
                    case OutOfScreenDirection.BottomLeft:
                    case OutOfScreenDirection.TopRight:
                    case OutOfScreenDirection.BottomRight:
                        parentRt.localScale = new Vector3(-1,-1,1);
                        childRt.localScale = new Vector3(-1,-1,1);
                        break;
                }  
            }
        }

        /// <summary>
        /// 播放视频
        /// </summary>
        /// <param name="path"></param>
        public static void PlayVideoByPath(string path)
        {
            // The path is handed to the video view once the window opens.
            UI.DDZUIMgr.Instance.OpenWindow<UI.UIVideoView>((v) =>
            {
                (v as UI.UIVideoView).SetData(path);
            });
            
        }

        /// <summary>
        /// 通过roleItemId CG播放视频
        /// </summary>
        /// <param name="roleItemId"></param>
        public static void PlayVideoByRoleItemId(string roleItemId)
        {
            // Plays the role's "cg" entry from the role config; a role without that entry opens
            // nothing.
            if (ConfigFormMgr.Instance.TryGetString("role", out var cg, roleItemId,
                "cg"))
            {
                UI.DDZUIMgr.Instance.OpenWindow<UI.UIVideoView>((v) =>
                {
                    (v as UI.UIVideoView).SetData(cg);
                });
            }
        }

        /// <summary>
        /// 观赛界面显示角色详情（人物扭蛋开功能的入口）
        /// </summary>
        /// <param name="roleItemId"></param>
        public static void ShowRoleDetailView(string roleItemId)
        {
            // Only sends a base-info request for the role through UIRoleDetailMgr; nothing is
            // opened here directly.
            UIRoleDetailMgr.Instance.SendReqBaseInfo(roleItemId);
        }

        /// <summary>
        /// 通过角色id设置3d场景和背景
        /// </summary>
        /// <param name="roleItemId"></param>
        public static void ChangeStageAndBGByRoleItemId(string roleItemId)
        {
            // sceneAct must be a string array of exactly two entries, the stage name first and the
            // background second; otherwise neither is changed.
            if (ConfigFormMgr.Instance.TryGetObject("role", out string[] actArr, roleItemId,
                "sceneAct") && actArr.Length == 2)
            {
                Singleton<DDZ3DMgr>.Instance.ChangeStage(actArr[0]);
                Singleton<DDZ3DMgr>.Instance.ChangeBG(actArr[1]);
            }
        }

        /// <summary>
        /// 从dz_item表里itemId转成dz_role表里的kindId
        /// </summary>
        /// <param name="itemId"></param>
        /// <returns></returns>
        public static int GetRoleKindIdFromItemId(string itemId)
        {
            int kindId = 0;
            if (!string.IsNullOrEmpty(itemId))
            {
                // Takes the part after the first colon, so "item:12345" gives 12345. An id without
                // a colon, or with a non-numeric part, throws from the index or from int.Parse. A
                // null or empty id gives 0.
                kindId = int.Parse(itemId.Split(':')[1]);
            }
            return kindId;
        }
        /// <summary>
        /// 根据当前Layer下播放状态获取播放时间长度
        /// </summary>
        /// <param name="animator"></param>
        /// <returns></returns>
        public static float GetAnimationTime(Animator animator)
        {
            // Reads only the length, in seconds, of layer 0's current state. An animator without
            // layers returns 0.
            if (animator.layerCount <= 0)
            {
                return 0.0F;
            }
            return animator.GetCurrentAnimatorStateInfo(0).length;
        }
    }
}
