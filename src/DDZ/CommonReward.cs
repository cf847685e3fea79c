namespace DDZ
{
    /// <summary>
    /// One reward item as the server sends it in reward lists.
    /// </summary>
    public class CommonReward
    {
        public string itemId { get; set; }
        public string name { get; set; }
        public long count { get; set; }
        public string pic { get; set; }
        public string pic_yuan { get; set; }
        public string url { get; set; }
        public string desc { get; set; }
        public int privilegeLevel { get; set; }
        public int privilegeMulti { get; set; }
    }
}
