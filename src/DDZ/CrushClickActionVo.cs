/*
 * Click request parameters that UICrushMgr.SendReqClick fills with cell, count and the isLianxu
 * flag.
 */
namespace DDZ
{
    public class CrushClickActionVo : BaseSendActionVo
    {
        public int row { get; set; }
        public int column { get; set; }
        public int count { get; set; }
        public bool isLianxu { get; set; }
    }
}
