namespace DDZ
{
    /// <summary>
    /// None is 0, the value an unassigned field holds.
    /// </summary>
    public enum ImageSizeType
    {
        None = 0,           // 从不进行修改 ui打开的时候可以定制
        NativeSize = 1,       // sourceImage中存储的原始大小
        NativeSizeScale = 2,       // sourceImage中存储的原始大小 进行缩放
    }
}
