/*
 * Names of the role, camera and bomb-path animations, kept as string constants so callers share
 * one spelling.
 */
namespace DDZ
{
    /// <summary>
    /// 动画文件名，统一在此管理，防止修改可能性导致引用出错
    /// </summary>
    public static class AniName
    {
        #region RoleAnim      主播动作的名字在Role_Main.controller里设置过滤条件

        /// <summary>
        /// Each value must exactly match the name of the clip or state it refers to. Changing a
        /// string here changes the animation every caller plays.
        /// </summary>
        public const string Role_RuChang = "ruchang";//角色入场
        /// <summary>
        /// This is a different name from Role_TeZheng1 below: both start with tezheng01, and this
        /// one adds a _hall suffix.
        /// </summary>
        public const string Role_TeZheng1Hall = "tezheng01_hall";//大厅
        public const string Role_IdleZuo = "idle_zuo";//坐等
        public const string Role_IdleWupai = "idle_wupai";//
        public const string Role_ZuoXia = "zuoxia";//坐下
        public const string Role_BuJiao = "bujiao";//第一次开始游戏
        public const string Role_DaPai = "dapai";//大牌
        public const string Role_SiKao = "sikao";//思考
        public const string Role_ShengLi = "shengli";//胜利
        public const string Role_ShiBai = "shibai";//失败
        public const string Role_JianDaoShou = "jiandaoshou";//加底牌
        public const string Role_BeiZha = "beizha";//被炸
        public const string Role_BeiGuan = "beiguan";//被关
        public const string Role_Feiji = "feiji";//秀好牌飞机
        public const string Role_Zhadan = "zhadan";//秀好牌炸弹
        public const string Role_Huojian = "huojian";//秀好牌火箭
        /// <summary>
        /// Role_TeZheng1 and Role_TeZheng2 have the same comment, but they name two different
        /// clips, tezheng01 and tezheng02.
        /// </summary>
        public const string Role_TeZheng1 = "tezheng01";//表演飞机
        public const string Role_TeZheng2 = "tezheng02";//表演飞机
        public const string Role_MoFaPositive = "mofa_zx";//亲
        public const string Role_MoFaNegative = "mofa_fx";//摸摸头

        #endregion

        #region CameraAnim

        public const string Cam_Dating = "dating";//大厅
        /// <summary>
        /// Three numbered camera clips, tuijin1 to tuijin3, with no description.
        /// </summary>
        public const string Cam_Tuijin1 = "tuijin1";
        public const string Cam_Tuijin2 = "tuijin2";
        public const string Cam_Tuijin3 = "tuijin3";
        /// <summary>
        /// Both shake names start with ZD_ and differ only after it.
        /// </summary>
        public const string Cam_ZD_ZhenDong = "ZD_zhadan";//炸弹震动
        public const string Cam_WZ_ZhenDong = "ZD_wangzha";//王炸震动

        #endregion

        #region betAnim

        /// <summary>
        /// The two path clips differ only by the 01 or 02 suffix; which one is used depends on
        /// whether the bomb came from the local player.
        /// </summary>
        public const string Others_BombPathMyPlayer = "zhadan_lujing01";//自己出炸弹的动画
        public const string Others_BombPathOtherPlayer = "zhadan_lujing02";//其他家出炸弹的动画

        #endregion
    }
}
