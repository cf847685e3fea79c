/*
 * Describes a reply that identifies a user and game, then groups named string lists into five
 * categories: ad, in-app purchase, share, token and click. Every category member is a List<string>
 * keyed only by its property name, so adding a point means adding a property with the exact
 * spelling expected. The same name can appear in more than one category, such as malldiam in the
 * ad, purchase and token groups; each of those is a separate list on a separate class, and filling
 * one leaves the others untouched.
 */
using System.Collections.Generic;

namespace DDZ
{
    /// <summary>
    /// Top-level reply: action string, numeric gameId and userId, a clientId string, and the
    /// integration groups below.
    /// </summary>
    public class IntegrationInfoResult
    {
        public string action { get; set; }
        public int gameId { get; set; }
        public string clientId { get; set; }
        public int userId { get; set; }
        /// <summary>
        /// Holds all five category objects; any of them may be left unset, so callers check each
        /// before reading its lists.
        /// </summary>
        public IntegrationData integration { get; set; }
    }

    /// <summary>
    /// Holds one object per category. These property names are PascalCase while every other member
    /// in this file is lowercase, so a name-based mapping must match each spelling exactly as
    /// written here.
    /// </summary>
    public class IntegrationData
    {
        public AdIntegrationData AdIntegration { get; set; }
        public IAPIntegrationData IAPIntegration { get; set; }
        public ShareIntegrationData ShareIntegration { get; set; }
        public TokenIntegrationData TokenIntegration { get; set; }
        public ClickIntegrationData ClickIntegration { get; set; }
    }

    /// <summary>
    /// Ad category lists; helploss, mallcoin, malldiam, malltool, treasurett and fishskillad also
    /// appear under other categories as independent lists.
    /// </summary>
    public class AdIntegrationData
    {
        public List<string> adactivity { get; set; }
        public List<string> adfree { get; set; }
        public List<string> doublewin { get; set; }
        public List<string> fishgift { get; set; }
        /// <summary>
        /// Names with a 3times suffix, like fishgift3times, luckytt3times and oldsignin3times, are
        /// separate properties from their base names, each with its own list.
        /// </summary>
        public List<string> fishgift3times { get; set; }
        public List<string> getdole { get; set; }
        public List<string> helploss { get; set; }
        public List<string> luckytt { get; set; }
        public List<string> luckytt3times { get; set; }
        public List<string> mallcoin { get; set; }
        public List<string> malldiam { get; set; }
        public List<string> malltool { get; set; }
        public List<string> newsignin { get; set; }
        public List<string> oldsignin { get; set; }
        public List<string> oldsignin3times { get; set; }
        public List<string> pushcoin { get; set; }
        public List<string> tabletask { get; set; }
        public List<string> telpacket { get; set; }
        public List<string> treasurett { get; set; }
        public List<string> fishskillad { get; set; }
        public List<string> fishcoinad { get; set; }
    }

    /// <summary>
    /// In-app purchase category lists; helploss, malldiam and windia share names with lists in
    /// other categories but hold separate values.
    /// </summary>
    public class IAPIntegrationData
    {
        public List<string> brupbox { get; set; }
        public List<string> daily1activity { get; set; }
        public List<string> desgb { get; set; }
        public List<string> dwins { get; set; }
        public List<string> festivalgb { get; set; }
        public List<string> firstgb { get; set; }
        public List<string> friend3disgb { get; set; }
        public List<string> helploss { get; set; }
        public List<string> lackgb { get; set; }
        public List<string> malldiam { get; set; }
        public List<string> malloff { get; set; }
        public List<string> mysterygb { get; set; }
        public List<string> pushgb { get; set; }
        public List<string> tableoffgb { get; set; }
        public List<string> windia { get; set; }
        public List<string> buyturntable { get; set; }
        public List<string> jsdoublecheck { get; set; }
        public List<string> duanwugb { get; set; }
        public List<string> qqgb { get; set; }
        /// <summary>
        /// The three zylupgradebuy lists are declared in the order 2, 1, 3; each is reached by
        /// name, so declaration order has no effect.
        /// </summary>
        public List<string> zylupgradebuy2 { get; set; }
        public List<string> zylupgradebuy1 { get; set; }
        public List<string> zylupgradebuy3 { get; set; }
    }

