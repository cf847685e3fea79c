/*
 * The package adds no result member and only an empty constructor, so it carries just what
 * BaseNetReadPackage provides.
 */
using DDZ.Table;
using DDZ.UI;

namespace DDZ
{
    public class ReviveCheckOnlinePackage : BaseNetReadPackage
    {
        public ReviveCheckOnlinePackage()
        {

        }
    }
   
}
