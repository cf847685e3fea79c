/*
 * Keeps the card setups for live endgame levels and the latest anchor info. Init subscribes to
 * hall messages; for updateAnchorInfo it stores the anchorInfo and raises onLiveAnchorInfo.
 * StartLoadConfig loads the default levels from a bundled JSON asset asynchronously, and loads
 * locally edited levels from persistent storage synchronously. SaveToJson writes the edited levels
 * back to that file, and lookups by level id prefer edited levels over defaults.
 */
using System.Collections.Generic;
using System.IO;
using DDZ.UI;
using LitJson;
using QFramework;
using UnityEngine;

namespace DDZ.UI
{
    public class CanjuLiveMgr : Singleton<CanjuLiveMgr>
    {
        /// <summary>
        /// Folder for edited levels; canju_editor.json is the only file read or written here.
        /// </summary>
        private string _savePath = UnityEngine.Application.persistentDataPath+"/CanjuConfigs/";

        public bool IsInLiveState { get; set; }

        /// <summary>
        /// Both dictionaries are keyed by the level id as a decimal string, e.g. "12".
        /// </summary>
        public Dictionary<string, CanjuLiveConfig> DefaultCanjuDic = new Dictionary<string, CanjuLiveConfig>();
        public Dictionary<string, CanjuLiveConfig> EditorCanjuDic = new Dictionary<string, CanjuLiveConfig>(); 

        public List<int> BigRoundLevelList = new List<int>(); // 大关关卡id列表
        /// <summary>
        /// Stays 225 until the default config loads, then equals the number of default levels.
        /// </summary>
        public int MaxLevelNum = 225;

        public bool IsEditorMode { get; set; }
        public int CurEditorLevel { get; set; } // 编辑模式下的关卡
        public int CurPlayLevel { get; set; } // 当前局的关卡
        public AnchorInfo CurAnchorInfo { get; set; }

        protected override void Init()
        {
            base.Init();
            QMsgService.Instance.RegisterMsg("hall", HandleCanjuMsg);
        }

        private void HandleCanjuMsg(TMsgBody netpackage)
        {
            QDebug.Log("updateAnchorInfo canju live : " + netpackage.ActionName);
            // Only updateAnchorInfo is handled; a different package type or a missing result
            // leaves CurAnchorInfo unchanged.
            if (netpackage.ActionName.Equals("updateAnchorInfo"))
            {
                var package = netpackage.registerObj as EndgameLiveAnchorInfoResultPackage;
                var ret = package?.result;
                if (ret != null)
                {
                    CurAnchorInfo = ret.anchorInfo;
                    EventCenter.Instance.SendEvent(EGameEvents.onLiveAnchorInfo);
                }
            }
        }


        public void StartLoadConfig()
        {
            // Parsing happens in the callback, so DefaultCanjuDic and BigRoundLevelList keep their
            // earlier values until the asset arrives, while the editor file below loads
            // immediately.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync("Config/canju_default.json", typeof(TextAsset),txt=>
            {
                JsonData jsonData = JsonMapper.ToObject(txt.ToString());
                // Expects top-level levelConfigs and bigRoundLevels keys; a missing key throws
                // inside the callback.
                DefaultCanjuDic = JsonMapper.ToObject<Dictionary<string, CanjuLiveConfig>>(jsonData["levelConfigs"].ToJson());
                BigRoundLevelList = JsonMapper.ToObject<List<int>>(jsonData["bigRoundLevels"].ToJson());
                if (DefaultCanjuDic != null)
                {
                    MaxLevelNum = DefaultCanjuDic.Count;
                }

            }, true);

            // 自定义关卡
            string savePath = _savePath + "canju_editor.json";
            if (Directory.Exists(_savePath) && File.Exists(savePath))
            {
                string content = ReadJsonFile(savePath);
                if (content != null)
                {
                    // Replaces the whole dictionary; when the file is absent, the existing entries
                    // stay.
                    EditorCanjuDic = JsonMapper.ToObject<Dictionary<string, CanjuLiveConfig>>(content);
                    
                }
            }
        }
        
        public void SaveToJson(List<int> robotList, List<int> playerList)
        {
            CanjuLiveConfig newData = new CanjuLiveConfig();
            newData.robotCards = new List<int>(robotList);
            newData.playerCards = new List<int>(playerList);

            // Copies the lists, stores them under CurEditorLevel (replacing any earlier edit of
            // that level), then rewrites the entire dictionary to disk.
            EditorCanjuDic[CurEditorLevel.ToString()] = newData;

            if (!Directory.Exists(_savePath))
            {
                Directory.CreateDirectory(_savePath);
            }
            string json = JsonMapper.ToJson(EditorCanjuDic);
            string savePath = _savePath+"canju_editor.json";
            File.WriteAllText(savePath, json);
            QDebug.Log("canju config save path : " + savePath);
        }

        public CanjuLiveConfig GetCanjuZBConfig(int levelID)
        {
            CanjuLiveConfig config = null;
            // 优先使用自定义关卡 用于调试
            if (EditorCanjuDic.TryGetValue(levelID.ToString(), out config))
            {
                return config;
            }

            if (DefaultCanjuDic.TryGetValue(levelID.ToString(), out config))
            {
                return config;
            }
            // Null when neither dictionary holds the level.
            return null;
        }
        
        
        public CanjuLiveConfig GetCurPlayLevelConfig()
        {
            return GetCanjuZBConfig(CurPlayLevel);
        }

        private static string ReadJsonFile(string filePath)
        {
            // Lines are joined without separators, which keeps JSON valid because line breaks
            // there are only whitespace; an empty file yields an empty string.
            using (StreamReader r = new StreamReader(filePath))
            {
                string content = string.Empty;
                while (!r.EndOfStream)
                {
                    var s = r.ReadLine();
                    content += s;
                }

                return content;
            }
        }
    }
}
