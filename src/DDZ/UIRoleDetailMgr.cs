/*
 * Declares the request and reply shapes for role details and role level-up, and handles both
 * replies arriving on the "dizhu" channel. A rolePieceDetail reply is stored in RoleDetailResult
 * and then either refreshes the open UIRoleDetailView through an event or opens it. A level-up
 * reply patches the stored level and re-requests the role's details, which loops back through the
 * detail branch. It then notifies several other systems with the new level. The piece income and
 * combine classes hold data only and have no handler here.
 */
using System.Collections.Generic;
using DDZ;
using DDZ.UI;
using UnityEngine;

namespace DDZ
{
/// <summary>
/// Request params for rolePieceDetail; SendReqBaseInfo fills in roleItemId after the package is
/// created.
/// </summary>
public class RoleDetailActionVo : BaseSendActionVo
{
    public string roleItemId;
}

/// <summary>
/// Request params for rolePieceLevelUp, filled in by SendReqLevelUp.
/// </summary>
public class RoleDetailLevelUpActionVo : BaseSendActionVo
{
    public string roleItemId;
}

/// <summary>
/// 角色详情界面
/// </summary>
public class RoleDetailPackage : BaseNetReadPackage
{
    public RoleDetailResult result{ get; set; }
}

/// <summary>
/// 角色详情结果
/// </summary>
public class RoleDetailResult
{
    /// <summary>
    /// A non-empty msg makes ReciveMsg show it as a tip and skip the view update.
    /// </summary>
    public string msg;
    // "msg": "",
    public RoleInfo roleInfo;
}

/// <summary>
/// 角色详情
/// </summary>
public class RoleInfo
{
    public string roleItemId;
    //  "roleItemId": "r_666",
    public bool haveRole;
    //    "haveRole": false,
    public bool showPiece;
    //    "showPiece": true,
    public bool levelUp;
    //    "levelUp": true,
    public string pieceItemId;
    //    "pieceItemId": "p_r_666",
    public int pieceCount;
    //    "pieceCount": 0,
    public int pieceNeed;
    //   "pieceNeed": 100,
    public int level;
    //    "level": 1,
    public bool isMaxLevel;
    //    "isMaxLevel": false,
    public int buttonState;
    /// <summary>
    /// Skill data for the role, split into income entries and effect entries, each tagged with a
    /// level and an isHave flag.
    /// </summary>
    public SkillInfo skill;
}

public class SkillInfo
{
    public List<SkillIncomeInfo> income;
    public List<SkillEffectsInfo> effects;
}

public class SkillIncomeInfo
{
    public int level;//当前等级
    public string name;
    public string type;
    public bool isHave;//是否达成
}

public class SkillEffectsInfo
{
    public int level;
    public string name;
    public string type;
    public bool isHave;
    public string tips;
}

/// <summary>
/// 升级
/// </summary>
public class RoleDetailLevelUpPackage : BaseNetReadPackage
{
    public RoleDetailLevelUpResult result{ get; set; }
}

/// <summary>
/// 升级-
/// </summary>
public class RoleDetailLevelUpResult
{
    // "msg": "",
    public string msg;
    // "roleItemId": "r_666",
    public string roleItemId;
    // "level": 1
    public int level;
}

/// <summary>
/// 拼图生成角色界面
/// </summary>
public class RolePieceIncomePackage : BaseNetReadPackage
{
    public RolePieceIncomeResult result{ get; set; }
}

/// <summary>
/// 拼图生成角色结果
/// </summary>
public class RolePieceIncomeResult
{
    /// <summary>
    /// Each income entry carries its own msg rather than one msg for the whole reply.
    /// </summary>
    public List<RolePieceIncomeInfo> income;
}

/// <summary>
/// 拼图生成角色信息
/// </summary>
public class RolePieceIncomeInfo
{
    // "roleItemId": "r_1",
    public string roleItemId;
    public string msg;
}

/// <summary>
/// 拼图合成角色界面
/// </summary>
public class RolePieceCombinePackage : BaseNetReadPackage
{
    public RolePieceCombineResult result{ get; set; }
}

/// <summary>
/// 拼图合成角色结果
/// </summary>
public class RolePieceCombineResult
{
    public List<string> roleItemIds;
}
public class UIRoleDetailMgr : Singleton<UIRoleDetailMgr>
{
    /// <summary>
    /// Holds the last rolePieceDetail reply and is null until the first one arrives. A level-up
    /// reply writes into roleInfo.level, so the details must have been loaded before any level-up
    /// reply is handled.
    /// </summary>
    public RoleDetailResult RoleDetailResult;

