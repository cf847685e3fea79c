/*
 * Lazily created singleton holding the logged-in player's profile, currency balances, avatar and
 * frame settings, title data and mode unlock flags. Most fields are plain values, but currAvatar
 * clamps its input. The nested title and unlock objects are allocated up front, while roleEffects
 * and defendingAnchorInfo start null.
 */
using System.Collections.Generic;
using DDZ.UI;

namespace DDZ
{
    public class UserData
    {
        private static UserData _instance;
        public static UserData Instance { get { return _instance ?? (_instance = new UserData()); } }
        public int userId;
        public int sex;
        public string userName;
        public string purl;
        public int headKindId;
        public long chip;
        public long tableChip;
        public int diamond;
        public long glory;

        public int gem;
        public int coupon;
        public bool isIn2v2Team;
        public int isStreamer;
        public bool isFullPay;
        public long raffleCoin;
        public int roleLevel;
        public List<string> roleEffects;
        public DefendingAnchorInfo defendingAnchorInfo;



        public  int currAvatar
        {
            get
            {
                return _currAvatar;
            }
            set
            {
                // Any value below 10001 is raised to 10001: setting 0 or a negative id stores
                // 10001, while 10005 is stored as is.
                if (value < 10001)
                {
                    _currAvatar = 10001;
                }
                else
                {
                    _currAvatar = value;
                }
            }
        }

        /// <summary>
        /// Starts at the same floor the setter enforces, so the getter never returns less than
        /// 10001.
        /// </summary>
        private int _currAvatar = 10001;

        public string roleId = "item:17999";

        //头像框
        public string headFrameLocalPath = "";
        public string headFrameUrl = "";
        public int currAvatarSkin;

        public int selectedRoom = 0;
        public bool newer =false;
        public int fishUid;
        //新增称号和团徽信息
        public UserTitleInfoData userTitleInfo = new UserTitleInfoData();
        //解锁模式
        public UnLockMode unLockMode = new UnLockMode();
    }

    /// <summary>
    /// All flags default to false, so every mode reads as locked until a flag is set.
    /// </summary>
    public class UnLockMode
    {
        public bool daJiangUnlock; //是否解锁模式--大奖赛
        public bool qipaiHejiUnlock;//是否解锁模式--棋牌合集
        public bool paiWeiUnlock;//是否解锁模式--排位赛
        public bool yueZhuoUnlock;//是否解锁模式--约桌模式
        public bool zudui2V2Unlock;//是否解锁模式--约房组队2V2
        public bool canJuUnlock;//是否解锁模式--残局
    }

    /// <summary>
    /// Plain numbers and a refresh flag for the player's title and medals; needRefresh starts
    /// false.
    /// </summary>
    public class UserTitleInfoData
    {
        public int title;
        public int medals;
        public int totalMedals;
        public bool needRefresh;
        public int titleBgNum;
        public int titleNameNum;
    }
}
