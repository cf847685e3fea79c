/*
 * Defines a base controller with an empty update method and a login controller whose private
 * checks both return true.
 */
namespace DDZ
{
    /*
     * 基础控制器，所有控制器父类
     */
    public class Controler
    {
        public void update()
        {
        }
    }

    public class LoginControl : Controler
    {
        private bool LoginAccout(string account, string password)
        {
            return true;
        }

        private bool OnLoginResponse()
        {
            return true;
        }
    }
}
