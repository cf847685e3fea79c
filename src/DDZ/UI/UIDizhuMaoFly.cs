/*
 * Flies the Dizhumao effect from this object to one or two target transforms, then leaves a
 * resting clone parented under each target; a separate dark pair does the same for a single dark
 * target. The appear and idle templates are found among the children of the Fx child, or else
 * loaded asynchronously through ResourceMgr. The dark templates are found only by path under Fx,
 * and the path depends on room type. Play calls start coroutines that wait for the templates,
 * pause, and tween a moving clone with DOTween. The tween's completion callback swaps the moving
 * clone for a resting one. While enabled, a theme-load event drops the two main templates and
 * loads them again.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

namespace DDZ.UI
{
    public class UIDizhuMaoFly : MonoBehaviour
    {
            /// <summary>
            /// Set in Awake before Init runs, because PreLoadOneEffect walks this object's children
            /// looking for a template to reuse.
            /// </summary>
            Transform parent;
            /// <summary>
            /// Targets stored by the latest play or show call. The coroutines' tween callbacks and
            /// PreLoadOneEffect's load callback read these fields when they run, not when the call
            /// was made.
            /// </summary>
            Transform endPos;
            Transform endPos1;
            Transform endPos2;
            Transform endDarkPos;
            /// <summary>
            /// Templates that are only cloned. movePref and endPref come from PreLoadOneEffect, and
            /// the dark pair comes from Init.
            /// </summary>
            GameObject movePref;
            GameObject endPref;
            GameObject moveDarkPref;
            GameObject endDarkPref;
    
            /// <summary>
            /// Live clones. Each new play or show call overwrites these references, so Reset and
            /// the replace steps act on whatever each field holds at that moment.
            /// </summary>
            GameObject moveGo;
            GameObject endGo;
            GameObject moveDarkGo;
            GameObject endDarkGo;
            GameObject moveGo1;
            GameObject moveGo2;
            GameObject endGo1;
            GameObject endGo2;
        
        
            /// <summary>
            /// Besides the pause before the flight, this also sets the duration of the scale-back
            /// in DizhumaoAniShow. A 1.5x clone therefore shrinks over 0.733 s while its 0.5 s move
            /// has already ended.
            /// </summary>
            private const float DIZHUMAO_DELAY_TIME = 0.73333335f;  //运动延迟时间
            private const float DIZHUMAO_MOVE_TIME = 0.5f;  //运动时间
            /// <summary>
            /// A found Fx child is reused only if its name equals one of these exactly. Loaded
            /// clones are renamed to them so that the next search finds them.
            /// </summary>
            private const string dizhumaoAppear = "Dizhumao_Appear";
            private const string dizhumaoIdle = "Dizhumao_Idle";
            void Awake() {
                parent = transform.Find("Fx");
                Init();
            }
    
            /// <summary>
            /// Listening only while enabled means a theme change made while disabled is not seen,
            /// and the old templates stay in use.
            /// </summary>
            void OnEnable()
            {
                OnAddListener();
            }
            void OnDisable()
            {
                OnRemoveListener();
            }

            private void OnAddListener()
            {
                EventCenter.Instance.Register(EventCenter.EventNone.LoadThemePiece, ReLoadAllEffect);
            }

            private void OnRemoveListener()
            {
                EventCenter.Instance.Unregister(EventCenter.EventNone.LoadThemePiece, ReLoadAllEffect);
            }

            /// <summary>
            /// Clearing first nulls the templates, so coroutines started while the new load is
            /// pending wait for the new theme's objects instead of cloning old ones.
            /// </summary>
            void ReLoadAllEffect()
            {
                clearDizhumao();
                LoadDizhumao();
            }
            
            /// <summary>
            /// 清空地主闪特效信息
            /// </summary>
            private void clearDizhumao()
            {
            // DestroyImmediate removes the template from Fx at once, so the next PreLoadOneEffect
            // search cannot find the old child by name and reuse it. The dark templates are not
            // touched here.
            if (movePref != null)
            {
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
            /// 预加载一个特效
            /// </summary>
            /// <param name="path"></param>
            private void PreLoadOneEffect(string path)
            {
                // A child matches when its name is a substring of path and also equals one of the
                // two fixed names. For example, with a path containing "Dizhumao_Idle", a child
                // named Dizhumao_Idle becomes endPref and nothing is loaded.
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
                        }else if (string.Equals(dizhumaoIdle, name))
                        {
                            endPref = child.gameObject;
                            return;
                        }
                    }
                }
                // No match was found, so the template stays null until this callback runs. A null
                // result assigns nothing.
                ResourceMgr.Instance.LoadEff<GameObject>(path, (GameObject go) =>
                {
                    if (go != null)
                    {
                        // The clone goes under Fx inactive, so it serves only as a template.
                        GameObject obj = GameObject.Instantiate(go, this.transform.Find("Fx"));
                        obj.SetActiveEx(false);
                        
                        GameCommon.ColorDebug("devuser say load:"+path);
                        // Appear is tested before Idle, so a path containing both names becomes
                        // the move template.
                        if (path.Contains(dizhumaoAppear))
                        {
                            // Clones made from this template under another parent keep this local
                            // offset, so flights start 220 units above that parent's origin.
                            obj.transform.localPosition = new Vector3(0, 220, 0);
                            obj.name = dizhumaoAppear;
                            movePref = obj;
                        } else if (path.Contains(dizhumaoIdle))
                        {
                            obj.transform.localPosition = Vector3.zero;
                            obj.name = dizhumaoIdle;
                            endPref = obj;
                            // When the idle template arrives after a target with children was
                            // already set, the resting clone is shown there straight away.
                            if (endPos != null && endPos.childCount > 0)
                            {
                                SetDizhumaoShow(endPos);
                            }
                        }
                    }
                }, false, false, false);
            
            }
        
        /// <summary>
        /// Loads the two main templates, then picks the dark pair by room type. Both of the first
        /// two room checks pick the same paths. A path that is not found leaves the dark template
        /// null through ?.
        /// </summary>
        private void Init() {
            LoadDizhumao();
            if (RoomMgr.Instance.isGanDengYanRoom(RoomMgr.Instance.curRoomId)||RoomMgr.Instance.isGanDengYan_XLRoom(RoomMgr.Instance.curRoomId)) {
                moveDarkPref = transform.Find("Fx/DDZ_gandengyan20_Dizhumao_Appear")?.gameObject;
                endDarkPref = transform.Find("Fx/DDZ_gandengyan20_Dizhumao_Idle")?.gameObject;
            }
            else if (RoomMgr.Instance.isQiwangwuersanRoom(RoomMgr.Instance.curRoomId))
            {
                moveDarkPref = transform.Find("Fx/DDZ_gandengyan20_Dizhumao_Appear")?.gameObject;
                endDarkPref = transform.Find("Fx/DDZ_gandengyan20_Dizhumao_Idle")?.gameObject;
            } else {
                moveDarkPref = transform.Find("Fx/Dizhumao_An_Appear")?.gameObject;
                endDarkPref = transform.Find("Fx/Dizhumao_An_Idle")?.gameObject;
            }
        }
        
        /// <summary>
        /// Loading may finish later, so either template can still be null when this returns.
        /// </summary>
        private void LoadDizhumao() {
            PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("dizhumaoAppear",false));
            PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("dizhumaoIdle",false));
        }
        /// <summary>
        /// endPos is stored as a field that the coroutine's tween callback reads. A second call
        /// made before an earlier flight ends changes where that earlier flight's resting clone is
        /// placed.
        /// </summary>
        public void PlayDizhumaoFly(Transform _endPos, string playMode = null, int seatId = 0, bool isBig = false)
        {
            endPos = _endPos;
            // With a template still missing, this calls Init once; the coroutine then waits until
            // both templates have loaded.
            if (movePref == null || endPref == null)
            {
                Init();
                StartCoroutine(DizhumaoAniShow(playMode, seatId, isBig));
                return;
            }
            StartCoroutine(DizhumaoAniShow(playMode, seatId,isBig));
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

        #region 地主
        /// <summary>
        /// Destroy is deferred to the end of the frame. Afterwards the fields still hold destroyed
        /// objects, which Unity's overloaded null and bool checks elsewhere treat as absent.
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
        IEnumerator DizhumaoAniShow(string playMode = null, int seatId = 0,bool isBig=false)
        {
            while (movePref == null || endPref == null)
            {
                yield return null;
            }
            // The clone is parented to this transform, not to Fx, and keeps the template's local
            // offset.
            moveGo = GameObject.Instantiate(movePref,transform);
            if (isBig)
            {
                // A big clone starts at 1.5x and is scaled back to 1 by the DOScale after the
                // pause.
                moveGo.transform.localScale = Vector3.one * 1.5f;
            }
            moveGo.SetActive(true);
            yield return new WaitForSeconds(DIZHUMAO_DELAY_TIME);
            moveGo.transform.DOScale(1f, DIZHUMAO_DELAY_TIME);
            // The end point is read from endPos's world position when the tween starts, so moving
            // endPos afterwards does not redirect the flight.
            moveGo.transform.DOMove(endPos.transform.position, DIZHUMAO_MOVE_TIME).onComplete = () =>
            {
                // Mode "normal4" leaves no resting clone. It sends PlayAddExper with the seat
                // instead.
                if (playMode != "normal4")
                {
                    if (endGo)
                    {
                        Destroy(endGo);
                        endGo = null;
                    }

                    endGo = GameObject.Instantiate(endPref, endPos);
                    endGo.SetActive(true);
                }
                else
                {
                    EventCenter.Instance.SendEvent(EventCenter.EventObject.PlayAddExper,seatId);
                }
                Destroy(moveGo);
            };
        }
        /// <summary>
        /// Clears only the single-target resting clone. endGo1, endGo2 and the dark clone are left
        /// as they are.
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
        /// The second clone is created only after the first one's pause, so the flights are
        /// staggered. The first runs from 0.733 s to 1.233 s and the second from 1.467 s to 1.967
        /// s.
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
            moveGo1.transform.DOMove(endPos1.transform.position, DIZHUMAO_MOVE_TIME).onComplete = () =>
            {
                if (endGo1)
                {
                    Destroy(endGo1);
                    endGo1 = null;
                }

                endGo1 = GameObject.Instantiate(endPref, endPos1);
                // Zeroing the local position puts the resting clone on the target itself, whereas
                // DizhumaoAniShow keeps the template's local offset.
                endGo1.transform.localPosition = Vector3.zero;
                endGo1.SetActive(true);
                Destroy(moveGo1);
            };

            moveGo2 = GameObject.Instantiate(movePref, transform);
            moveGo2.SetActive(true);
            yield return new WaitForSeconds(DIZHUMAO_DELAY_TIME);
            moveGo2.transform.DOMove(endPos2.transform.position, DIZHUMAO_MOVE_TIME).onComplete = () =>
            {
                if (endGo2)
                {
                    Destroy(endGo2);
                    endGo2 = null;
                }

                endGo2 = GameObject.Instantiate(endPref, endPos2);
                endGo2.transform.localPosition = Vector3.zero;
                endGo2.SetActive(true);
                Destroy(moveGo2);
            };
        }

        /// <summary>
        /// Shows the resting clone without a flight. If endPref is still loading, this returns
        /// without showing anything, and PreLoadOneEffect's callback shows it later if endPos has
        /// children by then.
        /// </summary>
        public void SetDizhumaoShow(Transform _endPos)
        {
            endPos = _endPos;
            if (movePref == null || endPref == null)
            {
                Init();
            }

            // The old clone is removed before the null check, so a call made during loading still
            // clears the previous display.
            if (endGo)
            {
                Destroy(endGo);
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
        /// Same as SetDizhumaoShow, but for the two targets used by PlayDizhumaoFly2.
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
            endGo1 = GameObject.Instantiate(endPref, endPos1);
            endGo1.transform.localPosition = Vector3.zero;
            endGo1.SetActive(true);

            endGo2 = GameObject.Instantiate(endPref, endPos2);
            endGo2.transform.localPosition = Vector3.zero;
            endGo2.SetActive(true);
        }

        #endregion

        #region 影地主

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
        /// The dark templates are cloned with no wait, because they come from Init's synchronous
        /// path lookup.
        /// </summary>
        IEnumerator AnDizhumaoAniShow(int seatId = 0)
        {
            moveDarkGo = GameObject.Instantiate(moveDarkPref, transform);
            moveDarkGo.SetActive(true);
            // The factor multiplies the clone's current scale. It is 2 normally and 1.5 in the two
            // room types, so a template at scale 1 starts at 2 and is tweened to 1 over the same
            // 0.5 s as the move.
            float num = 2.0f;
            if (RoomMgr.Instance.isGanDengYanRoom(RoomMgr.Instance.curRoomId) || RoomMgr.Instance.isGanDengYan_XLRoom(RoomMgr.Instance.curRoomId))
            {
                num = 1.5f;
            }

            moveDarkGo.transform.localScale *= num;
            yield return new WaitForSeconds(DIZHUMAO_DELAY_TIME);
            moveDarkGo.transform.DOScale(1.0f, DIZHUMAO_MOVE_TIME);
            moveDarkGo.transform.DOMove(endDarkPos.transform.position, DIZHUMAO_MOVE_TIME).SetEase(Ease.OutQuad).onComplete = () =>
            {
                // A resting dark clone is added only when endDarkPos has no children at all, so
                // repeat flights to the same target do not stack clones.
                if (endDarkPos.childCount < 1)
                {
                    endDarkGo = GameObject.Instantiate(endDarkPref,endDarkPos);
                    endDarkGo.SetActive(true);
                }
                Destroy(moveDarkGo);
            };
        }
        /// <summary>
        /// Returns early while endDarkGo holds a live clone, so this method makes at most one.
        /// After Reset destroys it, the destroyed reference compares equal to null and a new clone
        /// can be made.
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
            endDarkGo = GameObject.Instantiate(endDarkPref, endDarkPos);
            endDarkGo.SetActive(true);
        }

        #endregion
    }
}
