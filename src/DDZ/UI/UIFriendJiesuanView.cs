/*
 * Shows the friend-room final results popup: room name, number, rounds played, start and end
 * times, owner, and each player's win or lose card with win count and total score. Data comes from
 * FriendTableJiesuanManager (friendGameWin, showFtSeats, showSeats) and from seat data in
 * FriendJingdianManager, so these must be filled before the window opens. Its buttons leave and
 * disband the room, continue, open the match info view or share.
 */
using DDZ.EnhancedUI.EnhancedScroller;
using DG.Tweening;
using System;
using System.Collections.Generic;
using DDZ.Table;
using EvmeTia;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DDZ.UI
{
    //好友房结算弹窗，显示总分结算
    public class UIFriendJiesuanView : UIBaseView
    {
        /// <summary>
        /// Taken from FriendTableJiesuanManager at the start of initView; InitData reads everything
        /// it shows from it.
        /// </summary>
        public TableCallGameWin friendGameWin;

        private Text startTime;
        private Text endTime;

        private Text roomName;
        private Text roomNum;
        private Text playRound;
        private Text roomOwner;

        private Transform playerInfosParent;
        private List<Transform> playerInfos;

        private Button returnBtn;
        private Button continueBtn;
        private Button huifangBtn;
        private Button shareBtn;

        public override void initView()
        {
            friendGameWin = MonoSingleton<FriendTableJiesuanManager>.Instance.friendGameWin;

            Transform ContentRoot = transform.Find("ContentRoot");

            returnBtn = ContentRoot.Find("btns/btn_leave").GetComponent<Button>();
            continueBtn = ContentRoot.Find("btns/btn_again").GetComponent<Button>();
            huifangBtn = ContentRoot.Find("btns/btn_huifang").GetComponent<Button>();
            shareBtn = ContentRoot.Find("btns/btn_share").GetComponent<Button>();

            Transform Top = ContentRoot.Find("Top");
            startTime = Top.Find("txt_start").GetComponent<Text>();
            endTime = Top.Find("txt_end").GetComponent<Text>();

            roomName = Top.Find("roomName").GetComponent<Text>();
            roomNum = Top.Find("roomNumber").GetComponent<Text>();
            playRound = Top.Find("playRound").GetComponent<Text>();
            roomOwner = Top.Find("roomOwner").GetComponent<Text>();


            playerInfosParent = ContentRoot.Find("user");
            playerInfos = new List<Transform>();
            // One entry per child of the user node, in child order; SetUsersInfo pairs them by
            // index with the seat lists.
            for (int i = 0; i < playerInfosParent.childCount; i++)
            {
                playerInfos.Add(playerInfosParent.GetChild(i));
            }

            continueBtn.onClick.AddListener(() =>
            {
                QDebug.LogError("继续游戏");
                ContinueGame();
                SoundMgr.Instance.PlayVoice("btn_click_positive");
            });

            // Leaving closes the popup and asks the server to disband the room with this table's
            // room id, table id and the local seat id.
            returnBtn.onClick.AddListener(() =>
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIFriendJiesuanView>();

                Singleton<FriendTableManager>.Instance.SendMsg_ReqDisbandFriendRoom(MonoSingleton<FriendJingdianManager>.Instance.tableInfo.roomId, MonoSingleton<FriendJingdianManager>.Instance.tableInfo.tableId, MonoSingleton<FriendJingdianManager>.Instance.mySeatId);
                SoundMgr.Instance.PlayVoice("btn_click_negative");
            });

            // The share button is shown only when IsWXAppInstalled returns true.
            shareBtn.gameObject.SetActive(MonoSingleton<LORSANEXManager>.Instance.IsWXAppInstalled());
            shareBtn.onClick.AddListener(() =>
            {
                MonoSingleton<ShareMgr>.Instance.SendReqHallShare3ToFTResult(1);
                SoundMgr.Instance.PlayVoice("btn_click_positive");
            });

            huifangBtn.onClick.AddListener(() =>
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIMatchInfoView>();
                SoundMgr.Instance.PlayVoice("btn_click_positive");
            });

            // Both run after the buttons are wired; InitData needs friendGameWin, which was set at
            // the top of initView.
            InitData();
            SetUsersInfo();
        }

        #region 数据

        private void InitData()
        {
            // The room name is the name of the first entry in skillScoreInfos.
            roomName.text = friendGameWin.skillScoreInfos[0].name;
            roomNum.text = $"房间号：{friendGameWin.ftId}";
            playRound.text = $"局数：{friendGameWin.curRound}/{friendGameWin.totalRound}";

            DateTime dt = GameUtils.ConvertIntDatetime(friendGameWin.startTime);
            // Written as year/month/day hour:minute:second, with ChangeDoubleNum padding every
            // part after the year to two digits.
            startTime.text = $"{dt.Year}/{ChangeDoubleNum(dt.Month)}/{ChangeDoubleNum(dt.Day)} {ChangeDoubleNum(dt.Hour)}:{ChangeDoubleNum(dt.Minute)}:{ChangeDoubleNum(dt.Second)}";

            DateTime dt2 = GameUtils.ConvertIntDatetime(friendGameWin.finishTime);
            endTime.text = $"{dt2.Year}/{ChangeDoubleNum(dt2.Month)}/{ChangeDoubleNum(dt2.Day)} {ChangeDoubleNum(dt2.Hour)}:{ChangeDoubleNum(dt2.Minute)}:{ChangeDoubleNum(dt2.Second)}";

            // Checks seats 1 to 3 in order and shows the first whose uid matches the room creator;
            // if none matches, the owner text is left as it was. Each of these keys must exist in
            // tableseatDict, or the indexer throws.
            for (int i = 1; i <= 3; i++)
            {
                if (MonoSingleton<FriendJingdianManager>.Instance.tableseatDict[i].uid == MonoSingleton<FriendJingdianManager>.Instance.tableInfo.ftInfo.creator)
                {
                    roomOwner.text = $"房主：{MonoSingleton<FriendJingdianManager>.Instance.tableseatDict[i].name}";
                    return;
                }
            }
        }

        /// <summary>
        /// Pads a number below 10 with a leading zero: 7 gives "07", while 12 stays "12".
        /// </summary>
        private string ChangeDoubleNum(int num)
        {
            string res = "";
            if (num < 10)
            {
                res = "0" + num.ToString();
            }
            else
            {
                res = num.ToString();
            }
            return res;
        }

        /// <summary>
        /// ftSeats and seats are parallel lists read with the same index i, and each player card is
        /// playerInfos[i], so there must be at least as many user children as entries in ftSeats.
        /// </summary>
        private void SetUsersInfo()
        {
            List<FtGameWinSeatsItem> ftSeats = MonoSingleton<FriendTableJiesuanManager>.Instance.showFtSeats;
            List<List<object>> seats = MonoSingleton<FriendTableJiesuanManager>.Instance.showSeats;

            for (int i = 0; i < ftSeats.Count; i++)
            {
                var winObj = playerInfos[i].Find("win").gameObject;
                var failObj = playerInfos[i].Find("lose").gameObject;

                playerInfos[i].Find("userAvatar/maskBg/img_userAvatar").GetComponent<URLRawImage>().ImgUrl = ftSeats[i].avatar;

                // A win value of 1 shows the win card; any other value shows the lose card. Both
                // cards are filled the same way.
                if (ftSeats[i].win == 1)
                {
                    winObj.SetActive(true);
                    failObj.SetActive(false);
                    var nameText = winObj.transform.Find("txt_name").GetComponent<Text>();
                    var winText = winObj.transform.Find("txt_win").GetComponent<Text>();
                    var scoreText = winObj.transform.Find("txt_score").GetComponent<Text>();

                    nameText.text = ftSeats[i].nickname;
                    winText.text = $"胜局：{ftSeats[i].winCount}";

                    // The score is the second element of the seat's entry, parsed from its string
                    // form; only positive scores get a plus sign, so 15 shows as +15 while 0 and
                    // -8 show as 0 and -8, each followed by 分.
                    long score = long.Parse(seats[i][1].ToString());
                    scoreText.text = score > 0 ? $"+{score}分" : $"{score}分";
                }
                else
                {
                    winObj.SetActive(false);
                    failObj.SetActive(true);
                    var nameText = failObj.transform.Find("txt_name").GetComponent<Text>();
                    var winText = failObj.transform.Find("txt_win").GetComponent<Text>();
                    var scoreText = failObj.transform.Find("txt_score").GetComponent<Text>();

                    nameText.text = ftSeats[i].nickname;
                    winText.text = $"胜局：{ftSeats[i].winCount}";

                    long score = long.Parse(seats[i][1].ToString());
                    scoreText.text = score > 0 ? $"+{score}分" : $"{score}分";
                }
            }
        }

        /// <summary>
        /// The room creator sends the continue request and keeps the popup open; any other player
        /// sends ready, triggers the jump to the hall table page and closes the popup.
        /// </summary>
        private void ContinueGame()
        {
            if (MonoSingleton<FriendJingdianManager>.Instance.tableInfo.ftInfo.creator == UserData.Instance.userId)
            {
                Singleton<FriendTableManager>.Instance.SendMsg_ContinueFriendRoom(MonoSingleton<FriendJingdianManager>.Instance.tableInfo.roomId, MonoSingleton<FriendJingdianManager>.Instance.tableInfo.tableId, MonoSingleton<FriendJingdianManager>.Instance.mySeatId);
            }
            else
            {
                Singleton<FriendTableManager>.Instance.SendMsg_TableCallReady(MonoSingleton<FriendJingdianManager>.Instance.tableInfo.roomId, MonoSingleton<FriendJingdianManager>.Instance.tableInfo.tableId, MonoSingleton<FriendJingdianManager>.Instance.mySeatId);
                EventCenter.Instance.SendEvent((uint)LobbyConst.EventKey.JUMP_UIHALLTABLEPAGEVIEW);
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIFriendJiesuanView>();
            }
        }

        #endregion
    }
}
