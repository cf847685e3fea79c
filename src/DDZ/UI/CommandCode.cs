namespace DDZ.UI
{
    /// <summary>
    /// Command names of the packages that QMessageTools.GetBaseSendPackage builds.
    /// </summary>
    public static class CommandCode
    {
        public const string quick_start = "quick_start";
    }
}
