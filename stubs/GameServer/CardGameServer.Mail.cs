// Plain stand-in for the game server's mail ("message"), a part of CardGameServer. It keeps each player's mailbox:
// a new player finds a welcome mail with chips attached (MailWelcomeChips) and a notice without attachment. The
// client's "private_update" is answered with the mailbox as a "list" reply; "receive" takes one mail's attachment
// (its chips go to the player's record, the mail stays received; a mail taken already or unknown is refused), then
// tells the client that the player's data changed (update_notify "udata"); "handle_all" takes every attachment left;
// "delete" takes the mail out of the list.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        public const int MailWelcomeChips = 2000;

        private readonly Dictionary<int, List<Mail>> mailboxes = new Dictionary<int, List<Mail>>();

        private class Mail
        {
            public int id;
            public string time, text;
            public long chips;
            public bool received, deleted;
        }

        /// <summary>Fills the reply to a "message" request and gives the reply's action.</summary>
        private string AnswerMail(string action, JsonNode parameters, JsonObject result, Player player, int userId)
        {
            List<Mail> mails;
            lock (mailboxes)
                if (!mailboxes.TryGetValue(userId, out mails))
                    mailboxes[userId] = mails = new List<Mail>
                    {
                        new Mail { id = 1, time = "2026-01-02 10:00:00", text = "Welcome#A gift of chips for your first table.", chips = MailWelcomeChips },
                        new Mail { id = 2, time = "2026-01-01 09:00:00", text = "Notice#The tables are open every day." },
                    };
            int msgid = (int?)parameters?["msgid"] ?? 0;
            Mail mail = mails.Find(m => m.id == msgid && !m.deleted);
            switch (action)
            {
                case "private_update":
                    result["msgs"] = new JsonArray(mails.Where(m => !m.deleted).Select(m => (JsonNode)new JsonObject
                    {
                        ["id"] = m.id, ["time"] = m.time, ["text"] = m.text, ["from"] = "system", ["received"] = m.received ? 1 : 0,
                        ["attachment"] = m.chips == 0 ? null : new JsonObject { ["typeid"] = "item", ["assets"] = ChipAssets(m.chips) },
                    }).ToArray());
                    return "list";
                case "receive":
                case "handle_all":
                    List<Mail> taken = action == "receive" ? new List<Mail>() : mails.Where(m => m.chips > 0 && !m.received && !m.deleted).ToList();
                    if (action == "receive" && mail != null && mail.chips > 0 && !mail.received)
                        taken.Add(mail);
                    long chips = taken.Sum(m => m.chips);
                    taken.ForEach(m => m.received = true);
                    player.chip += chips;
                    result["msgid"] = msgid;
                    result["result"] = taken.Count > 0;
                    result["received_attachment"] = ChipAssets(chips);
                    if (taken.Count > 0)
                        Push("update_notify", new JsonObject { ["userId"] = userId, ["changes"] = new JsonArray("udata") });
                    return action;
                case "delete":
                    if (mail != null) mail.deleted = true;
                    result["msgid"] = msgid;
                    return action;
            }
            return action;
        }

        private static JsonArray ChipAssets(long chips)
            => chips == 0 ? new JsonArray() : new JsonArray(new JsonObject { ["itemId"] = "user:chip", ["count"] = chips, ["itemName"] = "chips", ["itemPic"] = "" });
    }
}
