/*
 * Drives one player slot in a team-up lobby. The constructor binds the slot's UI objects and click
 * handlers, and UpdateInfo redraws the slot either for a member or as an empty waiting seat. The
 * emoji, teammate and kick clicks send requests through GuanEggTeamupMgr with RoomMgr's current
 * room id. A member in state 2 who is not the local user starts a delayed callback whose handle
 * lives in timeEvent; UpdateInfo cancels it and CancelRecharge clears it, so each slot has at most
 * one countdown pending.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI {
public class GuanEggTeamPlayerComponent {
  public GuanEggTeammateInfo info;
  private GameObject obj;
  private TimeEvent timeEvent;
  private List<Image> emojis = new List<Image>(); // 表情图片

  private URLRawImage head; // 头像
  private GameObject headIcon; // 等待加入
  private GameObject ready; // 已准备
  private GameObject notReady; // 取消准备
  private GameObject captain; // 队长
  private Button btnEmoji; // 表情

  private GameObject lesscoinIcon; // 金币太少
  private GameObject morecoinIcon; // 金豆太少
  private GameObject rechargeIcon; // 充值
  private GameObject emojiBg; // 表情背景
  private Text nickName; // 昵称
  private Text playCount; // 对局数
  private Text winRate; // 胜率
  private Button btnTeammate; // 队友
  private Button btnKickout; // 踢出队伍

  public GuanEggTeamPlayerComponent(GameObject obj) {
    this.obj = obj;
    UIRuntimeComponents runtimeComponents = obj.GetComponent<UIRuntimeComponents>();
    // The fields below come from successive CurrentObject calls after Reset, so these lines must
    // keep the order of the objects set up on the component. Moving or inserting one shifts every
    // later binding, including the four read after the emoji loop.
    runtimeComponents.Reset();
    head = runtimeComponents.CurrentObject() as URLRawImage;
    headIcon = runtimeComponents.CurrentObject() as GameObject;
    ready = runtimeComponents.CurrentObject() as GameObject;
    notReady = runtimeComponents.CurrentObject() as GameObject;
    captain = runtimeComponents.CurrentObject() as GameObject;
    btnEmoji = runtimeComponents.CurrentObject() as Button;
    btnEmoji.onClick.AddListener(OnbtnEmojiClicked);
    lesscoinIcon = runtimeComponents.CurrentObject() as GameObject;
    morecoinIcon = runtimeComponents.CurrentObject() as GameObject;
    rechargeIcon = runtimeComponents.CurrentObject() as GameObject;
    emojiBg = runtimeComponents.CurrentObject() as GameObject;

    // 绑定表情
    for (int i = 0; i < emojiBg.transform.childCount; i++) {
      var item = emojiBg.transform.GetChild(i).GetComponent<Image>();
      // Copying the loop counter gives each handler its own value. Capturing i directly would make
      // every handler send the final count instead of its child position.
      int index = i;
      EventTriggerListener.GetListener(item.gameObject).onPointerClick += delegate (GameObject go, UnityEngine.EventSystems.PointerEventData e) {
        // The emoji is sent only as its child position under emojiBg, e.g. the third child sends
        // 2, and the panel closes after sending.
        Singleton<GuanEggTeamupMgr>.Instance.SendGuanEggTeamChatVo(MonoSingleton<RoomMgr>.Instance.curQueryRoomId, index);
        emojiBg.SetActiveEx(false);
      };
      emojis.Add(item);
    }

    nickName = runtimeComponents.CurrentObject() as Text;
    playCount = runtimeComponents.CurrentObject() as Text;
    winRate = runtimeComponents.CurrentObject() as Text;
    btnTeammate = runtimeComponents.CurrentObject() as Button;
    btnTeammate.onClick.AddListener(OnbtnTeammateClicked);
    btnKickout = runtimeComponents.CurrentObject() as Button;
    btnKickout.onClick.AddListener(OnbtnKickoutClicked);
  }

  public void UpdateInfo(int teamType, GuanEggTeammateInfo info, bool isCaptain) {
    // Cancelling a pending countdown first stops a previous occupant's timer from calling
    // CancelRecharge on the redrawn slot.
    if (timeEvent != null) {
      Timer.DestroyTimer(timeEvent);
      timeEvent = null;
    }
    this.info = info;
    emojiBg.SetActiveEx(false);
    if (info != null) { // 队员信息
      head.ImgUrl = info.head;
      headIcon.SetActiveEx(false);
      nickName.text = info.nickname;
      playCount.text = info.playCount.ToString();
      // F0 rounds to a whole number, e.g. 56.7 shows as 57%.
      winRate.text = $"{info.winRate:F0}%";
      // States 0 to 4 each switch on exactly one icon, and any other value leaves all five off.
      notReady.SetActiveEx(info.state == 0);
      ready.SetActiveEx(info.state == 1);
      lesscoinIcon.SetActiveEx(info.state == 2);
      morecoinIcon.SetActiveEx(info.state == 3);
      rechargeIcon.SetActiveEx(info.state == 4);
#region 如果钱不够就有倒计时提示
      // For another player short of coins the recharge icon replaces the low-coin icon, and
      // CancelRecharge swaps them back after the 5-unit delay. For the local user in state 2 the
      // low-coin icon stays.
      if (info.state == 2 && info.userId != UserData.Instance.userId) {
        lesscoinIcon.SetActiveEx(false);
        rechargeIcon.SetActiveEx(true);
        timeEvent = Timer.DelayCallBack(5, CancelRecharge);
      }
#endregion
      btnEmoji.gameObject.SetActiveEx(info.userId != UserData.Instance.userId); // 不是自己给他人就有表情按钮
      // Kick is offered only in teamType 1, and only for other members who are not the captain.
      btnKickout.gameObject.SetActiveEx(teamType == 1 && info.userId != UserData.Instance.userId && !isCaptain); // 好友组队，有踢出玩家按钮
      captain.SetActiveEx(isCaptain);
      playCount.transform.parent.gameObject.SetActiveEx(true);
      winRate.transform.parent.gameObject.SetActiveEx(true);
      btnTeammate.gameObject.SetActiveEx(false);
    } else {
      headIcon.SetActiveEx(true); // 等待加入
      rechargeIcon.SetActiveEx(false);
      lesscoinIcon.SetActiveEx(false);
      morecoinIcon.SetActiveEx(false);
      ready.SetActiveEx(false);
      notReady.SetActiveEx(false);
      nickName.text = "等待加入…";
      captain.SetActiveEx(false);
      btnEmoji.gameObject.SetActiveEx(false);
      btnKickout.gameObject.SetActiveEx(false);
      // Empty slots show placeholder stats in other team types. Type 1 hides the stats and shows
      // the teammate button instead.
      if (teamType != 1) { // 非好友组队
        playCount.text = "- -";
        winRate.text = "- -";
        playCount.transform.parent.gameObject.SetActiveEx(true);
        winRate.transform.parent.gameObject.SetActiveEx(true);
        btnTeammate.gameObject.SetActiveEx(false);
      } else { // 好友组队
        playCount.transform.parent.gameObject.SetActiveEx(false);
        winRate.transform.parent.gameObject.SetActiveEx(false);
        btnTeammate.gameObject.SetActiveEx(true);
      }
    }
  }

  private void OnbtnEmojiClicked() {
    SoundMgr.Instance.PlayVoice("btn_click_positive");
    emojiBg.SetActiveEx(!emojiBg.activeInHierarchy);
  }

  private void OnbtnTeammateClicked() {
    SoundMgr.Instance.PlayVoice("btn_click_positive");
    Singleton<GuanEggTeamupMgr>.Instance.SendGuanEggTeamSingleMatchVo(MonoSingleton<RoomMgr>.Instance.curQueryRoomId);
  }

  private void OnbtnKickoutClicked() {
    // Reads info.userId, so it relies on UpdateInfo having set a member; the button is shown only
    // in that case.
    SoundMgr.Instance.PlayVoice("btn_click_negative");
    // 队长的操作
    Singleton<GuanEggTeamupMgr>.Instance.SendGuanEggTeamKickoutVo(MonoSingleton<RoomMgr>.Instance.curQueryRoomId, Singleton<GuanEggTeamupMgr>.Instance.currTeamInfo.teamId, info.userId);
  }

  public Transform GetHeadTransform() {
    return head.transform;
  }

  // 倒计时到期，请使用普通场了
  private void CancelRecharge(object[] obj) {
    // Returns early when the slot's objects are gone by the time the delay expires. Otherwise it
    // restores the low-coin icon and clears the handle, leaving UpdateInfo nothing to cancel.
    if (lesscoinIcon == null || rechargeIcon == null)
      return;
    lesscoinIcon.SetActiveEx(true);
    rechargeIcon.SetActiveEx(false);
    timeEvent = null;
  }
}
}
