/*
 * Supplies the lobby's game-entry buttons with prefab paths, accent colors, show-type codes and
 * cached materials, all derived from entry data that other code assigns through the properties.
 * Entries come from the row-and-slot layout list when it has any rows, and otherwise from a
 * dictionary keyed by one-based index strings; colors use a second dictionary with the same keys.
 * The layout setter also copies matching play modes into the lobby manager's guide list. The
 * layout list must be assigned before any path or entry lookup, because those read its Count
 * directly.
 */
using System.Collections.Generic;
using System.Linq;
using DDZ.UI;
using Nito.AsyncEx;
using UnityEngine;
using UnityEngine.Networking;
using LitJson;

namespace DDZ
{
    /// <summary>
    /// _lobbyPathDict below is the fallback prefab per play mode, used by GetPathWithPlayMode once
    /// no mode-specific variant list has matched; modes absent from it end up with an empty path.
    /// </summary>
    public class LobbyEnterMgr : MonoSingleton<LobbyEnterMgr>
    {
        /// <summary>
        /// 大厅游戏按钮，path对模式
        /// </summary>
        private readonly Dictionary<string, string> _lobbyPathDict = new Dictionary<string, string>()
        {
            { "buyu", "UI/Prefabs/View/LobbyEnter/btn_buyu.prefab" },
            { "BigBang", "UI/Prefabs/View/LobbyEnter/btn_bigbang.prefab" },
            { "pdk", "UI/Prefabs/View/LobbyEnter/btn_pdk.prefab" },
            { "canju", "UI/Prefabs/View/LobbyEnter/btn_canju.prefab" },
            { "heji", "UI/Prefabs/View/LobbyEnter/btn_doudizhu.prefab" },
            { "fkzd", "UI/Prefabs/View/LobbyEnter/btn_fkzd.prefab" },
            { "friend", "UI/Prefabs/View/LobbyEnter/btn_friend.prefab" },
            { "match", "UI/Prefabs/View/LobbyEnter/btn_match.prefab" },
            { "normal4", "UI/Prefabs/View/LobbyEnter/btn_normal4.prefab" },
            { "majiang", "UI/Prefabs/View/LobbyEnter/btn_majiang.prefab" },
            { "123", "UI/Prefabs/View/LobbyEnter/btn_jingdian.prefab" },
            { "canjuMatch", "UI/Prefabs/View/LobbyEnter/btn_canjuMatch.prefab" },
            { "xtcg", "UI/Prefabs/View/LobbyEnter/btn_xingtuchuangguan.prefab" },
            { "zijiansai", "UI/Prefabs/View/LobbyEnter/btn_zijiansai.prefab" },
            { "yaoqingsai", "UI/Prefabs/View/LobbyEnter/btn_arenaOB.prefab" },
            { "dizhuFantasy", "UI/Prefabs/View/LobbyEnter/btn_xds.prefab" },
            { "bomb_shuangdizhu", "UI/Prefabs/View/LobbyEnter/btn_shuangdizhu.prefab" },
            { "qiwangwuersan", "UI/Prefabs/View/LobbyEnter/btn_qiwangwuersan.prefab" },

            { "bxp_guandan", "UI/Prefabs/View/LobbyEnter/btn_bxpguanegg_spine.prefab" },
        };

        public int hasMoreButton;

        /// <summary>
        /// 大厅游戏按钮，mode对模式
        /// </summary>
        public Dictionary<string, Material> materialDic = new Dictionary<string, Material>();

