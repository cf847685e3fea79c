namespace DDZ
{
    /// <summary>
    /// 粉丝赛公共返回信息，所有粉丝赛接口的返回信息都继承了该类
    /// </summary>
    public class FansMatchPackage : BaseNetReadPackage
    {
    }
}
