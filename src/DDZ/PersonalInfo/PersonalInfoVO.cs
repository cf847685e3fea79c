/*
 * Declares plain property bags for the personal-profile feature: replies carrying a player's basic
 * info, glory statistics and game records, plus two outgoing requests derived from
 * BaseSendActionVo. The reply types nest. For example, UserProfileUserInfo holds a UserInfo, which
 * in turn holds BandInfo, TitleInfo, Designation and decoration lists. The sample messages in the
 * comments use the same key names as the request properties. Apart from RecordList.isDizhuBool, no
 * type carries logic.
 */
using System;


namespace DDZ.PersonalInfo
{

    /// <summary>
    /// Reply wrapper for a player's basic profile, identified by both userId and tableUserId.
    /// </summary>
    public class UserProfileUserInfo
    {
        public string action { get; set; }
        public int userId { get; set; }
        public int tableUserId { get; set; }
        public UserInfo user_info { get; set; }
        public QixingUIInfo qixingUIInfo { get; set; }
    }

    public class QixingUIInfo
    {
        public int showChangeButton { get; set; }
        public int useNewQixingUI { get; set; }
    }
    /// <summary>
    /// The profile body. Chip totals are long, win_rate is a double, and most counters and switches
    /// are int.
    /// </summary>
    public class UserInfo
    {
        public long chip { get; set; }
        public int sex { get; set; }
        public TitleInfo titleInfo { get; set; }
        public int currAvatar { get; set; }
        public int currAvatarSkin { get; set; }
        public BandInfo current_band { get; set; }
        public BandInfo highest_band { get; set; }
        public string location { get; set; }
        public double win_rate { get; set; }
        public int highest_win_streak { get; set; }
        /// <summary>
        /// The chart and play-style entries are untyped objects, so each element's runtime type
        /// must be checked before use.
        /// </summary>
        public System.Collections.Generic.List<object> fiveDimen_chart { get; set; }
        public FiveDimenText fiveDimen_text { get; set; }
        public System.Collections.Generic.List<object> card_play_style { get; set; }
        public int title_switch { get; set; }
        public int total_play { get; set; }
        public int location_switch { get; set; }
        public int needPlay { get; set; }
        public int alreadyPlay { get; set; }
        public int fiveDimen_unlock { get; set; }
        public System.Collections.Generic.List<DecorationItem> avatarFrame { get; set; }
        public System.Collections.Generic.List<DecorationItem> avatarPendant { get; set; }
        public Designation designation { get; set; }
        public int richRoadGrade { get; set; }
        public string roleId { get; set; }
        public UI.RoleEffectInfo roleInfo { get; set; }
    }

    public class TitleInfo
    {
        public int title { get; set; }
        public int medals { get; set; }
        public int totalMedals { get; set; }
    }

    public class Designation
    {
        public long id { get; set; }
        public int kindId { get; set; }
        public string displayName { get; set; }
        public string units { get; set; }
        public string desc { get; set; }
        public string pic { get; set; }
        public int expires { get; set; }
        public int dynamicType { get; set; }
        public int count { get; set; }
        public int countAsLevel { get; set; }
    }
    /// <summary>
    /// Every dimension is typed object, so its value can hold any type and needs a type check
    /// before use.
    /// </summary>
    public class FiveDimenText
    {
        public object cooperation { get; set; }
        public object aggression { get; set; }
        public object speed { get; set; }
        public object suppression { get; set; }
        public object independence { get; set; }
    }

    /// <summary>
    /// All four fields are nullable and stay null unless set, so callers must handle null rather
    /// than assume 0.
    /// </summary>
    public class BandInfo
    {
        public int? segment { get; set; }
        public int? grade { get; set; }
        public int? band { get; set; }
        public int? stars { get; set; }
    }
    /// <summary>
    /// Reply wrapper for glory statistics, keyed by the same userId and tableUserId pair as
    /// UserProfileUserInfo.
    /// </summary>
    public class UserProfileGloryInfo
    {
        public string action { get; set; }
        public int userId { get; set; }
        public int tableUserId { get; set; }
        public GloryInfo glory_info { get; set; }
    }

