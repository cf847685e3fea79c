/*
 * Request body that adds a playMode string to the inherited base fields.
 */
namespace DDZ
{
    public class CardTypeCollectActionVo : BaseSendActionVo
    {
        /// <summary>
        /// 玩法模式
        /// </summary>
        public string playMode { get; set; }
    }
}
