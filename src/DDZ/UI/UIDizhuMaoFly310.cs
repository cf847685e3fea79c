/*
 * Spawns and animates hat effects on the table. Each flight instantiates a moving copy under this
 * object, waits DIZHUMAO_DELAY_TIME, tweens it with DOTween to a target transform over
 * DIZHUMAO_MOVE_TIME, and on completion swaps it for a resting copy parented to the target. The
 * two templates (movePref, endPref) are either reused from children of "Fx" whose names match, or
 * loaded asynchronously through ResourceMgr and kept inactive under Fx. Init also picks the
 * dark-variant templates by room type. Play methods defer through WaitDizhumaoLoaded while a
 * template is missing, and a theme-change event destroys and reloads the templates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using QFramework;
using Coffee.UIEffects;

namespace DDZ.UI
{
    /// <summary>
    /// 地主帽动画
    /// </summary>
    public class UIDizhuMaoFly310 : MonoBehaviour
    {
        /// <summary>
        /// Container "Fx" that holds the inactive templates; PreLoadOneEffect searches and fills
        /// it, so it must be set before Init runs.
        /// </summary>
        private Transform parent;
        /// <summary>
        /// Target of the single flight and of SetDizhumaoShow; the idle-template load callback also
        /// reads it to place a late resting hat.
        /// </summary>
        private Transform endPos;
        private Transform endPos1; // 地主位
        private Transform endPos2; // 底牌位
        /// <summary>
        /// Target of the dark-variant flight, kept apart from endPos so both hat kinds can be shown
        /// at once.
        /// </summary>
        private Transform endDarkPos;

        private GameObject movePref; //改新帽子prefab
        private GameObject endPref; //改新帽子prefab

        private GameObject moveDarkPref; //改新帽子prefab
        private GameObject endDarkPref; //改新帽子prefab

        /// <summary>
        /// Live instances spawned from the templates; Reset and the Set methods destroy these,
        /// never the templates themselves.
        /// </summary>
        private GameObject moveGo; //移动的帽子
        private GameObject endGo; //提牌的帽子
        private GameObject moveDarkGo; //移动的帽子
        private GameObject endDarkGo;

        private GameObject moveGo1; //移动的帽子1
        private GameObject moveGo2; //移动的帽子2
        private GameObject endGo1; //提牌的帽子1
        private GameObject endGo2; //提牌的帽子2

        /// <summary>
        /// Every flight waits this long before moving; in the two-hat flight the second hat waits
        /// it again, so its tween starts about 1.47 s after the call.
        /// </summary>
        private const float DIZHUMAO_DELAY_TIME = 0.73333335f; // 多个帽子时延迟移动的时间
        private const float DIZHUMAO_MOVE_TIME = 0.5f; // 帽子移动的时间
        /// <summary>
        /// Used both as the exact child names that mark a reusable template and as substrings
        /// matched against load paths.
        /// </summary>
        private const string dizhumaoAppear = "Dizhumao_Appear";
        private const string dizhumaoIdle = "Dizhumao_Idle";

        void Awake()
        {
            // Must run before Init, because Init's preload walks this container.
            parent = transform.Find("Fx");
            Init();
        }

        #region AddListener
        /// <summary>
        /// The theme listener is only registered while the object is enabled, so theme changes made
        /// while it is disabled leave the old templates in place.
        /// </summary>
        void OnEnable()
        {
            OnAddListener();
        }

        void OnDisable()
        {
            OnRemoveListener();
        }

        void OnAddListener()
        {
            EventCenter.Instance.Register(UIEventType.UI_CHANGE_TABLE_THEME, ReLoadAllEffect);
        }
        void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_CHANGE_TABLE_THEME, ReLoadAllEffect);
        }
        #endregion

        /// <summary>
        /// Clears first so the following preload cannot find the old templates by name and is
        /// forced to load the new theme's prefabs.
        /// </summary>
        void ReLoadAllEffect()
        {
            clearDizhumao();
            LoadDizhumao();
        }

        void clearDizhumao()
        {
            if (movePref != null)
            {
                // DestroyImmediate removes the template from Fx right away; a deferred Destroy
                // would leave it in the hierarchy for the search that ReLoadAllEffect runs next.
                GameObject.DestroyImmediate(movePref);
                movePref = null;
            }
            if (endPref != null)
            {
                GameObject.DestroyImmediate(endPref);
                endPref = null;
            }
        }

        /// <summary>
        /// Reuses an existing Fx child when its name both appears in the path and equals one of the
        /// two template names. For example, "dizhumao/Dizhumao_Appear.prefab" contains
        /// "Dizhumao_Appear", so that child becomes movePref. Otherwise it starts an asynchronous
        /// load.
        /// </summary>
        void PreLoadOneEffect(string path)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform child = parent.GetChild(i);
                string name = child.gameObject.name;
                if (path.Contains(name))
                {
                    if (string.Equals(dizhumaoAppear, name))
                    {
                        movePref = child.gameObject;
                        return;
                    }
                    else if (string.Equals(dizhumaoIdle, name))
                    {
                        endPref = child.gameObject;
                        return;
                    }
                }
            }
            // Asynchronous: until this callback runs, the template field stays null, which is what
            // WaitDizhumaoLoaded polls for.
            ResourceMgr.Instance.LoadEff<GameObject>(path, (GameObject go) =>
            {
                if (go != null)
                {
                    GameObject g = GameObject.Instantiate(go, transform.Find("Fx"));
                    // The template stays inactive; each spawned copy is activated on its own.
                    g.SetActiveEx(false);
                    GameCommon.ColorDebug("fenrovia say load:" + path);
                    if (path.Contains(dizhumaoAppear))
                    {
                        // The flying hat starts 220 units above Fx's origin, while the resting
                        // template sits at the origin.
                        g.transform.localPosition = new Vector3(0, 220, 0);
                        // Renaming to the exact template name lets later PreLoadOneEffect calls
                        // find and reuse this instance instead of loading again.
                        g.name = dizhumaoAppear;
                        movePref = g;
                    }
                    else if (path.Contains(dizhumaoIdle))
                    {
                        g.transform.localPosition = Vector3.zero;
                        g.name = dizhumaoIdle;
                        endPref = g;
                        // If a target was set before the idle template arrived and it already has
                        // children, the resting hat is placed now.
                        if (endPos != null && endPos.childCount > 0)
                        {
                            SetDizhumaoShow(endPos);
                        }
                    }
                }

            }, false, false, false);
        }

        /// <summary>
        /// Called again from the play and show methods whenever a template is missing. Found
        /// templates are reused by name, and the dark templates are looked up synchronously and
        /// stay null when their path is absent.
        /// </summary>
        void Init()
        {
            LoadDizhumao();
            if (MonoSingleton<RoomMgr>.Instance.isGanDengYanRoom(MonoSingleton<RoomMgr>.Instance.curRoomId)
                   || MonoSingleton<RoomMgr>.Instance.isGanDengYan_XLRoom(MonoSingleton<RoomMgr>.Instance.curRoomId))
            {
                moveDarkPref = transform.Find("Fx/DDZ_gandengyan20_Dizhumao_Appear")?.gameObject;
                endDarkPref = transform.Find("Fx/DDZ_gandengyan20_Dizhumao_Idle")?.gameObject;
                return;
            }
            else if (MonoSingleton<RoomMgr>.Instance.isQiwangwuersanRoom(MonoSingleton<RoomMgr>.Instance.curRoomId))
            {
                moveDarkPref = transform.Find("Fx/DDZ_gandengyan20_Dizhumao_Appear")?.gameObject;
                endDarkPref = transform.Find("Fx/DDZ_gandengyan20_Dizhumao_Idle")?.gameObject;
                return;
            }
            moveDarkPref = transform.Find("Fx/Dizhumao_An_Appear")?.gameObject;
            endDarkPref = transform.Find("Fx/Dizhumao_An_Idle")?.gameObject;
        }

        void LoadDizhumao()
        {
            PreLoadOneEffect("dizhumao/Dizhumao_Appear.prefab");
            PreLoadOneEffect("dizhumao/Dizhumao_Idle.prefab");
        }

        /// <summary>
        /// If a template is still missing, Init is run and the flight waits until the templates exist.
        /// </summary>
        public void PlayDizhumaoFly(Transform _endPos, string playMode = null, int seatId = 0)
        {
            // Stored before any waiting, so a deferred flight moves to the most recent target.
            endPos = _endPos;

            if (movePref == null || endPref == null)
            {
                Init();
                // WaitUntil has no timeout; the flight starts only once both templates are
                // non-null.
                StartCoroutine(WaitDizhumaoLoaded(DizhumaoAniShow(playMode, seatId)));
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
                StartCoroutine(WaitDizhumaoLoaded(DizhumaoAniShow2()));
                return;
            }
            StartCoroutine(DizhumaoAniShow2());
        }

        private IEnumerator WaitDizhumaoLoaded(IEnumerator next)
        {
            yield return new WaitUntil(() => movePref != null && endPref != null);
            // Nested with yield so this coroutine ends only when the flight coroutine ends.
            yield return StartCoroutine(next);
        }

        /// <summary>
        /// Destroys only spawned instances, not templates. Unity's overloaded null check makes the
        /// destroyed fields test false later, so the `if (endGo)` guards skip them.
        /// </summary>
        public void Reset()
        {
            Destroy(endGo);
            Destroy(endGo1);
            Destroy(endGo2);
            Destroy(moveGo);
            Destroy(moveGo1);
            Destroy(moveGo2);
            Destroy(endDarkGo);
            Destroy(moveDarkGo);
        }

        /// <summary>
        /// Shows one hat flight to endPos; the "normal4" mode sends the seat's tag event instead of
        /// leaving a resting hat.
        /// </summary>
        IEnumerator DizhumaoAniShow(string playMode = null, int seatId = 0)
        {
            moveGo = Instantiate(movePref, transform);
            moveGo.SetActive(true);

            yield return new WaitForSeconds(DIZHUMAO_DELAY_TIME);
            moveGo.transform.DOMove(endPos.transform.position, DIZHUMAO_MOVE_TIME).onComplete = () =>
            {
                if (playMode != "normal4")
                {
                    // Keeps at most one resting hat by removing the previous one before spawning
                    // the new one.
                    if (endGo)
                    {
                        Destroy(endGo);
                        endGo = null;
                    }

                    endGo = Instantiate(endPref, endPos);
                    endGo.SetActive(true);
                }
                else
                {
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_SHOW_PLAYER_DIZHU_TAG, seatId);
                }
                Destroy(moveGo);
            };
        }

        /// <summary>
        /// Removes only the single-flight resting hat; the pair and dark hats are untouched.
        /// </summary>
        public void ClearnEndGo()
        {
            if (endGo)
            {
                Destroy(endGo);
                endGo = null;
            }
        }

        /// <summary>
        /// Flies two hats one after another. Hat 1 spawns at t=0, moves at 0.733 and lands at about
        /// 1.233. Hat 2 spawns at 0.733, moves at about 1.467 and lands at about 1.967.
        /// </summary>
        IEnumerator DizhumaoAniShow2()
        {
            moveGo1 = Instantiate(movePref, transform);
            moveGo1.SetActive(true);

            yield return new WaitForSeconds(DIZHUMAO_DELAY_TIME);
            // 地主位特效
            moveGo1.transform.DOMove(endPos1.transform.position, DIZHUMAO_MOVE_TIME).onComplete = () =>
            {
                if (endGo1)
                {
                    Destroy(endGo1);
                    endGo1 = null;
                }

                endGo1 = Instantiate(endPref, endPos1);
                // Instantiate with a parent keeps the template's local offset; zeroing it centres
                // the hat on the anchor.
                endGo1.transform.localPosition = Vector3.zero;
                endGo1.SetActive(true);
                Destroy(moveGo1);
            };
            moveGo2 = Instantiate(movePref, transform);
            moveGo2.SetActive(true);
            yield return new WaitForSeconds(DIZHUMAO_DELAY_TIME);
            // 底牌位特效
            moveGo2.transform.DOMove(endPos2.transform.position, DIZHUMAO_MOVE_TIME).onComplete = () =>
            {
                if (endGo2)
                {
                    Destroy(endGo2);
                    endGo2 = null;
                }

                endGo2 = Instantiate(endPref, endPos2);
                endGo2.transform.localPosition = Vector3.zero;
                endGo2.SetActive(true);
                Destroy(moveGo2);
            };
        }

        /// <summary>
        /// Places the resting hat immediately with no flight. If the idle template is still
        /// loading, it returns without placing, and the load callback repeats the placement when
        /// endPos has children.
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
                Destroy(endGo);
                endGo = null;
            }      

            if (endPref == null)
            {
                return;
            }
            endGo = Instantiate(endPref, endPos);
            endGo.transform.localPosition = Vector3.zero;
            endGo.SetActive(true);
        }

        /// <summary>
        /// Pair version of SetDizhumaoShow; both anchors are cleared before the template check, so
        /// a missing template leaves both empty.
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
                Destroy(endGo1);
                endGo1 = null;
            }
            if (endGo2)
            {
                Destroy(endGo2);
                endGo2 = null;
            }

            if (endPref == null)
            {
                return;
            }
            endGo1 = Instantiate(endPref, endPos1);
            endGo1.transform.localPosition = Vector3.zero;
            endGo1.SetActive(true);
            endGo2 = Instantiate(endPref, endPos2);
            endGo2.transform.localPosition = Vector3.zero;
            endGo2.SetActive(true);
        }

        /// <summary>
        /// The dark templates come from synchronous Find calls inside Init, so the coroutine starts
        /// right away instead of going through WaitDizhumaoLoaded.
        /// </summary>
        public void PlayAnDizhumaoFly(Transform _endPos, int seatId = 0)
        {
            endDarkPos = _endPos;
            if (movePref == null || endPref == null)
            {
                Init();
                StartCoroutine(AnDizhumaoAniShow(seatId));
                return;
            }
            StartCoroutine(AnDizhumaoAniShow(seatId));
        }

        /// <summary>
        /// The dark hat spawns enlarged, at 2x or 1.5x in the rooms checked below, then shrinks to
        /// scale 1 over 0.5 s while it moves with OutQuad easing. For a template at scale 1 it goes
        /// 2 → 1.
        /// </summary>
        IEnumerator AnDizhumaoAniShow(int seatId = 0)
        {
            moveDarkGo = Instantiate(moveDarkPref, transform);
            moveDarkGo.SetActive(true);
            float scale = 2f;
            if (MonoSingleton<RoomMgr>.Instance.isGanDengYanRoom(MonoSingleton<RoomMgr>.Instance.curRoomId)
                    || MonoSingleton<RoomMgr>.Instance.isGanDengYan_XLRoom(MonoSingleton<RoomMgr>.Instance.curRoomId))
            {
                scale = 1.5f;
            }
            moveDarkGo.transform.localScale *= scale;
            yield return new WaitForSeconds(DIZHUMAO_DELAY_TIME);
            // DOScale(1) sets an absolute uniform scale of 1, not a return to the template's
            // scale.
            moveDarkGo.transform.DOScale(1, 0.5f);
            moveDarkGo.transform.DOMove(endDarkPos.transform.position, DIZHUMAO_MOVE_TIME).SetEase(Ease.OutQuad).onComplete = () =>
            {
                // Only places a resting hat if the target is still empty, so repeated flights to
                // the same seat do not stack.
                if (endDarkPos.childCount < 1)
                {
                    endDarkGo = Instantiate(endDarkPref, endDarkPos);
                    endDarkGo.SetActive(true);
                }
                Destroy(moveDarkGo);
            };
        }

        /// <summary>
        /// If a dark resting hat still exists, it returns early and leaves that hat where it is,
        /// even when _endPos differs.
        /// </summary>
        public void SetAnDizhumaoShow(Transform _endPos)
        {
            endDarkPos = _endPos;

            if (moveDarkPref == null || endDarkPref == null)
            {
                Init();
            }
            if (endDarkGo != null)
            {
                return;
            }

            endDarkGo = Instantiate(endDarkPref, endDarkPos);
            endDarkGo.SetActive(true);
        }
    }
}
