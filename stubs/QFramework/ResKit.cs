// Stand-in for QFramework's ResKit entry: there is no bundle manifest to read, so starting it is done at once.
using System.Collections;

namespace QFramework
{
    public static class ResKit
    {
        public static void Init() { }

        public static IEnumerator InitAsync() { yield break; }
    }
}
