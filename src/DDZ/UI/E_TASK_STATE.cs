namespace DDZ.UI
{
    /// <summary>
    /// State of the newcomer phone-credit task (CurrentTask.state).
    /// </summary>
    public enum E_TASK_STATE
    {
        E_TASK_STATE_INIT,
        E_TASK_STATE_DONE,
    }
}
