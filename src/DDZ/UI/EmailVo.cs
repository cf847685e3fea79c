/*
 * Data holders for in-game mail, with no behavior. EmailItemVo is one message, and its attachment,
 * an EmailAttachmentVo, lists EmailAssetVo items by id, count, picture and name. EmailDeleteVo and
 * EmailReceivedVo share the action, msgid, gameId, userId, typeid and result fields. The received
 * form adds a count and the list of granted assets, reusing EmailAssetVo.
 */
using System.Collections.Generic;

namespace DDZ.UI
{
    public class EmailDeleteVo
    {
        public string action { get; set; }
        public int msgid { get; set; }
        public int gameId { get; set; }
        public int userId { get; set; }
        public int typeid { get; set; }
        public bool result { get; set; }
    }

    public class EmailItemVo
    {
        public int gameid { get; set; }
        public string time { get; set; }
        public string text { get; set; }
        public EmailAttachmentVo attachment { get; set; }
        public int id { get; set; }
        public string from { get; set; }
    }

    public class EmailAssetVo
    {
        public string itemId { get; set; }
        public int count { get; set; }
        public string itemPic { get; set; }
        public string itemName { get; set; }
    }

    public class EmailAttachmentVo
    {
        /// <summary>
        /// Unlike the int typeid on the delete and received classes, this typeid is a string, so
        /// values cannot be compared across them without conversion.
        /// </summary>
        public string typeid { get; set; }
        public List<EmailAssetVo> assets { get; set; }
        public string eventid { get; set; }
        public int eventparam { get; set; }
    }

    public class EmailReceivedVo
    {
        public string action { get; set; }
        public int msgid { get; set; }
        public int gameId { get; set; }
        public int userId { get; set; }
        public int typeid { get; set; }
        public bool result { get; set; }
        public int count { get; set; }
        public List<EmailAssetVo> received_attachment { get; set; }
    }
}
