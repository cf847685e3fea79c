namespace DDZ.UI
{
    /// <summary>
    /// Names of the app backgrounds that views ask for through SET_APP_BG_MODE.
    /// </summary>
    public static class ResConfig
    {
        public static class Name
        {
            public const string hall = "hall";
            public const string hall_zhuangbanshangcheng = "hall_zhuangbanshangcheng";
        }
    }
}
