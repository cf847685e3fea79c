/*
 * A singleton that collects asset names during init; InitAsync queues them on one ResLoader and
 * yields until the loader's asynchronous callback fires. The list is filled from an empty array
 * here, so the wait covers a load of no assets.
 */
using System.Collections;
using System.Collections.Generic;
using QFramework;
using UnityEngine;

namespace Core
{
    public class PreloadAssets : Singleton<PreloadAssets>
    {
        List<string> _preloadAssets = new List<string>();
        
        ResLoader _resLoader = ResLoader.Allocate();
        PreloadAssets()
        {
        }

        public override void OnSingletonInit()
        {
            _preloadAssets.AddRange(new string[0]);
            base.OnSingletonInit();
        }
        
        public override IEnumerator InitAsync()
        {
            _resLoader.Add2Load(_preloadAssets);
            bool loadFinish = false;
            _resLoader.LoadAsync(() => { loadFinish = true; });
            // The coroutine ends only after LoadAsync invokes its completion callback and sets
            // loadFinish.
            yield return new WaitUntil(() => loadFinish);
        }
    }
}
