namespace DDZ.UI
{
    /// <summary>
    /// Names of the button sounds that SoundMgr.PlayVoice plays.
    /// </summary>
    public static class SoundName
    {
        public const string effect_btn_close = "effect_btn_close";
        public const string btn_click_positive = "btn_click_positive";
        public const string effect_btn_click = "effect_btn_click";
    }
}
