namespace DDZ
{
    public class DefendingAnchorObMagicVo : BaseSendActionVo
    {
        public int roomId { get; set; }
        public long tableId { get; set; }
        /// <summary>
        /// 互恭类型 花 json
        /// </summary>
        public string smilies { get; set; }

        /// <summary>
        /// Target seat for the effect.
        /// </summary>
        public int toSeat { get; set; }
        public int kindId { get; set; }

        /// <summary>
        /// 是否可以直接花金币 0:不需要提示  1:需要提示
        /// </summary>
        public int directCost { get; set; }
    }
}
