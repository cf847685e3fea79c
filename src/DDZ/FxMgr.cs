/*
 * Plays named effects with one pooled instance per name. The first request loads the effect
 * asynchronously and stores its loader in _dicFx, and later requests reuse that instance. A
 * request made while the instance is busy gets a clone that is destroyed on release. With a
 * positive duration a coroutine releases the effect after that many seconds; otherwise the caller
 * must call ReleaseFx.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DDZ
{
    public class FxMgr : MonoSingleton<FxMgr>
    {
        private Dictionary<string, FxLoader> _dicFx = new Dictionary<string, FxLoader>();

        private List<FxLoader> _listCopyPlayingFx = new List<FxLoader>(); // 含有拷贝体的特效列表

        private FxLoader InitFxLoader(string fxName, Transform fxTrans, FxLoader.ReleaseType releaseType)
        {
            FxLoader fxLoader = new FxLoader
            {
                isDestroy = releaseType == FxLoader.ReleaseType.Destroy,
                isUsing = false,
                transRoot = fxTrans,
            };

            return fxLoader;
        }

        public FxLoader CreateFx(string fxName, float duration, bool needlmh = true, FxLoader.FxLoaderHandler callbackFinish = null, object param = null)
        {
            // No effect is made while the app is in the background; callers get null.
            if (GameMgr.Instance.IsInBackground())
            {
                QDebug.Log(CATEGORY.LOGIC, " ------CreateFx IsInBackground fxName = " + fxName);
                return null;
            }
            FxLoader fxLoader;

            // transRoot stays null until the load callback runs, so a request during that time
            // takes the load path again and the later load replaces the dictionary entry.
            if (_dicFx.ContainsKey(fxName) && null != _dicFx[fxName].transRoot)
            {
                if (_dicFx[fxName].isUsing)
                {
                    // Pooled instance busy: clone it as a destroy-type loader so the pooled one
                    // keeps playing.
                    Transform fxTrans = UnityEngine.Object.Instantiate(_dicFx[fxName].transRoot);
                    fxLoader = InitFxLoader(fxName, fxTrans, FxLoader.ReleaseType.Destroy);
                    fxTrans.name = fxName + "(Copy)";
                    _listCopyPlayingFx.Add(fxLoader);
                }
                else
                {
                    fxLoader = _dicFx[fxName];
                }

                fxLoader.transRoot.gameObject.SetActive(true);
                fxLoader.isUsing = true;

                ReleaseFx(fxLoader, duration);
                // On this path the callback runs before CreateFx returns; on the load path it runs
                // later, once the effect exists.
                callbackFinish?.Invoke(fxLoader, param);
            }
            else
            {
                fxLoader = InitFxLoader(fxName, null, FxLoader.ReleaseType.Back2Pool);
                // Returned to the caller with a null transRoot until the load completes.
                fxLoader.isUsing = true;

                //绑定Fx Trans再加载特效
                ResourceMgr.Instance.LoadEff<GameObject>(fxName, delegate (GameObject go)
                {

                    // On a failed load the loader is neither stored nor released, and the callback
                    // never runs.
                    if (null == go)
                    {
                        QDebug.LogError("找不到特效，fxName = " + fxName);
                        return;
                    }

                    Transform fxTrans = UnityEngine.Object.Instantiate(go).transform;
                    fxTrans.gameObject.SetActive(true);
                    fxTrans.name = fxName + "(NEW)";

                    fxLoader.transRoot = fxTrans;
                    _dicFx[fxName] = fxLoader;

                    ReleaseFx(fxLoader, duration);
                    callbackFinish?.Invoke(fxLoader, param);
                }, needlmh, false, true);
            }
            return fxLoader;
        }

        public void ReleaseFx(FxLoader fx)
        {
            if (fx != null)
            {
                // Copies are destroyed here; pooled instances are only hidden and detached by
                // Reset.
                if (fx.isDestroy && null != fx.transRoot && null != fx.transRoot.gameObject)
                {
                    UnityEngine.Object.Destroy(fx.transRoot.gameObject);
                }

                fx.Reset();

                if (_listCopyPlayingFx.Contains(fx))
                {
                    _listCopyPlayingFx.Remove(fx);
                }
            }
        }

        private void ReleaseFx(FxLoader fx, float duration)
        {
            if (fx == null || duration <= 0)
            {
                return;
            }

            StartCoroutine(CoReleaseFx(fx, duration));
        }

        private IEnumerator CoReleaseFx(FxLoader fx, float duration)
        {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(duration);

            ReleaseFx(fx);
        }
    }
}
