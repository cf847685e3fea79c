namespace DDZ.UI
{
    /// <summary>
    /// Whether the newcomer phone-credit event is running (isProcessing): 0 when it is not.
    /// </summary>
    public enum E_TASK_CHANGE
    {
        E_TASK_CHANGE_NONE = 0,
    }
}