    /// <summary>
    /// Share category lists, four named points in all.
    /// </summary>
    public class ShareIntegrationData
    {
        public List<string> mainfriendscall { get; set; }
        public List<string> share { get; set; }
        public List<string> tablefriendscall { get; set; }
        public List<string> cjendgameshare { get; set; }
    }

    /// <summary>
    /// Token category lists; the zb entries all end in buy, and mallcoin, malldiam, malltool,
    /// treasurett, windia and fishskillad repeat names used by other categories.
    /// </summary>
    public class TokenIntegrationData
    {
        public List<string> interemoji { get; set; }
        public List<string> mallcoin { get; set; }
        public List<string> malldiam { get; set; }
        public List<string> malltool { get; set; }
        public List<string> pokerrec { get; set; }
        public List<string> privilege { get; set; }
        public List<string> treasurett { get; set; }
        public List<string> windia { get; set; }
        public List<string> zbaccessorybuy { get; set; }
        public List<string> zbclockbuy { get; set; }
        public List<string> zbdialogboxbuy { get; set; }
        public List<string> zbframebuy { get; set; }
        public List<string> zbemojibuy { get; set; }
        public List<string> zbscenebuy2 { get; set; }
        public List<string> zbscenebuy3 { get; set; }
        public List<string> zbtoolsbuy { get; set; }
        public List<string> fishskillad { get; set; }
        public List<string> zyllevelbuy { get; set; }
    }

    /// <summary>
    /// Click category lists, split by blank lines into groups; the zb entries here end in get,
    /// click or activity rather than buy.
    /// </summary>
    public class ClickIntegrationData
    {
        public List<string> taskturntable { get; set; }
        public List<string> lotteryturntable { get; set; }
        public List<string> getrewardturntable { get; set; }
        public List<string> exchangeturntable { get; set; }
        public List<string> dailytableactivity { get; set; }
        public List<string> specialwin { get; set; }
        public List<string> cjendgameclick { get; set; }
        public List<string> zbdressupclick { get; set; }
        public List<string> zbsceneclick2 { get; set; }
        public List<string> zbsceneactivity { get; set; }
        public List<string> zbaccessoryget { get; set; }
        public List<string> zbsceneclick3 { get; set; }
        public List<string> zbscenediamond { get; set; }
        public List<string> zbframeget { get; set; }
        public List<string> zbclockget { get; set; }
        public List<string> zbdialogboxget { get; set; }
        public List<string> zbemojiget { get; set; }

        /// <summary>
        /// Card purchase clicks, kept as two separate lists for star and normal cards.
        /// </summary>
        public List<string> starcardbuy { get; set; }
        public List<string> normalcardbuy { get; set; }

        /// <summary>
        /// stampclick and finalstampclick are separate lists; neither is derived from the other.
        /// </summary>
        public List<string> stampclick { get; set; }
        public List<string> finalstampclick { get; set; }

        public List<string> taskclickfromgame { get; set; }

        /* 钓鱼按钮 */
        public List<string> fishiconclick { get; set; }
        public List<string> qqpointclick { get; set; }
        public List<string> qqtaskclick1 { get; set; }
        public List<string> qqtaskclick2 { get; set; }
        public List<string> qqpointstay { get; set; }

        /* cj */
        public List<string> cjtableshow { get; set; }
        public List<string> cjshow { get; set; }
        public List<string> infinitecointry { get; set; }
        public List<string> infinitecoindou { get; set; }
        public List<string> infinitecoinmore { get; set; }
        public List<string> storebanner { get; set; }
        public List<string> infinitecoinhint { get; set; }

        /* 转运令 */
        public List<string> zylclick { get; set; }
        public List<string> zyljyget { get; set; }
        public List<string> zylgetreward { get; set; }
        public List<string> zylupgradereward { get; set; }
    }
}
