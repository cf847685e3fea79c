/*
 * Declares an empty balloon store view and BalloonPartyStoreReward, a purchase result with a
 * string price and a BalloonReward list.
 */
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace DDZ.UI
{
    public class UIBalloonStoreView : UIBaseView
    {
    }

    public class BalloonPartyStoreReward
    {
        public string action { get; set; }
        public int gameId { get; set; }
        public string clientId { get; set; }
        public int userId { get; set; }
        public string price { get; set; }
        /// <summary>
        /// rewards is a public field, while the other members are properties.
        /// </summary>
        public List<BalloonReward> rewards;

    }
}
