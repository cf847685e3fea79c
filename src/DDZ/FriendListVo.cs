namespace DDZ
{
    /// <summary>
    /// The value must be one of the list types shown below.
    /// </summary>
    public class FriendListVo : BaseSendActionVo
    {
        /// <summary>
        /// 1.关注列表 2.粉丝列表 3.聊天好友列表 4.可聊天列表
        /// </summary>
        public int friendType { get; set; }
    }
}
