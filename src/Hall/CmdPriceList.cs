/*
 * Parses the "game_pricelist" reply into price entries, each holding its price, name and id as
 * strings; when "pricelist" is missing, the empty array remains.
 */
using Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace Hall
{
    public class GamePriceListResult : MsgResultBase
    {
        public static string Cmd = "game_pricelist";
        public static string Action = "";
        public PriceList[] pricelist = Array.Empty<PriceList>();

        public override void ParseResult(string json)
        {
            base.ParseResult(json);
            if (JsonResult["pricelist"] != null)
            {
                pricelist = JsonConvert.DeserializeObject<PriceList[]>(
                    JsonResult["pricelist"].ToString());
            }
        }
    }

    public class PriceList
    {
        /// <summary>
        /// Kept as text, so no numeric conversion happens here.
        /// </summary>
        public string price = "";
        public string name = "";
        public string id = "";
    }
}
