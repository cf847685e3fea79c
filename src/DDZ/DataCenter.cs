/*
 * Keeps a process-wide JSON tree in the static dcInstance, addressed by dotted paths such as
 * "user.info.name". Every node it writes is also mirrored in the flat pathValueDict cache, so a
 * read by full path can skip the tree walk. Writes split objects into leaves and turn arrays into
 * keyed dictionaries with "[1]".."[n]" entries, a "length" leaf and a "[0]" marker, and each
 * touched path is recorded in justChangeDict. Calling update once per frame advances registered
 * countdowns into progress percentages and then calls dispatchDataChanged, which fires an event
 * named after each changed path, runs deferred removals and empties the "temp" and "res" subtrees.
 * Server messages are stored under "res.<cmd>", so they live only until the next dispatch, and
 * nested helpers cover large numbers kept as thousand groups, randomly spaced frame triggers and a
 * ring of slot indexes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using DDZ.Bridge;
using System.Linq;
using System.Reflection;
using System.Text;
using System.IO;

namespace DDZ{
    /// <summary>
    /// Every static member works on dcInstance. The instance members hold one tree and its caches,
    /// so a second instance, such as the one reset builds, stays separate until it replaces
    /// dcInstance.
    /// </summary>
    public  class DataCenter{
        /// <summary>
        /// Root of the tree, created as an empty object by the constructor. Each top-level path
        /// segment is a key here, and getParentDictInfo uses it as the parent for paths with no
        /// dot.
        /// </summary>
        public JsonData dataSet; 

        /// <summary>
        /// Coroutine that waits delaySeconds with Unity's WaitForSeconds and then runs action once.
        /// Nothing happens until a MonoBehaviour starts it with StartCoroutine.
        /// </summary>
        public static IEnumerator delayToInvokeDo(Action action, float delaySeconds)
        {
            yield return new WaitForSeconds(delaySeconds);
            action();
        }

        /// <summary>
        /// True when the name begins with the prefix, tested by IndexOf returning 0, so an empty
        /// prefix matches any name. The length check returns false early when the prefix is longer
        /// than the name.
        /// </summary>
        public static bool isStartsWith(string gameObjectName_, string checkPrefix_)
        {
            if (gameObjectName_.Length >= checkPrefix_.Length )
            {
                if (gameObjectName_.IndexOf(checkPrefix_) == 0)
                {
                    return true;
                } 
            }
            return false;
        }
        
        /// <summary>
        /// Compares the last checkLen characters with the suffix by Equals, so the match is exact.
        /// An empty suffix matches any string, which is why getIdxAndSuffix never tests the empty
        /// entry of suffixList.
        /// </summary>
        public static bool isEndsWith(string gameObjectName_, string checkSuffix_)
        {
            int targetLen = gameObjectName_.Length;
            int checkLen = checkSuffix_.Length;
            if (targetLen >= checkLen )
            {
                string subTxt = gameObjectName_.Substring(targetLen - checkLen, checkLen);
                if (subTxt.Equals(checkSuffix_))
                {
                    return true;
                } 
            }
            return false;
        }

        /// <summary>
        /// Drops the prefix plus one more character, the dot that joins it to the rest. For
        /// "user.info.name" and the length of "user" (4) it returns Substring(5, 9), which is
        /// "info.name". Callers only pass keys already known to start with the prefix and a dot.
        /// </summary>
        private static string excludeFromStart(string gameObjectName_, int prefixCharCount_)
        {
            if (gameObjectName_.Length >= prefixCharCount_)
            {
                return gameObjectName_.Substring(prefixCharCount_ + 1, gameObjectName_.Length - prefixCharCount_ - 1);
            }
            return null;
        }
        
        /// <summary>
        /// Set by every write through setValueToPath and by setPathDirty. dispatchDataChanged
        /// returns at once while it is false and resets it after a full dispatch.
        /// </summary>
        public bool isChanged = false;
        /// <summary>
        /// Flat cache from full dotted path to the node stored there, holding leaves and the object
        /// nodes created on the way to them. The same dictionary is the lock object for tree access
        /// and for WriteLog. C# locks are reentrant, so a listener running on the locking thread
        /// can still read and write without blocking.
        /// </summary>
        public Dictionary<string, JsonData> pathValueDict = new Dictionary<string, JsonData>();
        /// <summary>
        /// Paths written since the last dispatch, each mapped to its node. dispatchDataChanged
        /// swaps this dictionary out and fires one event per key.
        /// </summary>
        public Dictionary<string, JsonData> justChangeDict = new Dictionary<string, JsonData>();
        /// <summary>
        /// Paths queued by markValueNull. They are removed only after the next round of events, so
        /// listeners in that round can still read them.
        /// </summary>
        public List<string> clearPathWhenNotUseList = new List<string>();
        
        /// <summary>
        /// Fixed absolute file locations. logFilePath is the one HugeInt.printIntInfo writes to,
        /// and WriteLog only ever writes to a file that already exists.
        /// </summary>
        public static string dataCenterFilePath = "/Volumes/DevDisk/develop/Studio/C#Temp/C#DataCenter";
        
        public static string recordListFilePath = "/Volumes/DevDisk/develop/Studio/C#Temp/C#RecordList";
        
        public static string serverMsgStructureFilePath = "/Volumes/DevDisk/develop/Studio/C#Temp/C#ServerMsgStructure";
        
        public static string evtListenerFilePath = "/Volumes/DevDisk/develop/Studio/C#Temp/C#EventListener";
        
        public static string logFilePath = "/Volumes/DevDisk/develop/Studio/C#Temp/C#Log";
        
        /// <summary>
        /// Stored as the "[0]" entry of every list node. isList tests only for that key, so a plain
        /// object that has a "[0]" key is read as a list.
        /// </summary>
        public static string jsonListMark = "<LIST_MARK>";
        
        /// <summary>
        /// Stored in place of a null value. getJsonDataOnPath(string) reports a leaf holding it as
        /// missing, and getStringOnPath returns this text for missing paths. backToNormalJsonDict
        /// copies it out as ordinary text.
        /// </summary>
        public static string jsonNullMark = "<NULL_MARK>";
        
        /// <summary>
        /// Records, per log path, whether the file existed when WriteLog first saw it in this
        /// process. The answer is kept for the rest of the run.
        /// </summary>
        private static Dictionary<string, bool> logExists = null;
        private static FileStream currentWritingFile = null;
        /// <summary>
        /// Byte chunks waiting to be appended. WriteLog adds one chunk and drains the whole queue
        /// before it closes the file.
        /// </summary>
        private static List<ByteListContainer> byteListContainerList = new List<ByteListContainer>();
        /// <summary>
        /// Holder for one encoded log line in the queue.
        /// </summary>
        public class ByteListContainer
        {
            public byte[] byteList;

            public ByteListContainer(byte[] byteList_)
            {
                byteList = byteList_;
            }
        }
        /// <summary>
        /// Appends one line to logfilePath_ while holding the pathValueDict lock of dcInstance, and
        /// returns early when there is no instance. The first call for a path truncates an existing
        /// file, so each run starts it empty. If the file did not exist, every later call for that
        /// path does nothing. The stream is opened, written, flushed and closed on each call.
        /// </summary>
        public static void WriteLog(string log_, string logfilePath_) {
            if (dcInstance == null)
            {
                return;
            }
            lock (dcInstance.pathValueDict)
            {
                if (logExists == null)
                {
                    logExists = new Dictionary<string, bool>();
                }

                // Only the first call per path checks the disk; after that, the cached answer in
                // logExists is used.
                if (!logExists.TryGetValue(logfilePath_, out var log_exist_))
                {
                    if (File.Exists(logfilePath_))
                    {
                        log_exist_ = true;
                    }
                    else
                    {
                        log_exist_ = false;
                    }
                    logExists[logfilePath_] = log_exist_;
                    if (log_exist_)
                    {
                        // Opening with FileMode.Truncate empties the old contents, and the stream
                        // is closed at once.
                        new FileStream(logfilePath_, FileMode.Truncate, FileAccess.ReadWrite).Close();
                    }
                }

                if (log_exist_)
                {
                    currentWritingFile = new FileStream( logfilePath_, FileMode.Append, FileAccess.Write);
                    // Encodes with the platform's default encoding and adds a newline, so each
                    // call writes one line.
                    var bytes = System.Text.Encoding.Default.GetBytes(log_ + "\n");
                    byteListContainerList.Add(new ByteListContainer(bytes));
                    while (byteListContainerList.Count > 0)
                    {
                        var byteCont = byteListContainerList[0];
                        byteListContainerList.RemoveAt(0);
                        // Seeks to the end before each chunk so every write stays an append.
                        currentWritingFile.Seek(0, SeekOrigin.End);
                        currentWritingFile.Write(byteCont.byteList, 0, byteCont.byteList.Length);
                        currentWritingFile.Flush();
                    }
                    currentWritingFile.Close();
                    currentWritingFile.Dispose();
                    currentWritingFile = null;
                }
            }
        }
        
        
        /// <summary>
        /// Lists are stored as objects, and this test only looks for the "[0]" key that
        /// setListToPath writes last.
        /// </summary>
        public static bool isList(JsonData jsonDict_)
        {
            if (jsonDict_.ContainsKey("[0]"))
            {
                return true;
            }

            return false;
        }
        
        /// <summary>
        /// Returns the leaf values below path_ on dcInstance, keyed relative to path_; see
        /// convertDictToRelativePathValueDict.
        /// </summary>
        public static Dictionary<string, JsonData> getRelativePathValueDict(string path_)
        {
            return convertDictToRelativePathValueDict(dcInstance.pathValueDict, path_);
        }

        /// <summary>
        /// Collects leaf entries whose full key starts with path_ and keeps the full keys. No dot
        /// is appended to path_, so "ab" also matches "abc.x". Object and array nodes from the
        /// cache are skipped.
        /// </summary>
        public static Dictionary<string, JsonData> convertDictToKeyValueDict(Dictionary<string, JsonData> pathValueDict_, string path_)
        {
            Dictionary<string, JsonData> from = new Dictionary<string, JsonData>();
            foreach ( var key in pathValueDict_.Keys)
            {
                var dataJson = pathValueDict_[key];
                if ( DataCenter.isStartsWith(key, path_) 
                     && !dataJson.IsObject && !dataJson.IsArray)
                {
                    from[key] = dataJson;
                }
            }
            return from;
        }
        
        /// <summary>
        /// Collects every cached leaf strictly below path_ and strips "path_." from its key: with
        /// path "user", the key "user.info.name" becomes "info.name". Object nodes are skipped
        /// because the leaves are enough to rebuild them. List nodes come back through their "[0]"
        /// and "length" leaves, so writing the result under another path recreates lists too. The
        /// node at path_ itself is not included.
        /// </summary>
        public static Dictionary<string, JsonData> convertDictToRelativePathValueDict(Dictionary<string, JsonData> pathValueDict_, string path_)
        {
            Dictionary<string, JsonData> from = new Dictionary<string, JsonData>();
            foreach ( var key in pathValueDict_.Keys)
            {
                var dataJson = pathValueDict_[key];
                if ( DataCenter.isStartsWith(key, path_ + ".") 
                    && !dataJson.IsObject && !dataJson.IsArray)
                {
                    from[DataCenter.excludeFromStart(key, path_.Length)] = dataJson;
                }
            }
            return from;
        }
        
        /// <summary>
        /// Turns a stored list back into a real JSON array. It reads "length" and takes "[1]" to
        /// "[length]" in order, recursing into object elements as lists or dictionaries. The "[0]"
        /// marker and "length" do not appear in the result, and input that is not a list is
        /// returned as is. Example: length 2 with "[1]"=5 and "[2]"="x" gives [5,"x"].
        /// </summary>
        public static JsonData backToNormalList(JsonData jsonDict_)
        {
            // 是这个假列表才转成熟成的列表
            if (isList(jsonDict_))
            {
                JsonData backJsonList = new JsonData();
                backJsonList.SetJsonType( JsonType.Array );
            
                int i = 0;
                StringBuilder textBuilder = new StringBuilder(64);
                string key = null;
                int length = ((IJsonWrapper)jsonDict_["length"]).GetInt();
                for ( ; i < length; ++i )
                {
                    // List keys are 1-based, so array element i comes from key "[i+1]".
                    textBuilder.Append("[");
                    textBuilder.Append((i+1).ToString());
                    textBuilder.Append("]");
                    key = textBuilder.ToString();
                    textBuilder.Clear();
                    
                    JsonData element = jsonDict_[key];
                    backJsonList.Add(!element.IsObject ? element : (isList(element) ? backToNormalList(element) : backToNormalJsonDict(element)));
                }
                return backJsonList;
            }
            return jsonDict_;
        }

        /// <summary>
        /// Rebuilds a plain JSON object from a stored one. It copies number, bool and string leaves
        /// and recurses into children, turning nested lists back into arrays. A null input logs and
        /// yields a JsonType.None value. The other checks only log, and the copy runs anyway.
        /// Children of any other type, such as None, are left out.
        /// </summary>
        public static JsonData backToNormalJsonDict(JsonData jsonDict_)
        {
            if (jsonDict_ == null)
            {
                Debug.LogError("ERROR " + MethodBase.GetCurrentMethod().ReflectedType.FullName + " -> " + (new System.Diagnostics.StackTrace().GetFrame(0).GetMethod()).Name + " : " + "值为空");
                var backJsonNull3 = new JsonData();
                backJsonNull3.SetJsonType( JsonType.None );
                return backJsonNull3;
            }
            if (!jsonDict_.IsObject)
            {
                Debug.LogError("ERROR " + MethodBase.GetCurrentMethod().ReflectedType.FullName + " -> " + (new System.Diagnostics.StackTrace().GetFrame(0).GetMethod()).Name + " : " + "只有字典才能转换");
                
            }
            if (jsonDict_.IsArray)
            {
                Debug.LogError("ERROR " + MethodBase.GetCurrentMethod().ReflectedType.FullName + " -> " + (new System.Diagnostics.StackTrace().GetFrame(0).GetMethod()).Name + " : " + "转换后的字典不可能出现数组");
            }

            if (isList(jsonDict_))
            {
                Debug.LogError("ERROR " + MethodBase.GetCurrentMethod().ReflectedType.FullName + " -> " + (new System.Diagnostics.StackTrace().GetFrame(0).GetMethod()).Name + " : " + "数组转换的字典不能转换");
            }

            JsonData backJsonDict = new JsonData();
            backJsonDict.SetJsonType( JsonType.Object );
            foreach (var key in  jsonDict_.Keys)
            {
                 
                JsonData eachJsonData = jsonDict_[key];
                if (eachJsonData.IsInt || eachJsonData.IsDouble || eachJsonData.IsLong
                    || eachJsonData.IsBoolean || eachJsonData.IsString)
                {
                    backJsonDict[key] = eachJsonData;    
                }
                else if (eachJsonData.IsObject)
                {
                    if (isList(eachJsonData))
                    {
                        backJsonDict[key] = backToNormalList(eachJsonData) ;
                    }
                    else
                    {
                        backJsonDict[key] = backToNormalJsonDict(eachJsonData);
                        
                    }
                }
            }
            return backJsonDict;
        }

        /// <summary>
        /// Serialises a stored node as standard JSON, choosing the list rebuild or the dictionary
        /// rebuild by the "[0]" marker.
        /// </summary>
        public static string toJsonString(JsonData jsonDict_)
        {
            if (isList(jsonDict_))
            {
                return backToNormalList(jsonDict_).ToJson();
            }
            
            return backToNormalJsonDict(jsonDict_).ToJson();
        }
        
        /// <summary>
        /// Serialises the node found at a path of dcInstance.
        /// </summary>
        public static string toJsonString(string dataPath_)
        {
            return toJsonString(DataCenter.getValueData(dataPath_));
        }
        
      
        /// <summary>
        /// Stores one server message. The data path starts as "res.&lt;cmd&gt;" and gets
        /// ".&lt;action&gt;" appended when result has an action, which is then removed from the
        /// payload. With a result, its gameId, userId and clientId are removed and only the result
        /// is stored; without one, the whole message minus cmd is stored. Example:
        /// {"cmd":"login","result":{"action":"ok","code":0}} stores {"code":0} at "res.login.ok".
        /// The message object is changed in place, and a message without cmd only logs.
        /// </summary>
        public static void onServerMsg(JsonData msgJsonData_)
        {
            string msgName = "res.";
            JsonData cmdJsonData = null;
            
            if (msgJsonData_.TryGetValue("cmd", out cmdJsonData))
            {
                string cmd = cmdJsonData.ToString();
                msgName += cmd;
                JsonData resultJsonData = null;
                string action = null;
                if (msgJsonData_.TryGetValue("result", out resultJsonData))
                {
                    JsonData actionJsonData = null;
                    if (resultJsonData.TryGetValue("action", out actionJsonData))
                    {
                        action = actionJsonData.ToString();
                        msgName = msgName + "." + action;
                        resultJsonData.Remove("action");
                    }

                    JsonData codeJs = null;
                    if (resultJsonData.TryGetValue("code", out codeJs))
                    {
                        if (codeJs.IsBoolean)
                        {
                            if (!codeJs.getBool())
                            {
                                resultJsonData.getStringOn("info");
                            }
                        }
                        else
                        {
                            if (codeJs.getInt() != 0)
                            {
                                resultJsonData.getStringOn("info");
                            }
                        }
                    }

                    if (resultJsonData.ContainsKey("gameId"))
                    {
                        resultJsonData.Remove("gameId");
                    }

                    if (resultJsonData.ContainsKey("userId"))
                    {
                        resultJsonData.Remove("userId");
                    }

                    if (resultJsonData.ContainsKey("clientId"))
                    {
                        resultJsonData.Remove("clientId");
                    }
                }
                else
                {
                    resultJsonData = msgJsonData_;
                    resultJsonData.Remove("cmd");
                }
                
                // setValue merges objects into an existing node, so the old subtree is removed
                // first to keep keys from an earlier message from surviving.
                setValueNull(msgName);
                setValue(msgName, resultJsonData);
            }
            else
            {
                Debug.LogError(" 没有 cmd ");
            }
        }

        /// <summary>
        /// Writes a JsonData value to a path of dcInstance. Objects are merged key by key, arrays
        /// become list nodes, and null becomes the null marker.
        /// </summary>
        public static void setValue(string path_, JsonData value_)
        {
            dcInstance.setValueToPath(path_, value_);
        }

        /// <summary>
        /// Empties the target list and then appends each source element in order through
        /// addElement. The callback returns false, so every element is visited. If the source list
        /// is missing, the target is left empty.
        /// </summary>
        public static void clearListThenCopy(string fromListPath_, string targetListPath_)
        {
            DataCenter.setEmptyList(targetListPath_);
            DataCenter.listForeach(fromListPath_, (int idSrc_, JsonData elementJsonData_)=> {
                DataCenter.addElement(targetListPath_, elementJsonData_);
                return false;
            });
        }
        
        
        /// <summary>
        /// Replaces the target dictionary with a copy of the source's leaves. The target subtree is
        /// removed first, so keys that only the target had are gone.
        /// </summary>
        public static void clearDictThenCopy(string fromDictPath_, string targetDictPath_)
        {
           DataCenter.setValueNull(targetDictPath_);
           DataCenter.dictCopy(fromDictPath_, targetDictPath_);
        }

        /// <summary>
        /// Overlays the source's leaves onto the target without clearing it, so keys that only the
        /// target has remain.
        /// </summary>
        public static void dictCopy(string fromDictPath_, string targetDictPath_)
        {
            Dictionary<string, JsonData> pathValueDict = DataCenter.convertDictToRelativePathValueDict(DataCenter.dcInstance.pathValueDict, fromDictPath_);
            DataCenter.addKeyValueToPathByRelativePathValueDict(targetDictPath_, pathValueDict);
        }

        /// <summary>
        /// Writes each relative entry under targetDictPath_, one setValue per leaf, and then marks
        /// the target dirty. With a sync list, only entries equal to a listed key or under "key."
        /// are written: with ["info"], "info" and "info.name" pass but "infoX" does not.
        /// </summary>
        public static void addKeyValueToPathByRelativePathValueDict(string targetDictPath_, Dictionary<string, JsonData> relativePathValueDict_, string[] syncKeyList_ = null)
        {
            StringBuilder textBuilder = new StringBuilder(64);
            if (syncKeyList_ != null && syncKeyList_.Length > 0)
            {
                for (int i = 0; i < syncKeyList_.Length; i++)
                {
                    var srcKey = syncKeyList_[i];
                    foreach (var key in relativePathValueDict_)
                    {
                        bool start = false;
                        if (key.Key == srcKey)
                        {
                            start = true;
                        }
                        else
                        {
                            // Adds the dot so that a key which merely shares a prefix with the
                            // sync key is not matched.
                            textBuilder.Append(srcKey);
                            textBuilder.Append(".");
                            if (DataCenter.isStartsWith(key.Key, textBuilder.ToString()))
                            {
                                start = true;
                            }
                            textBuilder.Clear();
                        }

                        if (start)
                        {
                            textBuilder.Append(targetDictPath_);
                            textBuilder.Append(".");
                            textBuilder.Append(key.Key);
                            setValue(textBuilder.ToString(), key.Value);
                            textBuilder.Clear();
                        }
                    }
                }
            }
            else
            {
                foreach (var key in relativePathValueDict_)
                {
                    textBuilder.Append(targetDictPath_);
                    textBuilder.Append(".");
                    textBuilder.Append(key.Key);
                    setValue(textBuilder.ToString(), key.Value);
                    textBuilder.Clear();
                }
            }

            // setPathDirty does nothing if the target path has no cached node.
            DataCenter.setPathDirty(targetDictPath_);
        }

        
        /// <summary>
        /// Swaps two dictionaries through a scratch copy at "temp.&lt;A&gt;", which
        /// dispatchDataChanged later removes along with the rest of "temp". Without exclusions,
        /// each of the three steps is a full clear-and-copy. With exclusions, the synced keys are
        /// A's top-level keys minus the excluded ones, and each step only overlays those keys
        /// without clearing. Excluded keys therefore stay where they are, and a synced key that B
        /// lacks keeps its old value in A.
        /// </summary>
        public static void exchangeDict(string dictPathA_, string dictPathB_, string[] excludeKeys_ = null )
        {
            var tempPath = "temp." + dictPathA_;
            if (excludeKeys_ == null)
            {
                DataCenter.clearDictThenCopy(dictPathA_, tempPath);
                DataCenter.clearDictThenCopy(dictPathB_, dictPathA_);
                DataCenter.clearDictThenCopy(tempPath, dictPathB_);
            }
            else
            {
                var jd = getValueData(dictPathA_);
                var excludeKeyList = new List<string>(excludeKeys_);
                var keyList = new List<string>();
                foreach (var key in jd.Keys)
                {
                    keyList.Add(key);
                }

                // Except also drops duplicate keys; the result keeps A's key order.
                var syncKeyList = keyList.Except(excludeKeyList).ToList().ToArray();
            
                Dictionary<string, JsonData>  pathValueDict = DataCenter.convertDictToRelativePathValueDict(DataCenter.dcInstance.pathValueDict, dictPathA_);
                DataCenter.addKeyValueToPathByRelativePathValueDict(tempPath, pathValueDict , syncKeyList );
                
                pathValueDict = DataCenter.convertDictToRelativePathValueDict(DataCenter.dcInstance.pathValueDict, dictPathB_);
                DataCenter.addKeyValueToPathByRelativePathValueDict(dictPathA_, pathValueDict , syncKeyList );
                
                pathValueDict = DataCenter.convertDictToRelativePathValueDict(DataCenter.dcInstance.pathValueDict, tempPath);
                DataCenter.addKeyValueToPathByRelativePathValueDict(dictPathB_, pathValueDict , syncKeyList );
            }
        }

        /// <summary>
        /// Writes the top-level keys of jsonData_ under targetDictPath_, each as a merge through
        /// setValue: all keys when syncKeyList_ is null, otherwise only the listed ones. Then each
        /// extra function is called with isNew_, the target node as it now stands and the source.
        /// Its result is written at "target.&lt;funcKey&gt;", with null stored as the null marker.
        /// Finally the target is marked dirty.
        /// </summary>
        public static void setDictJsonDataToPath(JsonData jsonData_, string targetDictPath_, bool isNew_, string[] syncKeyList_,
            Dictionary<string, Func<bool, JsonData, JsonData, object> > additionalKeyValueModifyFuncDict_ = null )
        {
            
            StringBuilder textBuilder = new StringBuilder(64);
            foreach (var key in jsonData_.Keys)
            {
                bool isSync = false;
                if (syncKeyList_ == null)
                {
                    isSync = true;
                }
                else  if (Array.IndexOf(syncKeyList_, key) >= 0)
                {
                    isSync = true; 
                }

                if(isSync)
                {
                    JsonData eachJsonData = null;
                    if (jsonData_.TryGetValue(key, out eachJsonData))
                    {
                        textBuilder.Append(targetDictPath_);
                        textBuilder.Append(".");
                        textBuilder.Append(key);
                        setValue(textBuilder.ToString(), eachJsonData);
                        textBuilder.Clear();
                    }
                    else
                    {
                        Debug.LogWarning("WARRING : setDictJsonDataToPath : [DICT] -> " + targetDictPath_ + " : 键 " + key + " 某些列表元素不存在。");
                    }
                }
            }

            if (additionalKeyValueModifyFuncDict_ != null && additionalKeyValueModifyFuncDict_.Keys.Count > 0)
            {
                foreach (var funcKey in additionalKeyValueModifyFuncDict_.Keys)
                {
                    
                    JsonData value = null;
                    // The target node is read after the synced keys have been written, so each
                    // function sees the new values.
                    object obj = additionalKeyValueModifyFuncDict_[funcKey](isNew_, DataCenter.getValueData(targetDictPath_), jsonData_);
                    if (obj == null)
                    {
                        value = new JsonData(jsonNullMark);
                    }
                    else
                    {
                        // The result is wrapped as is by the JsonData constructor rather than
                        // converted as setValue(object) does, so objects and arrays returned here
                        // are not expanded into paths.
                        value = new JsonData(obj);
                    }

                    textBuilder.Append(targetDictPath_);
                    textBuilder.Append(".");
                    textBuilder.Append(funcKey);
                    var path = textBuilder.ToString();
                    textBuilder.Clear();
                    setValue(path, value);
                    
                }
            }
            
            DataCenter.setPathDirty(targetDictPath_);
        }

        /// <summary>
        /// Converts a plain value before writing. bool, string, int and double are wrapped, float
        /// is widened to double, arrays become list nodes, and any other object is read by
        /// reflection into a dictionary. A null reference that reaches this overload writes nothing
        /// and leaves the old value in place.
        /// </summary>
        public static void setValue(string path_, object value_)
        {
           
            if ((value_ is bool) || (value_ is string) || (value_ is int) || (value_ is double) )
            {
                dcInstance.setValueToPath(path_, new JsonData(value_));
            }
            else if (value_ is float)
            {
                dcInstance.setValueToPath(path_, new JsonData((double)(float)value_));
            }
            else if (value_ is Array)
            {
                dcInstance.setValueToPath(path_, convertArrayToJsonList((Array)value_));
            }
            else if (value_ != null)
            {
                dcInstance.setValueToPath(path_, convertObjectToJsonDict(value_));
            }
        }
        
        /// <summary>
        /// Removes the node and everything under it at once. No change event is queued for the
        /// removal.
        /// </summary>
        public static void setValueNull(string dataPath_)
        {
            dcInstance.clearDictOnPathRightNow(dataPath_);
            
        }
        
        /// <summary>
        /// Defers removal until dispatchDataChanged has fired the pending events, so listeners in
        /// that round can still read the value.
        /// </summary>
        public static void markValueNull(string dataPath_)
        {
            dcInstance.clearDictOnPathWhenNotUse(dataPath_);
        }
        
        /// <summary>
        /// Replaces whatever is at the path with an empty list: "length" 0 and the "[0]" marker.
        /// </summary>
        public static void setEmptyList(string listPath_)
        {
            dcInstance.setListToPath(listPath_ , null);
            
        }

        /// <summary>
        /// Queues the path for the next dispatch with its current node. A path with no cached node
        /// is ignored.
        /// </summary>
        public static void setPathDirty(string dataPath_)
        {
            JsonData jsonData = null;
            if (dcInstance.pathValueDict.TryGetValue(dataPath_, out jsonData))
            {
                dcInstance.justChangeDict[dataPath_] = jsonData;   
                dcInstance.isChanged = true;
            }
        }

        /// <summary>
        /// Appends one element to an existing list of dcInstance.
        /// </summary>
        public static void addElement(string listPath_, JsonData jsonData_)
        {
            dcInstance.addNewElementToListOnPath(listPath_, jsonData_);
        }
        
        /// <summary>
        /// In the int getters, the two-argument form returns the default when the path is missing,
        /// and the one-argument form throws InvalidOperationException instead. A stored value of
        /// the wrong type throws in both.
        /// </summary>
        public static int getValueInt(string path_, int defalut_)
        {
            return dcInstance.getIntOnPath(path_, defalut_);
        }
        
        public static int getValueInt(string path_)
        {
            return dcInstance.getIntOnPath(path_, 0, true);
        }

        /// <summary>
        /// Also accepts a stored int, widened to double.
        /// </summary>
        public static double getValueDouble(string path_, double defalut_)
        {
            return dcInstance.getDoubleOnPath(path_, defalut_);
        }

        public static double getValueDouble(string path_)
        {
            return dcInstance.getDoubleOnPath(path_, 0.0, true);
        }

        /// <summary>
        /// Accepts a stored long or a stored int.
        /// </summary>
        public static long getValueLong(string path_, long defalut_)
        {
            return dcInstance.getLongOnPath(path_, defalut_);
        }
        
        public static long getValueLong(string path_)
        {
            return dcInstance.getLongOnPath(path_, 0, true);
        }

        /// <summary>
        /// Accepts a stored bool or the ints 0 and 1.
        /// </summary>
        public static bool getValueBool(string path_, bool defalut_)
        {
            return dcInstance.getBoolOnPath(path_, defalut_);
        }
        
        public static bool getValueBool(string path_)
        {
            return dcInstance.getBoolOnPath(path_, false, true);
        }

        /// <summary>
        /// Returns the node's ToString, or the null-marker text when the path is missing or holds
        /// null.
        /// </summary>
        public static string getValueString(string path_)
        {
            return dcInstance.getStringOnPath(path_);
        }

        /// <summary>
        /// Returns null for a missing path or for a null-marked leaf.
        /// </summary>
        public static JsonData getValueData(string path_)
        {
            return dcInstance.getJsonDataOnPath(path_);
        }
        
        /// <summary>
        /// Calls elementCallback_ with 1-based indexes; returning true stops the walk.
        /// </summary>
        public static void listForeach(string listPath_, Func<int, JsonData, bool> elementCallback_)
        {
            dcInstance.listForeachElement(listPath_, elementCallback_);
        }
        
        /// <summary>
        /// Calls keyValueCallback_ for each key of a non-list dictionary; returning true stops the
        /// walk.
        /// </summary>
        public static void dictForeach(string dictPath_, Func<string, JsonData, bool> keyValueCallback_)
        {

            dcInstance.dictForeachKey(dictPath_, keyValueCallback_);
        }

        /// <summary>
        /// Fires one event per changed path, named by the path and passing the path and the node as
        /// arguments, so listeners must be registered as CallBack&lt;string, JsonData&gt;. Writes
        /// that listeners make during a round go into a fresh justChangeDict and are dispatched in
        /// a further round of the same call. The loop ends only after a round adds nothing.
        /// Afterwards, deferred removals run and the "temp" and "res" subtrees are removed, and
        /// none of these removals queues an event.
        /// </summary>
        public void dispatchDataChanged()
        {
           
            if (!isChanged)
            {
                return;
            }

            lock (pathValueDict)
            {
                int tryCount = 0;
                while (justChangeDict.Keys.Count > 0)
                {
                    // Swapping before the foreach keeps listener writes out of the dictionary
                    // being enumerated.
                    var pathJsonDict = justChangeDict;
                    justChangeDict = new Dictionary<string, JsonData>();
                    foreach (var key in pathJsonDict.Keys)
                    {
                        DispatchEvent(key, key, pathJsonDict[key]);
                    }
                    pathJsonDict.Clear();
                    tryCount++;
                }
                // Deferred removals happen after all rounds, so listeners in every round still see
                // the marked paths.
                for (int i = 0, len = clearPathWhenNotUseList.Count; i < len; i++)
                {
                    clearDictOnPathRightNow(clearPathWhenNotUseList[i]);
                }
                clearPathWhenNotUseList.Clear();
                
                // Scratch data and server-message data therefore last for exactly one dispatch.
                clearDictOnPathRightNow("temp");
                clearDictOnPathRightNow("res");
               
                isChanged = false;   
            }
            
        }
        
        /// <summary>
        /// Maps each event name to its combined delegate. Every listener on a name must have the
        /// same CallBack&lt;T, X&gt; type.
        /// </summary>
        private static Dictionary<string, Delegate> evtListenerDict = new Dictionary<string, Delegate>();
        
        public delegate void CallBack<T, X>(T arg1, X arg2);

        /// <summary>
        /// Adds callBack_ to the multicast delegate for evtName_, creating an empty entry first if
        /// needed. Throws if the name already holds a delegate of another type. Adding the same
        /// delegate twice makes it run twice per dispatch.
        /// </summary>
        public static void AddListener <T, X>(string evtName_, CallBack<T, X> callBack_)
        {
            
            if (!evtListenerDict.ContainsKey(evtName_))
            {
                evtListenerDict.Add(evtName_, null);
            }

            Delegate ele = evtListenerDict[evtName_];
            if(ele != null && ele.GetType() != callBack_.GetType())
            {
                throw new Exception(string.Format("添加监听错误：当前尝试为事件类型{0}添加不同的委托，原本的委托是{1}，现要添加的委托是{2}", evtName_,ele.GetType(),callBack_.GetType()));
            }

            evtListenerDict[evtName_] = (CallBack<T, X>)evtListenerDict[evtName_] + callBack_;

        }
        
        
        /// <summary>
        /// Removes callBack_ from evtName_. Throws when the name is unknown, holds no delegate, or
        /// holds a different delegate type. Removing a delegate that was never added changes
        /// nothing, and once the last delegate is gone the name is dropped.
        /// </summary>
        public static void RemoveListener<T, X>(string evtName_, CallBack<T, X> callBack_)
        {
            if(evtListenerDict.ContainsKey(evtName_))
            {
                Delegate del = evtListenerDict[evtName_];
                if(del == null)
                {
                    throw new Exception(string.Format("移除监听错误：事件{0}不存在委托", evtName_));
                }
                else if(del.GetType() != callBack_.GetType())
                {
                    throw new Exception(string.Format("移除监听错误：尝试为事件{0}移除不同的委托，原先的委托为{1}，现在要移除的委托为{2}", evtName_, del.GetType(), callBack_.GetType()));
                }
            }
            else
            {
                throw new Exception(string.Format("移除监听错误：不存在事件{0}", evtName_));
            }
            
            evtListenerDict[evtName_] = (CallBack<T, X>)evtListenerDict[evtName_] - callBack_;

            if (evtListenerDict[evtName_] == null)
            {
                evtListenerDict.Remove(evtName_);   
            }
        }
        
        /// <summary>
        /// Invokes every listener for evtName_ on the calling thread, in the order they were added.
        /// A name without listeners is ignored, and a listener type other than CallBack&lt;T, X&gt;
        /// throws. An exception from a listener stops the remaining listeners and propagates out of
        /// this method.
        /// </summary>
        public static void DispatchEvent<T, X> (string evtName_, T arg1_, X arg2_)
        {
            if (!evtListenerDict.ContainsKey(evtName_))
            {
                return;
            }
            Delegate del = null;

            if (evtListenerDict.TryGetValue(evtName_, out del))
            {
                CallBack<T, X> callBack = del as CallBack<T, X>;
                
                if(callBack != null)
                {
                    callBack(arg1_, arg2_);
                }
                else
                {
                    throw new Exception(string.Format("事件广播错误：事件{0}存在不同的委托类型", evtName_));
                }
            }
        }
        
        /// <summary>
        /// Replaces dcInstance with a fresh instance that keeps only the leaves under "update" and
        /// "config", with lists carried over through their marker leaves. The copies queue change
        /// events in the new instance, so the next dispatch reports them. Listeners and countdowns
        /// are static and survive. The old instance is emptied by Cleanup and must not be used
        /// afterwards.
        /// </summary>
        public static void reset()
        {
            var newDc = new DataCenter();

            string[] retainData = { "update", "config"};
            StringBuilder textBuilder = new StringBuilder();
            for (int i = 0; i < retainData.Length; i++)
            {
                string retain = retainData[i];
                Dictionary<string, JsonData>  pathValueDict = DataCenter.convertDictToRelativePathValueDict(DataCenter.dcInstance.pathValueDict, retain);

                foreach (var key in pathValueDict)
                {
                    textBuilder.Append(retain);
                    textBuilder.Append(".");
                    textBuilder.Append(key.Key);
                    newDc.setValueToPath(textBuilder.ToString(), key.Value);
                    textBuilder.Clear();
                }
            }
            
            dcInstance.Cleanup();
            dcInstance = newDc;
        }
        
        /// <summary>
        /// Per-frame driver that updates every countdown's progress path and then dispatches
        /// pending changes. Progress is 100 × (1 − remaining / total), rounded to two decimals and
        /// capped at 100: with total 10000 ms and 2500 ms left, it is 75. A finished countdown
        /// calls its end callback, has its final value written, and is removed after the loop.
        /// </summary>
        public static void update()
        {
            
            if (countDownToProgressPathDict.Keys.Count > 0)
            {
                List<String> endList = null;
                DateTime now = System.DateTime.Now;
                foreach (var key in countDownToProgressPathDict.Keys)
                {
                    TimeAndCallBack tac = countDownToProgressPathDict[key];
                    double milliseconds = tac.endTime.Subtract(now).TotalMilliseconds;
                    if (milliseconds <= 0)
                    {
                        // End callbacks run while the countdown dictionary is being enumerated, so
                        // they must not add or remove countdowns. They also run before the final
                        // 100 is written to the path.
                        tac.endCallBack();
                        if(endList == null ){
                            endList = new List<string>();
                        }
                        endList.Add(key);
                    }
                    
                    double progressValue = Math.Round( ((1 - (milliseconds / tac.totalMilliseconds)) * 100) , 2);
                    if (progressValue > 100)
                    {
                        progressValue = 100;
                    }
                    DataCenter.setValue(key, progressValue);
                }
                // Removal waits until after the foreach because a Dictionary cannot change while
                // it is being enumerated.
                if (endList != null)
                {
                    for (int i = 0; i < endList.Count ; i++)
                    {
                        countDownToProgressPathDict.Remove(endList[i]);
                    }
                    endList.Clear();
                }
            }
            
            dcInstance.dispatchDataChanged();
        }

        
        /// <summary>
        /// Shared instance behind all the static members; reset swaps it for a new one.
        /// </summary>
        public static DataCenter dcInstance = new DataCenter();
        
        public DataCenter()
        {
            dataSet = new JsonData();
            dataSet.SetJsonType( JsonType.Object );
        }
        /// <summary>
        /// Clears children depth first and then the node itself. JsonData objects still referenced
        /// elsewhere, such as from the path cache, are emptied as well.
        /// </summary>
        public void clearJsonDict(JsonData jsonDict_)
        {
            foreach (var key in jsonDict_.Keys)
            {
                JsonData eachChild = jsonDict_[key];
                if (eachChild.IsObject)
                {
                    clearJsonDict(eachChild);
                }
                else
                {
                    eachChild.Clear();
                }
            }
            jsonDict_.Clear();
        }
        
        /// <summary>
        /// Empties the tree and the caches and then nulls them. Any later call on this instance
        /// that reads or locks these fields fails.
        /// </summary>
        public void Cleanup()
        {
            clearJsonDict(dataSet);
            dataSet.Clear();
            dataSet = null;
            pathValueDict.Clear();
            pathValueDict = null;
            justChangeDict.Clear();
            justChangeDict = null;
        }
        
        public string getStringOnPath (string path_)
        {
            JsonData jsonData = getJsonDataOnPath(path_);
            
            if (jsonData != null)
            {
                return jsonData.ToString();
            }
            return jsonNullMark;
        }
        
        /// <summary>
        /// Ints other than 0 and 1, and any other stored type, throw. A missing value throws only
        /// when reportErr_ is set.
        /// </summary>
        public bool getBoolOnPath(string path_, bool default_, bool reportErr_ = false)
        {
            JsonData jsonData = getJsonDataOnPath(path_);
            if (jsonData != null)
            {
                if (jsonData.GetJsonType() == JsonType.Boolean)
                {
                    return ((IJsonWrapper)jsonData).GetBoolean();
                } else if (jsonData.GetJsonType() == JsonType.Int)
                {
                    int backBool = ((IJsonWrapper)jsonData).GetInt();
                    if (backBool == 1)
                    {
                        return true;
                    }else if (backBool == 0)
                    {
                        return false;
                    }
                    else
                    {
                        throw new InvalidOperationException(path_ + " : getBoolOnPath doesn't gets a boolean - JsonType.Int 非 0，1 : " + jsonData.ToString());
                    }
                    
                }
                else
                {
                    throw new InvalidOperationException(path_ + " : getBoolOnPath doesn't gets a boolean、int : " + jsonData.ToString());
                }
            }
            else
            {
                if (reportErr_)
                {
                    throw new InvalidOperationException(path_ + " : getBoolOnPath doesn't gets a boolean : null");
                }
                else
                {
                    return default_;
                }
            }
            
        }
        
        /// <summary>
        /// Narrows a stored double to float and converts a stored int. A stored long or any other
        /// type throws.
        /// </summary>
        public float getFloatOnPath(string path_, float default_, bool reportErr_ = false)
        {
            JsonData jsonData = getJsonDataOnPath(path_);
            if (jsonData != null)
            {
                if (jsonData.IsDouble)
                {
                    return (float) ((IJsonWrapper)jsonData).GetDouble();
                } else if (jsonData.IsInt)
                {
                    return ((IJsonWrapper)jsonData).GetInt();
                }
                else
                {
                    throw new InvalidOperationException(path_ + " :  getFloatOnPath doesn't gets a [double / int] : " + jsonData.ToString());
                }
            }
            else
            {
                if (reportErr_)
                {
                    throw new InvalidOperationException(path_ + " : getFloatOnPath doesn't gets a [double / int] : null");
                }
                else
                {
                    return default_;
                }
            }
            
        }
        
        /// <summary>
        /// Only double and int are accepted; an int is widened.
        /// </summary>
        public double getDoubleOnPath(string path_, double default_, bool reportErr_ = false)
        {
            JsonData jsonData = getJsonDataOnPath(path_);
            if (jsonData != null)
            {
                if (jsonData.IsDouble)
                {
                    return ((IJsonWrapper)jsonData).GetDouble();
                } else if (jsonData.IsInt)
                {
                    return ((IJsonWrapper)jsonData).GetInt();
                }
                else
                {
                    throw new InvalidOperationException(path_ + " : getDoubleOnPath doesn't gets a double : " + jsonData.ToString());
                }
            }
            else
            {
                if (reportErr_)
                {
                    throw new InvalidOperationException(path_ + ": getDoubleOnPath doesn't gets a double");
                }
                else
                {
                    return default_;
                }
                
            }
            
            
        }
        
        /// <summary>
        /// Accepts a long or an int; a double throws.
        /// </summary>
        public long getLongOnPath(string path_, long default_, bool reportErr_ = false)
        {
            JsonData jsonData = getJsonDataOnPath(path_);
            if (jsonData != null)
            {
                if (jsonData.IsLong)
                {
                    return ((IJsonWrapper)jsonData).GetLong();
                } else if (jsonData.IsInt)
                {
                    return ((IJsonWrapper)jsonData).GetInt();
                }
                else
                {
                    throw new InvalidOperationException(path_ + " : getLongOnPath doesn't gets a long : " + jsonData.ToString());
                }
            }
            else
            {
                if (reportErr_)
                {
                    throw new InvalidOperationException(path_ + ": getLongOnPath doesn't gets a long : null");
                }
                else
                {
                    return default_;
                }
            }
            
        }
        
        /// <summary>
        /// Only an int is accepted. A stored long or double throws even when the number would fit.
        /// </summary>
        public int getIntOnPath(string path_, int default_, bool reportErr_ = false)
        {
            JsonData jsonData = getJsonDataOnPath(path_);
            
            if (jsonData != null)
            {
                if (jsonData.IsInt)
                {
                    return ((IJsonWrapper)jsonData).GetInt();
                }
                else
                {
                    throw new InvalidOperationException(path_ + " : getIntOnPath doesn't gets a int : " + jsonData.ToString());
                }
            }
            else
            {
                if (reportErr_)
                {
                    throw new InvalidOperationException(path_ + " : getIntOnPath doesn't gets a int : null");
                }
                else
                {
                    return default_;
                }
                
            }
          }
        
        /// <summary>
        /// One-argument lookup; C# picks this overload for a single argument over the one whose
        /// flag is optional. The cache answers first. On a miss, the lookup falls back to the
        /// parent dictionary in the tree and logs that the cache lacked the entry. In both cases, a
        /// leaf holding the null marker is returned as null.
        /// </summary>
        public JsonData getJsonDataOnPath(string path_)
        {
            lock (pathValueDict) {
                JsonData jsonDataTemp = null;
                if (pathValueDict.TryGetValue(path_, out jsonDataTemp ))
                {
                    if (jsonDataTemp.IsString && jsonDataTemp.ToString().Equals(jsonNullMark))
                    {
                        return null;
                    }
                    else
                    {
                        return jsonDataTemp;
                    }
                }
                
                var nullValid = getParentDictInfo(path_);
                
                if (nullValid.parentDict != null && nullValid.parentDict.TryGetValue(nullValid.key, out jsonDataTemp ))
                {
                    
                    Debug.LogError("ERROR " + MethodBase.GetCurrentMethod().ReflectedType.FullName + " -> " + (new System.Diagnostics.StackTrace().GetFrame(0).GetMethod()).Name + " : " + "\"" + nullValid.parentPath + "\"" + " 键值缓存中遗漏");
                    if (jsonDataTemp.IsString && jsonDataTemp.ToString().Equals(jsonNullMark))
                    {
                        return null;
                    }
                    else
                    {
                        return jsonDataTemp;
                    }
                }

                return null;
            }

        }
        
        /// <summary>
        /// Walks a list node of dcInstance, since it reads through the static getValueData. A
        /// missing list is ignored and a non-list throws. Indexes run from 1 to length, so a length
        /// of 0 calls nothing.
        /// </summary>
        public void listForeachElement(string listPath_, Func<int, JsonData, bool> elementCallback_)
        {
            
            JsonData jsonDict_ = getValueData(listPath_);
            
            if (jsonDict_ == null)
            {
                return;
            }
            
            if (isList(jsonDict_))
            {

                int i = 0; 
                StringBuilder textBuilder = new StringBuilder(64);
                string indexKey = null;
                int lenth = jsonDict_.getIntOn("length");
                if(lenth != 0 ){
                    while (true)
                    {
                        i++;
                        textBuilder.Append("[");
                        textBuilder.Append((i).ToString());
                        textBuilder.Append("]");
                        indexKey = textBuilder.ToString();
                        textBuilder.Clear();
                        
                        // A true result from the callback is checked before the length test, so
                        // the walk can end early at any index.
                        if (elementCallback_(i, jsonDict_[indexKey]))
                        {
                            break;
                        }else if(i >= lenth){
                            break;
                        }
                        
                    }
                }
            }
            else
            {
                throw new InvalidOperationException("ERROR : listForeachElement " + listPath_ + " 不是一个列表类型");
            }
        }
        
        /// <summary>
        /// Walks the keys of a dictionary node of dcInstance. A missing node is ignored, and a list
        /// or a non-object throws.
        /// </summary>
        public void dictForeachKey(string dictPath_, Func<string, JsonData, bool> keyValueCallback_)
        {
            JsonData jsonDict_ = getValueData(dictPath_);
            
            if (jsonDict_ == null)
            {
                return;
            }
            
            if ((!isList(jsonDict_)) && ( jsonDict_.IsObject ))
            {
                foreach (var key in jsonDict_.Keys) { 
                    
                    if (keyValueCallback_(key, jsonDict_[key]))
                    {
                        break;
                    }
                }
            }
            else
            {
                throw new InvalidOperationException("ERROR : listForeachElement " + dictPath_ + " 不是一个字典类型");
            }
        }
        
        /// <summary>
        /// Serialises this instance's whole tree as plain JSON.
        /// </summary>
        public string toJsonString()
        {
            return DataCenter.toJsonString(dataSet);
        }

        /// <summary>
        /// Splits at the last dot into parent path and key. "a.b.c" gives ["a.b", "c"], and "a"
        /// gives ["", "a"], where the empty parent stands for the root.
        /// </summary>
        public static string[] separatePath (string path_)
        {
            int temp = path_.LastIndexOf('.');
            if (temp != -1)
            {
                return new string[] {path_.Substring(0, temp), path_.Substring(temp + 1, path_.Length - temp - 1)};
            }
            else
            {
                return new string[] { "", path_ };
            }
        }
        
        /// <summary>
        /// Countdowns keyed by progress path. The dictionary is static, so it outlives reset.
        /// </summary>
        private static Dictionary<string ,TimeAndCallBack> countDownToProgressPathDict = new Dictionary<string, TimeAndCallBack>();
        
        /// <summary>
        /// Registers a countdown whose progress update writes to progressDataPath_. The three times
        /// share one millisecond clock chosen by the caller, and elapsed time is current minus
        /// start. A negative elapsed time, or a path that is already registered, logs and returns
        /// without change. If the countdown is already finished, 100 is written and the callback
        /// runs at once; otherwise the end is set at local now plus the remaining time. Example:
        /// start 1000, current 4000 and total 10000 leave 7000 ms, so progress starts near 30.
        /// </summary>
        public static void addCountDownToProgress(string progressDataPath_,long currentMilliseconds_, long startMilliseconds_, long totalMilliseconds_, Action endCallBack_)
        {
           
            long costMilliseconds = currentMilliseconds_ - startMilliseconds_;

            if (costMilliseconds < 0)
            {
                Debug.LogError("ERROR " + MethodBase.GetCurrentMethod().ReflectedType.FullName + " -> " + (new System.Diagnostics.StackTrace().GetFrame(0).GetMethod()).Name + " : " + "当前时间小于起始时间 " + progressDataPath_ + ":\n    "+currentMilliseconds_ + "\n    "+ startMilliseconds_+"\n    " + totalMilliseconds_);
                return;
            }

            if (countDownToProgressPathDict.ContainsKey(progressDataPath_))
            {
                Debug.LogError("ERROR " + MethodBase.GetCurrentMethod().ReflectedType.FullName + " -> " + (new System.Diagnostics.StackTrace().GetFrame(0).GetMethod()).Name + " : " + "已经绑定过 : " + progressDataPath_);
                return;
            }

            if (costMilliseconds >= totalMilliseconds_)
            {
                DataCenter.setValue(progressDataPath_, 100d);
                endCallBack_();
            }
            else
            {
                TimeAndCallBack tac = new TimeAndCallBack();
                tac.endTime = DateTime.Now.AddMilliseconds(totalMilliseconds_ - costMilliseconds);
                tac.endCallBack = endCallBack_;
                tac.totalMilliseconds = totalMilliseconds_;
                countDownToProgressPathDict.Add(progressDataPath_, tac);   
            }
        }

        /// <summary>
        /// Stops a countdown without calling its callback; the last written progress value stays at
        /// the path.
        /// </summary>
        public static void removeCountDownToProgress(string progressDataPath_)
        {
            if (countDownToProgressPathDict.ContainsKey(progressDataPath_))
            {
                countDownToProgressPathDict.Remove(progressDataPath_);
            }
        }

        /// <summary>
        /// Holds the absolute end time on the local clock, the callback, and the full duration used
        /// as the divisor for progress.
        /// </summary>
        private struct TimeAndCallBack
        {
            
            public DateTime endTime;
            public Action endCallBack;
            public long totalMilliseconds;
        }

        /// <summary>
        /// Splits path_ into parent path and last key and finds the parent node without creating
        /// it. The parent is null when it is missing or not an object, and it is the root for a
        /// path without a dot.
        /// </summary>
        private ParentDictInfo getParentDictInfo(string path_)
        {
            ParentDictInfo parentDictInfo = new ParentDictInfo();
            string[] pathKeyConcat = DataCenter.separatePath(path_);
            parentDictInfo.parentPath = pathKeyConcat[0];
            parentDictInfo.key = pathKeyConcat[1];
            if (path_.Contains("."))
            {
                parentDictInfo.parentDict = getDictOnPath(parentDictInfo.parentPath);
            }
            else
            {
                parentDictInfo.parentDict = dataSet;
            }

            return parentDictInfo;
        }
        
        /// <summary>
        /// Queues path_ for removal at the end of the next dispatchDataChanged.
        /// </summary>
        public void clearDictOnPathWhenNotUse(string path_)
        {
            clearPathWhenNotUseList.Add(path_);
        }
        
        /// <summary>
        /// Removes the node from its parent and drops every cached path equal to path_ or below
        /// "path_.", clearing each dropped node. The appended dot keeps "user" from removing
        /// "users.x". A path missing from the tree does nothing, even if the cache still holds
        /// entries for it.
        /// </summary>
        public void clearDictOnPathRightNow(string path_)
        {
            lock (pathValueDict)
            {
                ParentDictInfo parentInfo = getParentDictInfo(path_);
                
                JsonData parentDict = parentInfo.parentDict;
                if (parentDict != null)
                {
                    string key = parentInfo.key;
                    JsonData jd = null;
                    
                    if (parentDict.TryGetValue(key, out jd))
                    {
                        jd.Clear();
                        parentDict.Remove(key);
                        var removeKeyList = new List<string>();
                        foreach (string pathKey in pathValueDict.Keys)
                        {
                            if (pathKey == path_ || isStartsWith(pathKey, path_ + "."))
                            {
                                removeKeyList.Add(pathKey);
                            }
                        }

                        // Keys are collected first because the cache cannot change while it is
                        // being enumerated.
                        for (int i = 0; i < removeKeyList.Count; i++)
                        {
                            var removePath = removeKeyList[i];
                            var removeJd = pathValueDict[removePath];
                            removeJd.Clear();
                            pathValueDict.Remove(removePath);
                        }
                        
                        removeKeyList.Clear();

                    }
                }   
            }
            
        }
        
        /// <summary>
        /// Walks the tree one dot-separated segment at a time, unless the full path is already
        /// cached. With makeSureExists_, each missing segment becomes an empty object cached under
        /// its partial path; without it, a missing segment returns null. Nodes that already existed
        /// are not added to the cache. Example: with only "a" present, "a.b.c" creates and caches
        /// "a.b" and "a.b.c". Unlike the one-argument overload, a cached null-marker leaf is
        /// returned as is.
        /// </summary>
        public JsonData getJsonDataOnPath(string path_, bool makeSureExists_ = false)
        {
            lock (pathValueDict) {
                JsonData currentJsonData = null;
                if (! pathValueDict.TryGetValue(path_, out currentJsonData) )
                {
                    string[] path;
                    if (path_.Contains("."))
                    {
                        char[] spliter = {'.'};
                        path = path_.Split(spliter); 
                    }
                    else
                    {
                        path = new string[] {path_};
                    }
                    int i2 = path.Length;
                    int i1 = 0;
                    currentJsonData = dataSet;
                    string innerKey = null;
                    JsonData temp;

                    StringBuilder textBuilder = new StringBuilder(64);
                    for (; i1 < i2; i1++)
                    {
                        innerKey = path[i1];
                        // textBuilder holds the path up to this segment, which becomes the cache
                        // key of a node created here.
                        textBuilder.Append(innerKey);

                        if (!currentJsonData.TryGetValue(innerKey, out temp))
                        {
                            if (makeSureExists_)
                            {
                                temp = new JsonData();
                                temp.SetJsonType(JsonType.Object);
                                pathValueDict[textBuilder.ToString()] = temp;
                                currentJsonData[innerKey] = temp;
                            }
                            else
                            {
                                textBuilder.Clear();
                                return null;
                            }
                        }

                       
                        currentJsonData = temp;
                        textBuilder.Append(".");

                    }
                    textBuilder.Clear();
                }
                return currentJsonData;
            }
        }

        /// <summary>
        /// Works like the two-argument lookup, but returns null with an error log when the node is
        /// not an object.
        /// </summary>
        public JsonData getDictOnPath(string path_, bool makeSureExists_ = false)
        {
            JsonData currentJsonData = getJsonDataOnPath(path_ , makeSureExists_);
            
            if (currentJsonData != null &&  !currentJsonData.IsObject )
            {
                Debug.LogError("ERROR " + MethodBase.GetCurrentMethod().ReflectedType.FullName + " -> " + (new System.Diagnostics.StackTrace().GetFrame(0).GetMethod()).Name + " :  数据路径不是字典 " + path_ );
                return null;
            }
            return currentJsonData;
        }
        
        /// <summary>
        /// Returns the full path of key_ under path_ and hands back the parent dictionary, creating
        /// missing parents. An empty key logs and returns null. An empty path means the root, and
        /// the key alone is then the full path.
        /// </summary>
        public string getDictAndPathInfo(string path_, string key_, out JsonData currentDictOnPath_)
        {

            if (string.IsNullOrEmpty(key_))
            {
                Debug.LogError("ERROR " + MethodBase.GetCurrentMethod().ReflectedType.FullName + " -> " + (new System.Diagnostics.StackTrace().GetFrame(0).GetMethod()).Name + " :  key_ 不能为空" );
                currentDictOnPath_ = null;
                return null; 
            }

            if (string.IsNullOrEmpty(path_) )
            {
                currentDictOnPath_ = dataSet;
                return key_;
            }

            StringBuilder textBuilder = new StringBuilder(128);
            textBuilder.Append(path_);
            textBuilder.Append(".");
            textBuilder.Append(key_);
            
            currentDictOnPath_ = getDictOnPath(path_ , true);
            return textBuilder.ToString();
        }
        
        /// <summary>
        /// Returns true when the stored and new values differ in JSON type. It logs unless the old
        /// value was the null marker, since a type change from the marker is expected.
        /// </summary>
        private bool checkIsValueTypeChange(JsonData original_, JsonData current_, string currentPath_)
        {
            if (original_.GetJsonType() != current_.GetJsonType())
            {
                if (!original_.IsString || !original_.ToString().Equals(jsonNullMark))
                {
                    Debug.LogError("ERROR " + MethodBase.GetCurrentMethod().ReflectedType.FullName + " -> " + (new System.Diagnostics.StackTrace().GetFrame(0).GetMethod()).Name + " : " + "原有值和现有值中有非数字类型，且变更前后类型发生变化。\n" +currentPath_ + "\n" + original_.GetJsonTypeStr() + " -> " + current_.GetJsonTypeStr() + "\n" + original_.ToString() + " -> " + current_.ToString() );
                }
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Splits at the last dot, writes the key under its parent, and then flags the change.
        /// Top-level paths write into the root.
        /// </summary>
        public void setValueToPath(string path_, JsonData value_){
            string[] keyPath = separatePath(path_);
            addKeyValueToPath(keyPath[0], keyPath[1], value_);
            isChanged = true;
            
        }
        
        public void setValueToPath(string path_, object value_){
            string[] keyPath = separatePath(path_);
            addKeyValueToPath(keyPath[0], keyPath[1], value_);
            isChanged = true;
        }

        /// <summary>
        /// Writes listJsonData_ as a list node: element i at "[i+1]", then "length", then the "[0]"
        /// marker. Example: [5,"x"] at "a.l" gives "a.l.[1]"=5, "a.l.[2]"="x" and "a.l.length"=2.
        /// With null, the old node is removed and an empty list is written. The non-null branch
        /// removes nothing itself, because addKeyValueToPath removes the old node before calling
        /// it. The list node itself is queued as changed.
        /// </summary>
        public void setListToPath(string listPath_, JsonData listJsonData_)
        {
         
            if (listJsonData_ != null)
            {
                StringBuilder textBuilder = new StringBuilder(64);
                int count = listJsonData_.Count;
                for( var i = 0; i < count; i++)
                {
                    
                    textBuilder.Append("[");
                    textBuilder.Append((i+1).ToString());
                    textBuilder.Append("]");
                    addKeyValueToPath(listPath_, textBuilder.ToString(), listJsonData_[i]);
                    textBuilder.Clear();
                }
                addKeyValueToPath(listPath_, "length",  new JsonData(count));
            }
            else
            {
                clearDictOnPathRightNow(listPath_);
                addKeyValueToPath(listPath_, "length",  new JsonData(0));
            }
            

            addKeyValueToPath(listPath_, "[0]", new JsonData(jsonListMark));
            // The list path was cached when its first entry created it, so this lookup finds it.
            justChangeDict[listPath_] = pathValueDict[listPath_];
            
        }

        /// <summary>
        /// Appends to a list of dcInstance, which it reaches through the static helpers. Length
        /// goes up by one and the element is written at the new index, so a list of length 2 gets
        /// "length"=3 and a "[3]" entry. A missing or non-list path logs and does nothing.
        /// </summary>
        public void addNewElementToListOnPath(string listPath_, JsonData elementJsonData_)
        {
           
            if (DataCenter.getValueData(listPath_) == null || !DataCenter.isList(DataCenter.getValueData(listPath_)))
            {
                Debug.LogError("ERROR " + MethodBase.GetCurrentMethod().ReflectedType.FullName + " -> " + (new System.Diagnostics.StackTrace().GetFrame(0).GetMethod()).Name + " : " + listPath_ + " 不是一个列表\n");
                return;
            }
            StringBuilder textBuilder = new StringBuilder(64);
            textBuilder.Append(listPath_);
            textBuilder.Append(".length");
            string lengthPath = textBuilder.ToString();
           
            int length = getIntOnPath(lengthPath, 0) + 1;
            setValue(lengthPath, length);
            textBuilder.Clear();

            textBuilder.Append(listPath_);
            textBuilder.Append(".[");
            textBuilder.Append(length.ToString());
            textBuilder.Append("]");    
            setValue(textBuilder.ToString(), elementJsonData_);
            textBuilder.Clear();
            
            justChangeDict[listPath_] = pathValueDict[listPath_];
        }
        
        /// <summary>
        /// Core write, done under the lock, with parents created as needed and null turned into the
        /// null marker. A leaf replaces the cached value whenever the instance differs, even if the
        /// value is equal, so an event fires. An array replaces an existing object node and becomes
        /// a list node. An object is merged: each of its keys is written recursively, and keys it
        /// lacks stay. Values of any other JSON type, such as None, write nothing.
        /// </summary>
        public void addKeyValueToPath(string path_, string key_, JsonData value_)
        {
            lock (pathValueDict) {
                JsonData currentDictOnPath = null;
                string pathWithKey = getDictAndPathInfo(path_, key_, out currentDictOnPath);

                if (pathWithKey != null)
                {
                    JsonData temp = null;

                    JsonData valueFinal = value_;
                    if (value_ == null)
                    {
                        valueFinal = new JsonData(jsonNullMark);
                    }
                    bool changed = false;
                    if (valueFinal.IsInt || valueFinal.IsDouble || valueFinal.IsLong || valueFinal.IsBoolean || valueFinal.IsString)
                    {
                        if (pathValueDict.TryGetValue(pathWithKey, out temp))
                        {
                            // Only the same JsonData instance counts as unchanged; equal content
                            // still counts as a change.
                            if (!ReferenceEquals(temp , valueFinal))
                            {
                                changed = true;
                            }

                            if (changed)
                            {
                                // The old leaf instance is cleared before the new one takes its
                                // place.
                                temp.Clear();
                            }
                        }
                        else
                        {
                            changed = true;
                        }

                        if (changed)
                        {
                            pathValueDict[pathWithKey] = valueFinal;
                            justChangeDict[pathWithKey] = valueFinal;
                            currentDictOnPath[key_] = valueFinal;
                        }
                    }
                    else if (valueFinal.IsArray)
                    {
                        JsonData originalJsonData = getDictOnPath(pathWithKey);
                        if (originalJsonData != null)
                        {
                            if (originalJsonData.IsInt || originalJsonData.IsDouble || originalJsonData.IsLong ||
                            originalJsonData.IsBoolean || originalJsonData.IsString)
                            {
                                Debug.LogError("ERROR " + MethodBase.GetCurrentMethod().ReflectedType.FullName + " -> " + (new System.Diagnostics.StackTrace().GetFrame(0).GetMethod()).Name + " : 原有值是纯值，变换成数组字典\n" + pathWithKey);
                            }

                            originalJsonData.Clear();
                            // The old subtree and its cache entries go first, so a shorter list
                            // leaves no stale "[k]" keys.
                            clearDictOnPathRightNow(pathWithKey);
                        }

                        setListToPath(pathWithKey, valueFinal);
                        justChangeDict[pathWithKey] = getDictOnPath(pathWithKey);
                    }
                    else if (valueFinal.IsObject)
                    {
                        foreach (var innerKey in valueFinal.Keys)
                        {
                            JsonData innerChild = valueFinal[innerKey];
                            if (innerChild == null)
                            {
                                addKeyValueToPath(pathWithKey, innerKey, jsonNullMark);
                            }
                            else
                            {
                                addKeyValueToPath(pathWithKey, innerKey, innerChild);
                            }
                                
                        }
                        // The merged dictionary node is queued once, after all of its children
                        // have been written.
                        justChangeDict[pathWithKey] = getDictOnPath(pathWithKey);
                    }
                }
            }
        }



        /// <summary>
        /// Reads, by reflection, the public properties declared on the object's own type; the
        /// DeclaringType test skips inherited ones. bool, string, int and double become leaves,
        /// arrays become JSON arrays, and other non-null values recurse. Null properties are left
        /// out, and fields are not read.
        /// </summary>
        public static JsonData convertObjectToJsonDict(object obj_)
        {
            JsonData backJsonDict = new JsonData();
            backJsonDict.SetJsonType( JsonType.Object );
            foreach (PropertyInfo p in obj_.GetType().GetProperties())
            {
                if (p.DeclaringType == p.ReflectedType)
                {
                    string key = p.Name;
                    object objNow = p.GetValue(obj_, null);
                    if ((objNow is bool) || (objNow is string) || (objNow is int) || (objNow is double) )
                    {
                        backJsonDict[key] = new JsonData(objNow);    
                    }else if (objNow is Array)
                    {
                        backJsonDict[key] = convertArrayToJsonList((Array)objNow);
                    }else if (objNow != null)
                    {
                        backJsonDict[key] = convertObjectToJsonDict(objNow);
                    }
                }
            }
            return backJsonDict;
        }
        
        /// <summary>
        /// Converts each element the same way. Null elements are skipped, so later ones move up:
        /// [1, null, 2] becomes [1, 2].
        /// </summary>
        public static JsonData convertArrayToJsonList(Array list_)
        {
            JsonData backJsonList = new JsonData();
            backJsonList.SetJsonType( JsonType.Array );
            for (int i = 0, count = list_.Length; i < count; i++) {
                object objNow = list_.GetValue(i);
                if ((objNow is bool) || (objNow is string) || (objNow is int) || (objNow is double) )
                {
                    backJsonList.Add( new JsonData(objNow));    
                }else if (objNow is Array)
                {
                    backJsonList.Add(convertArrayToJsonList((Array)objNow));
                }else if (objNow != null)
                {
                    backJsonList.Add(convertObjectToJsonDict(objNow));
                }
            }
            return backJsonList;
        }


        /// <summary>
        /// Converts bool, string, int and double to leaves, arrays to JSON arrays and other objects
        /// by reflection, then writes the result. A null writes nothing.
        /// </summary>
        public void addKeyValueToPath(string path_, string key_, object obj_, bool isMain_ = true)
        {
            if ((obj_ is bool) || (obj_ is string) || (obj_ is int) || (obj_ is double) )
            {
                addKeyValueToPath(path_, key_, new JsonData(obj_));
            }else if (obj_ is Array)
            {
                addKeyValueToPath(path_, key_, convertArrayToJsonList((Array)obj_));
            }else if (obj_ != null)
            {
                addKeyValueToPath(path_, key_, convertObjectToJsonDict(obj_));
            }

        }
        
        
        
        /// <summary>
        /// Overlays the leaves under fromDictPath_ onto toDictPath_ without clearing the target,
        /// optionally limited to the keys in syncKeyList_.
        /// </summary>
        public static void dictToDict(string fromDictPath_, string toDictPath_, string[] syncKeyList_ = null )
        {
            Dictionary<string, JsonData> pathValueDict = DataCenter.getRelativePathValueDict(fromDictPath_);
            DataCenter.addKeyValueToPathByRelativePathValueDict(toDictPath_, pathValueDict, syncKeyList_ );
            DataCenter.setPathDirty(toDictPath_);
        }

        /// <summary>
        /// Merges a source list into a target list. Each source element is paired with the first
        /// target element whose matchKeys_[1] value has the same string form as its matchKeys_[0]
        /// value; if there is no match, an element is appended. The match then gets all of the
        /// source's keys written over it, or is handed to everyMatchElementModifyFunc_ with isNew,
        /// its path and the source. A filterFunc_ result of true skips an element, and so does a
        /// missing match key. Example: source [{id:7,n:"a"}], target [{uid:7,n:"b"}] and keys
        /// ["id","uid"] set target "[1].n" to "a" and add "[1].id".
        /// </summary>
        public static void listToList(string srcListDataPath_, string targetListDataPath_, string[] matchKeys_, Func<JsonData, bool> filterFunc_ = null, Action<bool, string, JsonData> everyMatchElementModifyFunc_ = null )
        {

            JsonData jds = DataCenter.getValueData(targetListDataPath_);
            StringBuilder _sb = new StringBuilder(64);
                   
            // A missing target becomes an empty list. An existing non-list is accepted only if its
            // "length" is the int 0.
            if (jds == null)
            {
                DataCenter.setEmptyList(targetListDataPath_);
            } else if (!DataCenter.isList(jds))
            {
                _sb.Append(targetListDataPath_);
                _sb.Append(".length");
                var _lengthPath = _sb.ToString();
                _sb.Clear();
                
                var t = DataCenter.getValueData(_lengthPath);
                if (t == null || !t.IsInt || ((IJsonWrapper)t).GetInt() != 0 )
                {
                    Debug.LogError("ERROR : listSyncToTargetEveryElement 目标路径 " + targetListDataPath_ + " 不是数组。");
                    return;
                }
                DataCenter.setEmptyList(targetListDataPath_);
            }

            DataCenter.listForeach(srcListDataPath_, (int idSrc_, JsonData elementJsonData_) =>
            {
                var break_ = false;
                
                if (filterFunc_ != null)
                {
                    if (filterFunc_(elementJsonData_))
                    {
                        break_ = true;
                    }
                }


                if (!break_)
                {
                    
                    
                    JsonData srcValueForKey = null;
                    string gameInfoPath = null;
                    bool isNewTarget = false;
                    if (elementJsonData_.TryGetValue(matchKeys_[0], out srcValueForKey))
                    {
                        var _srcValueForKeyStr = srcValueForKey.ToString();
                        int _count = 0;
                        int _targetId = 0;


                        JsonData _targetValueForKey = null;
                        DataCenter.listForeach(targetListDataPath_, (int idTarget_, JsonData targetElement_) =>
                        {
                            // Once a match is found, _targetValueForKey stays set, so later target
                            // elements are not compared and the first match wins. A mismatch
                            // resets it for the next element.
                            if (_targetValueForKey == null && targetElement_.TryGetValue(matchKeys_[1], out _targetValueForKey))
                            {
                                
                                if (_srcValueForKeyStr == _targetValueForKey.ToString())
                                {
                                    _targetId = idTarget_;
                                }
                                else
                                {
                                    _targetValueForKey = null;
                                }
                            }

                          
                            
                            // _count ends as the number of target elements and gives the index for
                            // an appended one.
                            _count++;
                            
                            return false;
                        });
                        if (_targetId == 0)
                        {
                            // The placeholder is a JsonData of type None, which addKeyValueToPath
                            // does not store, so only length grows. The "[n]" node appears once
                            // fields are written under it.
                            DataCenter.addElement(targetListDataPath_, new JsonData());
                            _count++;
                            _targetId = _count;
                            isNewTarget = true;
                        }
                        
                        _sb.Append(targetListDataPath_);
                        _sb.Append(".[");
                        _sb.Append(_targetId.ToString());
                        _sb.Append("]");
                        gameInfoPath = _sb.ToString();
                        _sb.Clear();
                        
                        
                        if (everyMatchElementModifyFunc_ == null)
                        {
                            DataCenter.setDictJsonDataToPath(elementJsonData_, gameInfoPath, isNewTarget, null);
                        }
                        else
                        {
                            // 这里可以对 originalDict 进行任何修改
                            everyMatchElementModifyFunc_(isNewTarget, gameInfoPath, elementJsonData_);
                        }
                        
                        
                    }
                }
                
                return false;
            });
            
            DataCenter.setPathDirty(targetListDataPath_);
        }


        
        /// <summary>
        /// Holds the parent path, last key and parent node of a path, as found by
        /// getParentDictInfo.
        /// </summary>
        private struct ParentDictInfo
        {
            
            public string key;
            public string parentPath;
            public JsonData parentDict;
        }

        /// <summary>
        /// Calls func once every N update calls, with N drawn again after each firing by
        /// UnityEngine.Random.Range(min, max). The int form of Range excludes max, and when the two
        /// bounds are equal N is min.
        /// </summary>
        public class RandomFrameTrigger
        {
            
            private int frameCount;
            private int maxFrameCount;

            private int minRandomFrameCount;
            private int maxRandomFrameCount;

            private Action func;
            public RandomFrameTrigger(int minRandomFrameCount_, int maxRandomFrameCount_, Action func_)
            {
                if (minRandomFrameCount_ > maxRandomFrameCount_) {
                    Debug.LogError("ERROR " + MethodBase.GetCurrentMethod().ReflectedType.FullName + " -> " + (new System.Diagnostics.StackTrace().GetFrame(0).GetMethod()).Name + " : " + "大小错误");
                }
                this.minRandomFrameCount = minRandomFrameCount_;
                this.maxRandomFrameCount = maxRandomFrameCount_;
                this.func = func_;
                this.frameCount = 0;
                this.maxFrameCount = UnityEngine.Random.Range( this.minRandomFrameCount, this.maxRandomFrameCount);

            }
            
            /// <summary>
            /// Must be called once per frame. The next interval is drawn before func runs, and the
            /// count restarts after it. An interval of 0 or 1 fires on every call.
            /// </summary>
            public void  update(){
                frameCount++;
                if (frameCount >= maxFrameCount)
                {
                    this.maxFrameCount = UnityEngine.Random.Range( this.minRandomFrameCount, this.maxRandomFrameCount);
                    func();
                    this.frameCount = 0;
                }
                
            }

            /// <summary>
            /// Restarts the count but keeps the interval already drawn.
            /// </summary>
            public void reset()
            {
                this.frameCount = 0;
            }
        }
        
        // 大数 : 数量 金钱 
        public  class HugeInt
        {
            
            /// <summary>
            /// Suffix for each thousand group: index 0 is units, 1 is k, 2 is m, and so on.
            /// convertTxt picks the suffix by group count, so at most 14 groups can be shown.
            /// </summary>
            private static string[] suffixList = new string[]
                {"", "k", "m", "b", "t", "aa", "bb", "cc", "dd", "ee", "ff", "gg", "hh", "ii"};


            /// <summary>
            /// Little-endian groups of three decimal digits, each kept within 0–999 by the carry
            /// and borrow loops: [250, 1] is 1250.
            /// </summary>
            public List<int> intList;


            private struct IdxAndSuffix
            {
                public int idx;
                public string suffix;
            }
            
            /// <summary>
            /// Logs the groups lowest first, each padded to three digits and comma-separated, so
            /// [5, 12] prints "005,012". A header naming each position's suffix follows. Output
            /// goes through WriteLog, so it only reaches an existing log file.
            /// </summary>
            public void printIntInfo()
            {
                string log = "";
                for (int i = 0; i < this.intList.Count; i++)
                {
                    log = log + this.intList[i].ToString().PadLeft(3, '0') + (i == this.intList.Count - 1 ? "" : ",");
                }

                DataCenter.WriteLog(log, logFilePath);
                DataCenter.WriteLog("   , k , m , b , t , aa, bb, cc, dd, ee, ff, gg, hh, ii", logFilePath);
            }


            /// <summary>
            /// Shows the top group plus the next group in thousandths, with two decimals and the
            /// top group's suffix: [250, 1] gives 1.25k. The formatting rounds, so [999, 1] shows
            /// 2.00k. A single group prints as a plain integer.
            /// </summary>
            public string convertTxt()
            {
                if (this.intList.Count == 1)
                {
                    return this.intList[0].ToString();
                }

                string suffix = suffixList[this.intList.Count-1];

                int main = this.intList[this.intList.Count-1];

                int sub = this.intList[this.intList.Count-2];

                float txtValue = main + sub * 0.001f;

                return txtValue.ToString("0.00") + suffix;
            }

            /// <summary>
            /// Finds the suffix a string ends with, scanning from the largest index down and
            /// skipping the empty entry: "2.5m" gives index 2 and "m". Throws when no suffix
            /// matches.
            /// </summary>
            private static IdxAndSuffix getIdxAndSuffix(string valueStr_)
            {
                for (int i = suffixList.Length - 1; i > 0 ; i--)
                {
                    var suffix = suffixList[i];
                    if (DataCenter.isEndsWith(valueStr_, suffix))
                    {
                        IdxAndSuffix idxAndSuffix;
                        idxAndSuffix.idx = i;
                        idxAndSuffix.suffix = suffix;
                        return idxAndSuffix;
                    }
                }
                
                throw new InvalidOperationException("getIdxAndSuffix 无法解析 : " + valueStr_);
            }
            
            /// <summary>
            /// Adds a plain or suffixed amount; see modifyAddSub.
            /// </summary>
            public void @add(string valueStr_)
            {
                modifyAddSub(valueStr_, true, false);
            }

            /// <summary>
            /// Subtracts, and returns false with the value unchanged when the amount is larger than
            /// the value.
            /// </summary>
            public bool sub(string valueStr_)
            {
                return modifyAddSub(valueStr_, false);
            }
            
            /// <summary>
            /// A plain number is truncated to an int and applied to group 0, with carry or borrow
            /// doing the rest. A suffixed one is split into a whole part for the suffix's group and
            /// thousandths for the group below: "2.5k" adds 2 to group 1 and 500 to group 0.
            /// Subtraction runs on a copy, which is kept only on success and only when
            /// isJustAttempt_ is false. A dry run therefore only tests whether the value is large
            /// enough.
            /// </summary>
            public bool modifyAddSub(string valueStr_, bool isAdd_, bool isJustAttempt_ = false)
            {   
                float cycleValue;
                if (float.TryParse(valueStr_, out cycleValue))
                {
                    var mainInt = (int) cycleValue;
                    if (isAdd_)
                    {
                        this.addIdx(0, mainInt);
                        return true;
                    }
                    else
                    {
                        List<int> intListCopy = new List<int>(this.intList.ToArray());
                        if(this.subIdxInCopy(intListCopy, 0, mainInt) ){
                            if (!isJustAttempt_)
                            {
                                this.intList = intListCopy;    
                            }
                            return true;
                        }

                        return false;
                    }
                    
                    
                }

                
                IdxAndSuffix idxAndSuffix = getIdxAndSuffix(valueStr_);
                // Splitting on the suffix's characters leaves the number before the first of them
                // as the first piece.
                if (float.TryParse(valueStr_.Split(idxAndSuffix.suffix.ToCharArray())[0], out cycleValue))
                {
                    var mainInt = Math.Floor(cycleValue);
                    // The thousandths are rounded to absorb float error: for 2.5, floor gives 2
                    // and 2500 − 2000 gives 500.
                    var subInt = Math.Round(cycleValue * 1000d - mainInt * 1000d);
                    if (isAdd_)
                    {
                        this.addIdx(idxAndSuffix.idx, (int)mainInt);
                        
                        this.addIdx(idxAndSuffix.idx - 1, (int)subInt);
                        return true;
                    }
                    else
                    {
                        if (this.attemptSubInt(idxAndSuffix.idx, (int)mainInt , (int)subInt, isJustAttempt_))
                        {
                            return true;
                        }

                        return false;
                    }

                }
        
                Debug.LogError("ERROR " + MethodBase.GetCurrentMethod().ReflectedType.FullName + " -> " + (new System.Diagnostics.StackTrace().GetFrame(0).GetMethod()).Name + " : " + valueStr_ + " 无法解析成float");
                return false;
            }
            
            /// <summary>
            /// Pads with zero groups up to idx_ before adding, so adding at group 2 to [5] first
            /// gives [5, 0, 0].
            /// </summary>
            private void addIdx(int idx_, int addInt_)
            {
                if (intList.Count < idx_ + 1)
                {
                    while (this.intList.Count != idx_ + 1)
                    {
                        this.intList.Add(0);
                    }
                }

                int idx = idx_;
                this.intList[idx] += addInt_;
                // Carry loop. A group above 999 gives its whole thousands to the next group, which
                // is appended if missing. Adding 600 to [500] gives [100, 1].
                while (intList[idx] > 999)
                {
                    int carry = intList[idx] / 1000;
                    intList[idx] = intList[idx] - carry * 1000;
                    idx++;
                    if (idx + 1 > intList.Count)
                    {
                        intList.Add(0);
                    }
                    intList[idx] += carry;
                }
                
            }

            /// <summary>
            /// Subtracts the whole part at idx_ and the thousandths at idx_ − 1 on one copy, so
            /// either both apply or neither does.
            /// </summary>
            public bool attemptSubInt(int idx_, int mainInt_, int subInt_, bool isJustAttempt_ = false)
            {
                List<int> intListCopy = new List<int>(this.intList.ToArray());
                if(this.subIdxInCopy(intListCopy, idx_, mainInt_) && this.subIdxInCopy(intListCopy, idx_ - 1, subInt_) ){
                    if (!isJustAttempt_)
                    {
                        this.intList = intListCopy;    
                    }
                    return true;
                }

                return false;
            }

            /// <summary>
            /// Subtracts at idx_ in the given list. Returns false if the list has no such group,
            /// since the value is then smaller than the amount.
            /// </summary>
            public bool subIdxInCopy(List<int> intListCopy_, int idx_, int subInt_)
            {
                if (intListCopy_.Count < idx_ + 1)
                {
                    return false;
                }

                int idx = idx_;
                intListCopy_[idx] -= subInt_;
                // Borrow loop. A negative group takes the thousands it needs from the next group. If there is no
                // higher group, the value would go below zero and false is returned; the copy is
                // then abandoned by the caller.
                while (intListCopy_[idx] < 0)
                {
                    // borrow is the number of thousands needed to bring the group back into 0–999:
                    // −1 borrows 1 and becomes 999, and −1500 borrows 2 and becomes 500.
                    int borrow = (999 - intListCopy_[idx]) / 1000;
                    intListCopy_[idx] = borrow * 1000 + intListCopy_[idx];
                    idx++;
                    if (idx + 1 > intListCopy_.Count)
                    {
                        return false;
                    }

                    intListCopy_[idx] -= borrow;
                }
                
                // Zero groups at the top are dropped so Count always picks the right suffix in
                // convertTxt, while group 0 is always kept. For example, [0, 0, 1] minus 1000000 leaves [0].
                for (int i = intListCopy_.Count-1; i > 0; i--)
                {
                    if (intListCopy_[i] != 0)
                    {
                        break;
                        
                    }
                    intListCopy_.RemoveAt(i);
                }

                
                return true;
            }
            
            /// <summary>
            /// Multiplies a plain or suffixed amount by buffer_ and formats the result without
            /// changing any HugeInt; a plain number gives the truncated integer. A suffixed result
            /// below 1 moves down one suffix as thousandths, and one above 999 moves up one suffix.
            /// Examples: "0.5k" × 0.5 gives "250.00", "500k" × 4 gives "2.00m", and "1.5k" × 2
            /// gives "3.00k". Unparsable input logs and returns null.
            /// </summary>
            public static string getMultiplyTxt(string valueStr_, double buffer_)
            {
                
                double cycleValue;
                int mainInt;
                if (double.TryParse(valueStr_, out cycleValue))
                {
                    mainInt = (int)(cycleValue * buffer_);
                    return mainInt.ToString();
                }
                IdxAndSuffix idxAndSuffix = getIdxAndSuffix(valueStr_);
                
                if (double.TryParse(valueStr_.Split(idxAndSuffix.suffix.ToCharArray())[0], out cycleValue))
                {
                    var resultValue = cycleValue * buffer_;

                    if (resultValue < 1)
                    {
                        mainInt = (int) (resultValue * 1000);
                        return mainInt.ToString("0.00") + suffixList[idxAndSuffix.idx - 1];
                    } else if ((int) resultValue > 999)
                    {
                        return (resultValue  * 0.001).ToString("0.00") + suffixList[idxAndSuffix.idx + 1];
                    }
                    else
                    {
                        return resultValue.ToString("0.00") + idxAndSuffix.suffix;
                    }
                    

                }
        
                Debug.LogError("ERROR " + MethodBase.GetCurrentMethod().ReflectedType.FullName + " -> " + (new System.Diagnostics.StackTrace().GetFrame(0).GetMethod()).Name + " : multiply " + valueStr_ + " 无法解析" );
                return null;
            }

            /// <summary>
            /// Starts at zero, as the single group [0].
            /// </summary>
            public HugeInt()
            {
                var tempList = new List<int>();
                tempList.Add(0);
                this.intList = tempList;
            }
        }
        
        
        /// <summary>
        /// Hands out slot indexes in a ring of maxCapacity slots and lists the slots in use from
        /// oldest to newest. reset must be called first to set the capacity and allocate the index
        /// array.
        /// </summary>
        public class IdxLoop
        {
            public int maxCapacity;
            /// <summary>
            /// Number of slots in use; it grows by one per next() call until it reaches
            /// maxCapacity.
            /// </summary>
            public int currentUseCount;
            private int _startIdx;
            private int _endIdx;

            private int[] _currentIdxList;
            private int _nextTimeCount = -1;
            private int _currentFirstIdx = -1;


            public IdxLoop()
            {
                
            }

            public void reset(int maxPointNum_)
            {
                this._nextTimeCount = -1;
                this._currentFirstIdx = -1;
                this.maxCapacity = maxPointNum_;
                this._currentIdxList = new int[this.maxCapacity];
            }

            /// <summary>
            /// Moves to the next slot, wrapping to 0, and returns it. Until the ring is full, the
            /// used slots run from 0 to the newest; after that, the oldest is the slot after the
            /// newest. With capacity 3, the fourth call returns 0 and the slots in use become 1, 2,
            /// 0.
            /// </summary>
            public int next()
            {
                _currentFirstIdx += 1;
                if (_currentFirstIdx == maxCapacity) {
                    _currentFirstIdx = 0;
                }
                _nextTimeCount += 1;
                if (_nextTimeCount >= maxCapacity ) {
                    currentUseCount = maxCapacity;
                    _startIdx = _currentFirstIdx + 1;
                    _endIdx = _currentFirstIdx;
                    if (_startIdx == maxCapacity ) {
                        _startIdx = 0;
                        _endIdx = maxCapacity - 1;
                    }
                } else {
                    currentUseCount = _nextTimeCount + 1;
                    _startIdx = 0;
                    _endIdx = _nextTimeCount;
                }

                return _currentFirstIdx;
            }

            public int current()
            {
                return _currentFirstIdx;
            }

            /// <summary>
            /// Fills the shared array with the used slots, oldest first, in two runs when the range
            /// wraps. The same array is returned each time, and only its first currentUseCount
            /// entries are meaningful.
            /// </summary>
            public int[] getCurrentIdxList()
            {
                int idx = 0;
                if (_endIdx >= _startIdx)
                {
             
                   
                    for (int i = _startIdx; i <= _endIdx; i++)
                    {
                        _currentIdxList[idx] = i;
                        idx++;
                    }

                }
                else
                {
                   
                   
                    for (int i = _startIdx; i < maxCapacity; i++)
                    {
                        _currentIdxList[idx] = i;
                        idx++;
                    }

                    for (int i = 0; i <= _endIdx; i++)
                    {
                        _currentIdxList[idx] = i;
                        idx++;
                    }

                }

                return _currentIdxList;
            }
        }

    }
}
