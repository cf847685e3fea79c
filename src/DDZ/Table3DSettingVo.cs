namespace DDZ
{
    public class Table3DSettingVo : BaseSendActionVo
    {
        /// <summary>
        /// 牌背
        /// </summary>
        public int cardBao;

        /// <summary>
        /// 牌大小
        /// </summary>
        public int cardSize;
        
        /// <summary>
        /// 牌桌
        /// </summary>
        public int table;
    }
}
