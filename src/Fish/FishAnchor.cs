/*
 * Manages up to three effect markers on a fish: lock, match and target. Each is loaded from an
 * "effect" prefab the first time it is set, kept in a field so repeat calls do nothing, and
 * destroyed and nulled on clear. Markers parented under the fish are counter-scaled by the inverse
 * of the fish's lossy scale so their size does not follow the fish. A perspective lock mark is
 * instead placed under a caller-given parent and positioned by projecting the fish through
 * UI.perspectiveCamera into view space. Update moves every existing marker onto the fish each
 * frame and cancels its rotation, while ShowMark and HideMark only toggle visibility. cachedTrans
 * must be assigned before any of these run.
 */
using UnityEngine;

namespace Fish
{
    public class FishAnchor : MonoBehaviour
    {
        //方便缓存
        public Transform cachedTrans;

        public float zDepth;
        public bool isPerspective;
        public bool isHide;

        private Transform lockMark;
        private Transform matchMark;
        private Transform targetMark;
        
        private Camera camera;

        /// <summary>
        /// Returns the current lock mark, or null when none has been created or it was cleared.
        /// </summary>
        public Transform GetLockMark()
        {
            if (lockMark != null)
            {
                return lockMark;
            }
            return null;
        }

        /// <summary>
        /// Does nothing while isHide is set or a lock mark already exists, so calls do not stack.
        /// isAnim affects only the non-perspective mark.
        /// </summary>
        public void SetLockMark(Transform parent, bool isAnim)
        {
            if (isHide)
            {
                return;
            }

            if (lockMark == null)
            {
                if (isPerspective)
                {
                    if (UI.perspectiveCamera)
                    {
                        // Parented under the given parent rather than the fish, so it is not
                        // counter-scaled, and its position comes from the screen projection
                        // instead.
                        lockMark = Asset.LoadPrefab<Transform>(parent, "effect", "lock_mark_perspective");
                        Vector3 lockMarkWordPos = Position.Screen2View(UI.perspectiveCamera.WorldToScreenPoint(cachedTrans.position));
                        lockMark.transform.position = lockMarkWordPos;
                    }
                }
                else
                {
                    lockMark = Asset.LoadPrefab<Transform>(cachedTrans, "effect", "lock_mark");
                    // 强制修复鱼变得很大时，【锁定框】也跟着变很大的的bug
                    float scaleFactorX = 1 / cachedTrans.lossyScale.x;
                    float scaleFactorY = 1 / cachedTrans.lossyScale.y;
                    float scaleFactorZ = 1 / cachedTrans.lossyScale.z;
                    lockMark.localScale = new Vector3(scaleFactorX, scaleFactorY, scaleFactorZ);
                }
                // lockMark is still null here for a perspective anchor when UI.perspectiveCamera
                // is missing; nothing is created then.
                if (lockMark == null)
                    return;
                // The first child is the visual that the actions animate, leaving the root free
                // for Update to position.
                var mark = lockMark.GetChild(0).gameObject;
                if (isPerspective)
                {
                    mark.RunAction(GAction.RepeatForever(GAction.RotateBy(3f, 180f)));
                }
                else
                {
                    if (isAnim)
                    {
                        // Starts the child at ten times its size so the ScaleTo action can shrink
                        // it in while it rotates.
                        mark.transform.localScale = new Vector3(10f, 10f, 10f);
                        mark.RunAction(GAction.Spawn(GAction.ScaleTo(0.4f, 1f, 1f), GAction.Repeat(GAction.RotateBy(3f, 180f))));
                    }
                    else
                    {
                        mark.RunAction(GAction.RepeatForever(GAction.RotateBy(3f, 180f)));
                    }
                }
            }
        }

        /// <summary>
        /// Nulls the field after destroying so a later SetLockMark creates a fresh mark.
        /// </summary>
        public void ClearLockMark()
        {
            if (lockMark != null)
            {
                GameObject.Destroy(lockMark.gameObject);
                lockMark = null;
            }
        }

