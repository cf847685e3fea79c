/*
 * Drives the endgame level flow over the "dizhu" message channel: Init registers HandleCanjuMsg,
 * which sends "endgame_info" replies to ParseLevelsInfoMsg and "endgame_table" replies to
 * ParseGameStartMsg. A levels-info reply caches the max level, the current level and the big-level
 * list, clamps the selected level and opens the level select window. TryOpenLevelSelectWindow
 * reuses that cache when IsGetLVsInfoSuccess is set. Otherwise it sends SendReqLevelsInfo, and the
 * window opens when the reply arrives. SendReqStartGame reads the stored CurSelLevel, so the
 * selection must be set before it is called.
 */
using DDZ;
using DDZ.UI;
using CardGame;
using LitJson;
using System.Collections.Generic;
using UnityEngine;

public class CanjuMgr : MonoSingleton<CanjuMgr>
{
    public enum PlayerPos
    {
        Down,
        Right,
        Up,
        Left,
    }
    public enum CanjuReturnView
    {
        lobby,
        mode,
        newCanju
    }
    public int MaxLevelNum { get; set; }
    public int CurLevelId { get; set; }//消息里的轮数
    public int CurSelLevel { get; set; }//自己选择的轮数

    public CanjuReturnView ReturnView;//界面返回类型

    /// <summary>
    /// Replaced by the server's bigRound list on each levels-info reply.
    /// </summary>
    public List<string> bigLevelList=new List<string>();
    /// <summary>
    /// Set false in Init and true by a levels-info reply; TryOpenLevelSelectWindow uses it to skip
    /// the request and open from the cached values.
    /// </summary>
    public bool IsGetLVsInfoSuccess { get; set; }

    protected override void Init()
    {
        IsGetLVsInfoSuccess = false;
        RegisterMsgHandler();
    }

    private void RegisterMsgHandler()
    {
        QMsgService.Instance.RegisterMsg("dizhu", HandleCanjuMsg);
    }

    /// <summary>
    /// 处理通过服务器消息
    /// </summary>
    /// <param name="netpackage"></param>
    private void HandleCanjuMsg(TMsgBody netpackage)
    {
        // Actions other than the two below are ignored.
        switch (netpackage.ActionName)
        {
            case "endgame_info":
                ParseLevelsInfoMsg(netpackage);
                break;
            case "endgame_table"://开始新的
                ParseGameStartMsg(netpackage);
                break;
        }
    }

    /// <summary>
    /// 解析关卡信息消息
    /// </summary>
    /// <param name="netpackage"></param>
    private void ParseLevelsInfoMsg(TMsgBody netpackage)
    {
        // Relies on registerObj being a CanjuLevelsInfoPackage for this action.
        var info = (netpackage.registerObj as CanjuLevelsInfoPackage).result;
        MaxLevelNum = info.maxRoundNum;
        CurLevelId = info.roundNum;
        bigLevelList = info.bigRound;
        CurSelLevel = CurLevelId;
        // The selection is clamped to the highest level while CurLevelId keeps the server value:
        // roundNum 12 with maxRoundNum 10 gives CurLevelId 12 and CurSelLevel 10.
        if (CurLevelId > MaxLevelNum)
        {
            CurSelLevel = MaxLevelNum;
        }
        IsGetLVsInfoSuccess = true;

        OpenLevelSelectWindow();
    }

    /// <summary>
    /// 解析游戏开始消息
    /// </summary>
    /// <param name="netpackage"></param>
    private void ParseGameStartMsg(TMsgBody netpackage)
    {
        CanjuTableInfo info = (netpackage.registerObj as CanjuEnterTablePackage).result;
        // The table info is not stored here; it is passed on to whatever listens for this event.
        EventCenter.Instance.SendEvent(LogicEventDef.LOGIC_EVENT_NC_FINISH_MISSION, info);
    }

    /// <summary>
    /// 请求关卡信息
    /// </summary>
    public void SendReqLevelsInfo()
    {
        var reqNetPackage = QMessageTools.GetBaseSendPackage<DizhuCanjuLevelsInfoVo>("dizhu", "endgame_info");

        QMsgService.Instance.SendMsg(reqNetPackage);
    }

    /// <summary>
    /// 请求进入牌局
    /// </summary>
    public void SendReqEnterTable(int levelId)
    {
        var reqNetPackage = QMessageTools.GetBaseSendPackage<DizhuCanjuEnterTableVo>("dizhu", "endgame_table");
        (reqNetPackage.@params as DizhuCanjuEnterTableVo).roundNum = levelId;

        QMsgService.Instance.SendMsg(reqNetPackage);
    }
    /// <summary>
    /// 请求开始发牌
    /// </summary>
    public void SendReqStartGame()
    {
        // Unlike SendReqEnterTable, the round comes from CurSelLevel rather than from a parameter.
        var reqNetPackage = QMessageTools.GetBaseSendPackage<DizhuCanjuGameStartVo>("dizhu", "endgame_start");
        (reqNetPackage.@params as DizhuCanjuGameStartVo).roundNum = CurSelLevel;

        QMsgService.Instance.SendMsg(reqNetPackage);
    }

    /// <summary>
    /// 打开选择等级窗口
    /// </summary>
    /// <param name="isBackFromGame"></param>
    public void OpenLevelSelectWindow(bool isBackFromGame = false)
    {
        // The show is tracked only for a fresh open; returns from a table pass true and skip it.
        if (!isBackFromGame)
        {
            MonoSingleton<GAHelper>.Instance.TrackClickIntegrationShow(GAHelper.GAEventName.cjendgameclick);
        }

        //打开新的关卡选择窗口
        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UILobbyView>();
        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICanjuLevelSelView>();
    }

    /// <summary>
    /// 尝试打开选关界面
    /// </summary>
    public void TryOpenLevelSelectWindow(CanjuReturnView returnView)
    {
        MonoSingleton<CanjuMgr>.Instance.ReturnView = returnView;
        if (MonoSingleton<CanjuMgr>.Instance.IsGetLVsInfoSuccess)
        {
            // Reapplies the clamp from ParseLevelsInfoMsg, so reopening the window resets the
            // selection to the furthest level that can be reached.
            MonoSingleton<CanjuMgr>.Instance.CurSelLevel = MonoSingleton<CanjuMgr>.Instance.CurLevelId > MonoSingleton<CanjuMgr>.Instance.MaxLevelNum ? MonoSingleton<CanjuMgr>.Instance.MaxLevelNum : MonoSingleton<CanjuMgr>.Instance.CurLevelId;
            MonoSingleton<CanjuMgr>.Instance.OpenLevelSelectWindow();
            return;
        }

        // Without cached info, the window opens later from ParseLevelsInfoMsg when the reply
        // arrives.
        MonoSingleton<CanjuMgr>.Instance.SendReqLevelsInfo();
    }
}
