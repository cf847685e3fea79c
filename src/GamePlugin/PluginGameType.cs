namespace GamePlugin
{
    /// <summary> 游戏类型枚举 </summary>
    public enum PluginGameType
    {
        /// <summary>
        /// None is the default value, meaning no game.
        /// </summary>
        None,

        Fish,
        DDZ,
        MJ,
    }
}
