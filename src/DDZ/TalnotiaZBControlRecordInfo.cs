/*
 * One record row: id, name, level as text, an integer game result and a long delta.
 */
namespace DDZ
{
    public class TalnotiaZBControlRecordInfo
    {
        public int id { get; set; }
        public string name { get; set; }
        public string level { get; set; }
        public int gameResult { get; set; }
        public long delta { get; set; }
    }
}
