/*
 * Record for one decoration picture entry; PlayerConfigDataMgr fills these from the
 * decorationpiclist JSON config.
 */
namespace DDZ
{
public class DecorationPicListVo
{
    public int kindId { get; set; }
    public string picName { get; set; }
    public string txtColor { get; set; }
    public int toScene { get; set; }
    public string sceneSmallPic { get; set; }
}
}
