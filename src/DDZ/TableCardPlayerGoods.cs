namespace DDZ
{
    /// <summary>
    /// Data holder for a card-counter item shown on the table.
    /// </summary>
    public class TableCardPlayerGoods
    {
        /// <summary>
        /// 道具名称
        /// </summary>
        public string GoodName;
        /// <summary>
        /// 记牌器类型
        /// </summary>
        public string Type;
        /// <summary>
        /// 记牌器价格
        /// </summary>
        public string Cost;
        /// <summary>
        /// 记牌器描述
        /// </summary>
        public string Desc;
        /// <summary>
        /// 记牌器道具类型
        /// </summary>
        public string CostType;
        /// <summary>
        /// 记牌器道具id
        /// </summary>
        public int CostIdInt;
        /// <summary>
        /// String form of the item id, kept alongside CostIdInt. Nothing here derives one from the
        /// other.
        /// </summary>
        public string CostIdStr;
        /// <summary>
        /// 道具path
        /// </summary>
        public string Pic;
    }
}
