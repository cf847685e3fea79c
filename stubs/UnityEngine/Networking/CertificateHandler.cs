// Stand-in for UnityEngine.Networking.CertificateHandler: the certificate check a request may carry.
namespace UnityEngine.Networking
{
    public class CertificateHandler : System.IDisposable
    {
        protected virtual bool ValidateCertificate(byte[] certificateData) => false;
        public void Dispose() { }
    }
}
