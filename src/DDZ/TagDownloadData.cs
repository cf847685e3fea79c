/*
 * A plain data holder with four public fields and no behaviour.
 */
namespace DDZ
{
  public class TagDownloadData
  {
    public string TagName;
    public float Percent;
    public float LeftMB;
    public bool isSuccess;
  }
}
