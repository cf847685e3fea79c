namespace DDZ.UI
{
    /// <summary>
    /// Names of the lobby's sounds for SoundMgr.PlayVoice and PlayBGAudio.
    /// </summary>
    public static class SoundDefine
    {
        public const string BTN_CLICK_POSITIVE = "btn_click_positive";
        public const string BGM_HALL = "bgm_hall";
        public const string SLOGAN = "slogan";
    }
}
