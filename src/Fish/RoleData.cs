using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The signed-in user and the game roles related to the account, as the SDK's role list
    /// answers them; privacyChecked records whether the player agreed to the privacy terms.
    /// </summary>
    public class RoleData
    {
        public class RoleInfo
        {
            public long userId;
            public string name;
            public DateTime createTime;
        }

        public static RoleData inst = new RoleData();
        public static long userId;
        public static bool privacyChecked;

        public readonly List<RoleInfo> roles = new List<RoleInfo>();

        /// <summary>
        /// Reads the role list answer: result.roles, each with its userId and name. The list is
        /// replaced; an answer without roles leaves it empty.
        /// </summary>
        public void Parse(string response, DateTime createTime)
        {
            roles.Clear();
            var result = JObject.Parse(response)["result"] as JObject;
            if (!(result?["roles"] is JArray list))
                return;
            foreach (var item in list)
            {
                roles.Add(new RoleInfo
                {
                    userId = (long?)item["userId"] ?? 0,
                    name = (string)item["name"],
                    createTime = createTime,
                });
            }
        }
    }
}
