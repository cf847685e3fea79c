/*
 * Implements YooAsset's IRemoteServices by joining a fixed main or fallback base URL with the
 * requested file name.
 */
using YooAsset;

namespace DDZ.IN
{
    public class HostRemoteServices : IRemoteServices
    {
        readonly string _mainURL;
        readonly string _fallbackURL;

        public HostRemoteServices(string mainURL, string fallbackURL)
        {
            _mainURL = mainURL;
            _fallbackURL = fallbackURL;
        }

        public string GetRemoteMainURL(string fileName)
        {
            // The base is used as given, so a base that already ends in '/' yields a double slash
            // before the file name.
            return _mainURL + "/" + fileName;
        }

        public string GetRemoteFallbackURL(string fileName)
        {
            return _fallbackURL + "/" + fileName;
        }
    }
}
