/*
 * Static helpers for a Unity card-game client, grouped by theme: logging, number and string
 * parsing, touch and mouse input, raycasting, material and render-queue edits, MD5 hashing, file
 * I/O and display formatting. The only shared state is the read-only epoch field used for
 * millisecond timestamps. A typical input path runs from IsTouchBegin, IsTouching or IsTouchEnd to
 * GetTouchPos, then into Raycast to find the touched object. GetShortNumberByChineseWord hands its
 * formatted text to the private CutoffZero, and SaveFile and LoadStringFromFile pair up to write
 * and read local files.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Diagnostics;
using QFramework;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using Object = UnityEngine.Object;

namespace DDZ
{
    /// <summary>
    /// 通用工具
    /// </summary>
    public class CommonTools
    {
        /// <summary>
        /// Unix epoch reference. GetCurrentMilliSecondTime subtracts it from the current time.
        /// </summary>
        private static DateTime dateTimeStart = new DateTime(1970, 1, 1);

        /// <summary>
        /// 输出带有调用堆栈的log日志
        /// </summary>
        /// <param name="str"></param>
        public static void StackLog(CATEGORY category, string str)
        {
            // The trace is built inside this method, so its top frame is StackLog itself, followed
            // by the caller's frames.
            var stackTrace = new StackTrace();
            string stk = stackTrace.ToString();
            QDebug.Log(category, str + "\n" + stk);
        }

        // 获取value是2的几次方
        public static int Get2Power(int value)
        {
            int index = 0;
            // Loops until 2^index reaches value, so exact powers of two give their exponent; 8 gives 3,
            // while 0 or a negative number gives 0 and a non-power rounds up.
            while (Mathf.Pow(2, index) < value)
            {
                index++;
            }
            return index;
        }

        /// <summary>
        /// 获取概率字符串
        /// </summary>
        /// <param name="value"></param>
        /// <param name="ignoreDecimal">是否去掉小数点</param>
        /// <returns></returns>
        public static string ConvertToPercent(float value, bool ignoreDecimal = false)
        {
            // Example: 0.256 becomes 25.6, giving "25.6%", or "26%" when ignoreDecimal rounds with
            // "#0".
            float valueConvert = value * 100;
            string valueString = valueConvert.ToString(ignoreDecimal ? "#0" : "#0.0") + "%";
            return valueString;
        }

        /// <summary>
        /// Returns the trailing digit run of a name, with "(Clone)" removed first. Example:
        /// "Item12(Clone)" becomes "Item12". The scan stops at 'm', so "12" is parsed into 12. A
        /// name with no trailing digits parses to 0.
        /// </summary>
        public static int GetIntFromStringEnding(string str)
        {
            if(str.Contains("(Clone)"))
            {
                str = str.Replace("(Clone)", "");
            }
            int codeIndex = str.Length - 1;
            // Walks left while the character before codeIndex is a digit. If every character is a
            // digit, the loop ends at 0 and the whole string is parsed.
            for (; codeIndex != 0; codeIndex--)
            {
                int convertedInt = 0;
                if (!int.TryParse(str.Substring(codeIndex - 1, 1), out convertedInt))
                {
                    break;
                }
            }
            int returnValue = 0;
            int.TryParse(str.Substring(codeIndex, str.Length - codeIndex), out returnValue);
            return returnValue;
        }

        public static int[] SplitIntsBySeparator(string splitStr, char separator = ';')
        {
            // Null or empty input gives an empty array rather than one zero entry.
            if (string.IsNullOrEmpty(splitStr))
            {
                return new int[] { };
            }

            string[] splitStrs = splitStr.Split(separator);
            int[] ints = new int[splitStrs.Length];
            for (int i = 0; i < splitStrs.Length; i++)
            {
                // int.Parse throws on any piece that is not an integer, including the empty pieces
                // from "1;;2" or from a trailing separator.
                ints[i] = int.Parse(splitStrs[i]);
            }

            return ints;
        }

        public static int MathMax(int i1, int i2)
        {
            // When the values are equal, the second argument is returned. The other Max and Min
            // overloads behave the same way.
            if (i1 > i2) return i1;
            else return i2;
        }

        public static float MathMax(float i1, float i2)
        {
            if (i1 > i2) return i1;
            else return i2;
        }

        public static int MathMin(int i1, int i2)
        {
            if (i1 < i2) return i1;
            else return i2;
        }

        public static float MathMin(float i1, float i2)
        {
            if (i1 < i2) return i1;
            else return i2;
        }

        public static int MathAbs(int i1)
        {
            if (i1 < 0) return -i1;
            else return i1;
        }

        public static float MathAbs(float f)
        {
            if (f < 0) return -f;
            else return f;
        }

        /// <summary>
        /// 直接获取文件名
        /// </summary>
        public static string GetFileName(string inputPath)
        {
            // A backslash is preferred; a forward slash is used only when there is none. Example:
            // "a/b/c.txt" gives nStart 4 and nEnd 5, so the result is "c".
            int nIndex = inputPath.LastIndexOf('\\');
            if (nIndex < 0)
                nIndex = inputPath.LastIndexOf('/');
            int nStart = nIndex + 1;
            nStart = nStart < 0 ? 0 : nStart;
            int nEnd = inputPath.LastIndexOf('.');
            nEnd = nEnd < 0 ? inputPath.Length : nEnd;
            //截取不带扩展名的文件名字  
            return inputPath.Substring(nStart, nEnd - nStart);
        }

        public static bool IsNumber(string str)
        {
            // An empty string has no characters to reject, so it returns true. Only ASCII '0'–'9'
            // count, so signs and decimal points fail.
            int len = str.Length;
            for (int i = 0; i < len; i++)
            {
                if(str[i] < '0' || str[i]> '9')
                {
                    return false;
                }
            }
            return true;
        }

        public static void SetImageEmpty(Image img)
        {
            if (null != img)
            {
                img.sprite = null;
            }
        }

        public static bool IsTouchBegin()
        {
            bool found = false;
            // Only the first touch is checked. Mouse button 0 is the fallback, so the same call
            // works in the editor and on desktop. IsTouching and IsTouchEnd follow the same
            // pattern.
            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
            {
                found = true;
            }
            else if (Input.GetMouseButtonDown(0))
            {
                found = true;
            }
            return found;
        }

        public static bool IsTouching()
        {
            bool found = false;
            if (Input.touchCount > 0 && (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(0).phase == TouchPhase.Stationary))
            {
                found = true;
            }
            else if (Input.GetMouseButton(0))
            {
                found = true;
            }
            return found;
        }

        public static bool IsTouchEnd()
        {
            bool found = false;
            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                found = true;
            }
            else if (Input.GetMouseButtonUp(0))
            {
                found = true;
            }
            return found;
        }

        public static Vector3 GetTouchPos()
        {
            if (Input.touchCount > 0)
            {
                // The touch position is a Vector2, widened here to a Vector3 with z set to 0.
                return Input.GetTouch(0).position;
            }
            else
            {
                return Input.mousePosition;
            }
        }

        public static Transform Raycast(Camera camera, Vector3 touchPos, int layer = 0)
        {
            Ray ray = camera.ScreenPointToRay(touchPos);
            RaycastHit rayInfo;
            // layer is a layer index turned into a one-bit mask, not a mask itself. Example: layer
            // 8 gives mask 256. The default of 0 hits only the Default layer.
            bool result = Physics.Raycast(ray, out rayInfo, float.PositiveInfinity, 1 << layer);
            if (result)
            {
                return rayInfo.collider.transform;
            }
            return null;
        }

        public static T GetOrAddComponent<T>(GameObject go) where T : Component
        {
            // A null GameObject is logged as an error, and the method returns null instead of
            // throwing.
            if (null == go)
            {
                QDebug.Log(CATEGORY.ERROR, "GetOrAddComponent Error, gameObject is null.");
                return null;
            }
            T t = go.GetComponent<T>();
            if (null == t)
            {
                t = go.AddComponent<T>();
            }
            return t;
        }

        //获取修改颜色
        public static Color GetBlackColor()
        {
            return new Color(6.0f / 255, 6.0f / 255, 6.0f / 255, 255f);
        }

        //获取修改颜色
        public static Color GetOriColor()
        {
            return new Color(1f, 1f, 1f, 1f);
        }

        // 给转镖的对象添加碰撞
        public static void AddColliderToActor(Transform trans, float w, float h)
        {
            // An existing BoxCollider is left untouched, so repeated calls do not stack colliders
            // or resize them.
            if (trans.gameObject.GetComponent<BoxCollider>() == null)
            {

                BoxCollider bc = trans.gameObject.AddComponent<BoxCollider>();
                // Centering at h/2 puts the box's bottom at the transform's pivot. The footprint
                // is w by w square.
                bc.center = new Vector3(0, h / 2, 0);
                bc.size = new Vector3(w, h, w);
            }
        }

        public static void ChangeParticleRenderQueue(Transform trans, int renderQueue)
        {
            if (trans != null)
            {
                var renders = trans.GetComponentsInChildren<Renderer>(true);
                if (renders != null)
                {
                    for (int i = 0; i < renders.Length; i++)
                    {
                        // sharedMaterial changes the material asset itself, so every renderer
                        // using that material gets the new queue, not only these children.
                        renders[i].sharedMaterial.renderQueue = renderQueue;

                    }
                }
            }
        }

        //获取md5字符串
        public static string GetMD5(string msg)
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                // The input is encoded as ASCII and the hex is lowercased at the end. If hashing
                // throws, the error is logged and whatever hex was already appended is returned.
                var md5 = MD5.Create();
                byte[] encoded = Encoding.ASCII.GetBytes(msg);
                byte[] hash = md5.ComputeHash(encoded);
                for (int i = 0; i < hash.Length; i++)
                {
                    sb.Append(hash[i].ToString("X2"));
                }
            }
            catch (Exception e)
            {
                QDebug.Log(CATEGORY.ERROR, e.Message + "\n" + e.StackTrace);
            }

            return sb.ToString().ToLower();
        }

        public static string GetMd5Upper(string source)
        {
            string destString = null;
            using (var md5 = MD5.Create())
            {
                // Unlike GetMD5, this encodes as UTF-8 and keeps uppercase hex. The two give
                // different strings for the same input, at least in letter case.
                byte[] md5Data = md5.ComputeHash(Encoding.UTF8.GetBytes(source));
                var stringBuilder = new StringBuilder();
                for (int i = 0; i < md5Data.Length; i++)
                {
                    // "X2" writes each byte as two hex digits, so a 16-byte MD5 hash becomes 32
                    // characters.
                    stringBuilder.Append(md5Data[i].ToString("X2"));
                }

                destString = stringBuilder.ToString();
            }

            return destString;
        }

        public static void ForceToWriteLog(string content = null)
        {
            // A null content writes nothing.
            if (content != null)
            {
                QDebug.Log(content);
            }
        }

        public static float RandomFloat(float min, float max)
        {
            // Unity's float Range includes both min and max.
            return UnityEngine.Random.Range(min, max);
        }

        public static int RandomInt(int min, int max)
        {
            // Unity's integer Range excludes its upper bound, so the +1 makes max inclusive.
            // Example: RandomInt(1, 6) can return 6.
            return UnityEngine.Random.Range(min, max + 1);
        }

        public static string GetShortNumberByChineseWord(double number)
        {
            // The sign is kept before the absolute value is taken, so negative input gets "-" in
            // front.
            bool negative = number < 0;
            number = Math.Abs(number);
            string str = number.ToString();
            // Example: 123456 becomes 12.3456, formatted "12.35", giving "12.35万". Values below
            // 10000 keep the plain ToString form.
            if (number >= 100000000)
            {
                str = (number / 100000000).ToString("#.##");
                str = CutoffZero(str) + "亿";
            }
            else if (number >= 10000)
            {
                str = (number / 10000).ToString("#.##");
                str = CutoffZero(str) + "万";
            }
            return (negative ? "-" : "") + str;
        }

        private static string CutoffZero(string str)
        {
            // Text without a decimal point is returned as is. Otherwise the method looks at the
            // last two characters to strip trailing zeros.
            if (str.IndexOf('.') < 0)
            {
                return str;
            }
            int length = str.Length;
            string last = str.Substring(length - 1, 1);
            string second = str.Substring(length - 2, 1);
            if (last == "0" && second == "0")
            {
                str = str.Substring(0, length - 3);
            }
            else if (last == "0")
            {
                str = str.Substring(0, length - 1);
            }

            return str;
        }

        public static int GetNetworkType()
        {
            var type = 0;
            // Mobile data maps to 4, LAN or Wi-Fi to 1, and unreachable to 0.
            if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
            {
                type = 4;
            }
            else if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
            {
                type = 1;
            }

            return type;
        }

        public static long GetCurrentMilliSecondTime()
        {
            // The epoch is moved into local time so it can be subtracted from the local
            // DateTime.Now. The result is milliseconds since the Unix epoch.
            DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(dateTimeStart);
            long t = (long)(DateTime.Now - startTime).TotalMilliseconds;
            return t;
        }

        public static void ModifyFxRQ(Transform transRoot, int offset)
        {
            var renders = transRoot.GetComponentsInChildren<Renderer>(true);
            if (renders != null)
            {
                for (int i = 0; i < renders.Length; i++)
                {
                    // .material gives each renderer its own instance. The offset is added to the
                    // current queue, so each call shifts it again.
                    renders[i].material.renderQueue += offset;
                }
            }
        }

        /// <summary>
        /// 控制角色变暗
        /// </summary>
        /// <param name="trans"></param>
        /// <param name="dark">黑黑的</param>
        public static void SetModelDark(Transform trans, bool dark = true)
        {
            Renderer[] renders = trans.GetComponentsInChildren<Renderer>(true);
            if (renders != null)
            {
                // Only materials with a _Lightness property are changed. Dark sets 0.6, and normal
                // sets 1.
                int idLightness = Shader.PropertyToID("_Lightness");
                for (int i = 0; i < renders.Length; i++)
                {
                    Material m = renders[i].material;
                    if (m.HasProperty(idLightness))
                    {
                        if (dark)
                        {
                            m.SetFloat(idLightness, 0.6f);
                        }
                        else
                        {
                            m.SetFloat(idLightness, 1f);
                        }
                    }
                }
            }
        }

        //指定目录下的所有文件读取到一个集合里
        public static List<FileInfo> GetAllFile(string dir)
        {
            DirectoryInfo directoryInfo = new DirectoryInfo(dir);
            return GetAllFile(directoryInfo);
        }

        //指定目录下读取所有文件
        public static List<FileInfo> GetAllFile(DirectoryInfo dir)
        {
            // Depth-first order: a directory's own files are listed before those of its
            // subdirectories.
            List<FileInfo> fileInfoList = new List<FileInfo>();
            foreach (var currentFile in dir.GetFiles())
            {
                fileInfoList.Add(currentFile);//获取该目录下的所有文件
            }
            foreach (var chlidDir in dir.GetDirectories())
            {
                //递归调用
                fileInfoList.AddRange(GetAllFile(chlidDir));
            }
            return fileInfoList;
        }

        /// <summary>
        /// 将字节数组存储为本地文件
        /// </summary>
        /// <param name="bytes">要保存的字节数组</param>
        /// <param name="destPath">目标路径</param>
        /// <returns>是否保存成功</returns>
        public static bool SaveFile(byte[] bytes, int length, string destPath)
        {
            bool result = false;
            int pos = destPath.LastIndexOf("/");
            // destPath must contain '/'. Otherwise pos is -1 and Substring throws before anything
            // is written. Missing parent directories are created.
            string dir = destPath.Substring(0, pos);
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }

            Stream sw = Stream.Null;
            try
            {
                // FileMode.Create overwrites an existing file. Only the first length bytes of the
                // array are written.
                sw = File.Open(destPath, FileMode.Create);
                sw.Write(bytes, 0, length);
                result = true;
            }
            catch (Exception ex)
            {
                QDebug.Log(CATEGORY.ERROR, ex.ToString());
            }
            finally
            {
                // sw is still Stream.Null if File.Open threw, so only an opened file is flushed
                // and closed.
                if (sw != Stream.Null)
                {
                    sw.Flush();
                    sw.Close();
                    sw.Dispose();
                }
            }

            return result;
        }

        public static bool LoadStringFromFile(string fileFullName, out string content)
        {
            // For a missing file, the method logs it, sets content to empty and returns false, so
            // callers can branch on the result.
            if (!File.Exists(fileFullName))
            {
                QDebug.Log(CATEGORY.IO, " File does not exist , fileFullName = " + fileFullName);
                content = string.Empty;
                return false;
            }

            StreamReader sr = File.OpenText(fileFullName);
            content = sr.ReadToEnd();
            sr.Close();
            sr.Dispose();

            return true;
        }


        public static bool IsIos()
        {
            return false;
        }

        public static void PlayBtnScaleAniTwo(GameObject obj)
        {
        }

        // MaxAdd 数组循环加法
        public static int GetAddResultInLoopArray(int currentVal, int min, int max)
        {
            // Wraps around the inclusive range min..max. Example with min 0 and max 3: 3 becomes
            // 0, and 1 becomes 2.
            if (currentVal == max)
            {
                currentVal = min;
            }
            else
            {
                currentVal++;
            }

            return currentVal;
        }

        // MaxAdd 数组循环减法
        public static int GetSubtractResultInLoopArray(int currentVal, int min, int max)
        {
            // Mirror of the addition case. Example with min 0 and max 3: 0 becomes 3.
            if (currentVal == min)
            {
                currentVal = max;
            }
            else
            {
                currentVal--;
            }

            return currentVal;
        }



        // 清空或指定列表 
        public static List<int> ClearOrNewList(List<int> list)
        {
            // Callers must use the returned list. When null is passed in, a new list is created
            // and returned.
            if (list == null)
            {
                list = new List<int>();
            }

            list.Clear();
            return list;
        }
    }
}
