/*
 * Types the result as Table3DSettingRes: a tip and a status wrapped around a Table3DSettingInfo of
 * three int settings, held under the name qixing3DSetting.
 */
namespace DDZ
{
	public class Table3DSettingPackage : BaseNetReadPackage
    {
        public Table3DSettingRes result { get; set; }
    }

	public class Table3DSettingRes
    {
        public string tip { get; set; }
        public int status { get; set; }
        public Table3DSettingInfo qixing3DSetting { get; set; }
    }

	public class Table3DSettingInfo
    {
        public int cardBao { get; set; }
        public int cardSize { get; set; }
        public int table { get; set; }
    }
}
