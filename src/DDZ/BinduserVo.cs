/*
 * Holds the fields of a user-binding request as a BaseSendActionVo subclass; flags such as sex,
 * isCreate and reconnect are plain ints that read as zero when not set.
 */
namespace DDZ
{
    public class BinduserVo : BaseSendActionVo
    {
        public string name { get; set; }
        public int sex { get; set; }
        public int isCreate { get; set; }
        public string snsId { get; set; }
        public string purl { get; set; }
        public string authorCode { get; set; }
        public int phonenumber { get; set; }
        public int reconnect{get;set;}
        public int payCount{get;set;}
    }
}
