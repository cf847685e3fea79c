/*
 * Holds plain data shapes with no logic: an int index, a string token, and a nested record where
 * UserZhanJiInfo lists tabs, each tab lists play modes, and each play mode keeps rows of string
 * cells; OtherUserZhanJiInfo holds the play-mode list directly, without tabs.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace DDZ.PersonalInfo
{
    /// <summary>
    /// 获取自定义头像信息
    /// </summary>
    public class UseCustomAvatarInfo
    {
        public int wearIndex { get; set; }
    }

    /// <summary>
    /// 上传头像
    /// </summary>
    public class CanUploadInfo
    {
        public string token { get; set; }
    }

    public class UserZhanJiInfo
    {
        public List<UserZhanJiTab> tabs;
    }

    public class UserZhanJiTab // 每tab
    {
        public string name; // tab名
        public List<UserZhanPlayMode> playmodes; // tab对应的玩法列表
    }

    public class UserZhanPlayMode
    {
        public string name; // 玩法名
        public List<List<string>> gameHistory; //具体数据
    }
    
    public class OtherUserZhanJiInfo
    {
        public List<UserZhanPlayMode> playmodes;
    }
}
