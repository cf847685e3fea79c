/*
 * Mirrors UpdateConfig's fields with the same resource root, and its static strings start empty
 * and are shared process-wide.
 */
namespace DDZ
{
    public class VerDataConfig
    {
        public const string SERVER_RESOURCE_URL = "https://resources.example/ddz/fuhao/";

        public static string AppVersion = "";
        public static string APP_DOWNLOAD_URL = "";
        public static string Title = "";
        public static string Desc = "";
        public static string RESOURCE_URL = "";
    }
}
