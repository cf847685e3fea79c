/*
 * Runs the landlord AI for a two-player card endgame, either by walking a stored tree of
 * precomputed replies or by starting a MinMaxEngine search on a background task. Level data
 * arrives as a substitution-compressed JSON string from the server (LoadDataStr) or as a binary
 * file (LoadData, LoadLiveData), is checked against the current hands and stored in
 * precomputeData. aiPreResultHead is the shared cursor into that tree. Each player play moves it
 * one level down in TryGetPrecomputeData, and a miss drops it to null for the rest of the game.
 * Tool methods build the tree offline by recursive search and save it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine;
using LitJson;
using UnityEngine.Networking;
using DDZ.Bridge;
using System.Threading.Tasks;
using System.Linq;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

namespace DDZ.EndGame
{
    public class EndGameAI
    {
        /// <summary>
        /// Stored as an int in AIPreResult.outstate and cast back, so the declaration order (Out 0,
        /// Pass 1, CantAfford 2) must stay fixed.
        /// </summary>
        public enum AIResultState
        {
            Out,
            Pass,
            CantAfford,
        }

        /// <summary>
        /// Result handed to the callback of CalCulateCanJu; choises, rates and values are parallel
        /// arrays, one entry per child of the search root.
        /// </summary>
        public class AIResult
        {
            /// <summary> ai出牌动作状态 </summary>
            public AIResultState state;
            /// <summary> ai出牌 </summary>
            public List<int> outcards;
            /// <summary> ---以下为调试信息，正常游戏不使用--- </summary>
            /// <summary> 地主是否胜利 </summary>
            public bool isAIWin;
            /// <summary> 胜率 </summary>
            public float[] rates;
            /// <summary> 选择 </summary>
            public int[][] choises;
            /// <summary> 选择输赢 </summary>
            public int[] values;
            public override string ToString()
            {
                // outcards is converted back to base codes for display, whereas choises already
                // hold base codes and are printed directly.
                string ret = string.Format("出牌:{0} 必胜:{1}\n", outcards.Count == 0 ? "Pass" : EndGameCardHelper.ConvertBaseToString(EndGameCardHelper.ConvertToBase(outcards)), isAIWin);
                for (int i = 0; i < choises.Length; i++)
                {
                    // A choice counts as a sure win only when its value equals 1.
                    ret += string.Format("  -选择:{0} 必胜:{1} 胜率:{2}%\n", choises[i].Length == 0 ? "Pass" : EndGameCardHelper.ConvertBaseToString(choises[i].ToList()), values[i].Equals(1), (rates[i] * 100).ToString("0.00"));
                }
                return ret;
            }
        }
        /// <summary>
        /// 序列化本地文件结构
        /// </summary>
        [Serializable]
        public class AIPreData
        {
            /// <summary> 关卡ID </summary>
            public int LevelId;
            /// <summary> 计算结果树 </summary>
            public AIPreResult result;
            /// <summary> 用于校验预计算数据是否是由当前关卡数据计算而来 </summary>
            public int CheckSum;
            /// <summary> 预计算数据版本 </summary>
            public string Version;
            /// <summary> 玩家初始手牌 </summary>
            public int[] playerInitCards;
            /// <summary> 地主初始手牌 </summary>
            public int[] aiInitCards;
            /// <summary> 预计算难度 </summary>
            public float difficulty;
        }

        /// <summary>
        /// 服务端返回给客户端的格式定义
        /// </summary>
        public class ServerPreData
        {
            /// <summary> 压缩码 </summary>
            public string[] codes;
            /// <summary> 压缩数据 </summary>
            public string encodestr;
            /// <summary> 解码实际数据 AIPreData.json </summary>
            public string Decode()
            {
                // Expands the substitution keys in encodestr using the codes sent with it; the
                // result is the JSON text of an AIPreData.
                return HuffManDecode(encodestr, codes);
            }
        }

        /// <summary>
        /// Both this attribute and the one on AIPreData are needed because BinaryFormatter
        /// serializes the whole nested tree.
        /// </summary>
        [Serializable]
        public class AIPreResult
        {
            /// <summary>
            /// The player's play that leads to this node; TryGetPrecomputeData matches it element
            /// by element, so order matters.
            /// </summary>
            public int[] curCards;
            /// <summary>
            /// The AI's reply to curCards, in base codes; empty means the AI passes or cannot beat
            /// it.
            /// </summary>
            public int[] outCards;
            public int value;// -1,0,1
            /// <summary>
            /// An AIResultState value stored as an int.
            /// </summary>
            public int outstate;
            /// <summary>
            /// Defaults to an empty array so leaf and root loops never see null.
            /// </summary>
            public AIPreResult[] children = new AIPreResult[] { };
        }

        //当前关卡id,小于0表示预计算难以求解
        public static int LevelId = -1;
        //当前对局步数,玩家每次出牌+1
        public static int Step = -1;
        //预计算树当前指向
        public static AIPreResult aiPreResultHead = null;

        /// 预计算数据<LevelId,计算结果树>
        public static Dictionary<int, AIPreResult> precomputeData = new Dictionary<int, AIPreResult>();

        /// 当前局计算结果
        public static AIPreResult bestChoise = null;

        /// 持久化文件目录
        public static string persistentDataPath = Application.persistentDataPath;
        /// StreamingAssets目录
        public static string streamingAssetsPath = Application.streamingAssetsPath;

        // 服务端使用
        private static string[] HuffManCodeKeys = new string[] { "!", "@", "#", "-", "%", "^", "&", "*", "+", "`", ";", "?", ">", "<" };

        /// <summary> 初始化关卡 </summary>
        /// <param name="levelid">关卡id</param>
        public static void InitLevel(int levelid)
        {
            // LevelId picks the file names used by LoadData and LoadLiveData and the key in
            // precomputeData, so this must run before either load.
            LevelId = levelid;
        }

        /// <summary> 玩家出牌更新残局数据 </summary>
        /// <param name="step">玩家出牌步数+1</param>
        /// <param name="outcards">ParseResult除重复之后的结果</param>
        public static void SetPlayerStep(int step, List<int> outcards)
        {
            // Only Step changes here; the precompute cursor moves in TryGetPrecomputeData instead.
            Step = step;
        }


        /// <summary> 从服务器加载残局预计算数据 </summary>
        /// <param name="jsonstr">服务端保存的文件原文件</param>
        public static IEnumerator LoadDataStr(string jsonstr)
        {
            // Waits one frame, then does all parsing synchronously within the same resume.
            yield return null;
            try
            {
                ///解密
                ServerPreData serverPreData = JsonMapper.ToObject<ServerPreData>(jsonstr);
                string decodestr = serverPreData.Decode();
                AIPreData aiPreData = JsonMapper.ToObject<AIPreData>(decodestr);
                // Initial hands are stored sorted so the saved file matches what LoadData later
                // rebuilds.
                List<int> playercards = aiPreData.playerInitCards.ToList(); playercards.Sort();
                List<int> aicards = aiPreData.aiInitCards.ToList(); aicards.Sort();
                aiPreData.playerInitCards = playercards.ToArray();
                aiPreData.aiInitCards = aicards.ToArray();
                EndGameCardHelper.LogList("playerCards", playercards);
                EndGameCardHelper.LogList("aiCards", aicards);
                ///计算数据和校验码
                List<int> baseplayercards = EndGameCardHelper.ConvertToBase(playercards);
                List<int> baseaicards = EndGameCardHelper.ConvertToBase(aicards);
                baseplayercards.Sort(); baseaicards.Sort();
                // The checksum is always recomputed here from sorted base hands, so any value sent
                // by the server is replaced before saving.
                aiPreData.CheckSum = EndGameCardHelper.GetHashCode(baseplayercards, baseaicards);

                // LevelId comes from the data itself and replaces whatever InitLevel set.
                LevelId = aiPreData.LevelId;
                string version = aiPreData.Version == null ? "1.0" : aiPreData.Version;
                Debug.Log("已从服务器加载残局" + LevelId + "预计算数据,版本:" + version);

                // The new tree replaces any earlier one for this level, and the cursor restarts at
                // its root.
                precomputeData[LevelId] = aiPreData.result;
                aiPreResultHead = precomputeData[LevelId];
                ///保存
                FindBestChoise();
                // Saved under persistentDataPath, where LoadData looks first on later runs.
                SaveSerializeData<AIPreData>("/EndGame/predata_" + aiPreData.LevelId + ".bin", aiPreData);
            }
            catch (Exception)
            {
                // Any failure in parsing, decoding or saving lands here; the whole input string is
                // logged.
                Debug.LogError(string.Format("关卡{0}数据格式错误", jsonstr));
            }
        }

        /// <summary> 从本地加载残局预计算数据 </summary>
        /// <param name="playercards">玩家手牌(当前游戏开始时)用于校验数据</param>
        /// <param name="aicards">地主手牌(当前游戏开始时)用于校验数据</param>
        public static IEnumerator LoadData(List<int> playercards, List<int> aicards)
        {
            // Relative path; LoadSerializeDataIE tries persistentDataPath first and then
            // streamingAssetsPath.
            string path = "/EndGame/predata_" + LevelId + ".bin";
            yield return LoadSerializeDataIE<AIPreData>(path, (predata) =>
            {
                if (predata != null)
                {
                    // Builds the checksum the same way LoadDataStr and GenerateLevelPreData do,
                    // from sorted base codes, so equal hands give equal values.
                    List<int> tmpplayercards = EndGameCardHelper.ConvertToBase(playercards);
                    List<int> tmpaicards = EndGameCardHelper.ConvertToBase(aicards);
                    tmpplayercards.Sort(); tmpaicards.Sort();
                    int tmpHashCode = EndGameCardHelper.GetHashCode(tmpplayercards, tmpaicards);
                    if (!tmpHashCode.Equals(predata.CheckSum))
                    {
                        Debug.Log("残局" + LevelId + "数据CheckSum不一致,已忽略预计算数据");
                        Debug.Log(string.Format("预计算数据:CheckSum:{2},玩家:[{0}],地主:[{1}]", string.Join(",", EndGameCardHelper.ConvertToBase(predata.playerInitCards.ToList())), string.Join(",", EndGameCardHelper.ConvertToBase(predata.aiInitCards.ToList())), predata.CheckSum));
                        Debug.Log(string.Format("服务器数据:CheckSum:{2},玩家:[{0}],地主:[{1}]", string.Join(",", tmpplayercards), string.Join(",", tmpaicards), tmpHashCode));
                        // On a mismatch the level maps to null, which leaves the cursor null and
                        // makes every turn fall back to the live search.
                        precomputeData[LevelId] = null;
                        return;
                    }
                    precomputeData[LevelId] = predata.result;
                    Debug.Log("已从本地加载残局" + LevelId + "预计算数据");
                }
                else
                {
                    precomputeData[LevelId] = null;
                    Debug.Log("残局" + LevelId + "预计算数据解析失败");
                }
            });
            // Runs after the callback has written precomputeData[LevelId], so the key exists on
            // both the success and failure paths.
            aiPreResultHead = precomputeData[LevelId];
            FindBestChoise();
        }

        public static IEnumerator LoadLiveData(List<int> playercards, List<int> aicards)
        {
            // Same flow as LoadData but reads the predata_live_ file of the level.
            string path = "/EndGame/predata_live_" + LevelId + ".bin";
            yield return LoadSerializeDataIE<AIPreData>(path, (predata) =>
            {
                if (predata != null)
                {
                    List<int> tmpplayercards = EndGameCardHelper.ConvertToBase(playercards);
                    List<int> tmpaicards = EndGameCardHelper.ConvertToBase(aicards);
                    tmpplayercards.Sort();
                    tmpaicards.Sort();
                    int tmpHashCode = EndGameCardHelper.GetHashCode(tmpplayercards, tmpaicards);
                    if (!tmpHashCode.Equals(predata.CheckSum))
                    {
                        Debug.Log("残局" + LevelId + "数据CheckSum不一致,已忽略预计算数据");
                        Debug.Log(string.Format("预计算数据:CheckSum:{2},玩家:[{0}],地主:[{1}]", string.Join(",", EndGameCardHelper.ConvertToBase(predata.playerInitCards.ToList())), string.Join(",", EndGameCardHelper.ConvertToBase(predata.aiInitCards.ToList())), predata.CheckSum));
                        Debug.Log(string.Format("服务器数据:CheckSum:{2},玩家:[{0}],地主:[{1}]", string.Join(",", tmpplayercards), string.Join(",", tmpaicards), tmpHashCode));
                        precomputeData[LevelId] = null;
                        return;
                    }
                    precomputeData[LevelId] = predata.result;
                    Debug.Log("已从本地加载残局" + LevelId + "预计算数据");
                }
                else
                {
                    precomputeData[LevelId] = null;
                    Debug.Log("残局" + LevelId + "预计算数据解析失败");
                }
            });
            // Resets the cursor to the root of the loaded tree, or to null if loading failed.
            aiPreResultHead = precomputeData[LevelId];
            FindBestChoise();
        }

        /// <summary> 计算局面最佳出牌，此方法已废弃 </summary>
        public static void FindBestChoise()
        {
        }

        /// <summary> 尝试查找已存储的计算结果(玩家出牌后AI的选择) </summary>
        /// <param name="outcards">玩家出牌结果</param>
        public static AIPreResult TryGetPrecomputeData(List<int> outcards)
        {
            // With no cursor, precomputed data stays unused until a load sets it again.
            if (aiPreResultHead == null)
                return null;
            int[] outcardsarray = outcards.ToArray();
            AIPreResult oldpre = aiPreResultHead;
            // Cleared before the search, so a play with no matching child leaves the cursor null
            // and later lookups in this game return null.
            aiPreResultHead = null;
            foreach (var item in oldpre.children)
            {
                // Example: if the player plays base cards [3,3] and a child has curCards [3,3],
                // that child becomes the head and its outCards are the AI reply.
                if (isEqualList(item.curCards, outcardsarray))
                {
                    ///高速查找结果 预计算树每层递减
                    aiPreResultHead = item;
                    break;
                }
            }
            if (aiPreResultHead == null)
                return null;
            return aiPreResultHead;
        }
        /// <summary>
        /// Order-sensitive equality of two int arrays; both must use the same card ordering.
        /// </summary>
        private static bool isEqualList(int[] a, int[] b)
        {
            if (a.Length != b.Length)
                return false;
            for (int i = 0; i < a.Length; i++)
            {
                if (a[i] != b[i])
                    return false;
            }
            return true;
        }

        /// <summary> 计算牌面 </summary>
        public static void CalCulateCanJu(List<int> playerCards, List<int> AICards, List<int> outCards, Action<AIResult> callback, bool usePreData = true)
        {
            Debug.Log("计算参数");
            EndGameCardHelper.LogList("playerCards", playerCards);
            EndGameCardHelper.LogList("AICards", AICards);
            EndGameCardHelper.LogList("outCards", outCards);
            // Hands and play are moved to base codes and sorted before both the tree lookup and
            // the search.
            List<int> nplayercards = EndGameCardHelper.ConvertToBase(playerCards);
            List<int> naicards = EndGameCardHelper.ConvertToBase(AICards);
            List<int> noutcards = EndGameCardHelper.ConvertToBase(outCards);
            nplayercards.Sort();
            naicards.Sort();
            noutcards.Sort();
            EndGameCardHelper.LogList("nplayercards", nplayercards);
            EndGameCardHelper.LogList("naicards", naicards);
            EndGameCardHelper.LogList("noutcards", noutcards);
            /// 尝试使用预计算数据
            if (usePreData)
            {
                // Moves the shared cursor even when it finds nothing, so this must be called
                // exactly once per player play.
                AIPreResult aiPreResult = TryGetPrecomputeData(noutcards);
                if (aiPreResult != null)
                {
                    AIResult r = new AIResult();
                    r.state = (AIResultState)aiPreResult.outstate;
                    r.outcards = aiPreResult.outCards.ToList();
                    MinMaxNode minMaxNode = new MinMaxNode();
                    minMaxNode.cards = aiPreResult.outCards.ToList();
                    // total is set to 1 so ParseResult maps the stored cards rather than reporting
                    // CantAfford; an empty stored list becomes Pass. The node has no children, so
                    // the win-rate arrays come out empty.
                    minMaxNode.total = 1;
                    minMaxNode.value = aiPreResult.value;
                    ParseResult(minMaxNode, playerCards, AICards, outCards, callback);
                    return;
                }
            }
            Debug.Log("尝试开始异步计算");
            Stopwatch watch = Stopwatch.StartNew();
            // Cleared before every run so a stop request from an earlier search does not end this
            // one at once.
            MinMaxEngine.forceStop = false;
            MinMaxEngine.ResetCount(); // 这里用静态变量，目的作用是重置追踪计数状态为0
            // 计算有输赢结果
            Task<MinMaxNode> task = Task.Run<MinMaxNode>(() =>
            {
                // The search runs on a thread-pool thread; the AI hand is passed first, the player
                // hand second.
                MinMaxNode result = MinMaxEngine.max_search(naicards, nplayercards, noutcards, 0);
                return result;
            });
            // On failure the callback receives null instead of an AIResult, so callers must handle
            // null.
            task.ContinueWith((t) =>
            {
                string errorMessage = t.Exception.ToString();
                Debug.LogError("异步计算异常:" + errorMessage);
                if (callback != null)
                {
                    callback(null);
                }
            }, TaskContinuationOptions.OnlyOnFaulted);
            /// 解析结果 计算完成后将会调用下面代码
            task.ContinueWith((t) =>
            {
                watch.Stop();
                Debug.Log(string.Format("异步计算耗时:{0}", watch.ElapsedMilliseconds * 1f / 1000));
                var ret = task.Result;
                EndGameCardHelper.LogList("Result", ret);
                ParseResult(ret, playerCards, AICards, outCards, callback);
            });
            Debug.Log("已开始异步计算,等待结果中...");
        }

        /// <summary> 解析计算结果 </summary>
        public static void ParseResult(MinMaxNode result, List<int> playerCards, List<int> AICards, List<int> outCards, Action<AIResult> callback)
        {
            AIResult retResult = new AIResult();

            // total 0 from the search means the AI has no legal reply to the play, so the result
            // is CantAfford with no cards.
            if (result.total != 0)
            {
                // Runs before result.cards is read, so the cards taken are those present after
                // this call.
                MinMaxEngine.ChoiseFailedPath(result);
                List<int> outcards = result.cards;
                EndGameCardHelper.LogList("Result outcards", outcards);
                // 先解析出牌
                if (outcards.Count == 0)
                {
                    retResult.state = AIResultState.Pass;
                    retResult.outcards = new List<int>();
                }
                else
                {
                    retResult.state = AIResultState.Out;
                    List<int> baseCards = new List<int>();
                    // A copy of the hand, so each card used is removed and duplicate ranks pick
                    // distinct cards without changing the caller's list.
                    List<int> tmpAICards = new List<int>(AICards);
                    foreach (var item in outcards)
                    {

                        // Base codes from 20 upward map to hand codes 52 and up, which
                        // ParseServerConfig assigns to "joker" (20 → 52) and "JOKER" (21 → 53).
                        if (item >= 20)
                        {
                            //去查找大小王
                            int tmpi = item + 32;
                            if (tmpAICards.Contains(tmpi))
                            {
                                baseCards.Add(tmpi);
                                tmpAICards.Remove(tmpi);
                            }
                        }
                        else
                        {
                            int tmpi = item; // 将出牌编码映射到手牌编码
                            // Base codes 13 and 14 fold back to hand codes 0 and 1.
                            if (tmpi > 12)
                                tmpi -= 13;
                            // A hand card code is rank plus 13 times a group number 0 to 3.
                            // Example: item 2 with the AI holding 2 and 15; the first 2 takes card
                            // 2, and a second 2 in the play finds 2 gone and takes 15. A rank with
                            // no card left adds nothing.
                            for (int i = 0; i < 4; i++)
                            {
                                int tmp = tmpi + i * 13;
                                if (tmpAICards.Contains(tmp))
                                {
                                    baseCards.Add(tmp);
                                    tmpAICards.Remove(tmp);
                                    break;// 因为同点数存在多个剩余手牌，取一个将其从剩余牌中移除
                                }
                            }
                        }
                    }
                    retResult.outcards = baseCards;
                }
            }
            else
            {
                retResult.outcards = new List<int>();
                retResult.state = AIResultState.CantAfford;
            }

            // Only value 1 counts as an AI win.
            bool AIIsWin = result.value.Equals(1);
            retResult.isAIWin = AIIsWin;
            // 解析胜率
            List<int[]> choises = new List<int[]>();
            List<float> rates = new List<float>();
            List<int> values = new List<int>();
            // Children come from the engine; precomputed replies carry none, so the three arrays
            // stay empty.
            if (result.children != null)
            {
                foreach (var item in result.children)
                {
                    choises.Add(item.lastcards.ToArray());
                    rates.Add(item.winrate);
                    values.Add(item.value);
                }
            }
            retResult.values = values.ToArray();
            retResult.rates = rates.ToArray();
            retResult.choises = choises.ToArray();
            // 回调
            EndGameCardHelper.LogList("Final Outcards", retResult.outcards);
            if (callback != null)
            {
                callback(retResult);
            }
            // 每次结算后计算最佳出牌
            FindBestChoise();
        }

        #region personal tools

        public static IEnumerator GenerateAllPreData()
        {
            // 读取残局配置
            string filepath = streamingAssetsPath + "/EndGame/1.json";

            // If the config file is missing, the coroutine ends without generating anything.
            if (File.Exists(filepath))
            {
                string jsonstr = File.ReadAllText(filepath);
                JsonData data = JsonMapper.ToObject(jsonstr);
                JsonData leveldatas = data["levels"];
                // Levels are keyed "1" to "50"; the loop stops at the first missing key, so
                // numbering must have no gaps.
                for (int i = 1; i < 51; i++)
                {
                    if (!leveldatas.ContainsKey(i.ToString()))
                        break;
                    try
                    {
                        // Sets the shared LevelId while generating, so gameplay state should not
                        // run at the same time.
                        LevelId = i;
                        JsonData thedata = leveldatas[i.ToString()];
                        string farmercards = thedata["farmerCards"].getString();
                        List<int> playerInitCards = ParseServerConfig(farmercards);
                        string landlordcards = thedata["landlordCards"].getString();
                        List<int> aiInitCards = ParseServerConfig(landlordcards);
                        GenerateLevelPreData(i, playerInitCards, aiInitCards);
                    }
                    catch (Exception e)
                    {
                        // A failed level is logged with both card strings and the loop goes on to
                        // the next one.
                        Debug.LogError(e);
                        Debug.LogError("Error Level:" + i);
                        JsonData thedata = leveldatas[i.ToString()];
                        string landlordcards = thedata["landlordCards"].getString();
                        string farmercards = thedata["farmerCards"].getString();
                        Debug.LogError(landlordcards);
                        Debug.LogError(farmercards);
                    }
                    // Each level's search runs synchronously on the calling thread; the wait gives
                    // frames between levels.
                    yield return new WaitForSeconds(2);   // 费CPU资源，延时一下方便控制生成速度

                }
            }
        }

        /// <summary> 解析配置牌面 如 "3 4 5" </summary>
        /// <param name="strCards"> 牌面字符串 </param>
        /// <returns>原始数据牌面</returns>
        public static List<int> ParseServerConfig(string strCards)
        {
            // Tokens are split on single spaces; empty tokens from doubled spaces are skipped.
            string[] cardstrs = strCards.Split(' ');
            List<int> cards = new List<int>();
            foreach (var item in cardstrs)
            {
                switch (item)
                {
                    case "":
                        continue;
                    case "joker":
                        cards.Add(52);
                        continue;
                    case "JOKER":
                        cards.Add(53);
                        continue;
                    case "A":
                        cards.Add(0);
                        continue;
                    case "K":
                        cards.Add(12);
                        continue;
                    case "Q":
                        cards.Add(11);
                        continue;
                    case "J":
                        cards.Add(10);
                        continue;
                }
                // Any other token must be a number n and becomes n - 1; for example "3" → 2 and
                // "10" → 9. An unknown word throws FormatException.
                int tmp = int.Parse(item);
                cards.Add(tmp - 1);
            }
            return cards;
        }

        /// <summary> 生成关卡数据 </summary>
        public static AIPreData GenerateLevelPreData(int levelid, List<int> playerInitCards, List<int> aiInitCards, string outfilepath = "", bool saveIfFailed = true)
        {
            AIPreData aiPreData = new AIPreData();
            aiPreData.LevelId = levelid;
            aiPreData.playerInitCards = playerInitCards.ToArray();
            aiPreData.aiInitCards = aiInitCards.ToArray();
            //-----------------------------生成配置表
            List<int> playercards = EndGameCardHelper.ConvertToBase(playerInitCards);
            List<int> aicards = EndGameCardHelper.ConvertToBase(aiInitCards);
            playercards.Sort();
            aicards.Sort();
            EndGameCardHelper.LogList("playerCards", playercards);
            EndGameCardHelper.LogList("aiCards", aicards);
            // Checksum over sorted base hands; LoadData rebuilds it from the live hands and
            // rejects the file if the two differ.
            aiPreData.CheckSum = EndGameCardHelper.GetHashCode(playercards, aicards);
            Debug.Log(string.Format("残局{0}CheckSum", aiPreData.CheckSum));
            //--------------------------生成预计算数据
            Stopwatch watch = Stopwatch.StartNew();
            MinMaxEngine.forceStop = false;
            aiPreData.result = GeneratePrecomputeData(playercards, aicards);
            watch.Stop();
            float ds = watch.ElapsedMilliseconds * 1f / 1000;
            // difficulty is the generation time in seconds.
            aiPreData.difficulty = ds;
            if (outfilepath.Equals(string.Empty))
                outfilepath = "/EndGame/predata_" + levelid + ".bin";

            // Counts the player's opening plays after which the AI's reply has value 0.
            int losscount = 0;
            for (int i = 0; i < aiPreData.result.children.Length; i++)
            {
                if (aiPreData.result.children[i].value == 0)
                    losscount++;
            }

            // With saveIfFailed true the file is always written; with false, only when losscount
            // is above zero.
            if (saveIfFailed || (!saveIfFailed && losscount > 0))
                SaveSerializeData<AIPreData>(outfilepath, aiPreData);
            string str = ds.ToString("0.0000");
            Debug.Log(string.Format("已生成残局{0}预计算数据,耗时:{1}s", levelid, str));
            return aiPreData;
        }

        /// <summary> 生成预计算数据树 </summary>
        /// <param name="playerCards">玩家原始手牌</param>
        /// <param name="aiCards">地主手牌</param>
        public static AIPreResult GeneratePrecomputeData(List<int> playerCards, List<int> aiCards)
        {
            List<int> outcard = new List<int>();
            // The root holds no cards; its children are the player's possible first plays.
            AIPreResult aiPreResult = new AIPreResult(); //计算树根节点是一个空节点
            MinMaxEngine.ResetCount();
            // Resets the engine's counters before the whole tree is built, not per node.
            aiPreResult.children = CalculatePreResult(0, playerCards, aiCards, outcard).ToArray();
            return aiPreResult;
        }

        /// <summary> 计算单层预计算树 </summary>
        /// <param name="depth">递归深度</param>
        /// <param name="playerCards">玩家手牌</param>
        /// <param name="AICards">AI手牌</param>
        /// <param name="outCards">当前节点牌组</param>
        private static List<AIPreResult> CalculatePreResult(int depth, List<int> playerCards, List<int> AICards, List<int> outCards)
        {
            List<AIPreResult> ret = new List<AIPreResult>();
            ///查找玩家出牌
            var e = EndGameCardHelper.GetPossibleOutCards(playerCards, outCards, outCards.Count.Equals(0));
            while (e.MoveNext())
            {
                List<int> curoutcards = e.Current;
                List<int> leftPlayerCards = MinMaxEngine.getRestCards(playerCards, curoutcards);
                ///检查AI是否可以胜利
                MinMaxNode aiChoise = MinMaxEngine.max_search(AICards, leftPlayerCards, curoutcards, 0);
                MinMaxEngine.ChoiseFailedPath(aiChoise);
                AIPreResult aiPreResult = new AIPreResult();
                aiPreResult.value = aiChoise.value;
                aiPreResult.curCards = curoutcards.ToArray();
                aiPreResult.outCards = aiChoise.cards.ToArray();
                if (aiChoise.total == 0)
                    aiPreResult.outstate = (int)AIResultState.CantAfford;
                else if (aiChoise.cards.Count.Equals(0))
                    aiPreResult.outstate = (int)AIResultState.Pass;
                else
                    aiPreResult.outstate = (int)AIResultState.Out;
                ret.Add(aiPreResult);
                //计算AI的剩余牌 以此为基础继续向下递归
                List<int> leftAiCards = MinMaxEngine.getRestCards(AICards, aiChoise.cards);
                // Children are built for depths 0 and 1 only, so the tree holds at most three
                // levels of player plays below the root; deeper turns fall back to the live
                // search.
                if (depth < 2)
                {
                    // The AI reply becomes the play to follow at the next level; a pass gives an
                    // empty list, so the player leads freely there.
                    aiPreResult.children = CalculatePreResult(depth + 1, leftPlayerCards, leftAiCards, aiChoise.cards).ToArray();
                }
            }
            return ret;
        }

        /// <summary> 保存序列化数据 </summary>
        /// <param name="path">保存路径</param>
        public static bool SaveSerializeData<T>(string path, T data)
        {
            try
            {
                // The path is appended to persistentDataPath, so callers pass it with a leading
                // "/".
                path = persistentDataPath + path;
                string directoryName = Path.GetDirectoryName(path);
                if (!Directory.Exists(directoryName))
                    Directory.CreateDirectory(directoryName);

                BinaryFormatter iFormatter = new BinaryFormatter();
                // FileMode.Create replaces any existing file at the path.
                FileStream stream = new FileStream(path, FileMode.Create, FileAccess.ReadWrite);
                iFormatter.Serialize(stream, data);
                stream.Close();
                return true;
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
            // Reached only after an exception; the error is logged and false is returned.
            return false;

        }

        /// <summary> 读取序列化数据 </summary>
        /// <param name="path">文件路径</param>
        public static T LoadSerializeData<T>(string path) where T : class
        {
            try
            {
                BinaryFormatter iFormatter = new BinaryFormatter();
                // Unlike SaveSerializeData, the path is used as given, so callers pass a full
                // path.
                FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read);
                var data = iFormatter.Deserialize(stream);
                // A file holding another type gives null rather than throwing.
                T ret = data as T;
                return ret;
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
            return null;
        }

        /// <summary> 读取序列化数据(协程) </summary>
        /// <param name="path">文件路径</param>
        public static IEnumerator LoadSerializeDataIE<T>(string path, Action<T> callback) where T : class
        {
            // The path is joined to the local data folder and read through UnityWebRequest, which
            // lets the same code read streaming assets.
            Uri uri = new Uri(persistentDataPath + path);
            UnityWebRequest req = UnityWebRequest.Get(uri);
            yield return req.SendWebRequest();
            if (req.isHttpError || req.isNetworkError)
            {
                // Falls back to the file shipped in streamingAssetsPath when there is no persisted
                // copy.
                uri = new Uri(streamingAssetsPath + path);
                req = UnityWebRequest.Get(uri);
                yield return req.SendWebRequest();
                if (req.isHttpError || req.isNetworkError)
                {
                    // Both reads failed; the callback gets null and the coroutine ends.
                    if (callback != null)
                        callback(null);
                    yield break;
                }
            }
            byte[] data = req.downloadHandler.data;
            MemoryStream memoryStream = new MemoryStream();
            memoryStream.Write(data, 0, data.Length);
            memoryStream.Position = 0;
            BinaryFormatter iFormatter = new BinaryFormatter();
            var dataobj = iFormatter.Deserialize(memoryStream);
            // A type mismatch gives null, which the load callbacks treat as a parse failure.
            T ret = dataobj as T;
            if (callback != null)
                callback(ret);
            memoryStream.Close(); memoryStream.Dispose();
        }

        /// <summary> 根据Huffman字典解压压缩数据 </summary>
        /// <param name="encodestr">加密数据</param>
        /// <param name="codes">压缩关键词</param>
        /// <returns>原始数据</returns>
        public static string HuffManDecode(string encodestr, string[] codes)
        {
            // Keys are expanded from the last index to the first, so an expansion may contain
            // lower-index keys that later passes still expand. Example: if codes[1] contains "!",
            // replacing "@" first leaves that "!" for the index 0 pass.
            for (int i = HuffManCodeKeys.Length - 1; i >= 0; --i)
            {
                // Keys past the end of codes are left untouched.
                if (i < codes.Length)
                {
                    encodestr = encodestr.Replace(HuffManCodeKeys[i], codes[i]);
                }
            }
            return encodestr;
        }

        /// <summary> 根据字符数据计算 </summary>
        public static string HuffManDecode2(string encodestr)
        {
            IEnumerator<int> iter = movebit();
            StringBuilder builder = new StringBuilder();
            // Each character is shifted down by the next value from movebit, then the text is
            // parsed as ServerPreData and expanded.
            for (int i = 0; i < encodestr.Length; i++)
            {
                iter.MoveNext();
                builder.Append((char)(encodestr[i] - iter.Current));
            }
            return JsonMapper.ToObject<ServerPreData>(builder.ToString()).Decode();
        }

        /// <summary> 键序列生成器 </summary>
        public static IEnumerator<int> movebit()
        {
            long seed = 134775813L;//这是0x8088405L的十进制
            long c = 1L;
            // The modulus is 2^32 - 1; seed times x stays within long range because x is always
            // below it.
            long mod = (long)Math.Pow(2, 32) - 1;
            long x = 72864;
            while (true)
            {
                x = (seed * x + c) % mod;
                // Each value is in the range 0 to 3, so each character moves by at most 3.
                yield return (int)(x % 4);
            }
        }

        /// <summary> ELFHash hash算法 </summary>
        public static uint ELFHash(string src)
        {
            uint hash = 0;
            uint x = 0;
            for (int i = 0; i < src.Length; i++)
            {
                // Only the low byte of each char is hashed.
                byte temp = (byte)src[i];
                hash = (hash << 4) + temp;
                // When the top four bits fill, they are folded into bits 4 to 7 and then cleared,
                // so the hash stays below 2^28. Example: "AB" gives (65 << 4) + 66 = 1106.
                x = hash & 0xF0000000;
                if (x != 0)
                {
                    hash ^= (x >> 28);
                    hash &= ~x;
                }
            }
            return hash;
        }

        /// <summary> BKDRHash hash算法 </summary>
        public static int BKDRHash(string src)
        {
            int seed = 131; // 31  131 1313 13131 131313 etc..
            int hash = 0;
            for (int i = 0; i < src.Length; i++)
            {
                // Overflow wraps silently in the default unchecked context. Example: "AB" gives 65
                // * 131 + 66 = 8581.
                hash = hash * seed + (byte)src[i];
            }
            // Masking the sign bit keeps the result non-negative.
            return (hash & 0x7FFFFFFF);
        }
        #endregion


    }
}
