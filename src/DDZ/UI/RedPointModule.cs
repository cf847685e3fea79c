namespace DDZ.UI
{
    /// <summary>
    /// Red-point modules that RedPointMgr.SendOneRedPoint asks the server about, by the names the tables send.
    /// </summary>
    public static class RedPointModule
    {
        public const string balloonParty = "balloonParty";
    }
}