        /// <summary>
        /// Accent color per play mode, built from 0–255 channel values divided by 255 so each
        /// component is in Unity's 0–1 range, e.g. 213/255 ≈ 0.835. Modes missing here make
        /// GetPersonColorWithIndex return white.
        /// </summary>
        private readonly Dictionary<string, Color> _modePersonColorDict = new Dictionary<string, Color>()
        {
            { "combo_bomb_laizi", new Color(213f / 255, 57 / 255f, 48 / 255f) },
            { "combo_bomb", new Color(213f / 255, 57 / 255f, 48 / 255f) },
            { "xueliubabao", new Color(213f / 255, 57 / 255f, 48 / 255f) },
            { "BigBang", new Color(17 / 255f, 122 / 255f, 157f / 255) },
            { "123", new Color(85 / 255f, 161 / 255f, 47f / 255) },
            { "bomb", new Color(213f / 255, 57 / 255f, 48 / 255f) },
            { "erdou", new Color(110 / 255f, 83f / 255, 210 / 255f) },
            { "fkzd", new Color(221 / 255f, 89f / 255, 31 / 255f) },
            { "normal4", new Color(68f / 255, 94f / 255, 194f / 255) },
            { "pdk", new Color(38 / 255f, 137 / 255f, 112 / 255f) },
            { "tdlz", new Color(37 / 255f, 119f / 255, 183 / 255f) },
            { "friend", new Color(176f / 255, 50f / 255, 204f / 255) },
            { "buyu", new Color(176f / 255, 50f / 255, 204f / 255) },
            { "majiang", new Color(176f / 255, 50f / 255, 204f / 255) },
            { "gandengyan", new Color(17 / 255f, 122 / 255f, 157f / 255) },
            { "guandan", new Color(134 / 255f, 103f / 255, 234 / 255f) },
            { "bomb_shuangdizhu", new Color(213f / 255, 57 / 255f, 48 / 255f) },
            { "super_guandan", new Color(134 / 255f, 103f / 255, 234 / 255f) },
            { "xueliubabao_zhulu", new Color(85 / 255f, 161 / 255f, 47f / 255) },
            { "qiwangwuersan", new Color(213f / 255, 57 / 255f, 48 / 255f) },
            { "zhahongyan", new Color(213f / 255, 57 / 255f, 48 / 255f) },
            { "xueliubabao_baihua", new Color(213f / 255, 57 / 255f, 48 / 255f) },
            { "bdk", new Color(85 / 255f, 161 / 255f, 47f / 255) },
            { "dark_cards", new Color(85 / 255f, 161 / 255f, 47f / 255) },
        };
        
        /// <summary>
        /// Two-variant lists: GetPathWithIndexNew returns element 1 for the first slot of a row
        /// (index2 == 0) and element 0 for every later slot; GetPathWithIndex uses bxpPath and
        /// babaoPath by row length instead.
        /// </summary>
        private readonly List<string> bxpPath = new List<string>() { "UI/Prefabs/View/LobbyEnter/btn_bxp.prefab", "UI/Prefabs/View/LobbyEnter/btn_bxp_spine.prefab" };
        private readonly List<string> babaoPath = new List<string>() { "UI/Prefabs/View/LobbyEnter/btn_babaopai.prefab", "UI/Prefabs/View/LobbyEnter/btn_babaopai_spine.prefab" };
        private readonly List<string> ganDengYanPath = new List<string>() { "UI/Prefabs/View/LobbyEnter/btn_zdy.prefab", "UI/Prefabs/View/LobbyEnter/btn_zhaDengYanNew.prefab" };
        private readonly List<string> biaodekuaiPath = new List<string>() { "UI/Prefabs/View/LobbyEnter/btn_bdk.prefab", "UI/Prefabs/View/LobbyEnter/btn_bdk_spine.prefab" };
        private readonly List<string> baihuaPath = new List<string>() { "UI/Prefabs/View/LobbyEnter/btn_xueliubabaoBaihua.prefab", "UI/Prefabs/View/LobbyEnter/btn_xueliubabaoBaihua_spine.prefab" };
        /// <summary>
        /// Three-variant lists: slot 0 gets element 2 when spineType names the daquan style,
        /// otherwise element 1, and later slots get element 0.
        /// </summary>
        private readonly List<string> comboBombPath = new List<string>() { "UI/Prefabs/View/LobbyEnter/btn_gogogonewImg.prefab", "UI/Prefabs/View/LobbyEnter/btn_gogogonew.prefab", "UI/Prefabs/View/LobbyEnter/btn_gogogonewDaquan.prefab" };
        private readonly List<string> longWangDouPath = new List<string>() { "UI/Prefabs/View/LobbyEnter/btn_LongWangDouImg.prefab", "UI/Prefabs/View/LobbyEnter/btn_LongWangDou.prefab", "UI/Prefabs/View/LobbyEnter/btn_LongWangDouDaQuan.prefab" };
        private readonly List<string> darkCardPath = new List<string>() { "UI/Prefabs/View/LobbyEnter/btn_darkcard.prefab", "UI/Prefabs/View/LobbyEnter/btn_darkcard_spine.prefab" };
        private readonly List<string> zhahongyanPath = new List<string>() { "UI/Prefabs/View/LobbyEnter/btn_zhahongyan.prefab", "UI/Prefabs/View/LobbyEnter/btn_zhahongYanNew.prefab" };
        private readonly List<string> guanEggPath = new List<string>() { "UI/Prefabs/View/LobbyEnter/btn_guanegg.prefab", "UI/Prefabs/View/LobbyEnter/btn_guanegg_spine.prefab" };
        private readonly List<string> zhuluPath = new List<string>() { "UI/Prefabs/View/LobbyEnter/btn_babaopai_zhulu.prefab", "UI/Prefabs/View/LobbyEnter/btn_babaopai_zhulu_spine.prefab" };
        private readonly List<string> jingxiangPath = new List<string>() { "UI/Prefabs/View/LobbyEnter/btn_babaopai_jingxiang.prefab", "UI/Prefabs/View/LobbyEnter/btn_babaopai_jingxiang_spine.prefab" };
        private readonly List<string> superGuanEggPath = new List<string>() { "UI/Prefabs/View/LobbyEnter/btn_superguandan.prefab", "UI/Prefabs/View/LobbyEnter/btn_superguandan_spine.prefab" };

