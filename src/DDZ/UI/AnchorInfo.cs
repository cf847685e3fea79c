/*
 * Holds one exchange code; CanjuLiveMgr keeps it as CurAnchorInfo.
 */
namespace DDZ.UI
{
    public class AnchorInfo
    {
        public string exchangeCode { get; set; }
    }
}
