/*
 * Data shapes for the Monday gift replies. ZhouyiGiftInfoPackage carries the gift configuration.
 * ZhouyiGiftRewardPackage carries a claim result with its reward list. ZhouyiGiftShopInfoManager
 * casts received message objects to these types by action name.
 */
using DDZ;
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class ZhouyiGiftInfoVo
{
    //1开启,0关闭
    public int enabled;
    //返回奖励按钮倒计时时间(秒)
    public int countdown;
    //倒计时结束后，自动退出比赛的时间(分)
    public int autoQuit;
    //标题副文本(支付成功后用)
    public string subTitle;
    //道具列表
    public ZhouyiGiftItemVo[] items;
}
public class ZhouyiGiftItemVo
{
    //id,如果为空使用了默认图片
    public string itemId;
    //显示名
    public string name;
    //描述
    public string desc;
    //改道具的数量
    public int count;
    //图片链接
    public string pic;
}
public class ZhouyiGiftInfoPackage : BaseNetReadPackage
{
    public ZhouyiGiftInfoVo result;
}
public class ZhouyiGiftRewardPackage : BaseNetReadPackage
{
    public ZhouyiGiftRewardVo result;
}
public class ZhouyiGiftRewardVo
{
    //ok,失败
    public string isOK;
    public string retMsg;
    public List<list_rewards> rewards;
}
/// <summary>
/// count is a long here; ZhouyiGiftShopInfoManager passes it into RewardItem together with itemId,
/// pic and desc.
/// </summary>
public class list_rewards
{
    //道具个数
    public long count;
    public string desc;
    public string itemId;
    public string pic;
}
