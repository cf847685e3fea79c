/*
 * Request body with one int flag, kept as a public field rather than a property.
 */
namespace DDZ
{
    public class ChangeTableVo : BaseSendActionVo
    {
        public int useNewQixingUI;
    }
}
