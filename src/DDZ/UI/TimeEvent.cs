namespace DDZ.UI
{
    /// <summary>
    /// One pending Timer.DelayCallBack; Timer.DestroyTimer cancels it.
    /// </summary>
    public class TimeEvent
    {
        public float endTime;
        public TimerCallBack callBack;
        public object[] callBackParams;
        public bool isDestroyed;
    }
}
