using Newtonsoft.Json;

namespace DDZ
{
    /// <summary>
    /// 发送网络消息的基本格式
    /// </summary>
    public class BaseNetSendPackage
    {
        public string cmd { get; set; }

        /// <summary>
        /// A double, so a minor version such as 1.5 survives serialization.
        /// </summary>
        public double apiVersion { get; set; }


        /// <summary>
        /// The @ lets the reserved word be used, and the key is written as "params". Newtonsoft
        /// serializes the runtime type, so a subclass's fields are sent too.
        /// </summary>
        public BaseSendActionVo @params { get; set; }
        public string playMode;
    }
	
    /// <summary>
    /// 发送网络消息，params 中必须包含的字段
    /// </summary>
    public abstract class BaseSendActionVo
    {
        /// <summary>
        /// 当前发送消息的名称
        /// </summary>
        public string action { get; set; }

        /// <summary>
        /// 游戏Id
        /// </summary>
        public int gameId { get; set; }

        /// <summary>
        /// 玩家的uId
        /// </summary>
        public int userId { get; set; }

        /// <summary>
        /// 设备类型 号，
        /// </summary>
        public string clientId { get; set; }

        /// <summary>
        /// 当前扑克牌的版本号，
        /// </summary>
        public double version { get; set; }
        
        /// <summary>
        /// Integer form of the client id, sent next to the string form.
        /// </summary>
        public int intClientId { get; set; }
    }

    /// <summary>
    /// 此类主要用于，暗卡中，需同时创建网络包类，和网络发送类时使用。
    /// 由于挑战赛主要为，新增action名称，所以尽量多个文件直接复用服务器消息格式文件
    /// 之后如发现需新增字段时，则新建对应的类型（保证是单向依赖）
    /// </summary>
    public class BaseSendActionVoImpl : BaseSendActionVo
    {
    }
}