        /// <summary>
        /// Entries keyed by one-based index strings ("1", "2", …). GetLobbyEnterData reads it only
        /// when the layout list is empty, GetConfigGa serializes it, and CheckHasPlayModeInEnter
        /// scans it.
        /// </summary>
        private Dictionary<string, LobbyEnterData> _lobbyEnterDataDict;

        /// <summary>
        /// Same one-based string keys, read only by GetModeEnterData, which in turn feeds the
        /// accent colors.
        /// </summary>
        private Dictionary<string, LobbyEnterData> _modeDataDict;

        /// <summary>
        /// Rows of entries: the outer index is the row and the inner index is the slot within that
        /// row.
        /// </summary>
        private List<List<LobbyEnterData>> _lobbyShowLayoutEnterDataDict;

        private LobbyEnterGaData _lobbyEnterGaData; 
       	

        public LobbyEnterGaData GAData
        {
            get
            {
                // Created on first access, so callers of GAData never receive null.
                if (_lobbyEnterGaData == null)
                {
                    _lobbyEnterGaData = new LobbyEnterGaData();
                }

                return _lobbyEnterGaData;
            }
        }

        public Dictionary<string, LobbyEnterData> ModeDataDict
        {
            get => _modeDataDict;
            set => _modeDataDict = value;
        }
        
        public Dictionary<string, LobbyEnterData> LobbyEnterDataDict
        {
            get => _lobbyEnterDataDict;
            set => _lobbyEnterDataDict = value;
        }
        
        public  List<List<LobbyEnterData>> LobbyShowLayoutEnterDataDict
        {
            get => _lobbyShowLayoutEnterDataDict;
            set
            {
                // Reassigning the same list instance returns early, so its guide modes are not
                // collected a second time.
                if(_lobbyShowLayoutEnterDataDict == value) return;
               _lobbyShowLayoutEnterDataDict = value;
               // Without a guide or a guide mode list there is nothing to match, so only the
               // assignment takes effect.
               if(MonoSingleton<LobbyMgr>.Instance.playGuide == null || MonoSingleton<LobbyMgr>.Instance.playGuide.playModeList == null) return;
               // Each layout entry whose playMode is in the guide's mode list is appended to
               // playGuideModeList. The list is appended to, not cleared, so a new layout adds to
               // the modes already there, and a mode that fills two slots is added twice.
               for (int i = 0; i < _lobbyShowLayoutEnterDataDict.Count; i++)
               {
                   for (int j = 0; j < _lobbyShowLayoutEnterDataDict[i].Count; j++)
                   {
                       if (MonoSingleton<LobbyMgr>.Instance.playGuide.playModeList.Contains(_lobbyShowLayoutEnterDataDict[i][j].playMode))
                       {
                           MonoSingleton<LobbyMgr>.Instance.playGuideModeList.Add(_lobbyShowLayoutEnterDataDict[i][j].playMode);
                       }
                   }
               }
            }
        }

