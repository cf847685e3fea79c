/*
 * Role listing reply naming the current wishRole, with allRole as a string list and haveRole as a
 * separate bool list.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class LegendWishRoleResult
    {
        public string action { get; set; }
        public int userId { get; set; }
        public string msg { get; set; }
        
        public string wishRole { get; set; }
        public List<string> allRole { get; set; }
        public List<bool> haveRole { get; set; }
    }
}
