/*
 * Shows one row of a fans-match history list: the rank, match title, host name, local date and
 * time, and play-mode icon. The row also keeps the room, anchor and match ids, so tapping it opens
 * the ranking window for that match. The list component calls UpdateInfo for each cell; UpdateInfo
 * stores the ids and passes the display fields on to SetData.
 */
using System.Collections.Generic;
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class FansMatchRankingListItem310 : EnhancedScrollerCellView
    {
        /// <summary>
        /// {0} takes a rank from 1 to 3, so rank 2 gives "rank_02.png".
        /// </summary>
        private const string imgRankPath = "UI/Atlas/comment/other/rank_0{0}.png";

        private UISoundButton btnBg;
        private Image rankIcon;
        private GameObject objNum;
        private Text rankNum;
        private Image playMode;
        private Text date;
        private Text matchName;
        private Text matchType;
        private Text nickname;
        private Text norank;

        private int anchorId;
        private int roomId;
        private string matchId;

        /// <summary>
        /// Maps a playMode string to a sprite name in the personal_result atlas folder.
        /// </summary>
        private Dictionary<string, string> playModeIcon = new Dictionary<string, string>
        {
            {"fans_match_combo_bomb", "personal_result_bomb"},
            {"dark_cards", "personal_result_anpai"}
        };

        /// <summary>
        /// Binds the child widgets by their hierarchy paths and attaches the click listener once,
        /// so a reused cell does not gain extra listeners.
        /// </summary>
        void Awake()
        {
            btnBg = transform.Find("bg").GetComponent<UISoundButton>();
            rankIcon = transform.Find("rank/icon").GetComponent<Image>();
            objNum = transform.Find("rank/num").gameObject;
            rankNum = transform.Find("rank/num/txt").GetComponent<Text>();
            norank = transform.Find("rank/norank").GetComponent<Text>();
            playMode = transform.Find("playmode").GetComponent<Image>();
            date = transform.Find("playmode/date").GetComponent<Text>();
            matchName = transform.Find("matchName").GetComponent<Text>();
            matchType = transform.Find("matchType").GetComponent<Text>();
            nickname = transform.Find("name").GetComponent<Text>();

            btnBg.AddListener(OnbtnBgClicked, true);
        }

        public void UpdateInfo(FansMatchHistoryItem310 data)
        {
            // The ids are stored on the cell so that the click handler opens the match currently
            // shown, even after the cell has been reused for another entry.
            anchorId = data.anchorId;
            roomId = data.roomId;
            matchId = data.matchId;

            SetData(data.rank,
                data.title,
                data.anchorName,
                data.timestamp,
                data.playMode);
        }

        public void SetData(int rank, string title, string anchorName, long timestamp, string playModeStr)
        {
            // Rank 0 or below shows the no-rank label, ranks 1 to 3 show a loaded icon, and higher
            // ranks show the number as text.
            if (rank <= 0)
            {
                rankIcon.gameObject.SetActiveEx(false);
                objNum.SetActiveEx(false);
                norank.gameObject.SetActiveEx(true);
            }
            else if (rank <= 3)
            {
                rankIcon.gameObject.SetActiveEx(true);
                objNum.SetActiveEx(false);
                norank.gameObject.SetActiveEx(false);
                // The icon stays transparent until its sprite has loaded, so a reused cell does
                // not flash its previous sprite. The callback checks that the loaded object and
                // rankIcon are still alive, because the cell may have been destroyed before the
                // load finished.
                rankIcon.color = Color.clear;
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(string.Format(imgRankPath, rank), typeof(Sprite),                    obj =>
                {
                    if (obj && rankIcon)
                    {
                        rankIcon.sprite = obj as Sprite;
                        rankIcon.color = Color.white;
                    }
                });
            }
            else
            {
                rankIcon.gameObject.SetActiveEx(false);
                objNum.SetActiveEx(true);
                norank.gameObject.SetActiveEx(false);
                rankNum.text = rank.ToString();
            }

            matchName.text = title;
            nickname.text = anchorName;

            // The timestamp is read as Unix seconds from the UTC epoch, then converted to the
            // device's local time.
            var timeStampToDate = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
            timeStampToDate = timeStampToDate.AddSeconds(timestamp);
            var time = timeStampToDate.ToLocalTime();
            // Substring(5) removes the first five characters of the culture's short date, so a
            // short date shaped yyyy/MM/dd leaves MM/dd.
            date.text = time.ToShortDateString().Substring(5) + " " + time.ToShortTimeString(); // 基于手机当前区域
            matchType.text = "限时赛";
            // A play mode that is not in playModeIcon shows no icon.
            string icon = null;
            // The null check is needed because Dictionary.TryGetValue throws when given a null
            // key.
            bool hasIcon = playModeStr != null && playModeIcon.TryGetValue(playModeStr, out icon);
            // Disabling the Image hides any icon left over from an entry this cell showed before.
            playMode.enabled = hasIcon;
            if (hasIcon)
                GameCommon.LoadImage(playMode, $"UI/Atlas/personalInfo/personal_result/{icon}.png");
        }

        public override void RefreshCellView()
        {
            base.RefreshCellView();
        }

        private void OnbtnBgClicked()
        {
            // The ranking view is opened with only the room, anchor and match ids filled in on a
            // new FansMatchInfo310.
            var openpara = new UIFansMatchRankView310.ViewData();
            openpara.anchorInfo = new FansMatchInfo310();
            openpara.anchorInfo.roomId = roomId;
            openpara.anchorInfo.anchorId = anchorId;
            openpara.anchorInfo.matchId = matchId;
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIFansMatchRankView310>(null, openpara);
        }
    }
}
