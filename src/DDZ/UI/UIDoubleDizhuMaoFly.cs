/*
 * Shows a cat effect that flies to one or two target transforms and then stays there as an idle
 * effect. Awake finds the "Fx" child and loads templates into movePref and endPref, either by
 * reusing matching children of Fx or through ResourceMgr.LoadEff. The ReLoadAllEffect event
 * destroys and reloads these templates. The Play methods start coroutines that wait for both
 * templates, spawn a mover, tween it onto the target and replace it with an idle copy, while the
 * SetDizhumaoShow methods place idle copies at once. Spawned copies are kept in fields so that
 * Reset and ClearnEndGo can destroy them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using EvmeTia;
using UnityEngine;

namespace DDZ.UI
{
    /// <summary>
    /// No flight can start until both movePref and endPref are non-null; the coroutines check every
    /// frame and do nothing else until both exist.
    /// </summary>
    public class UIDoubleDizhuMaoFly : MonoBehaviour
    {
        #region 变量
        private Transform parent; //特效所在的父节点
        private Transform endPos; //终点的坐标点
        private Transform endPos1; //终点1的坐标点
        private Transform endPos2; //终点2的坐标点
        private Transform endDarkPos; //终点暗变化牌的坐标点

        /// <summary>
        /// 动画预设
        /// </summary>
        private GameObject movePref;
        /// <summary>
        /// Idle template, kept as an inactive child of Fx named DoubleDizhumao_Idle; every idle
        /// copy is instantiated from it.
        /// </summary>
        private GameObject endPref;
        private GameObject moveDarkPref;
        private GameObject endDarkPref;

        /// <summary>
        /// 实例化 根据预设创建GO
        /// </summary>

        private GameObject moveGo;
        /// <summary>
        /// Idle copy for the single-target path; each new show destroys the previous one first, so
        /// repeated shows replace it rather than stack copies.
        /// </summary>
        private GameObject endGo;
        private GameObject moveDarkGo;
        private GameObject endDarkGo;

        private GameObject moveGo1;
        private GameObject moveGo2;
        private GameObject endGo1;
        private GameObject endGo2;

        /// <summary>
        /// Seconds a newly spawned mover waits before its tween starts; with the 0.5 s tween, a
        /// flight ends about 1.23 s after the spawn.
        /// </summary>
        private const float DIZHUMAO_DELAY_TIME = 0.73333335f;
        private const float DIZHUMAO_MOVE_TIME = 0.5f;
        /// <summary>
        /// Exact child names used to recognise templates already under Fx, and the names given to
        /// newly loaded ones.
        /// </summary>
        private const string dizhumaoAppear = "Dizhumao_Appear";
        private const string dizhumaoIdle = "DoubleDizhumao_Idle";

        #endregion

        #region 生命周期

        private void Awake()
        {
            // Fx must be found before Init, because PreLoadOneEffect scans this transform's
            // children.
            parent = transform.Find("Fx");
            Init();
        }

        private void OnEnable()
        {
            // Listening only while enabled keeps a disabled instance from reloading its templates
            // on the ReLoadAllEffect event.
            OnAddListener();
        }

        private void OnDisable()
        {
            OnRemoveListener();
        }

        private void OnAddListener()
        {
            EventCenter.Instance.Register(EventCommonID.ReLoadAllEffect,
                ReLoadAllEffect);
        }

        private void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(EventCommonID.ReLoadAllEffect,
                ReLoadAllEffect);
        }

        #endregion

        #region 预加载

        /// <summary>
        /// 清理地主猫
        /// </summary>
        void clearDizhumao()
        {
            if (movePref != null)
            {
                // DestroyImmediate removes the template from Fx at once; a deferred Destroy would
                // leave the child in place for the scan that ReLoadAllEffect runs next, and that
                // scan would reuse it by name.
                DestroyImmediate(movePref);
                movePref = null;
            }

            if (endPref != null)
            {
                DestroyImmediate(endPref);
                endPref = null;
            }
        }

        /// <summary>
        /// 重新加载所有特效
        /// </summary>
        void ReLoadAllEffect()
        {
            clearDizhumao();
            LoadDizhumao();
        }

        /// <summary>
        /// 优化预加载资源
        /// </summary>
        /// <param name="path"></param>
        void PreLoadOneEffect(string path)
        {
            // A child is reused only when the requested path contains its name and that name is
            // exactly one of the two template names; the first such match fills one slot and ends
            // the call without loading anything.
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform item = parent.GetChild(i);
                string gName = item.gameObject.name;
                if (path.Contains(gName))
                {
                    if (string.Equals(dizhumaoAppear, gName))
                    {
                        this.movePref = item.gameObject;
                        return;
                    }
                    else if (string.Equals(dizhumaoIdle, gName))
                    {
                        this.endPref = item.gameObject;
                        return;
                    }
                }
            }
            // Reached only when no child matched. The callback instantiates the asset under Fx,
            // keeps it inactive as a template and chooses the slot by which template name appears
            // in the path; a null asset leaves both slots unchanged.
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(path, (go) =>
            {
                if (go != null)
                {
                    GameObject item = Instantiate(go, this.transform.Find("Fx"));
                    item.SetActiveEx(false);
                    GameCommon.ColorDebug("devuser say load:" + path);
                    if (path.Contains(dizhumaoAppear))
                    {
                        //移动动画 (0,220,0)
                        item.transform.localPosition = new Vector3(0, 220, 0);
                        item.name = dizhumaoAppear;
                        this.movePref = item;
                        return;
                    }
                    else if (path.Contains(dizhumaoIdle))
                    {
                        //待机动画
                        item.transform.localPosition = Vector3.zero;
                        item.name = dizhumaoIdle;
                        this.endPref = item;
                        return;
                    }
                }
            });
        }

        #endregion

        #region 加载

        /// <summary>
        /// 初始化特效
        /// </summary>
        private void Init()
        {
            LoadDizhumao();
        }

        /// <summary>
        /// 加载地主猫
        /// </summary>
        private void LoadDizhumao()
        {
            this.PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName(
                "dizhumaoAppear", false));
        }
        #endregion
        #region 播放动效

        public void PlayDizhumaoFly(Transform _endPos, string playMode = null, int seatId = 0)
        {
            // endPos is a field that the coroutine reads only after its waits, so the target of
            // the most recent call is the one used.
            endPos = _endPos;
            // If the templates are not ready, loading is started and the show waits for them.
            if (movePref == null || endPref == null)
            {
                Init();
                StartCoroutine(DizhumaoAniShow(playMode, seatId));
                return;
            }
            StartCoroutine(DizhumaoAniShow(playMode, seatId));
        }

        public void PlayDizhumaoFly2(Transform _endPos1, Transform _endPos2)
        {
            endPos1 = _endPos1;
            endPos2 = _endPos2;
            if (movePref == null || endPref == null)
            {
                Init();
                StartCoroutine(DizhumaoAniShow2());
                return;
            }

            StartCoroutine(DizhumaoAniShow2());

        }

        /// <summary>
        /// Destroys the spawned copies but not the templates. The fields are not cleared; once
        /// Unity has finished destroying the objects they compare equal to null, and the later if
        /// (endGo) checks depend on that.
        /// </summary>
        public void Reset()
        {
            GameObject.Destroy(endGo);
            GameObject.Destroy(endGo1);
            GameObject.Destroy(endGo2);
            GameObject.Destroy(moveGo);
            GameObject.Destroy(moveGo1);
            GameObject.Destroy(moveGo2);
            GameObject.Destroy(endDarkGo);
            GameObject.Destroy(moveDarkGo);
        }

        IEnumerator DizhumaoAniShow(string playMode = null, int seatId = 0)
        {
            while (movePref == null || endPref == null)
            {
                yield return null;
            }
            moveGo = GameObject.Instantiate(movePref, transform);
            moveGo.SetActive(true);
            yield return new WaitForSeconds(DIZHUMAO_DELAY_TIME);
            // DOMove works in world space toward the target's position at the moment the tween is
            // built.
            Tween t1 = (moveGo.transform.DOMove(endPos.transform.position, DIZHUMAO_MOVE_TIME));

            t1.onComplete += () =>
            {
                // The value "normal4" skips the idle copy and sends SetPlayerIconCenter with
                // seatId instead; any other value, null included, shows the idle copy parented to
                // endPos. The mover is destroyed in both cases.
                if (playMode != "normal4")
                {
                    if (endGo)
                    {
                        GameObject.Destroy(endGo);
                        endGo = null;
                    }
                    endGo = GameObject.Instantiate(endPref, endPos);
                    endGo.SetActive(true);
                }
                else if (playMode == "normal4")
                {
                    EventCenter.Instance.SendEvent(TableCommonEvent.SetPlayerIconCenter, seatId);
                }
                GameObject.Destroy(moveGo);
            };
        }

        /// <summary>
        /// Removes only the single-target idle copy; the two-target copies stay until Reset or the
        /// next two-target show.
        /// </summary>
        public void ClearnEndGo()
        {
            if (endGo)
            {
                GameObject.Destroy(endGo);
                endGo = null;
            }
        }

        /// <summary>
        /// The second mover spawns only after the first mover's delay, so the flights are
        /// staggered: after the coroutine resumes, tween 1 runs from 0.73 to 1.23 s and tween 2
        /// from 1.47 to 1.97 s.
        /// </summary>
        IEnumerator DizhumaoAniShow2()
        {
            while (movePref == null || endPref == null)
            {
                yield return null;
            }
            moveGo1 = GameObject.Instantiate(movePref, transform);
            moveGo1.SetActive(true);
            yield return new WaitForSeconds(DIZHUMAO_DELAY_TIME);
            Tween t1 = (moveGo1.transform.DOMove(endPos1.transform.position, DIZHUMAO_MOVE_TIME));

            t1.onComplete += () =>
            {
                if (endGo1)
                {
                    GameObject.Destroy(endGo1);
                    endGo1 = null;
                }
                endGo1 = GameObject.Instantiate(endPref, endPos1);
                // The local position is reset to zero so the copy sits on endPos1 whatever offset
                // the template carries.
                endGo1.transform.localPosition = Vector3.zero;
                endGo1.SetActive(true);
                GameObject.Destroy(moveGo1);

            };

            moveGo2 = GameObject.Instantiate(movePref, transform);
            moveGo2.SetActive(true);
            yield return new WaitForSeconds(DIZHUMAO_DELAY_TIME);
            Tween t2 = (moveGo2.transform.DOMove(endPos2.transform.position, DIZHUMAO_MOVE_TIME));
            t2.onComplete += () =>
            {
                if (endGo2)
                {
                    GameObject.Destroy(endGo2);
                    endGo2 = null;
                }
                endGo2 = GameObject.Instantiate(endPref, endPos2);
                endGo2.transform.localPosition = Vector3.zero;
                endGo2.SetActive(true);
                GameObject.Destroy(moveGo2);

            };
        }


        /// <summary>
        /// Places the idle copy at once, with no flight. The old copy is destroyed before endPref
        /// is checked, so if endPref is still null after Init the call only clears the display, and
        /// no later show is scheduled.
        /// </summary>
        public void SetDizhumaoShow(Transform _endPos)
        {
            endPos = _endPos;
            if (movePref == null || endPref == null)
            {
                Init();
            }
            if (endGo)
            {
                GameObject.Destroy(endGo);
                endGo = null;
            }

            if (endPref == null)
            {
                return;
            }
            endGo = GameObject.Instantiate(endPref, endPos);
            endGo.transform.localPosition = Vector3.zero;
            endGo.SetActive(true);
        }

        /// <summary>
        /// Works like SetDizhumaoShow for both targets: both old copies are removed first, and both
        /// new ones are created only if endPref exists.
        /// </summary>
        public void SetDizhumaoShow2(Transform _endPos1, Transform _endPos2)
        {
            endPos1 = _endPos1;
            endPos2 = _endPos2;
            if (movePref == null || endPref == null)
            {
                Init();
            }


            if (endGo1)
            {
                GameObject.Destroy(endGo1);
                endGo1 = null;
            }
            if (endGo2)
            {
                GameObject.Destroy(endGo2);
                endGo2 = null;
            }
            if (endPref == null)
            {
                return;
            }
            endGo1 = GameObject.Instantiate(endPref, endPos1);
            endGo1.transform.localPosition = Vector3.zero;
            endGo1.SetActive(true);
            endGo2 = GameObject.Instantiate(endPref, endPos2);
            endGo2.transform.localPosition = Vector3.zero;
            endGo2.SetActive(true);
        }
        #endregion
    }


}
