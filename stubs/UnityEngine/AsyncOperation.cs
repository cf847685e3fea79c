// Stand-in for UnityEngine.AsyncOperation: finishes on a later frame, then calls completed.
using System;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        Action<AsyncOperation> completedHandlers;
        Action onDone;
        public bool isDone { get; private set; }
        public int priority { get; set; }
        public bool allowSceneActivation { get; set; } = true;

        public event Action<AsyncOperation> completed
        {
            add { if (isDone) value(this); else completedHandlers += value; }
            remove { completedHandlers -= value; }
        }

        public AsyncOperation() { Engine.NextFrame(Finish); }
        internal AsyncOperation(Action onDone) : this() { this.onDone = onDone; }
        /// <summary>An operation that finishes when its owner calls Finish (a web request, a download).</summary>
        internal AsyncOperation(bool finishedByOwner) { }
        internal virtual float Progress => isDone ? 1f : 0f;

        internal void FinishOnNextFrame() => Engine.NextFrame(Finish);

        void Finish()
        {
            if (!allowSceneActivation) { Engine.NextFrame(Finish); return; }
            onDone?.Invoke();
            isDone = true;
            completedHandlers?.Invoke(this);
        }
    }
}
