// Stand-in for YooAsset.IDecryptionServices: how encrypted bundles are read.
using System.IO;

namespace YooAsset
{
    public interface IDecryptionServices
    {
        ulong LoadFromFileOffset(DecryptFileInfo fileInfo);
        byte[] LoadFromMemory(DecryptFileInfo fileInfo);
        Stream LoadFromStream(DecryptFileInfo fileInfo);
        uint GetManagedReadBufferSize();
    }
}
