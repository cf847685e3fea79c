/*
 * Gathers the string keys the client uses for distribution channels, table themes, download tags,
 * lucky-hunt box and blind-box types, the board-game map and dice types, and the hand types of the
 * dark-card table. Every member is a public const string, so each value is compiled into the code
 * that reads it, and a change only reaches callers when they are rebuilt. The classes hold no
 * state and no methods. Their values are matched as exact, case-sensitive strings.
 */
namespace DDZ
{
    /// <summary>
    /// Channel values are upper-case strings, while the field names are lower case, so comparisons
    /// must use the constant and not the field name. The fields mini and douyinmini carry the same
    /// comment but hold different values, "MINI" and "DOUYINMINI", so a check against one never
    /// matches the other.
    /// </summary>
    public class ChannelName
    {
        public const string oppo = "OPPO";

        public const string vivo = "VIVO";
        
        // 华为
        public const string huawei = "HUAWEI";
        
        // 小米
        public const string xiaomi = "XIAOMI";
        
        // 抖音直播
        public const string douyinzb = "DOUYINZB";
        
        // 快手直播
        public const string kuaishouzb = "KUAISHOUZB";
        
        // 快手买量
        public const string kuaishoumailiang = "KUAISHOUMAILIANG";
        
        // 头条买量
        public const string toutiaomailiang = "TOUTIAOMAILIANG";
        
        public const string tuyoozb = "TUYOOZB";
        
        // 抖音小游戏
        public const string mini = "MINI";

        // 快手主站直播
        public const string kuaishouzhuzhan = "KUAISHOUZHUZHAN";
        
        // 头条星图
        public const string toutiaoxingtu = "TOUTIAOXINGTU";
        
        // 喜马拉雅
        public const string ximalaya = "XIMALAYA";
        
        // 百度买量
        public const string baidumailiang = "BAIDUMAILIANG";
        
        // 百度买量(SS文旅)
        public const string baidumailiangss = "BAIDUMAILIANGSS";
        
        // 百度买量(一刻互动)
        public const string baidumailiangys = "BAIDUMAILIANGYS";
        
        // 快手内容
        public const string kuaishouneirong = "KUAISHOUNEIRONG";
        
        // Google play
        public const string google = "GOOGLEPLAY";
        
        // 哔哩哔哩
        public const string bilibili = "BILIBILI";
        
        // 广电通
        public const string guangdiantong = "GUANGDIANTONG";
        
        // 华为荣耀
        public const string honor = "HONOR";
        
        // 荣耀小游戏
        public const string honormini = "HONORMINI";

        // 抖音小游戏
        public const string douyinmini = "DOUYINMINI";
        
        // 快手小游戏
        public const string mini2 = "MINI2";
        
        // 好友快爆
        public const string haoyoukuaibao = "HAOYOUKUAIBAO";

        // 360
        public const string sanliuling = "SANLIULING";
        
        // 鸿蒙
        public const string openharmony = "OPENHARMONY";

        // 三速
        public const string ssjj = "SSJJ";

        // 应用宝
        public const string yingyongbao = "YINGYONGBAO";
        
    }

    /// <summary>
    /// 牌桌主题，与服务器对应
    /// </summary>
    public class TableTheme
    {
        /// <summary>
        /// 经典主题
        /// </summary>
        public const string jingdian = "jingdian";

        /// <summary>
        /// 西游记主题
        /// </summary>
        public const string xiyou = "xiyou";

        /// <summary>
        /// 三国主题
        /// </summary>
        public const string qualetra = "qualetra";

        /// <summary>
        /// 百花齐放主题
        /// </summary>
        public const string baihua = "baihua";
    }
    
    /// <summary>
    /// There are four download tags, and each value repeats its field name exactly, so the
    /// identifier and the string can be searched for interchangeably.
    /// </summary>
    public class DownloadTag
    {
        /// <summary>
        /// 角色换肤 西游/三国/百花
        /// </summary>
        public const string DDZThemeXYQXPTag = "DDZThemeXYQXPTag";
        
        /// <summary>
        /// 角色解锁
        /// </summary>
        public const string DDZRoleTag = "DDZRoleTag";
        
        /// <summary>
        /// 小游戏
        /// </summary>
        public const string DDZMiniGameTag = "DDZMiniGameTag";
        
        /// <summary>
        /// 角色特效
        /// </summary>
        public const string DDZRoleEffectTag = "DDZRoleEffectTag";
    }

    /***
     * 宝箱类型
     */
    public class LuckyHuntBoxType
    {

        /// <summary>
        /// 金色
        /// </summary>
        public const string gold = "gold";
        
        /// <summary>
        /// 银色
        /// </summary>
        public const string silver = "silver";
        
        /// <summary>
        /// 铜色
        /// </summary>
        public const string wood = "copper";
        
    }

    /***
     * 盲盒主题类型
     */
    public class BlindBoxThemeType
    {

        /// <summary>
        /// Only two blind-box theme keys are defined, "supreme" and "legend". Each is lower case
        /// and equal to its field name.
        /// </summary>
        public const string supreme = "supreme";
        
        public const string legend = "legend";
        
    }

    /**
     * 大富翁-地图类型
     */
    public class DFWMapType
    {
        /// <summary>
        /// 正常地图
        /// </summary>
        public const string normal = "normal";
        /// <summary>
        /// 高级地图
        /// </summary>
        public const string advanced = "advanced";

    }

    /**
     * 大富翁-骰子类型
     */
    public class DFWDiceType
    {
        /// <summary>
        /// 正常骰子
        /// </summary>
        public const string normalDice = "dice";

        /// <summary>
        /// 可控骰子
        /// </summary>
        public const string ctrlDice = "ctrlDice";
    }

    /// <summary>
    /// 暗牌--牌桌
    /// </summary>
    public class DarkCardType
    {
        /// <summary>
        /// There are fourteen hand-type keys, and each value is identical to its field name. Any
        /// code that builds a key from a hand type must produce one of these exact lower-case
        /// strings, or it matches nothing here.
        /// </summary>
        public const string baxingzhadan = "baxingzhadan";
        public const string qixingzhadan = "qixingzhadan";
        public const string liuxingzhadan = "liuxingzhadan";
        public const string wuxingzhadan = "wuxingzhadan";
        public const string siwangzhadan = "siwangzhadan";
        public const string sanwangzhadan = "sanwangzhadan";
        public const string shuangwangzhadan = "shuangwangzhadan";
        public const string zhadan = "zhadan";
        public const string feiji = "feiji";
        public const string liandui = "liandui";
        public const string shunzi = "shunzi";
        public const string sandai = "sandai";
        public const string duizi = "duizi";
        public const string danpai = "danpai";
    }
}
