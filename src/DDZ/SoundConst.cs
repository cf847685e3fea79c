namespace DDZ
{
    /// <summary>
    /// Names of the sound clips that the tables hand to SoundMgr.PlayVoice and PlayBGAudio, as the other views
    /// write them in full.
    /// </summary>
    public static class SoundConst
    {
        public const string bgm_hall = "bgm_hall";
        public const string bgm_table = "bgm_table";
        public const string bgm_table_left2 = "bgm_table_left2";
        public const string btn_click_positive = "btn_click_positive";
        public const string click_cards = "click_cards";
        public const string effect_btn_click = "effect_btn_click";
        public const string failure = "failure";
        public const string mopai = "mopai";
        public const string victory = "victory";
    }
}
