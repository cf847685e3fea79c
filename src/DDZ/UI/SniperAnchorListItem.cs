/*
 * Fills one streamer row from an AnchorItem: name, lost chips, online dot, last room, coin-range
 * label, avatar image and start time with a duration label. It also rebinds two buttons: the rank
 * button requests the daily, weekly and record lists, and the go button sends analytics and a
 * quick-start request, first downloading tagged resources for one play mode. Which of the go and
 * disabled-go buttons shows follows the in-period and online flags, and both are hidden when the
 * viewer is a streamer.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DDZ.UI {
    /// <summary>
    /// LineItem 代码对应，一个Item代表了一行
    /// </summary>
    public class SniperAnchorListItem : MonoBehaviour {

        private Button rankBtn;
        private Text title;
        private Image img_bg;
        private Button goBtn;
        private Button disGoBtn;
        private Text userName;
        private Text lostCoin;
        private GameObject isOnline;
        private Text appeared;
        private Transform userIcon;
        private Text coinLimit;
        private Text time;

        void Awake() {
            rankBtn = UITools.GetChild("rankBtn", transform).GetComponent<Button>();
            title = UITools.GetChild("Text", transform).GetComponent<Text>();
            img_bg = UITools.GetChild("img_bg", transform).GetComponent<Image>();
            goBtn = UITools.GetChild("btn_go", transform).GetComponent<Button>();
            disGoBtn = UITools.GetChild("disBtn_go", transform).GetComponent<Button>();
            userIcon = UITools.GetChild("userIcon", transform);
            // Kept hidden until InitItemInfo has set the image URL.
            userIcon.gameObject.SetActive(false);
            userName = UITools.GetChild("layout/anchorName", transform).GetComponent<Text>();
            lostCoin = UITools.GetChild("lostCoin", transform).GetComponent<Text>();
            isOnline = UITools.GetChild("layout/isOnline", transform).gameObject;
            appeared = UITools.GetChild("appeared", transform).GetComponent<Text>();
            coinLimit = UITools.GetChild("coinLimit", transform).GetComponent<Text>();
            time = UITools.GetChild("time", transform).GetComponent<Text>();
        }

        void OnDisable() {

        }

        /// <summary>
        /// 刷新
        /// </summary>
        /// <param name="item"></param>
        public void InitItemInfo(AnchorItem item) {
            userName.text = item.name;
            lostCoin.text = GameCommon.ConvertLongNum2DisplayStr(item.lostChip);
            // The dot shows only when the streamer is both in period and online.
            isOnline.SetActive(item.isInPeriod && item.isOnline);
            appeared.text = item.lastRoom;
            // Both bounds positive gives "(min~max)"; min positive with max -1 gives "(min以上)";
            // both -1 hides the label; any other pair leaves the label as it was.
            if (item.minCoin > 0 && item.maxCoin > 0) {
                coinLimit.gameObject.SetActive(true);
                coinLimit.text = $"（{GameCommon.ConvertLongNum2DisplayStr(item.minCoin)}~{GameCommon.ConvertLongNum2DisplayStr(item.maxCoin)}）";
            }
            if (item.minCoin > 0 && item.maxCoin == -1) {
                coinLimit.gameObject.SetActive(true);
                coinLimit.text = $"（{GameCommon.ConvertLongNum2DisplayStr(item.minCoin)}以上）";
            }
            if (item.minCoin == -1 && item.maxCoin == -1) {
                coinLimit.gameObject.SetActive(false);
            }
            // NativeSize is set before the URL so the image is sized from the downloaded picture.
            userIcon.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSize;
            userIcon.GetComponent<URLRawImage>().ImgUrl = item.streamerImage;
            userIcon.gameObject.SetActive(true);
            // Times are in seconds; for example, 5400 seconds matches 60 * 90 and shows "1.5小时",
            // and any length not in the table keeps "1小时".
            long diff = item.endTime - item.startTime;
            // 服务器返回的时间是秒
            string str = "1小时";
            if (diff == 60 * 30) {
                str = "半小时";
            } else if (diff == 60 * 60) {
                str = "1小时";
            } else if (diff == 60 * 90) {
                str = "1.5小时";
            } else if (diff == 60 * 120) {
                str = "2小时";
            } else if (diff == 60 * 150) {
                str = "2.5小时";
            } else if (diff == 60 * 180) {
                str = "3小时";
            }
            // The start timestamp is converted by ConvertIntDatetime and shown as month/day
            // hour:minute followed by the duration.
            time.text = GameUtils.ConvertIntDatetime(item.startTime).ToString("MM/dd HH:mm") + $"({str})";
            // Listeners are cleared first because rows are refilled; without this, one click would
            // send requests for every earlier item.
            rankBtn.onClick.RemoveAllListeners();
            rankBtn.onClick.AddListener(() => {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                //请求每日排行榜单
                Singleton<SniperAnchorMgr>.Instance.SendReqDailyList(item.streamerId);
                //请求每周排行榜单
                Singleton<SniperAnchorMgr>.Instance.SendReqWeekRankList(item.streamerId);
                //请求战绩排行榜单
                Singleton<SniperAnchorMgr>.Instance.SendReqRecordList(item.streamerId);
            });
            // Shows the active go button only while the streamer is in period and online, and the
            // greyed one otherwise.
            if (item.isInPeriod && item.isOnline) {
                goBtn.gameObject.SetActive(true);
                disGoBtn.gameObject.SetActive(false);
            } else {
                goBtn.gameObject.SetActive(false);
                disGoBtn.gameObject.SetActive(true);
            }
            //如果是主播的话 按键不可见
            if (Singleton<SniperAnchorMgr>.Instance.anchorListData.isStreamer) {
                goBtn.gameObject.SetActive(false);
                disGoBtn.gameObject.SetActive(false);
            }
            goBtn.onClick.RemoveAllListeners();
            goBtn.onClick.AddListener(() => {
                // Analytics payload pairs "card1" with the streamer id.
                string[] csv = {"card1", item.streamerId.ToString()};
                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "ClickQujujiButoon", csv);
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                //方便复用 点击去主播时 下载资源
                if (item.playMode == "xueliubabao_duobao") {
                    MonoSingleton<ResourceMgr>.Instance.CheckAndDownloadResByTagFrontWithWindow("DDZThemeXYQXPTag", "资源下载", (tip) => {
                        if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<DDZUILoadTipsView>()) {
                            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZUILoadTipsView>(true);
                        }
                        // isQuickStart is set before the request in both branches.
                        MonoSingleton<LobbyMgr>.Instance.isQuickStart = true;
                        //请求狙击主播快速开始
                        Singleton<SniperAnchorMgr>.Instance.SendReqQuickStart(item.streamerId);
                    });
                } else {
                    // Other play modes start at once without a resource check.
                    MonoSingleton<LobbyMgr>.Instance.isQuickStart = true;
                    //请求狙击主播快速开始
                    Singleton<SniperAnchorMgr>.Instance.SendReqQuickStart(item.streamerId);
                }
            });
        }

        private void Update() {
        }
    }
}