        /// <summary>
        /// [playMode]获取路径
        /// </summary>
        /// <param name="playMode"></param>
        /// <returns></returns>
        private string GetPathWithPlayMode(string playMode)
        {
            // Null or empty modes and modes missing from _lobbyPathDict fall through to the empty
            // string at the end.
            if (string.IsNullOrEmpty(playMode) == false &&
                _lobbyPathDict.TryGetValue(playMode, out var path))
            {
                // Once the layout has rows, buyu swaps its dictionary path for the newer prefab.
                if (playMode == "buyu" && _lobbyShowLayoutEnterDataDict.Count > 0)
                {
                    return "UI/Prefabs/View/LobbyEnter/btn_buyunew.prefab";
                }
                else
                {
                    if(playMode == "arenaOB" && _lobbyShowLayoutEnterDataDict.Count > 0)
                    {
                        return "UI/Prefabs/View/LobbyEnter/btn_arenaOB.prefab";
                    }
                }
                
                return path;
            }

            return "";
        }

        /// <summary>
        /// Picks the prefab for the entry at row index1 and slot index2. Modes with variant lists
        /// get their richer prefab in slot 0 and element 0 elsewhere; every other mode falls back
        /// to GetPathWithPlayMode. Example: a bomb entry at row 2, slot 0 returns bxpPath[1], and
        /// the same mode at row 2, slot 1 returns bxpPath[0]. A null entry yields an empty string.
        /// </summary>
        public string GetPathWithIndexNew(int index1, int index2)
        {
           // index1 is passed as GetLobbyEnterData's first argument, so it selects the row, and
           // index2 selects the slot.
           LobbyEnterData lobbyEnterData = GetLobbyEnterData(index1, index2);
           
            if (lobbyEnterData != null)
            {
                if (lobbyEnterData.playMode == "xueliubabao")
                {
                    if (index2 == 0)
                    {
                        return babaoPath[1];
                    }
                    else
                    {
                        return babaoPath[0];
                    }
                }
                if (lobbyEnterData.playMode == "bomb")
                {
                    if (index2 == 0)
                    {
                        return bxpPath[1];
                    }
                    else
                    {
                        return bxpPath[0];
                    }
                }
                if (lobbyEnterData.playMode == "gandengyan")
                {
                    if (index2 == 0)
                    {
                        return ganDengYanPath[1];
                    }
                    else
                    {
                        return ganDengYanPath[0];
                    }
                }
                if (lobbyEnterData.playMode == "bdk")
                {
                    if (index2 == 0)
                    {
                        return biaodekuaiPath[1];
                    }
                    else
                    {
                        return biaodekuaiPath[0];
                    }
                }
                if (lobbyEnterData.playMode == "xueliubabao_baihua")
                {
                    if (index2 == 0)
                    {
                        return baihuaPath[1];
                    }
                    else
                    {
                        return baihuaPath[0];
                    }
                }
                if (lobbyEnterData.playMode == "dark_cards")
                {
                    if (index2 == 0)
                    {
                        return darkCardPath[1];
                    }
                    else
                    {
                        return darkCardPath[0];
                    }
                }
                if (lobbyEnterData.playMode == "zhahongyan")
                {
                    if (index2 == 0)
                    {
                        return zhahongyanPath[1];
                    }
                    else
                    {
                        return zhahongyanPath[0];
                    }
                }
                if (lobbyEnterData.playMode == "guandan")
                {
                    if (index2 == 0)
                    {
                        return guanEggPath[1];
                    }
                    else
                    {
                        return guanEggPath[0];
                    }
                }
                if (lobbyEnterData.playMode == "xueliubabao_zhulu")
                {
                    if (index2 == 0)
                    {
                        return zhuluPath[1];
                    }
                    else
                    {
                        return zhuluPath[0];
                    }
                }
                if (lobbyEnterData.playMode == "xueliubabao_mirror")
                {
                    if (index2 == 0)
                    {
                        return jingxiangPath[1];
                    }
                    else
                    {
                        return jingxiangPath[0];
                    }
                }
                if (lobbyEnterData.playMode == "super_guandan")
                {
                    if (index2 == 0)
                    {
                        return superGuanEggPath[1];
                    }
                    else
                    {
                        return superGuanEggPath[0];
                    }
                }
                if (lobbyEnterData.playMode == "combo_bomb")
                {
                    if (index2 == 0)
                    {
                        // spineType only matters in slot 0; later slots use comboBombPath[0]
                        // whatever the spineType.
                        if (lobbyEnterData.spineType == "combo_bomb_daquan")
                        {
                            return comboBombPath[2];
                        }
                        return comboBombPath[1];
                    }
                    else
                    {
                        return comboBombPath[0];
                    }

                }
                if (lobbyEnterData.playMode == "dragon_king")
                {
                    if (index2 == 0)
                    {
                        // Same rule as combo_bomb: the daquan spineType picks element 2, but only
                        // in the first slot.
                        if (lobbyEnterData.spineType == "dragon_king_daquan")
                        {
                            return longWangDouPath[2];
                        }
                        return longWangDouPath[1];
                    }
                    else
                    {
                        return longWangDouPath[0];
                    }

                }

                // Modes without a variant list, including buyu, use the per-mode dictionary path.
                return GetPathWithPlayMode(lobbyEnterData.playMode);
            }

            return "";
        }


