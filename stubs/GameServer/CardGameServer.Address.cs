// Plain stand-in for the game server's prize coupons and delivery addresses (item "list_with_tabs",
// "checkItemExpires_withTabs", "exchange", dizhu "hfInfo", "getJDAddress"), a part of CardGameServer. Each player holds
// one PrizeCoupon, a coupon exchanged for goods sent to an address: the bag's coupon tab lists it and the match room
// shows it among its prizes (id 0 once it is gone). The address regions are AddressRegions: a province, its city and
// the city's county, with no towns. An exchange of the coupon the player holds takes it and keeps the address sent
// with it in the player's record; an exchange of one the player does not hold is refused (error, with the reason).
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        /// <summary>The prize coupon: (item id, kind id, name).</summary>
        public static readonly (long id, int kindId, string name) PrizeCoupon = (31, 13701, "prize coupon");

        /// <summary>The address regions: (province, city, county), each (name, id).</summary>
        public static readonly (string name, int id)[] AddressRegions = { ("Province", 11), ("City", 1101), ("County", 110101) };

        /// <summary>The address each player sent with an exchanged coupon, by user id.</summary>
        private readonly Dictionary<int, JsonObject> deliveryAddresses = new Dictionary<int, JsonObject>();

        private static bool IsAddressRequest(string cmd, string action)
            => (cmd == "item" && (action == "list_with_tabs" || action == "checkItemExpires_withTabs" || action == "exchange"))
               || (cmd == "dizhu" && (action == "hfInfo" || action == "getJDAddress"));

        private bool HoldsCoupon(int userId)
        {
            lock (deliveryAddresses) return !deliveryAddresses.ContainsKey(userId);
        }

        /// <summary>The bag's tabs (props, coupons, tickets, trial props) with the player's coupon.</summary>
        private JsonArray BagTabs(int userId) => new JsonArray(new[] { 1, 2, 3, 5 }.Select(tab => (JsonNode)new JsonObject
        {
            ["tab"] = tab,
            ["items"] = new JsonArray((tab == 2 && HoldsCoupon(userId) ? new[] { PrizeCoupon } : new (long, int, string)[0]).Select(c => (JsonNode)new JsonObject
            {
                ["id"] = c.Item1, ["kindId"] = c.Item2, ["catagoryId"] = 2, ["name"] = c.Item3, ["units"] = "", ["desc"] = "", ["pic"] = "", ["count"] = 1,
                ["actions"] = new JsonArray(new JsonObject { ["action"] = "exchange", ["name"] = "exchange", ["params"] = new JsonObject { ["needAddress"] = 1 } }),
            }).ToArray()),
        }).ToArray());

        private void AnswerAddress(string cmd, string action, JsonNode parameters, JsonObject result, int userId, Player player, List<JsonObject> replies)
        {
            var reply = new JsonObject { ["cmd"] = cmd, ["result"] = result };
            replies.Add(reply);
            switch (action)
            {
                case "list_with_tabs":
                    result["tabs"] = BagTabs(userId);
                    break;
                case "checkItemExpires_withTabs":
                    result["itemId"] = parameters?["itemId"]?.DeepClone();
                    result["expires"] = false;
                    result["tabs"] = BagTabs(userId);
                    break;
                case "hfInfo":
                    result["hfInfo"] = new JsonArray(new JsonObject
                    {
                        ["itemId"] = "item:" + PrizeCoupon.kindId, ["title"] = PrizeCoupon.name, ["desc"] = "", ["pic"] = "", ["id"] = HoldsCoupon(userId) ? PrizeCoupon.id : 0,
                    });
                    break;
                case "getJDAddress":
                    // A province asked gives its cities, a city its counties, a county (sent as townId) its towns (none).
                    int level = new[] { "provinceId", "cityId", "townId" }.Select((key, i) => ((int?)parameters?[key] ?? 0) > 0 ? i + 1 : 0).Max();
                    foreach (string key in new[] { "provinceId", "cityId", "townId" })
                        result[key] = parameters?[key]?.DeepClone() ?? 0;
                    var address = new JsonObject();
                    if (level < 3 && (level == 0 || (int?)parameters?[new[] { "provinceId", "cityId", "townId" }[level - 1]] == AddressRegions[level - 1].id))
                        address[AddressRegions[level].name] = AddressRegions[level].id;
                    result["address"] = address;
                    break;
                case "exchange":
                    if ((long?)parameters?["itemId"] != PrizeCoupon.id || !HoldsCoupon(userId))
                    {
                        reply.Remove("result");
                        reply["error"] = new JsonObject { ["code"] = 1, ["info"] = "no such coupon in the bag" };
                        break;
                    }
                    lock (deliveryAddresses) deliveryAddresses[userId] = parameters?["params"]?.DeepClone().AsObject() ?? new JsonObject();
                    result["code"] = 0;
                    result["itemId"] = PrizeCoupon.id;
                    break;
            }
        }
    }
}
