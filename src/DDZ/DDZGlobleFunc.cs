/*
 * Global scene-level helpers, exposed as a MonoSingleton instance. ShowLogoImage sets the logo's
 * transparency from the user's streamer flag, and GetTransformationData turns a duration in
 * seconds into Chinese day, hour, minute and second text.
 */
using QFramework;
using UnityEngine;

namespace DDZ
{
    /// <summary>
    /// 主要用于全局的检测功能
    /// 实时检测
    /// </summary>
    public class DDZGlobleFunc : MonoSingleton<DDZGlobleFunc>
    {
        /// <summary>
        /// 显示左上角主播签证的图片
        /// </summary>
        public void ShowLogoImage(GameObject logo)
        {
            // The logo must have a CanvasGroup. An isStreamer value of 1 gives 0.7 alpha, and any
            // other value gives 0.5.
            float normalAlphaValue = 0.5f;      // 不是主播身份的alpha值
            float streamerAlphaValue = 0.7f;      // 是主播身份的alpha值
            if (UserData.Instance.isStreamer == 1)
            {
                logo.GetComponent<CanvasGroup>().alpha = streamerAlphaValue;
            }
            else
            {
                logo.GetComponent<CanvasGroup>().alpha = normalAlphaValue;
            }
        }

        /// <summary>
        ///  时间转换
        /// _unitIsLong ：格式长度
        ///  1_ 短格式：  返回按单位转换后的时间如 ：xx分钟 、xx小时、xx天、99+天
        ///  2_ 长格式：  不满分钟秒为单位 、 满分钟和小时返回小时和分钟、满天返回天和小时、满99天返回99+天 
        /// </summary>
        public string GetTransformationData(int time, int unitLong = 2)
        {
            string timeStr = "";

            // time is in seconds, split into days, hours, minutes and seconds. Example: 3725 gives
            // 0 days, 1 hour, 2 minutes and 5 seconds. The short format shows "1小时", and the long
            // format shows "1小时2分钟".
            int day = time / (3600 * 24);
            int dayTimeSurplus = time % (3600 * 24);
            int hour = dayTimeSurplus / 3600;
            int hourTimeSurplus = dayTimeSurplus % 3600;
            int minute = hourTimeSurplus / 60;
            int second = hourTimeSurplus % 60;

            switch (unitLong)
            {
                case 1:
                    if (day > 99)
                    {
                        timeStr = "99+天";
                    }
                    else if (day >= 1)
                    {
                        timeStr = $"{day}天";
                    }
                    else if (hour >= 1)
                    {
                        timeStr = $"{hour}小时";
                    }
                    else if (minute >= 1)
                    {
                        timeStr = $"{minute}分钟";
                    }
                    else
                    {
                        // The short format never shows zero: anything under a minute is shown as
                        // one minute.
                        timeStr = "1分钟";
                    }
                    break;
                case 2:
                    if (day > 99)
                    {
                        timeStr = "99+天";
                    }
                    else if (day >= 1)
                    {
                        timeStr = $"{day}天{hour}小时";
                    }
                    else if (hour >= 1)
                    {
                        timeStr = $"{hour}小时{minute}分钟";
                    }
                    else
                    {
                        timeStr = $"{minute}分钟{second}秒";
                    }
                    break;
                default:
                    // A unitLong other than 1 or 2 returns an empty string.
                    break;
            }
            return timeStr;
        }
    }
}
