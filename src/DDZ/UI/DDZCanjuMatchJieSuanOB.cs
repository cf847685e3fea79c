namespace DDZ.UI
{
    public class DDZCanjuMatchJieSuanOB : DDZCanjuMatchJieSuan
    {
    }
}
