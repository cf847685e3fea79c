/*
 * Pop-up that shows the player's rank, the champion name, a minutes figure and an icon from the
 * manager's anchorInfoInTable, then closes itself after two seconds. Closing it clears the
 * manager's compResultInfo.
 */
using DDZ.UI;
using Newtonsoft.Json;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UISelfBuiltComInfoCommon : UIAniBaseView
    {
        Text rank;
        Text name;
        Text time;
        URLRawImage icon;
        /// <summary>
        /// Invoke finds CloseSelf by its name, so renaming that method breaks the automatic close.
        /// anchorInfoInTable must be non-null when the window opens.
        /// </summary>
        public override void initView()
        {
            rank=transform.Find("ContentRoot/node/rank").GetComponent<Text>();
            name = transform.Find("ContentRoot/node/name").GetComponent<Text>();
            time = transform.Find("ContentRoot/node/time").GetComponent<Text>();
            icon = transform.Find("ContentRoot/node/icon").GetComponent<URLRawImage>();
            InitData(Singleton<AnchorCompetitionMgr>.Instance.anchorInfoInTable);
            Invoke("CloseSelf", 2);
        }
        protected override void OnDisable()
        {
            base.OnDisable();
            Singleton<AnchorCompetitionMgr>.Instance.compResultInfo = null;
        }
        private void InitData(RefrashAnchorTableInfo data)
        {
            // Rank and total joined by a slash, for example 3/50. An empty or null championName
            // falls back to a fixed placeholder.
            rank.text = $"{data.rank}/{data.totalNumber}";
            name.text = string.IsNullOrEmpty(data.championName)?"暂无": data.championName;
            time.text = GetTime(data.matchEndExpire);
            icon.ImgUrl = data.icon;
        }

        /// <summary>
        /// More than 60 seconds shows whole minutes: 150 gives 2 and 119 gives 1. 60 or less,
        /// including zero or a negative value, shows the under-a-minute text.
        /// </summary>
        private string GetTime(int second)
        {
            string time = "不足一分钟";
            if (second>60)
            {
                time = $"{second/60}分钟";
            }
            return time;
        }
        private void BackBtnFunc()//代码废弃
        {
            SoundMgr.Instance.PlayVoice("btn_click_negative");
            CloseSelf();
        }
        private void CloseSelf()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISelfBuiltComInfoCommon>();
        }
    }
}
