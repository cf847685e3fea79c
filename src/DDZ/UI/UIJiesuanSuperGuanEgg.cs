/*
 * Shows the end-of-round result for a four-seat team mode and handles its buttons. Most overrides
 * feed the UIJiesuanBase flow from the result, seats and items stored in
 * DDZSuperGuanEggJiesuanMgr. The button handlers close the window, raise EventCenter events and
 * may restart play through DDZSuperGuanEggManager.StartGame. SetPlayersInfo fills one row per
 * sitForRankList entry in two passes: the first writes coins, name, head, frame, seat label and
 * role models, and the second sets rank pictures and relabels the opposite seat. GaFinishGame
 * reports the round to analytics using the deltaCoinSelf recorded in the first pass.
 */
using System;
using System.Collections.Generic;
using DDZ.Table;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI {
public class UIJiesuanSuperGuanEgg : UIJiesuanBase {
  protected override void OnClickBtnReturn(Button btn) {
    returnFunc();
  }

  /// <summary>
  /// Raises the return-to-table event before closing, then raises the phone-switch event with 1.
  /// ContinueFunc closes the window first and raises the same two events.
  /// </summary>
  private void returnFunc() {
    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_BIGBANG_JIESUAN_RETURN_TABLE);
    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanSuperGuanEgg>();
    EventCenter.Instance.SendEvent(UIEventType.UI_NEWBIE_PHONE_SWITCH_SHOW, 1);
  }

  protected override void BankruptToLobby() {
    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanSuperGuanEgg>();
  }

  protected override void OnClickBtnContinue(Button btn) {
    ContinueFunc();
  }

  /// <summary>
  /// Passes false to StartGame, while the MingPai button passes true. In both cases the window
  /// closes before the new game starts.
  /// </summary>
  protected void ContinueFunc() {
    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanSuperGuanEgg>();
    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_BIGBANG_JIESUAN_RETURN_TABLE);
    EventCenter.Instance.SendEvent(UIEventType.UI_NEWBIE_PHONE_SWITCH_SHOW, 1);
    MonoSingleton<DDZSuperGuanEggManager>.Instance.StartGame(false);
  }

  protected override void OnClickBtnSniperAgain(Button btn) {
  }

  protected override void OnClickBtnMingPaiStart(Button btn) {
    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanSuperGuanEgg>();
    MonoSingleton<DDZSuperGuanEggManager>.Instance.StartGame(true);
  }

  /// <summary>
  /// The report manager's tableType is set before the report window opens, so the value is already
  /// in place when the window appears.
  /// </summary>
  protected override void OnClickReportBtn(Button btn) {
    Singleton<ReportMgr>.Instance.tableType = 4;
    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIReportGameWinView>();
  }
  /// <summary>
  /// Both events route to ShowJiesuanBtn. OnRemoveListener must unregister exactly this pair, or
  /// the handler would stay registered after the window is removed.
  /// </summary>
  public override void OnAddListener() {
    base.OnAddListener();
    EventCenter.Instance.Register(UIEventType.UI_TITLE_RETURN_LOSE_MEDALS_FAIL, ShowJiesuanBtn);
    EventCenter.Instance.Register(UIEventType.UI_TABLE_BIGBANG_JIESUAN_SHOW_BTNS, ShowJiesuanBtn);
  }

  public override void OnRemoveListener() {
    base.OnRemoveListener();
    EventCenter.Instance.Unregister(UIEventType.UI_TITLE_RETURN_LOSE_MEDALS_FAIL, ShowJiesuanBtn);
    EventCenter.Instance.Unregister(UIEventType.UI_TABLE_BIGBANG_JIESUAN_SHOW_BTNS, ShowJiesuanBtn);
  }


  /// <summary>
  /// The round count is found by position: if playUserIds is [5, 9, 12, 20] and the local id is 9,
  /// index 1 picks playModeCountList[1]. When the count list is null the count stays 0.
  /// </summary>
  protected override void GaFinishGame() {
    int count = 0;
    if (gameWin.playModeCountList != null) {
      int index = gameWin.playUserIds.IndexOf(UserData.Instance.userId);
      count = gameWin.playModeCountList[index];
    }
    // Keys and values alternate in this array, so every key must be followed by its value.
    string[] param = new string[] {
      "product", "battling",
      "coreplay", "super_guandan",
      "session", MonoSingleton<RoomMgr>.Instance.curRoomInfo.id.ToString(),
      "session_round", count.ToString(),
      "result", DDZSuperGuanEggJiesuanMgr.Instance.selfIsWin ? "win" : "fail",
      "coin", deltaCoinSelf.ToString(),
      "bankruptcy", isPochanSelf ? "0" : "1",
      "card9", MonoSingleton<DDZSuperGuanEggManager>.Instance.gameWinData.publicmulti.ToString()
    };
    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "finishGame", param);
    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorPopView>();
    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorBarrageView>();
  }

  /// <summary>
  /// Both flags are set before SetKeepSuccessUi runs, so the refreshed UI treats the round as won
  /// and the streak as kept.
  /// </summary>
  protected override void KeepWinStreakSuccess() {
    DDZSuperGuanEggJiesuanMgr.Instance.isKeepWin = true;
    DDZSuperGuanEggJiesuanMgr.Instance.selfIsWin = true;
    SetKeepSuccessUi();
  }

  /// <summary>
  /// Clears the pending-payment flag, then asks UserTitleMgr to send the keep-streak request.
  /// </summary>
  protected override void PaySuccessForKeepWinStreak() {
    DDZSuperGuanEggJiesuanMgr.Instance.keepWinPay = false;
    Singleton<UserTitleMgr>.Instance.SendKeepWinStreak();
  }

  protected override bool IsSelfWin() {
    return DDZSuperGuanEggJiesuanMgr.Instance.selfIsWin;
  }

  protected override void SetJiesuanMgrData() {
    DDZSuperGuanEggJiesuanMgr.Instance.SetData();
  }

  protected override TableCallGameWin GetGameWinData() {
    return DDZSuperGuanEggJiesuanMgr.Instance.gameWinData;
  }

  /// <summary>
  /// Nulls the small target on the current result instead of showing target rewards.
  /// </summary>
  protected override void ShowTargetTaskRewards() {
    gameWin.smallTarget = null;
  }

  protected override int GetMySeatId() {
    return DDZSuperGuanEggJiesuanMgr.Instance.mySeatId;
  }

  protected override int GetLeftSeatId() {
    return DDZSuperGuanEggJiesuanMgr.Instance.leftSeatId;
  }

  protected override int GetRightSeatId() {
    return DDZSuperGuanEggJiesuanMgr.Instance.rightSeatId;
  }

  /// <summary>
  /// Used by the second pass of SetPlayersInfo to mark the teammate row.
  /// </summary>
  private int GetOppositeSeatId() {
    return DDZSuperGuanEggJiesuanMgr.Instance.oppositeSeatId;
  }

  /// <summary>
  /// No seat id equals -1, so every row that reaches the landlord-icon branch in SetPlayersInfo
  /// gets icon type 3.
  /// </summary>
  protected override int GetDizhuSeatId() {
    return -1;
  }

  protected override Dictionary<int, TableSeat> GetTableSeatDic() {
    return DDZSuperGuanEggJiesuanMgr.Instance.tableseatDict;
  }

  protected override WoreItemData GetWoreItemData(int seatId) {
    return DDZSuperGuanEggJiesuanMgr.Instance.GetWoreItemData(seatId);
  }

  protected override WoreItemData GetGuajianItemData(int seatId) {
    return DDZSuperGuanEggJiesuanMgr.Instance.GetGuajianItemData(seatId);
  }

  protected override TableInfo GetTableInfo() {
    return DDZSuperGuanEggJiesuanMgr.Instance.tableInfo;
  }

  /// <summary>
  /// Returning null makes SetPlayersInfo skip its system-rank block.
  /// </summary>
  protected override VideoRankData GetVideoRankData() {
    return null;
  }

  /// <summary>
  /// Ranks 1, 2 and 3 map to their own pictures. Any other value, including 4, 0 or a negative,
  /// falls through to the last picture.
  /// </summary>
  private string GetOrderPic(TableCallGameWin gameWin, int seatId) {
    int userRank = DDZSuperGuanEggJiesuanMgr.Instance.GetUserRankBySeatId(gameWin, seatId);

    if (userRank == 1) {
      return "UI/Atlas/guanegg/guan_egg_jiesuan_tou_you.png";
    } else if (userRank == 2) {
      return "UI/Atlas/guanegg/guan_egg_jiesuan_er_you.png";
    } else if (userRank == 3) {
      return "UI/Atlas/guanegg/guan_egg_jiesuan_san_you.png";
    } else {
      return "UI/Atlas/guanegg/guan_egg_jiesuan_mo_you.png";
    }
  }

  /// <summary>
  /// The local seat and the opposite seat share the team's flag from DDZSuperGuanEggManager. The
  /// left and right seats get its negation.
  /// </summary>
  private bool IsXianShou(int showInfoSeatId) {
    if (showInfoSeatId == DDZSuperGuanEggJiesuanMgr.Instance.mySeatId || showInfoSeatId == DDZSuperGuanEggJiesuanMgr.Instance.oppositeSeatId) {
      return MonoSingleton<DDZSuperGuanEggManager>.Instance.isMyTeamXianShou;
    } else {
      return !MonoSingleton<DDZSuperGuanEggManager>.Instance.isMyTeamXianShou;
    }
  }


  /// <summary>
  /// Row i of playerInfos shows sitForRankList[i]. Its showInfoIndex indexes listSeat and
  /// gameWin.roles, and its showInfoSeatId keys the seat dictionary and the seat getters.
  /// </summary>
  protected override void SetPlayersInfo(bool isGuide = false) {
    bubbleList = new List<GameObject>();
    Text txt_seatPos;
    Text txt_name;
    Text txt_chip;
    Text txt_chip_lose;
    GameObject imgBG_victory;
    GameObject imgBG_fail;

    GameObject sysRankObj;
    Text sysRankTxt;
    GameObject iconlandLOrd;

    URLRawImage head = null;
    URLRawImage guajian = null;
    URLRawImage originFrame = null;
    Image frameLocalImage = null;

    for (int i = 0; i < sitForRankList.Count; i++) {
      int showInfoIndex = sitForRankList[i].showInfoIndex;
      int showInfoSeatId = sitForRankList[i].showInfoSeatId;
      playerInfos[i].gameObject.SetActiveEx(true);
      txt_seatPos = playerInfos[i].Find("Root/seatPos").GetComponent<Text>();
      txt_name = playerInfos[i].Find("Root/txt_name").GetComponent<Text>();
      txt_chip = playerInfos[i].Find("Root/txt_chip").GetComponent<Text>();
      txt_chip_lose = playerInfos[i].Find("Root/txt_chip/txt_chip_lose").GetComponent<Text>();
      imgBG_victory = playerInfos[i].Find("Root/imgBG_victory").gameObject;
      imgBG_fail = playerInfos[i].Find("Root/imgBG_fail").gameObject;
      sysRankTxt = playerInfos[i].Find("Root/SystemCompetitionRank/text_rank").GetComponent<Text>();
      sysRankObj = playerInfos[i].Find("Root/SystemCompetitionRank").gameObject;
      iconlandLOrd = playerInfos[i].Find("Root/nodeRoot/landLord").gameObject;
      head = playerInfos[i].Find("Root/head").GetComponent<URLRawImage>();
      originFrame = playerInfos[i].Find("Root/reward_kuang/pic").GetComponent<URLRawImage>();
      frameLocalImage = playerInfos[i].Find("Root/reward_kuang/local_reward_pic").GetComponent<Image>();
      guajian = playerInfos[i].Find("Root/guajian").GetComponent<URLRawImage>();
      bool isWin = GetPlayerIsWin(showInfoSeatId);
      long deltaCoin = 0;
      // The first element of the seat's listSeat entry holds the coin change. When it is null the
      // change is treated as 0.
      if (listSeat[showInfoIndex][0] != null) {
        deltaCoin = Convert.ToInt64(listSeat[showInfoIndex][0]);
      }
      // A positive change gets a "+" prefix. Zero or a negative change is also copied to the lose
      // text, which is then shown; for example a change of 0 shows in both texts.
      if (isWin) {
        if (deltaCoin > 0) {
          txt_chip.text = "+" + GameCommon.ConvertLongNum2DisplayStrNew(deltaCoin);
        } else {
          txt_chip.text = GameCommon.ConvertLongNum2DisplayStrNew(deltaCoin);
          txt_chip_lose.text = txt_chip.text;
          txt_chip_lose.gameObject.SetActiveEx(true);
        }
      } else {
        if (deltaCoin > 0) {
          txt_chip.text = "+" + GameCommon.ConvertLongNum2DisplayStrNew(deltaCoin);
        } else {
          txt_chip.text = GameCommon.ConvertLongNum2DisplayStrNew(deltaCoin);
          txt_chip_lose.text = txt_chip.text;
          txt_chip_lose.gameObject.SetActiveEx(true);
        }
      }

      if (IsShowDizhuIcon()) {
        int IconType = 1;

        if (showInfoSeatId != GetDizhuSeatId()) {
          IconType = 3;
        }

        iconlandLOrd.SetActiveEx(true);
        MonoSingleton<DDZBigBangGlobleFunc>.Instance.ShowDiZhuTag(iconlandLOrd, IconType);
      } else {
        iconlandLOrd.SetActiveEx(false);
      }

      // Each entry hides the rank object before it is checked. The loop stops at the first entry
      // for this seat with a nonzero rank and shows that rank as "{n}名".
      if (GetVideoRankData() != null) {
        foreach (VideoRank tableRank in GetVideoRankData().tableRanks) {
          sysRankObj.SetActiveEx(false);
          if (tableRank.seatId == showInfoSeatId && tableRank.ranks != 0) {
            sysRankObj.SetActiveEx(true);
            sysRankTxt.text = string.Format("{0}名", tableRank.ranks);
            break;
          }
        }
      }

      Dictionary<int, TableSeat> m_tableseatDict = GetTableSeatDic();
      // Newlines are stripped and the name is shortened to at most 6 through ConvertLongStr2Short.
      // A missing or null seat leaves the name text unchanged.
      if (m_tableseatDict != null && m_tableseatDict.ContainsKey(showInfoSeatId) && m_tableseatDict[showInfoSeatId] != null) {
        string str = m_tableseatDict[showInfoSeatId].name.Replace("\n", "");
        int maxNameLenght = 6;
        txt_name.text = GameCommon.ConvertLongStr2Short(str, maxNameLenght);
      }

      Dictionary<int, TableSeat> m_tableseatDict2 = GetTableSeatDic();
      // Unlike the name lookup above, this indexes the dictionary with no checks, so the seat must
      // exist in it and be non-null.
      string assetFlag = string.Format("item:{0}", m_tableseatDict2[showInfoSeatId].headKindId);
      GameCommon.SetHeadAvatar(head, m_tableseatDict2[showInfoSeatId].purl, assetFlag, 0.75f, true);
      if (i == 0 && !MonoSingleton<GuideManager>.Instance.isGuide) {
        SetFrame(originFrame, frameLocalImage, showInfoSeatId);
        SetGuajian(guajian, showInfoSeatId);
      } else {
        SetFrame(originFrame, frameLocalImage, showInfoSeatId);
        SetGuajian(guajian, showInfoSeatId);
      }


      SetTipsChild(playerInfos[i], deltaCoin, showInfoIndex, showInfoSeatId);
      string str23 = "";
      // deltaCoinSelf feeds the coin value that GaFinishGame reports, so that report matches this
      // row only if it runs after this method.
      if (showInfoSeatId == GetMySeatId()) {
        deltaCoinSelf = deltaCoin;
        Transform transform = playerInfos[i].Find("Root/myself");
        if (transform != null) {
          transform.gameObject.SetActiveEx(true);
        }
        Transform transform2 = playerInfos[i].Find("Root/myselfKuang");
        if (transform2 != null) {
          transform2.gameObject.SetActiveEx(true);
        }
      } else if (showInfoSeatId == GetRightSeatId()) {
        str23 = "下家";
      } else if (showInfoSeatId == GetLeftSeatId()) {
        str23 = "上家";

      } else {
        str23 = "对家";
      }

      txt_seatPos.text = str23;
      if (isWin) {
        txt_seatPos.color = Color.white;
      } else {
        // Losers' labels use a light blue of (163, 191, 233) over 255; winners' labels use white.
        txt_seatPos.color = new Color(163 / 255f, 191 / 255f, 233 / 255f, 255 / 255f);
      }
      // The first row never shows the victory or fail background.
      if (i == 0) {
        imgBG_victory.SetActiveEx(false);
        imgBG_fail.SetActiveEx(false);
      } else {
        imgBG_victory.SetActive(isWin);
        imgBG_fail.SetActive(!isWin);
      }

      // Row 0 also copies its name to the 3D name text and loads its role into role_1 at y 0.27, z
      // 20 and scale 0.9. Row 1 uses role_0 at y 0.39, z 10 and scale 0.8. Clearing the parent
      // first stops an earlier model from staying under the new one.
      if (i == 0 && !isGuide) {
        Transform tText = transform.Find("ContentRoot/roleRoot/bestNameRoot3D/bestNameTxt");
        if (tText != null) {
          tText.GetComponent<Text>().text = txt_name.text;
        }
        Transform parent = this.transform.Find("ContentRoot/roleRoot/role_1");
        string roleId = gameWin.roles[showInfoIndex];
        GameCommon.DestroyAllChild(parent);
        GameCommon.LoadRole2D(parent, roleId, delegate (GameObject go) {
          // roleController is shared by both load callbacks, so it ends up holding whichever model
          // finished loading last.
          roleController = go.GetComponent<RoleController>();
          roleController?.InitConfigData(roleId, true);
          roleController?.PlayIdle();
          roleController?.SetCurrentActionDataToBase();
          go.transform.localPosition = new Vector3(go.transform.localPosition.x, 0.27f, 20);
          go.transform.localScale = Vector3.one * 0.9f;
          // The model's layer takes the parent canvas's sortingOrder so that it draws at the same
          // depth as that canvas.
          Canvas canvas = parent.GetComponent<Canvas>();
          if (canvas != null) {
            int order = canvas.sortingOrder;
            GameCommon.SetGameObjectLayer(go, "default", order);
          }
        }, false);
      }
      if (i == 1 && !isGuide) {
        Transform parent = this.transform.Find("ContentRoot/roleRoot/role_0");
        string roleId = gameWin.roles[showInfoIndex];
        GameCommon.DestroyAllChild(parent);
        GameCommon.LoadRole2D(parent, roleId, delegate (GameObject go) {
          roleController = go.GetComponent<RoleController>();
          roleController?.InitConfigData(roleId, true);
          roleController?.PlayIdle();
          roleController?.SetCurrentActionDataToBase();
          go.transform.localPosition = new Vector3(go.transform.localPosition.x, 0.39f, 10);
          go.transform.localScale = Vector3.one * 0.8f;
          Canvas canvas = parent.GetComponent<Canvas>();
          if (canvas != null) {
            int order = canvas.sortingOrder;
            GameCommon.SetGameObjectLayer(go, "default", order);
          }
        }, false);
      }
    }

    // 设置名次
    for (int i = 0; i < sitForRankList.Count; i++) {
      // Second pass: rank pictures load asynchronously. The null check covers an image that is
      // destroyed before loading finishes, and the sprite is assigned only when it differs.
      int showInfoIndex = sitForRankList[i].showInfoIndex;
      int showInfoSeatId = sitForRankList[i].showInfoSeatId;
      string imgPath = GetOrderPic(gameWin, showInfoSeatId);
      Image orderImg = playerInfos[i].Find("Root/nodeRoot/order").GetComponent<Image>();
      MonoSingleton<ResourceMgr>.Instance.LoadAsync(imgPath, typeof(Sprite), delegate (UnityEngine.Object obj) {
        if (orderImg == null) {
          return;
        }
        if (orderImg.sprite != obj as Sprite) {
          orderImg.sprite = obj as Sprite;
        }
        orderImg.gameObject.SetActiveEx(true);
      });
      // Hides the landlord icon on every row, overriding whatever the first pass set.
      playerInfos[i].Find("Root/nodeRoot/landLord").gameObject.SetActiveEx(false);

      // 队伍标记
      txt_seatPos = playerInfos[i].Find("Root/seatPos").GetComponent<Text>();
      // Only the opposite seat is relabelled and shows the duiyou marker, if the row has one.
      if (showInfoSeatId == GetOppositeSeatId()) {
        txt_seatPos.text = "队友";
        Transform duiyou = playerInfos[i].Find("Root/duiyou");
        if (duiyou != null) {
          duiyou.gameObject.SetActiveEx(true);
        }
      }
    }
  }
}
}
