namespace DDZ
{
    /// <summary>
    /// 手机唯一标识的发送类 用于解析游戏渠道的格式数据
    /// </summary>
    public class ChannelFlagVo : BaseSendActionVo
    {
        /// <summary>
        /// 渠道标识。
        /// </summary>
        public string channelFlag { get; set; }
    }
}
