namespace DDZ.UI
{
    /// <summary>
    /// Where a WeChat share goes, numbered as WeChat numbers its scenes: 1 is the moments
    /// timeline (the share requests' default scene).
    /// </summary>
    public enum ShareWxScene
    {
        WECHAT_SCENE_TIMELINE = 1,
    }
}
