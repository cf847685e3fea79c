/*
 * Role selection reply holding action, userId, msg and the chosen roleItemId string.
 */
namespace DDZ
{
    public class LegendWishSelectRoleResult
    {
        public string action { get; set; }
        public int userId { get; set; }
        public string msg { get; set; }
        
        public string roleItemId { get; set; }
    }
}
