/*
 * Reply to a football support action: an int isOk and a tip string.
 */
namespace DDZ
{
    public class FootballSupportPackage : BaseNetReadPackage
    {
        public FootballSupportInfo result { get; set; }
    }
    
    public class FootballSupportInfo
    {
        public int isOk { get; set; }
        public string tip {get; set;}
    }
    
    
}
