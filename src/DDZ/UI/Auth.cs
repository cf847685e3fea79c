/*
 * Holds one integer flag that LoginInfoVo carries as auth.
 */
namespace DDZ.UI
{
    public class Auth
    {
        //是否需要验证，0 无需验证
        public int shouldAuth { get; set; }
    }
}
