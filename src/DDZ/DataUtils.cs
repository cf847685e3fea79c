using System.Text;

namespace DDZ
{
    /// <summary>
    /// Conversions of downloaded data.
    /// </summary>
    public static class DataUtils
    {
        /// <summary>Reads a downloaded body as UTF-8 text.</summary>
        public static string BytesToString(byte[] bytes)
        {
            return bytes == null ? null : Encoding.UTF8.GetString(bytes);
        }
    }
}
