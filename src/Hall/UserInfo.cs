/*
 * Plain data classes for a user's account record: currencies, levels, profile strings, and nested
 * addiction, VIP, assistance and asset rate objects. String fields start empty and nested objects
 * start constructed, so a fresh UserInfo has no null members.
 */
namespace Hall
{
    /// <summary>
    /// userId is not part of this record; UserData holds it next to a UserInfo.
    /// </summary>
    public class UserInfo
    {
        public int isbind;
        public int diamond;
        public int sex;
        public int state;
        public int payCount;
        public int vip;
        public int dayang;
        public int set_name_sum;
        public int coupon;
        public int exchangedCoupon;
        public int beauty;
        public int charm;
        public int chip_exp;
        public int chip_level;
        public int chip;
        public bool isBeauty;
        public int next_level_exp;
        public int inviter;
        public int lotteryCoupon;
        /// <summary>
        /// fukaCount is the only float and isBeauty the only bool among the value fields.
        /// </summary>
        public float fukaCount;
        public int registerDays;
        public int loginDays;
        public string name = "";
        public UserInfoAddictionTime UserInfoAddictionTime = new UserInfoAddictionTime();
        public string email = "";
        public string pdevid = "";
        public string mdevid = "";
        public string snsId = "";
        public string source = "";
        public string address = "";
        public string snsInfo = "";
        public string idcardno = "";
        public string phonenumber = "";
        public string trueName = "";
        public string detect_phonenumber = "";
        public string lang = "";
        public string country = "";
        public string signature = "";
        public string purl = "";
        public string password = "";
        public string bindMobile = "";
        public string myCardNo = "";
        public string myRealName = "";
        public UserInfoVipInfo UserInfoVipInfo = new UserInfoVipInfo();
        public UserInfoAssistanceInfo UserInfoAssistance = new UserInfoAssistanceInfo();
        public UserInfoAssetRate UserInfoAssetRate = new UserInfoAssetRate();
    }

    public class UserInfoAddictionTime
    {
        public int warn = 9000;
        public int kick = 10800;
    }

    public class UserInfoVipInfo
    {
        public int level;
        public int exp;
        public int expCurrent;
        /// <summary>
        /// Defaults describe a user at level 0 named VIP0, with expNext of 60.
        /// </summary>
        public string name = "VIP0";
        public int expNext = 60;
    }

    public class UserInfoAssistanceInfo
    {
        public int count;
        public int limit;
    }

    public class UserInfoAssetRate
    {
        public int usercoupon = 100;
    }
}
