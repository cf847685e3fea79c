namespace DDZ
{
    /** 再来一局的时候需要的action */
    public class TableFtenterActionVo : BaseSendActionVo
    {
        /** 游动房号 */
        public string ftId { get; set; }
        /** 邀请码 */
        public string inviteId { get; set; }
        /** 下一局的进入模式 */
        public string enterBy { get; set; }
    }
}
