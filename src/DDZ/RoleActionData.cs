/*
 * Carries a role's loop timing, current motion name and three lists of names, with instances taken
 * from and returned to ObjectPool<RoleActionData>. GetData resets every field because the instance
 * may be a reused one, creating each list only when missing and clearing it otherwise; Free hands
 * the instance back.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class RoleActionData
    {
        /// <summary>
        /// 循环时间
        /// </summary>
        public float LoopGapTime;
        /// <summary>
        /// 当前时间
        /// </summary>
        public float CountGapTime;
        /// <summary>
        /// 当前动作名
        /// </summary>
        public string MotionName;
        /// <summary>
        /// 下一个动作名
        /// </summary>
        public List<string> RandomActionNames;
        
        /// <summary>
        /// 下一个表情
        /// </summary>
        public List<string> RandomAudioNames;

        /// <summary>
        /// 下一个语音
        /// </summary>
        public List<string> RandomAudioBGNames;
        public static RoleActionData GetData(float loopGapTime)
        {
            RoleActionData data = ObjectPool<RoleActionData>.Get();
            data.LoopGapTime = loopGapTime;
            data.CountGapTime = 0;
            data.MotionName = string.Empty;
            if (data.RandomActionNames == null)
            {
                data.RandomActionNames = new List<string>();
            }

            data.RandomActionNames.Clear();
            if (data.RandomAudioNames == null)
            {
                data.RandomAudioNames = new List<string>();
            }

            data.RandomAudioNames.Clear();
            
            if (data.RandomAudioBGNames == null)
            {
                data.RandomAudioBGNames = new List<string>();
            }

            data.RandomAudioBGNames.Clear();
            
            
            
            return data;
        }

        /// <summary>
        /// The lists must already exist, as they do for any instance from GetData.
        /// </summary>
        public void ResetData(float loopGapTime)
        {
            LoopGapTime = loopGapTime;
            CountGapTime = 0;
            MotionName = string.Empty;
            RandomActionNames.Clear();
            RandomAudioNames.Clear();
            RandomAudioBGNames.Clear();
        }

        /// <summary>
        /// Lists are appended to, not replaced: a target holding ["a"] that copies ["b"] ends with
        /// ["a", "b"], so reset the target first for an exact copy. other and its lists must be
        /// non-null.
        /// </summary>
        public void CopyDataFrom(RoleActionData other)
        {
           LoopGapTime = other.LoopGapTime;
           CountGapTime = other.CountGapTime;
           MotionName = other.MotionName;
           RandomActionNames.AddRange(other.RandomActionNames);
           RandomAudioNames.AddRange(other.RandomAudioNames);
           RandomAudioBGNames.AddRange(other.RandomAudioBGNames);
        }
        public static void Free(RoleActionData data)
        {
            ObjectPool<RoleActionData>.Free(data);
        }
    }
}