    /// <summary>
    /// highestMulti and winchips are long, giving room beyond the int range that the count fields
    /// use.
    /// </summary>
    public class GloryInfo
    {
        public int bombCount { get; set; }
        public int chuntianCount { get; set; }
        public long highestMulti { get; set; }
        public long winchips { get; set; }
        public ArenaMatchInfo arenaMatch { get; set; }
        public TimingMatchInfo timingMatch { get; set; }
        public QiXing_Glory_Info qixing_glory_info { get; set; }
        public Combo_Bomb_Glory_Info combo_bomb_glory_info { get; set; }
        public XingYao_Glory_Info xingyao_glory_info { get; set; }
    }

    /// <summary>
    /// Medal counts. TimingMatchInfo and XingYao_Glory_Info have the same three-field shape but are
    /// separate types.
    /// </summary>
    public class ArenaMatchInfo
    {
        public int gold { get; set; }
        public int silver { get; set; }
        public int bronze { get; set; }
    }

    public class TimingMatchInfo
    {
        public int gold { get; set; }
        public int silver { get; set; }
        public int bronze { get; set; }
    }

    public class QiXing_Glory_Info
    {
        public int tianshuntonghua_count { get; set; }
        public int dishunshuanglong_count { get; set; }
        public int qixinggaozhao_count { get; set; }
    }

    public class Combo_Bomb_Glory_Info
    {
        public int sanlianzha_count { get; set; }
        public int silianzha_count { get; set; }
        public int wulianzha_count { get; set; }
    }

    public class XingYao_Glory_Info
    {
        public int gold { get; set; }
        public int silver { get; set; }
        public int bronze { get; set; }
    }

    /// <summary>
    /// Reply wrapper for a player's game record list.
    /// </summary>
    public class UserProfileGameRecord
    {
        public string action { get; set; }
        public int userId { get; set; }
        public System.Collections.Generic.List<RecordList> recordList { get; set; }
        /// <summary>
        /// The @ prefix lets the C# keyword switch be used as the property name.
        /// </summary>
        public int @switch { get; set; }
    }

    public class RecordList
    {
        public string typeId { get; set; }
        public int roomId { get; set; }
        public string roomName { get; set; }
        public bool winLose { get; set; }
        public long deltaScore { get; set; }
        /// <summary>
        /// Typed object because isDizhuBool accepts either a boxed int or a bool here; read it
        /// through that property.
        /// </summary>
        public object isDizhu { get; set; }
        public int createTimestamp { get; set; }
        public string maxHu { get; set; }
        public int identity { get; set; }

        /// <summary>
        /// Normalises isDizhu to a bool. Null gives false, and a boxed Int32 gives true only when
        /// it equals 0. A boxed bool is returned as is, and any other type, such as Int64 or
        /// string, gives false.
        /// </summary>
        public bool isDizhuBool
        {
            get
            {
                if (isDizhu == null)
                {
                    return false;
                }
                if (isDizhu is System.Int32)
                {
                    int a = (int)isDizhu;
                    return a == 0;
                }

                if (isDizhu is System.Boolean)
                {
                    return (bool)isDizhu;
                }
                return false;
            }
        }
    }
}

namespace DDZ.PersonalInfo
{
    //请求玩家称号
    //{"action":"getUserDesignation","source":1,"otherUserId":"20078"}
    //不用返回值

    using System;

    /// <summary>
    /// Only the target id is declared here; the other keys in the sample message are not properties
    /// of this class.
    /// </summary>
    public class GetUserDesignation : BaseSendActionVo
    {
        /// <summary>
        /// 目标玩家id
        /// </summary>
        public int otherUserId { get; set; }
    }

    //请求查看目标玩家战绩详细(查看目标玩家战绩详情)
    //{"typeId":"-1","roomId":"102143","tableId":"47206","action":"targetUserDetailInfo","source":1,"targetUserId":"446475"}
    public class OtherZhanjiVo : BaseSendActionVo
    {
        /// <summary>
        /// The sample carries tableId, roomId and targetUserId as quoted values; here tableId is a
        /// long and the other two are int. The sample's typeId has no property.
        /// </summary>
        public long tableId { get; set; }
        public int roomId { get; set; }
        public int targetUserId { get; set; }
    }
}
