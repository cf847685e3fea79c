/*
 * Response for collecting 618 bullets; result holds only the list of granted rewards.
 */
using System.Collections.Generic;
using DDZ.UI;

namespace DDZ
{
    public class Festival618GetBulletPackage : BaseNetReadPackage
    {
        public Festival618GetBulletResp result { get; set; }
    }
    
    public class Festival618GetBulletResp
    {
       public List<Reward> rewards{get;set;}
    }
}
