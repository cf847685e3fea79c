/*
 * Shows the arena finish screen. initView finds the player template and its container, wires the
 * back button, and then clones one row per top-three entry from the arena manager's rankInfo. Each
 * row shows the name, team name, a colored score, avatar and rank image, plus a marker that tells
 * whether the entry is the local user. Closing plays a sound, closes this window and reopens the
 * lobby.
 */
using FMODUnity;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace DDZ.UI
{
    public class DDZArenaOBFinish : UIBaseView
    {
        private Button btn_back = null;
        
        private List<ScoreBoardItem> scoreBoardInfo { get; set; }

        private Transform playerParent = null;

        private GameObject playerNode = null;

        private DDZArenaOBRankInfo rankInfo = null;


        protected override void OnEnable()
        {
            base.OnEnable();
            RegisterEventHandler();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEventHandler();
        }

        private void RegisterButtonsEvent()
        {
            btn_back = UITools.GetChild("btn_back", this.transform).GetComponent<Button>();
            btn_back.onClick.AddListener((CloseWindow));
        }
        #region 监听事件
        private void RegisterEventHandler()
        {

        }

        private void UnRegisterEventHandler()
        {
        }

        #endregion

        public override void initView()
        {
            base.initView();
            // The template and container must be found before RefreshUI, which clones into them;
            // the button listener is added on every initView call.
            playerNode = transform.Find("ContentRoot/playerNode").gameObject;
            playerParent = transform.Find("ContentRoot/playerParent");
            RegisterButtonsEvent();
            RefreshUI();
        }
        
        #region 更新UI数据

        /// <summary>
        /// 刷新UI数据
        /// </summary>
        public void RefreshUI()
        {
            rankInfo = MonoSingleton<DDZArenaOBMgr>.Instance.rankInfo;
            if (rankInfo != null)
            {
                // Reads exactly three entries, so rankList must hold at least three or the indexer
                // throws. Clones are appended without removing earlier ones, so each call adds
                // three more rows.
                for (int i = 0; i < 3; i++)
                {
                    DDZArenaOBRankItem rankItem = rankInfo.rankList[i];
                    var item = GameObject.Instantiate(playerNode, playerParent).transform;
                    item.gameObject.SetActiveEx(true);
                    item.name = $"player{i}";
                    item.Find("name").GetComponent<Text>().text = rankItem.name ?? "";
                    item.Find("teamName").GetComponent<Text>().text = rankItem.teamName ?? "";
                    // Non-negative scores get #8CFF86 and negative ones #FF407F, applied as a
                    // rich-text color tag around the shortened number.
                    string scoreColor = rankItem.score >= 0 ? "#8CFF86" : "#FF407F";
                    item.Find("score").GetComponent<Text>().text = $"<color={scoreColor}>" + GameCommon.ConvertLongNum2DisplayStr(rankItem.score) + "</color>";
                    item.Find("head").GetComponent<URLRawImage>().ImgUrl = rankItem.avatar;
                    // selfNode and otherNode are set as opposites by comparing the entry's userId
                    // with the local user's, so exactly one of them shows.
                    item.Find("selfNode").gameObject.SetActiveEx(rankItem.userId == UserData.Instance.userId);
                    item.Find("otherNode").gameObject.SetActiveEx(rankItem.userId != UserData.Instance.userId);
                    // The rank image path appends the rank number to list_0, so rank 1 loads
                    // list_01.png.
                    GameCommon.LoadImage(item.Find("rank").GetComponent<Image>(), $"UI/Atlas/sniperAnchor/list_0{rankItem.rank}.png", ImageSizeType.NativeSize, null);
                }
            }
        }

        


        #endregion
        #region 点击回调
        /// <summary>
        /// 关闭界面 
        /// </summary>
        private void CloseWindow()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_close", null);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZArenaOBFinish>(true);
            MonoSingleton<LobbyMgr>.Instance.OpenLobbyView();
        }

        #endregion

    }

     
}
