// Stand-in for YooAsset.AsyncOperationBase: an operation a coroutine can yield on. The stand-in's content is local
// (blank placeholders), so every operation has finished when it is handed out; an asynchronous load still hands its
// result on in the asset system's next update, so a coroutine that yields on it resumes a frame later.
using System.Collections;

namespace YooAsset
{
    public abstract class AsyncOperationBase : IEnumerator
    {
        public EOperationStatus Status { get; protected set; } = EOperationStatus.Succeed;
        public string Error { get; protected set; }
        public float Progress { get; protected set; } = 1f;
        public bool IsDone => Status == EOperationStatus.Succeed || Status == EOperationStatus.Failed;

        protected void Fail(string error)
        {
            Status = EOperationStatus.Failed;
            Error = error;
        }

        internal bool awaitsUpdate;

        bool IEnumerator.MoveNext()
        {
            if (!awaitsUpdate) return !IsDone;
            awaitsUpdate = false;
            return true;
        }
        void IEnumerator.Reset() { }
        object IEnumerator.Current => null;
    }
}
