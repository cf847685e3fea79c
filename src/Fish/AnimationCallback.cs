/*
 * Lets animation events on a character run code chosen at runtime. Each of five numbered slots
 * holds one delegate, set by its SetCallbackN method. The matching parameterless
 * OnAnimationCallbackN method invokes that slot if it is filled.
 */
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// 动画回调，挂在角色上
    /// </summary>
    public class AnimationCallback : MonoBehaviour
    {
        public delegate void Callback();

        /// <summary>
        /// Each slot holds at most one delegate. Setting it again replaces the previous one, and
        /// setting null makes the matching event do nothing.
        /// </summary>
        private Callback cb1, cb2, cb3, cb4, cb5;

        public void SetCallback1(Callback cb)
        {
            this.cb1 = cb;
        }

        public void SetCallback2(Callback cb)
        {
            this.cb2 = cb;
        }

        public void SetCallback3(Callback cb)
        {
            this.cb3 = cb;
        }

        public void SetCallback4(Callback cb)
        {
            this.cb4 = cb;
        }

        public void SetCallback5(Callback cb)
        {
            this.cb5 = cb;
        }

        public void OnAnimationCallback1()
        {
            cb1?.Invoke();
        }

        public void OnAnimationCallback2()
        {
            cb2?.Invoke();
        }

        public void OnAnimationCallback3()
        {
            cb3?.Invoke();
        }

        public void OnAnimationCallback4()
        {
            cb4?.Invoke();
        }

        public void OnAnimationCallback5()
        {
            cb5?.Invoke();
        }
    }
}
