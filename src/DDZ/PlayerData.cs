/*
 * Data records read from JSON config. PlayerConfigDataMgr loads PlayerLocalPicConfigVo rows and
 * indexes picLocalPath by id.
 */
namespace DDZ
{
public class PlayerVo
{
    public int id { get; set; }
    public string name { get; set; }
    public string describe { get; set; }
    public int maxlv { get; set; }
    public int Uptype { get; set; }
    public int prop1Num0 { get; set; }
    public int prop2Num0 { get; set; }
    public int prop3Num0 { get; set; }
    public int prop4Num0 { get; set; }
    public int prop5Num0 { get; set; }
    public int prop6Num0 { get; set; }
    public int prop7Num0 { get; set; }
    public int prop1NumUP { get; set; }
    public int prop2NumUP { get; set; }
    public int prop3NumUP { get; set; }
    public int prop4NumUP { get; set; }
    public int prop5NumUP { get; set; }
    public int prop6NumUP { get; set; }
    public int prop7NumUP { get; set; }
    public int skillNum { get; set; }
}

public class PlayerLocalPicConfigVo
{
    public string name { get; set; }
    public string id { get; set; }
    /// <summary>
    /// Path relative to the atlas folder; GetLocalPicPath prefixes it with "UI/Atlas/" when the id
    /// is found.
    /// </summary>
    public string picLocalPath { get; set; }
}
}