        /// <summary>
        /// index is the row and index1 the slot, or -1 when no slot is given; GetLobbyEnterData is
        /// then called with slot 0.
        /// </summary>
        public string GetPathWithIndex(int index, int index1 = -1)
        {
            // A missing slot is read as slot 0 for the lookup, but index1 keeps its -1 so the
            // branches below can tell the two calls apart.
            LobbyEnterData lobbyEnterData = GetLobbyEnterData(index, index1 == -1 ? 0 : index1);
          
            if (lobbyEnterData != null)
            {
                // With a slot given, xueliubabao and bomb choose a variant by row length. In a
                // two-entry row slot 0 gets element 1 and slot 1 gets element 0, and in a
                // three-entry row every slot gets element 0. Any other row length for these two
                // modes leaves the branch and returns the empty string at the end.
                if (index1 != -1)
                {
                    if (lobbyEnterData.playMode == "xueliubabao")
                    {
                        if (GetLobbyEnterDataLengthByIndex(index) == 2)
                        {
                            if (index1 == 0)
                            {
                                return babaoPath[1];
                            }
                            else
                            {
                                return babaoPath[0];
                            }
                        }
                        else if (GetLobbyEnterDataLengthByIndex(index) == 3)
                        {
                            return babaoPath[0];
                        }
                    }
                    else if (lobbyEnterData.playMode == "bomb")
                    {
                        if (GetLobbyEnterDataLengthByIndex(index) == 2)
                        {
                            if (index1 == 0)
                            {
                                return bxpPath[1];
                            }
                            else
                            {
                                return bxpPath[0];
                            }
                        }
                        else if (GetLobbyEnterDataLengthByIndex(index) == 3)
                        {
                            return bxpPath[0];
                        }
                    }
                    else
                    {
                        // All other modes ignore the slot and row length and take their dictionary
                        // path.
                        return GetPathWithPlayMode(lobbyEnterData.playMode);
                    }
                }
                else
                {
                    // Without a slot, these two modes always use element 0, and the rest use their
                    // dictionary path.
                    if (lobbyEnterData.playMode == "xueliubabao")
                    {
                        return babaoPath[0];
                    }
                    else if (lobbyEnterData.playMode == "bomb")
                    {
                        return bxpPath[0];
                    }
                    else
                    {
                        return GetPathWithPlayMode(lobbyEnterData.playMode);
                    }
                }

                
            }

            return "";
        }

        public int GetLobbyEnterDataLength()
        {
            // Row count of the layout list, not the size of the index-keyed dictionary.
            return LobbyShowLayoutEnterDataDict.Count;
        }

        
        public int GetLobbyEnterDataLengthByIndex(int index)
        {
            // Slot count of one row; index must be a valid row index or the list indexer throws.
            return LobbyShowLayoutEnterDataDict[index].Count;
        }


