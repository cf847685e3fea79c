/*
 * Fills one anchor list row from a DefendingAnchorItem: name, avatar, pool chip amount, and a
 * status area whose go, disabled-go and detail buttons depend on the item's state and on shared
 * list data in DefendingAnchorMgr. Awake caches the child references, so InitItemInfo can only run
 * after Awake. Each InitItemInfo call replaces the button listeners, so a reused row acts only on
 * its latest item. When the start time lies in the future, a one-second coroutine polls the clock.
 * Once that time has passed, Over switches the row to the go button with "开启中".
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DefendingAnchorListItem : MonoBehaviour
    {
        private Button rankBtn;
        private Button goBtn;
        private Button disGoBtn;
        private Button detailBtn;
        private Text userName;
        private Transform userIcon;
        private Text statusText;
        /// <summary>
        /// Handle of the running TimeCountDown coroutine, or null when none runs; InitItemInfo
        /// stops any old one before it may start a new one.
        /// </summary>
        private Coroutine timeCountDownC;
        private Image chipIcon;
        private Text poolChip;

        /// <summary>
        /// Kept so TimeCountDown and Over can read startTime and anchorId after InitItemInfo has
        /// returned.
        /// </summary>
        private DefendingAnchorItem anchorItem;
        private void Awake()
        {
            rankBtn = UITools.GetChild("rankBtn", this.transform).GetComponent<Button>();
            goBtn = UITools.GetChild("btn_go", this.transform).GetComponent<Button>();
            disGoBtn = UITools.GetChild("disBtn_go", this.transform).GetComponent<Button>();
            detailBtn = UITools.GetChild("detailBtn", this.transform).GetComponent<Button>();
            userIcon = UITools.GetChild("userIcon", this.transform);
            // The icon stays hidden until InitItemInfo has given it an avatar URL.
            userIcon.gameObject.SetActive(false);
            userName = UITools.GetChild("anchorName", this.transform).GetComponent<Text>();
            statusText = UITools.GetChild("statusText", this.transform).GetComponent<Text>();
            poolChip = UITools.GetChild("poolChip", this.transform).GetComponent<Text>();
            chipIcon = UITools.GetChild("chipIcon", this.transform).GetComponent<Image>();
        }

        public void InitItemInfo(DefendingAnchorItem item)
        {
            this.anchorItem = item;
            userName.text = item.name;
            userIcon.GetComponent<URLRawImage>().ImgUrl = item.avatar;
            userIcon.gameObject.SetActive(true);
            // A pool of exactly 0 hides both the chip icon and the amount; any other value,
            // negatives included, is shown through ConvertLongNum2DisplayStr.
            if (item.poolChip == 0)
            {
                chipIcon.gameObject.SetActive(false);
                poolChip.gameObject.SetActive(false);
            }
            else
            {
                chipIcon.gameObject.SetActive(true);
                poolChip.gameObject.SetActive(true);
                poolChip.text = GameCommon.ConvertLongNum2DisplayStr(item.poolChip);
            }

            // Listeners are cleared before adding, so a reused row does not stack handlers; the
            // lambda captures this call's item.
            rankBtn.onClick.RemoveAllListeners();
            rankBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click", null);
                UIDefendingAnchorSponsorRanViewData viewData = new UIDefendingAnchorSponsorRanViewData();
                viewData.anchorId = item.anchorId;
                // 进入抢庄排行页面要发请求
                DefendingAnchorMgr.Instance.SendRank(item.roomId, item.anchorId, DefendingAnchorRankType.CurSponsorship);
                // The rank request goes out before the window opens, and viewData hands the window
                // the same anchorId.
                DDZUIMgr.Instance.OpenWindow<UIDefendingAnchorSponsorRankView>(null, viewData);
            });
            // Three cases: state 1, state 2, and any other value, which falls to the final else.
            if (item.state == 1)
            {
                //1开启
                int anchorTime = DefendingAnchorMgr.Instance._defendAnchorListData.anchorTime;
                // anchorTime comes from the manager's list data, not from the item; 0 or -1 makes
                // every state-1 row show the go button.
                if (anchorTime == 0 || anchorTime == -1)
                {
                    goBtn.gameObject.SetActive(true);
                    disGoBtn.gameObject.SetActive(false);
                    detailBtn.gameObject.SetActive(false);
                    statusText.text = "开启中";
                }
                else
                {
                    // With any other anchorTime, only the row whose anchorId equals the logged-in
                    // userId keeps the go button.
                    if (item.anchorId == UserData.Instance.userId)
                    {
                        //当前的玩家时庄家
                        goBtn.gameObject.SetActive(true);
                        disGoBtn.gameObject.SetActive(false);
                        detailBtn.gameObject.SetActive(false);
                        statusText.text = "开启中";
                    }
                    else
                    {
                        goBtn.gameObject.SetActive(false);
                        detailBtn.gameObject.SetActive(false);
                        disGoBtn.gameObject.SetActive(true);
                        // Other rows get the disabled button and their start time, for example
                        // "03/15 20:30".
                        statusText.text = GameUtils.ConvertIntDatetime(item.startTime).ToString("MM/dd HH:mm");
                    }
                }
            }
            else if (item.state == 2)
            {
                // State 2 shows only the detail button, with the status "已结束".
                goBtn.gameObject.SetActive(false);
                detailBtn.gameObject.SetActive(true);
                disGoBtn.gameObject.SetActive(false);
                statusText.text = "已结束";
            }
            else
            {
                goBtn.gameObject.SetActive(false);
                detailBtn.gameObject.SetActive(false);
                disGoBtn.gameObject.SetActive(true);
                // anchorItem is the same object as item, assigned at the top; a startTime of 0 or
                // -1 shows "未开启" instead of a date.
                if (anchorItem.startTime == 0 || anchorItem.startTime == -1)
                {
                    statusText.text = "未开启";
                }
                else
                {
                    statusText.text = GameUtils.ConvertIntDatetime(item.startTime).ToString("MM/dd HH:mm");
                }
            }
            goBtn.onClick.RemoveAllListeners();
            // Go and detail both store roomId and anchorId on the manager before SendInfo; detail
            // also logs a tracking event.
            goBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click", null);
                DefendingAnchorMgr.Instance.roomId = item.roomId;
                DefendingAnchorMgr.Instance.anchorId = item.anchorId;
                DefendingAnchorMgr.Instance.SendInfo(item.roomId, item.anchorId);
            });

            detailBtn.onClick.RemoveAllListeners();
            detailBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click", null);
                DefendingAnchorMgr.Instance.roomId = item.roomId;
                DefendingAnchorMgr.Instance.anchorId = item.anchorId;
                DefendingAnchorMgr.Instance.SendInfo(item.roomId, item.anchorId);
                // Logs a "Battle" game event whose string array carries the anchorId as text.
                EvmeTia.GAManager.Instance.track(EvmeTia.GAManager.EventType.game, "Battle", new string[]{"card1", "enterList", "card2", item.anchorId.ToString()});
            });
            // The countdown starts only when the start time is still in the future. Any earlier
            // coroutine is stopped first, so a re-initialised row runs at most one.
            if (timeCountDownC != null)
            {
                StopCoroutine(timeCountDownC);
                timeCountDownC = null;
            }
            // Example: startTime 1000 and now 990 gives 10 > 0, so the countdown starts; at now
            // 1000 the difference is 0 and no coroutine runs.
            if (item.startTime - GameUtils.GetUniversalTimeSec() > 0)
            {
                timeCountDownC = StartCoroutine(TimeCountDown());
            }
        }

        // 倒计时
        private IEnumerator TimeCountDown()
        {
            // Loops until Over stops it; the first check comes only one second after the start.
            while (true)
            {
                yield return new WaitForSeconds(1);
                // The +1 delays the switch by a second: with startTime 1000, now 1000 gives 1
                // (keep waiting), now 1001 gives 0, so Over runs.
                if (anchorItem.startTime + 1 - GameUtils.GetUniversalTimeSec() <= 0)
                {
                    Over(); //结束
                }
            }
        }

        /// <summary>
        /// Over is called from inside TimeCountDown, so StopCoroutine ends that loop at its next
        /// yield. It changes only the go buttons and statusText, and leaves detailBtn as it was.
        /// </summary>
        void Over()
        {
            if (timeCountDownC != null)
            {
                StopCoroutine(timeCountDownC);
            }
            //赶紧监测一下，自己当前有没有在庄上位置
            if (DefendingAnchorMgr.Instance._defendAnchorListData.isAnchor == 1 && DefendingAnchorMgr.Instance._defendAnchorListData.anchorTime > 0)
            {
                //当前的玩家时庄家
                if (anchorItem.anchorId == UserData.Instance.userId)
                {
                    goBtn.gameObject.SetActive(true);
                    disGoBtn.gameObject.SetActive(false);
                    disGoBtn.gameObject.SetActive(false);
                    statusText.text = "开启中";
                }
            }
            else
            {
                goBtn.gameObject.SetActive(true);
                disGoBtn.gameObject.SetActive(false);
                disGoBtn.gameObject.SetActive(false);
                statusText.text = "开启中";
            }
        }
    }
}
