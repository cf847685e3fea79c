/*
 * Data holders for one player's profile: the userId and UData with name, avatar, chips and role
 * effects. They also hold state records for the defended anchor, team play, fantasy matches and
 * friendly matches. UData stores chip and tableChip as long.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DDZ.UI
{
public class UserInfoVo
{
    public int userId { get; set; }
    public UData udata { get; set; }
    //竞技场中，是否可匹配他人
    public string reason { get; set; }
    //查看玩家时，玩家当前状态
    public string loc { get; set; }
    //看守主播
    public DefendingAnchorInfo defendingAnchorInfo { get; set; }
    //是否处在2v2组队状态(可能是队长)
    public bool in2v2Team { get; set; }
    
    //幻想赛状态
    public FantasyInfo fantasyInfo { get; set; }
    
    public GuanEggTeamInfo guandanTeamInfo { get; set; }
    //娱乐赛组队中
    public FriendlyMatchInfo friendlyMatch { get; set; }
    
    public string fansMatchLoc { get; set; }
    /// <summary>
    /// 幸运鸽子蛋满分能力开通情况
    /// </summary>
    public bool luckyEgg { get; set; }
    
    /// <summary>
    /// fansMatchState is an int kept separately from the string fansMatchLoc above.
    /// </summary>
    public int fansMatchState { get; set; }
}

public class FantasyInfo
{
    public int state { get; set; }
}

public class FriendlyMatchInfo
{
    public int roomId { get; set; }
    public int anchorId { get; set; }
}

#region 新增角色特效显示

public class UData
{
    public int sex { get; set; }
    public string name { get; set; }
    public string purl { get; set; }
    public int headKindId { get; set; }
    public int coupon { get; set; }
    public long chip { get; set; }
    public long tableChip { get; set; }

    public string roleId { get; set; }
    public long raffleCoin { get; set; }
    public RoleEffectInfo roleInfo { get; set; }
}

public class RoleEffectInfo
{
    /// <summary>
    /// Public fields, unlike the properties on UData.
    /// </summary>
    public int level;
    public List<string> effects;
}

#endregion
}
