/*
 * Base class that supplies action and userId to most of the fishing-challenge result types here.
 */
namespace DDZ
{
    /// <summary>
    /// 钓鱼挑战数据返回基类
    /// </summary>
    public class FishChallengeResultBase
    {
        public string action { get; set; }
        public int userId { get; set; }
    }
}
