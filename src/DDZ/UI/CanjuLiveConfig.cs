/*
 * Robot and player card lists for one live endgame level.
 */
using System.Collections.Generic;

namespace DDZ.UI
{
    public class CanjuLiveConfig
    {
        public List<int> robotCards { get; set; }
        public List<int> playerCards { get; set; }
    }
}