        /// <summary>
        /// Looks the entry up in the mode dictionary rather than the layout list, so index 0 reads
        /// key "1". It maps that entry's playMode to an accent color, and a missing entry or an
        /// unmapped mode gives Color.white.
        /// </summary>
        public Color GetPersonColorWithIndex(int index)
        {
            LobbyEnterData lobbyEnterData = GetModeEnterData(index);

            if (lobbyEnterData != null)
            {
                if (_modePersonColorDict.TryGetValue(lobbyEnterData.playMode, out var color))
                {
                    return color;
                }
            }

            return Color.white;
        }

        /// <summary>
        /// index 索引  index1 行
        /// </summary>
        /// <param name="index"></param>
        /// <param name="index1"></param>
        /// <returns></returns>
        public LobbyEnterData GetLobbyEnterData(int index, int index1 = 0)
        {
            // A non-empty layout list takes priority: index selects the row and index1 the slot.
            // Out-of-range values throw here rather than returning null.
            if (_lobbyShowLayoutEnterDataDict.Count > 0)
            {
                return _lobbyShowLayoutEnterDataDict[index][index1];
            }
            // Otherwise index1 is ignored and the zero-based index becomes a one-based string key,
            // so index 0 looks up "1".
            index += 1;

            // With no dictionary, or an empty one, no entry can be found, so the result is null
            // rather than an exception.
            if (_lobbyEnterDataDict == null ||
                _lobbyEnterDataDict.Count == 0)
            {
                return null;
            }

            if (_lobbyEnterDataDict.TryGetValue(index.ToString(), out var lobbyEnterData))
            {
                return lobbyEnterData;
            }

            return null;
        }

        public LobbyEnterData GetModeEnterData(int index)
        {
            // Shifts to the one-based key used by _modeDataDict; e.g. index 2 reads key "3".
            index += 1;

            if (_modeDataDict ==
                null ||
                _modeDataDict.Count == 0)
            {
                return null;
            }

            if (_modeDataDict.TryGetValue(index.ToString(), out var lobbyEnterData))
            {
                return
                    lobbyEnterData;
            }

            return null;
        }

        /// <summary>
        /// Maps the entry's showType to a display code: 2 gives 0, 1 gives 1, and any other value
        /// or a missing entry gives -1.
        /// </summary>
        public int GetLobbyEnterShowType(int index, int index1 = 0)
        {
            LobbyEnterData lobbyEnterData;
            if ((lobbyEnterData = GetLobbyEnterData(index, index1)) != null)
            {
                if (lobbyEnterData.showType == 2) //update
                {
                    return 0;
                }
                else if (lobbyEnterData.showType == 1) //new 1
                {
                    return 1;
                }
            }

            return -1;
        }

        public string GetConfigGa()
        {
            // Returns an empty string until the dictionary is assigned; after that the whole
            // index-keyed dictionary is serialized to JSON with LitJson.
            if (_lobbyEnterDataDict == null)
            {
                return "";
            }

            return JsonMapper.ToJson(_lobbyEnterDataDict);
        }

        public bool IsNewUser()
        {
            return MonoSingleton<LobbyMgr>.Instance.IsNewUser;
        }

        /// <summary>
        /// Scans only the index-keyed dictionary, not the layout list, so a mode that appears only
        /// in the layout reports false.
        /// </summary>
        public bool CheckHasPlayModeInEnter(string playMode)
        {
            if (_lobbyEnterDataDict ==
                null || _lobbyEnterDataDict.Count == 0)
            {
                return false;
            }

            foreach (var lobbyEnterData in _lobbyEnterDataDict.Values)
            {
                if (lobbyEnterData.playMode == playMode)
                {
                    return true;
                }
            }

            return false;
        }

        #region 大厅按钮mat解决3d卡顿问题

        /// <summary>
        /// Returns the material that SetPlayModeMaterial stored under playMode, or null when
        /// nothing has been stored for it.
        /// </summary>
        public Material GetPlayModeMaterial(string playMode)
        {
            if (materialDic.Keys.Contains(playMode))
            {
                return materialDic[playMode];
            }

            return null;
        }

        public void SetPlayModeMaterial(string playMode, Material mat)
        {
            // Empty modes and null materials are ignored; storing a mode again overwrites its
            // earlier material.
            if (string.IsNullOrEmpty(playMode) || mat == null) return;
            materialDic[playMode] = mat;
        }

        #endregion
    }
}