    protected override void Init()
    {
        base.Init();
    }

    public override void Destroy()
    {
        base.Destroy();
    }

    protected override void RegisterMsg()
    {
        QMsgService.Instance.RegisterMsg("dizhu", ReciveMsg);
    }

    protected override void UnRegisterMsg()
    {
        QMsgService.Instance.UnregisterMsg("dizhu", ReciveMsg);
    }

    /// <summary>
    /// 接收消息回调
    /// </summary>
    /// <param name="netpackage"></param>
    public void ReciveMsg(TMsgBody netpackage)
    {
        if (netpackage.registerObj == null) return;
        if (netpackage.Name == "dizhu")
            switch (netpackage.ActionName)
            {
                case "rolePieceDetail":
                    // The reply is stored before its msg is checked, so a reply that carries a tip
                    // still replaces the stored details.
                    RoleDetailResult = (netpackage.registerObj as RoleDetailPackage).result;
                    
                    if(!string.IsNullOrEmpty(RoleDetailResult.msg))
                    //提示文案为空是不弹提示
                    {
                        GameCommon.ShowTips(RoleDetailResult.msg);
                        return;
                    }

                    // If the detail window is already open it is refreshed through
                    // UPDATE_ROLE_DETAIL; otherwise it is opened.
                    if (DDZUIMgr.Instance.GetWindowActive<UIRoleDetailView>())
                    {
                        EventCenter.Instance.SendEvent(EventID.UPDATE_ROLE_DETAIL);
                    }
                    else
                    {
                        DDZUIMgr.Instance.OpenWindow<UIRoleDetailView>();
                    }
                    break;
                case "rolePieceLevelUp":
                    var mRoleDetailLevelUpPackage = netpackage.registerObj as RoleDetailLevelUpPackage;
                    var levelUpResult = mRoleDetailLevelUpPackage.result;
                    if (!string.IsNullOrEmpty(levelUpResult.msg))
                    //提示文案为空是不弹提示
                    {
                        GameCommon.ShowTips(levelUpResult.msg);
                        return;
                    }
                    // Patches the level at once so that the stored details show the new level
                    // before the refreshed details arrive.
                    RoleDetailResult.roleInfo.level = levelUpResult.level;
                    // Re-requests the role's details; that reply goes through the rolePieceDetail
                    // branch and refreshes the open view.
                    SendReqBaseInfo(levelUpResult.roleItemId);
                    EventCenter.Instance.SendEvent(EventID.NTF_LEVEL_UP, levelUpResult.level);
                    // Level-up also triggers a red-point request for "decoration" and a main-data
                    // request to JiJiaChouJiangMgr for the same role.
                    RedPointMgr.Instance.SendOneRedPoint("decoration");
                    JiJiaChouJiangMgr.Instance.SendReqMainData(levelUpResult.roleItemId);
                    // A new RoleInfo is built as the event payload and carries only roleItemId and
                    // level. Every other field keeps its default: false, 0 or null.
                    RoleInfo roleInfo = new RoleInfo();
                    roleInfo.roleItemId = levelUpResult.roleItemId;
                    roleInfo.level = levelUpResult.level;
                    EventCenter.Instance.SendEvent(EventID.NTF_DRAGON_SKIN_LEVEL_UP, roleInfo);
                    break;
                default:
                    break;
            }
    }
    //请求角色详情
    public void SendReqBaseInfo(string itemId)
    {
        // Builds the package with typed params and then sets roleItemId through a cast before
        // sending.
        var sendPackage = QMessageTools.GetBaseSendPackage<RoleDetailActionVo>("dizhu", "rolePieceDetail");
        (sendPackage.@params as RoleDetailActionVo).roleItemId = itemId;
        QMsgService.Instance.SendMsg(sendPackage);
    }
    //角色升级
    public void SendReqLevelUp(string itemId)
    {
        // Same pattern as SendReqBaseInfo, but the action is rolePieceLevelUp.
        var sendPackage = QMessageTools.GetBaseSendPackage<RoleDetailLevelUpActionVo>("dizhu", "rolePieceLevelUp");
        (sendPackage.@params as RoleDetailLevelUpActionVo).roleItemId = itemId;
        QMsgService.Instance.SendMsg(sendPackage);
    }
}
}
