/*
 * Types the result as a user id and a module string, plus a TableSettingData that holds a theme
 * string and accept and share ints, which default to 0.
 */
namespace DDZ
{

	public class TableSettingPackage : BaseNetReadPackage
    {
        public TableSettingResult result { get; set; }
    }

	public class TableSettingResult
    {
        public int userId { get; set; }
        public string module { get; set; }
        public TableSettingData data { get; set; }
    }

	public class TableSettingData
    {
        public string theme { get; set; }
        public int accept { get; set; }
        public int share { get; set; }
    }
}
