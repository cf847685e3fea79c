namespace DDZ
{
    /// <summary>
    /// Values rise with progress: PREPARE 0, PLAYING 1, DONE 2.
    /// </summary>
    public enum CustomAniState
    {
        PREPARE = 0,//准备好
        PLAYING = 1,//播放中
        DONE = 2    //播放完毕
    }
}
