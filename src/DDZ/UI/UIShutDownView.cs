/*
 * Shows the server-maintenance screen with a countdown to the expected reopen time held by
 * ShutDownMgr. Each SERVER_SHUTDOWN_CHANGE event, and each enabling of the view, calls
 * OnTimeUpdate, which restarts a one-second coroutine whenever the reopen time has moved later.
 * When the countdown runs out, OnTimeDownFinish pushes the reopen time forward and starts the
 * cycle again.
 */
using DDZ.UI;
using DDZ;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace DDZ.UI
{
    public class UIShutDownView : UIBaseView
    {
        Transform imageBg;
        Text desText;
        Text timeText;

        long _endTime;
        Coroutine _coroutine;
        bool pauseCountDown, timeDownFinish;

        protected override void Awake()
        {
            imageBg = transform.Find("Image");
            desText = transform.Find("Image/des").GetComponent<Text>();
            timeText = transform.Find("Image/time").GetComponent<Text>();
            // The background is scaled once, from the layout sizes present at Awake.
            ResolutionFit();
        }
       
        protected override void OnEnable()
        {
            base.OnEnable();
            EventCenter.Instance.Register(NotificationId.SERVER_SHUTDOWN_CHANGE, OnTimeUpdate);
            OnTimeUpdate();
        }
        protected override void OnDisable()
        {
            base.OnDisable();
            EventCenter.Instance.Unregister(NotificationId.SERVER_SHUTDOWN_CHANGE, OnTimeUpdate);
        }
        void OnTimeUpdate()
        {
            long closeSec = MonoSingleton<ShutDownMgr>.Instance.openTime;
            // openTime is in seconds and is compared with GameCommon.NowTimer() divided by 1000. A
            // value no later than the one already shown is ignored, so a repeated event does not
            // restart the countdown.
            if (closeSec <= _endTime) //if cur request is not expired
                return;
            
            if (_coroutine != null)
                StopCoroutine(_coroutine);
            // Stored before the remaining time is checked, so the same reopen time is never
            // processed twice.
            _endTime = closeSec; //save cur endTime
            
            long nowTime = GameCommon.NowTimer() / 1000;
            // Example: with closeSec 3725 seconds ahead, the countdown starts at 3725 and the text
            // reads 01:02:05.
            long realLeftTime = closeSec - nowTime;
            if (realLeftTime > 0)
            {
                _coroutine = StartCoroutine(StartTimeCountDown(realLeftTime));
                timeText.gameObject.SetActive(true);

                var endTime = GameCommon.TimeStampToDateTime(closeSec);
                desText.text = "为保障每位玩家游戏体验，我们会不定期对服务器进行维护。\n现在服务器更新维护中，预计" + endTime.ToLongTimeString() + "恢复正常，敬请谅解！";
            }
            else
            {
                // A reopen time already past goes straight to OnTimeDownFinish, which sets a new
                // one.
                _coroutine = null;
                OnTimeDownFinish();
            }
        }
        void ResolutionFit()
        {
            //实际宽高比
            Rect bgRect = imageBg.GetComponent<RectTransform>().rect;
            float s1 = bgRect.width / bgRect.height;
            //计算得出宽高比
            Rect fitRect = imageBg.transform.parent.GetComponent<RectTransform>().rect;
            float s2 = fitRect.width / fitRect.height;
            float scale = 1;
            // Covers the parent while keeping the image's aspect ratio. For a 2000x1000 image in a
            // 1600x900 parent, s1 (2) exceeds s2 (about 1.78), so scale is 0.9 and the image
            // becomes 1800x900, overflowing the width.
            if (s1 > s2)
            {
                scale = fitRect.height / bgRect.height;
            }
            else
            {
                scale = fitRect.width / bgRect.width;
            }
            imageBg.transform.localScale = new Vector3(scale, scale, 1);
        }
        IEnumerator StartTimeCountDown(long closeSec)
        {
            // Counts from closeSec down to 0 inclusive, giving closeSec+1 updates about one second
            // apart.
            for (long i = closeSec; i >= 0; i--)
            {
                if (pauseCountDown) //只有当关闭时才可能会遇到，否则会无限循环
                    break;
                long tempSec = i;
                long sencond = tempSec % 60;
                long minute = (tempSec / 60) % 60;
                // Hours are not wrapped, so more than 99 hours shows three digits.
                long hour = (tempSec / 60) / 60;
                string secStr = (sencond < 10) ? "0" + sencond.ToString() : sencond.ToString();
                string minStr = (minute < 10) ? "0" + minute.ToString() : minute.ToString();
                string hourStr = (hour < 10) ? "0" + hour.ToString() : hour.ToString();
                timeText.text = "维护倒计时：" + hourStr + ":" + minStr + ":" + secStr;
                yield return new WaitForSeconds(1.0f);
            }
            if (pauseCountDown)
                yield return null;
            else
            {
                timeDownFinish = true;
                OnTimeDownFinish();
            }
        }
        void OnTimeDownFinish()
        {
            QDebug.Log("倒计时结束");
            // Moves the reopen time 600 seconds past now. Because that is later than _endTime, the
            // following OnTimeUpdate starts a fresh ten-minute countdown.
            MonoSingleton<ShutDownMgr>.Instance.openTime = (GameCommon.NowTimer() / 1000) + 600;
            OnTimeUpdate();  //刷新显示
        }
    }
}