        /// <summary>
        /// Unlike the lock mark, this ignores isHide and is always parented to the fish with a
        /// repeating spin.
        /// </summary>
        public void SetMatchMark()
        {
            if (matchMark == null)
            {
                matchMark = Asset.LoadPrefab<Transform>(cachedTrans, "effect", "match_mark");
                // 强制修复鱼变得很大时，【锁定框】也跟着变很大的的bug
                float scaleFactorX = 1 / cachedTrans.lossyScale.x;
                float scaleFactorY = 1 / cachedTrans.lossyScale.y;
                float scaleFactorZ = 1 / cachedTrans.lossyScale.z;
                matchMark.localScale = new Vector3(scaleFactorX, scaleFactorY, scaleFactorZ);

                var mark = matchMark.GetChild(0).gameObject;
                mark.RunAction(GAction.RepeatForever(GAction.RotateBy(3f, 180f)));
            }
        }

        public void ClearMatchMark()
        {
            if (matchMark != null)
            {
                GameObject.Destroy(matchMark.gameObject);
                matchMark = null;
            }
        }

        /// <summary>
        /// Created once and counter-scaled like the others, but given no spin action.
        /// </summary>
        public void SetTargetMark()
        {
            if (targetMark == null)
            {
                targetMark = Asset.LoadPrefab<Transform>(cachedTrans, "effect", "target_mark");
                // 强制修复鱼变得很大时，【锁定框】也跟着变很大的的bug
                float scaleFactorX = 1 / cachedTrans.lossyScale.x;
                float scaleFactorY = 1 / cachedTrans.lossyScale.y;
                float scaleFactorZ = 1 / cachedTrans.lossyScale.z;
                targetMark.localScale = new Vector3(scaleFactorX, scaleFactorY, scaleFactorZ);
            }
        }

        public void ClearTargetMark()
        {
            if (targetMark != null)
            {
                GameObject.Destroy(targetMark.gameObject);
                targetMark = null;
            }
        }

        /// <summary>
        /// Only re-activates marks that exist; it never creates them.
        /// </summary>
        public void ShowMark()
        {
            if (lockMark != null)
                lockMark.gameObject.SetActive(true);
            if (matchMark != null)
                matchMark.gameObject.SetActive(true);
            if (targetMark != null)
                targetMark.gameObject.SetActive(true);
        }

        public void HideMark()
        {
            if (lockMark != null)
                lockMark.gameObject.SetActive(false);
            if (matchMark != null)
                matchMark.gameObject.SetActive(false);
            if (targetMark != null)
                targetMark.gameObject.SetActive(false);
        }

        /// <summary>
        /// Drops the transform reference when the fish is destroyed.
        /// </summary>
        void OnDestroy()
        {
            cachedTrans = null;
        }

        /// <summary>
        /// Runs every frame so markers follow the fish without inheriting its rotation.
        /// </summary>
        void Update()
        {
            if (lockMark != null)
            {
                // Offsets by -zDepth on z so the marker sits at a different depth than the fish.
                lockMark.position = cachedTrans.position - new Vector3(0, 0, zDepth);
                lockMark.rotation = Quaternion.identity;
                // For a perspective anchor the projected position replaces the one just set, so
                // the zDepth offset is discarded.
                if (isPerspective && UI.perspectiveCamera)
                {
                    Vector3 lockMarkWordPos = Position.Screen2View(UI.perspectiveCamera.WorldToScreenPoint(cachedTrans.position));
                    lockMark.transform.position = lockMarkWordPos;
                }
            }

            if (matchMark != null)
            {
                matchMark.position = cachedTrans.position - new Vector3(0, 0, zDepth);
                matchMark.rotation = Quaternion.identity;
            }

            if (targetMark != null)
            {
                // Subtracting (0, -0.5, zDepth) adds 0.5 to y, so the target mark sits half a unit
                // above the fish's center.
                targetMark.position = cachedTrans.position - new Vector3(0, -0.5f, zDepth);
                targetMark.rotation = Quaternion.identity;
            }
        }
    }
}
