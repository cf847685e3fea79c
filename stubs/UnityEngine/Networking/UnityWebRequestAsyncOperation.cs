// Stand-in for UnityEngine.Networking.UnityWebRequestAsyncOperation: finishes when its request has its response.
namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation(UnityWebRequest request) : base(true) { webRequest = request; }
        public UnityWebRequest webRequest { get; }
        internal override float Progress => webRequest.isDone ? 1f : webRequest.downloadProgress;
        internal void Done()
        {
            Engine.NextFrame(webRequest.MarkDone);
            FinishOnNextFrame();
        }
    }
}
