/*
 * Request body with one int holding the id of the target game.
 */
namespace DDZ
{
    /** 跳转到另外一个游戏的action包体 */
    public class UserEnterAnotherGameVo : BaseSendActionVo
    {
        public int enterGameId { get; set; }
    }
}
