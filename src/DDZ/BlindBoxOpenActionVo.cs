namespace DDZ
{
    public class BlindBoxOpenActionVo : BaseSendActionVo
    {
        /// <summary>
        /// 盲盒类型
        /// </summary>
        public string blindBoxType { get; set; }

        /// <summary>
        /// 序号
        /// </summary>
        public int index { get; set; }
    }
}
