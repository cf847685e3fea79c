namespace DDZ
{
    /// <summary>
    /// Server message names the table panels register for: the two product-delivery channels
    /// that ChargeRebateMgr also listens on.
    /// </summary>
    public static class EventMethod
    {
        public const string ProdDelivery = "prod_delivery";
        public const string ProdDelivery5 = "prod_delivery5";
    }
}
