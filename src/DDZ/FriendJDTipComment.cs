/*
 * Controls the friend table's waiting panel: the ready, cancel-ready and invite buttons and the
 * room caption. Awake looks up the controls by path, wires ready to a ready request for the local
 * seat and wires invite to a share request built from the table's total rounds and id. UpdateState
 * and InviteChange show invite only when the left or right seat has uid 0 and the WX app check
 * passes, and broadcast the empty-seat result as a FriendTableSynInvite event. UpdateState also
 * sets the ready and cancel-ready buttons from the table state.
 */
using UnityEngine;
using DDZ.UI;
using UnityEngine.UI;
using EvmeTia;

namespace DDZ
{
    public class FriendJDTipComment : MonoBehaviour
    {
        Button readyBtn;
        Button cancelReadyBtn;
        Button inviteBtn;
        Text roomDesc;
        public int leftSeatCard;
        public int rightSeatCard;
        void Awake()
        {
            readyBtn = transform.Find("TipBtns/BtnReady").gameObject.GetComponent<Button>();
            cancelReadyBtn = transform.Find("TipBtns/BtnCancelReady").gameObject.GetComponent<Button>();
            inviteBtn = transform.Find("TipBtns/BtnInvite").gameObject.GetComponent<Button>();
            roomDesc = transform.Find("RoomDesc").GetComponent<Text>();

            readyBtn.onClick.AddListener(() =>
            {
                QDebug.LogError("准备");
                Singleton<FriendTableManager>.Instance.SendMsg_TableCallReady(FriendJingdianManager.Instance.tableInfo.roomId, FriendJingdianManager.Instance.tableInfo.tableId, FriendJingdianManager.Instance.mySeatId);
                SoundMgr.Instance.PlayVoice("btn_click_positive");
            });

            // Invite starts visible whenever the app check passes; UpdateState and InviteChange
            // later also require an empty seat.
            inviteBtn.gameObject.SetActive(LORSANEXManager.Instance.IsWXAppInstalled());
            inviteBtn.onClick.AddListener(() =>
            {
                QDebug.LogError("邀请好友");
                int totalround = FriendJingdianManager.Instance.tableInfo.ftInfo.totalRound;
                string ftId = FriendJingdianManager.Instance.tableInfo.ftInfo.ftId;
                MonoSingleton<GAHelper>.Instance.TrackShareClick();
                MonoSingleton<ShareMgr>.Instance.SendReqHallShare3ToFTInvite(totalround, ftId, 1);
                SoundMgr.Instance.PlayVoice("btn_click_positive");
            });
        }

        //桌子稳定后调用
        public void UpdateStateFakeTable(int selfST)
        {
            // Only state 10 shows ready here; cancel-ready and invite are left unchanged.
            readyBtn.gameObject.SetActive(selfST == 10);
        }

        /// <summary>
        /// 邀请按钮状态设置
        /// </summary>
        public void InviteChange()
        {
            //弱联网情况下跳转的界面不一致，三个玩家在筹备界面因为网络延迟看到的是局外界面
            bool showInvite = false;
            // Indexes tableseatDict by both neighbour seat ids, so both entries must exist; uid 0
            // marks an empty seat.
            if (FriendJingdianManager.Instance.tableseatDict[FriendJingdianManager.Instance.leftSeatId].uid == 0 ||
                    FriendJingdianManager.Instance.tableseatDict[FriendJingdianManager.Instance.rightSeatId].uid == 0)
            {
                showInvite = true;
            }
            inviteBtn.gameObject.SetActive(showInvite && LORSANEXManager.Instance.IsWXAppInstalled());
            // Listeners receive 1 or 0 for the empty-seat result, not the final button visibility,
            // which also depends on the app check.
            EventCenter.Instance.SendEvent(HallEventType.FriendTableSynInvite, showInvite ? 1 : 0);
        }

        public void UpdateState(int stat)
        {
            //有空位时显示邀请
            bool showInvite = false;
            if (FriendJingdianManager.Instance.tableseatDict[FriendJingdianManager.Instance.leftSeatId].uid == 0 ||
                FriendJingdianManager.Instance.tableseatDict[FriendJingdianManager.Instance.rightSeatId].uid == 0)
            {
                showInvite = true;
            }
            inviteBtn.gameObject.SetActive(showInvite && LORSANEXManager.Instance.IsWXAppInstalled());
            EventCenter.Instance.SendEvent(HallEventType.FriendTableSynInvite, showInvite ? 1 : 0);
            switch (stat)
            {
                case 10:
                    readyBtn.gameObject.SetActive(!FriendJingdianManager.Instance.selfReady);
                    cancelReadyBtn.gameObject.SetActive(false);
                    break;
                // State 40 shows invite whenever the app check passes, overriding the empty-seat
                // rule above, and shows exactly one of ready and cancel-ready according to
                // selfReady.
                case 40:
                    readyBtn.gameObject.SetActive(!FriendJingdianManager.Instance.selfReady);
                    cancelReadyBtn.gameObject.SetActive(FriendJingdianManager.Instance.selfReady);
                    inviteBtn.gameObject.SetActive(LORSANEXManager.Instance.IsWXAppInstalled());
                    break;
                case 15:
                case 18:
                case 20:
                    readyBtn.gameObject.SetActive(false);
                    cancelReadyBtn.gameObject.SetActive(false);
                    break;
                // State 30 updates only ready; cancel-ready and invite keep their current
                // visibility.
                case 30:
                    readyBtn.gameObject.SetActive(!FriendJingdianManager.Instance.selfReady);
                    break;
            }
        }

        public void ShowRoomDesc()
        {
            roomDesc.gameObject.SetActive(true);
            roomDesc.text = $"{Singleton<FriendTableManager>.Instance.GetCurrRoomName()}  房间号：{FriendJingdianManager.Instance.tableInfo.ftInfo.ftId}";
        }
    }
}
