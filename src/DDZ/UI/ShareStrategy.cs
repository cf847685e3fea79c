/*
 * One share strategy: a shareOrVideo string with integer start and stop values.
 */
namespace DDZ.UI
{
    public class ShareStrategy
    {
        public string shareOrVideo { get; set; }
        public int start { get; set; }
        public int stop { get; set; }
    }
}
