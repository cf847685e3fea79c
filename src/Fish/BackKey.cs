/*
 * Keeps a stack of back-key handlers in one persistent object created on first use. When Escape is
 * pressed, only the most recently registered handler runs, and it stays registered until
 * DelBackKey removes it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Fish
{
    public class BackKey : MonoBehaviour
    {
        public delegate void Callback();

        private Stack<Callback> _callbacks = new Stack<Callback>();

        private static BackKey _inst;

        /// <summary>
        /// Created lazily and kept across scene loads, so the static calls need no setup.
        /// </summary>
        private static BackKey inst
        {
            get
            {
                if (_inst == null)
                {
                    GameObject go = new GameObject("BackKey");
                    _inst = go.AddComponent<BackKey>();
                    DontDestroyOnLoad(go);
                }
                return _inst;
            }
        }

        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (inst._callbacks.Count > 0)
                {
                    Callback cb = inst._callbacks.Peek();
                    // Runs the handler if it is static or its target's string form is not "null";
                    // the handler is not popped here.
                    if (cb.Target == null || cb.Target.ToString()!="null") 
                        cb();
                }
            }
        }

        public static void RegisterBackKey(Callback cback)
        {
            // A handler already anywhere in the stack is not pushed again, so it keeps its old
            // position.
            if (!inst._callbacks.Contains(cback))
            {
                inst._callbacks.Push(cback);
            }
        }

        public static void DelBackKey(Callback cb)
        {
            if (inst._callbacks.Contains(cb))
            {
                // Removes cb wherever it stands; the others keep their order.
                inst._callbacks = new Stack<Callback>(inst._callbacks.Where(c => !c.Equals(cb)).Reverse());
            }
        }
    }
}
