/*
 * Data holders for the login reply. LoginInfoVo is the root: it ties the lobby data (HallInfoVo),
 * season segment and title info, auth and verification data, share strategies, the last quick
 * start, anchor info and reward lists to the player's ids and display settings. AnonyMityData
 * pairs per-room entries, made of a room id, a template name, an int list named weeken and begin
 * and end strings, with template entries that hold a set of boolean flags. Both sides carry a
 * template string. LoginVoiceListInfoVo and JinbipengzhangInfo are small standalone records.
 */
using System.Collections.Generic;


namespace DDZ.UI
{
public class LoginInfoVo
{
    public int gameId { get; set; }
    public int userId { get; set; }
    public HallInfoVo hall_info { get; set; }
    public SegmentInfoVo segmentInfo { get; set; }
    public LoginUserTitleInfo userTitleInfo { get; set; }
    public int taskRedPointNum { get; set; }
    public int currAvatar { get; set; }
    public int currAvatarSkin { get; set; }
    public bool appRank_needInherit { get; set; }
    public int isBehavior { get; set; }
    public string videoOrBanner { get; set; }
    public int showRecharge { get; set; }
    public WxFollowInfo wxFollowInfo { get; set; }
    public List<ShareStrategy> shareStrategy { get; set; }
    public int friendPay { get; set; }
    //新手引导进大厅弹窗间隔
    public int popwndSeconds { get; set; }
    public Auth auth { get; set; }
    public TipsControl tipsControl { get; set; }
    public LastQuickStartDataVo lastQuickStartInfo { get; set; }
    public bool isVerified { get; set; }
    public int loginLimitedCode { get; set; }
    public bool login { get; set; }
    public int ok { get; set; }
    /// <summary>
    /// loginShowType and hallShowType are fields with an initializer rather than properties, so
    /// each starts as "common" and keeps that value unless the incoming data replaces it.
    /// </summary>
    public string loginShowType = "common";
    public string hallShowType = "common";
    public VerifyGroupVo verifyGroup { get; set; }
    public int registerDays { get; set; }
    public int chargeTotal { get; set; }
    public AnchorInfo anchorInfo { get; set; }
    public bool keepHighLevel { get; set; }
    
    public Table3DSettingInfo qixing3DSetting { get; set; }
    public string comboBombTheme { get; set; }
    public int qixing3DRedPoint { get; set; }
    public string errMsg { get; set; }
    
    /// <summary>
    /// 牌局马甲逻辑
    /// </summary>
    public AnonyMityData anonymous { get; set; }
    
    public JinbipengzhangInfo jinbipengzhang { get; set; }
    
    /// <summary>
    /// 创建奖励信息
    /// </summary>
    public List<Reward> createReward { get; set; }
}

public class JinbipengzhangInfo
{
    public int mailid { get; set; }
}



public class LoginVoiceListInfoVo
{
    public List<string> hallVoice { get; set; }
    public List<string> matchingVoice { get; set; }
    public List<string> winVoice { get; set; }
    public List<string> loseVoice { get; set; }
}

/// <summary>
/// 牌局马甲逻辑
/// </summary>
public class AnonyMityData
{
    /// <summary>
    /// Public fields, unlike the properties on the two element types below.
    /// </summary>
    public List<AnonyMityRoom> supportRoom;
    public List<AnonyMityTemplates> templates;
}
    
public class AnonyMityRoom
{
    public int roomId { get; set; }
    public string template { get; set; }
    /// <summary>
    /// begin and end are strings, so any time comparison needs parsing first.
    /// </summary>
    public List<int> weeken { get; set; }
    public string begin { get; set; }
    public string end { get; set; }
}
    
public class AnonyMityTemplates
{
    public string template { get; set; }
    public bool notice { get; set; }
    public bool jipaiqi { get; set; }
    public bool dipai { get; set; }
    public bool jinzhongzhao { get; set; }
    public bool userInfo { get; set; }
    public bool expression { get; set; }
    public bool store { get; set; }
    public bool designation { get; set; }
}
}
