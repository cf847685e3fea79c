/*
 * Wraps one fish on screen and joins its controller, its view and its colliders. Init passes the
 * spawn data to the controller and the view, and it snapshots or resets the view state for pooled
 * fish. Hit tests, range tests, marks and motion control pass through to the controller and are
 * gated by isAlive and isInScreen. Die clears the marks, starts the controller's death motion and
 * raises a destroy event. It then destroys the object or hands it back through the spawn handle,
 * either at once for escapes or after 3 s.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UniFramework.Pooling;

namespace Fish
{
public class FishNode : MonoBehaviour
{
    /// <summary>
    /// Res ids whose view scale, animator speed and colors are captured on first spawn and restored
    /// on each reuse from the pool.
    /// </summary>
    public static readonly List<int> SpwanFishList = new List<int> { 1101, 1102, 1103, 1104, 1106, 1107, 1108, 1109, 1110, 1111, 1112, 1113, 1114, 1302 };

    [HideInInspector]
    public int fishResId;
    [HideInInspector]
    public int fishId;
    public FishWave wave;
    public float zDepth;
    public FishController controller;
    public FishView fishView;
    public FishCollider[] colliders;

    private bool isAlive = false;
    /// <summary>
    /// Pool handle. When it is null the object is destroyed instead of restored. It is cleared
    /// after a single Restore or Discard.
    /// </summary>
    private SpawnHandle _spawnHandle;
    /// <summary>
    /// When set, a pooled fish is discarded rather than restored to the pool.
    /// </summary>
    public bool DiscardSpawnHandle = false;
    /// <summary>
    /// Snapshot of the view's first-spawn state, used to reset a pooled fish on later spawns.
    /// </summary>
    private InitInfo _initInfo;

    private class InitInfo
    {
        public Vector3 Scale;
        public Vector3 ShadowScale;
        public float ShadowAlpha = 0;
        public SpriteRenderer BoneRenderer;
        public SpriteRenderer ShadowRenderer;
    }

    /// <summary>
    /// The controller is initialised before the view. isAlive turns true only at the end, so hit
    /// tests fail while Init runs.
    /// </summary>
    public void Init(FishWave wave, int fishResId, int fishId, int pathId, double enterTime, double frozenTime, bool isSingleMode = false, SpawnHandle spawnHandle = null)
    {
        this.fishResId = fishResId;
        this.fishId = fishId;
        this.wave = wave;
        _spawnHandle = spawnHandle;
        controller.Init(fishResId, fishId, pathId, enterTime, frozenTime, isSingleMode);
        fishView.Init(wave, fishResId, fishId, enterTime, frozenTime, pathId);
        if (spawnHandle != null)
            InitSpwan();
        isAlive = true;
    }

	/// <summary>
	/// The first spawn of a listed id records the original scales and renderer colors. Later spawns
	/// of the same pooled object restore them.
	/// </summary>
	private void InitSpwan()
    {
        if (FishNode.SpwanFishList.Contains(fishResId))
        {
            if (_initInfo != null)
            {
				InitSpawnCustom();
                InitSpawnMaterial2D();
            }
            else
            {
                _initInfo = new InitInfo();
                _initInfo.Scale = fishView.bone.transform.localScale;
                _initInfo.ShadowScale = fishView.animatorShadow.transform.localScale;
                _initInfo.BoneRenderer = fishView.bone.GetComponent<SpriteRenderer>();
                _initInfo.ShadowRenderer = fishView.animatorShadow.GetComponent<SpriteRenderer>();
                if (fishView.animatorShadow != null)
                {
                    _initInfo.ShadowAlpha = fishView.animatorShadow.GetComponent<SpriteRenderer>().color.a;
                }
            }
        }
    }

    /// <summary>
    /// Undoes what a death may have changed on the view: animator speeds, transform scale and
    /// rotation, running actions, and active state.
    /// </summary>
    private void InitSpawnCustom()
    {
        fishView.animatorBone.speed = 1;
        if (fishView.animatorShadow)
            fishView.animatorShadow.speed = 1;
        fishView.transform.localScale = Vector3.one;
        fishView.transform.localEulerAngles = Vector3.zero;
        fishView.bone.transform.localScale = _initInfo.Scale;
        fishView.animatorShadow.transform.localScale = _initInfo.ShadowScale;
        fishView.gameObject.StopAllActions();
        fishView.gameObject.SetActive(true);
    }

    /// <summary>
    /// Resets the bone tint to white and the shadow to black with its recorded alpha.
    /// </summary>
    private void InitSpawnMaterial2D()
    {
        _initInfo.BoneRenderer.color = Color.white;
        _initInfo.ShadowRenderer.color = new Color(0, 0, 0, _initInfo.ShadowAlpha);
    }

    /// <summary>
    /// Removes the ILRBehaviour added to the view, if there is one, before the object goes back to
    /// the pool.
    /// </summary>
    private void ClearFishViewHotBehaviour()
    {
        var _hotmono = fishView.GetComponent<ILRBehaviour>();
        if (_hotmono != null)
        {
            Destroy(_hotmono);
        }
    }

    /// <summary>
    /// Sets depth on the view's local position, which also resets its local x and y to zero.
    /// </summary>
    public virtual void SetZ(float z)
    {
        if (fishView.IsDestroyed()) return;
        fishView.transform.localPosition = new Vector3(0, 0, z);
    }

    /// <summary>
    /// A hit needs the fish to be alive and in screen, and any one collider reporting the point
    /// inside.
    /// </summary>
    public bool CheckCollision(Vector3 ptView)
    {
        if (controller.isInScreen == false || isAlive == false)
        {
            return false;
        }
        for (int i = 0, count = colliders.Length; i < count; i++)
        {
            if (colliders[i] && colliders[i].CheckCollision(ptView))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The same test for a segment from ptA to ptB of the given width.
    /// </summary>
    public bool CheckCollision(Vector2 ptA, Vector2 ptB, float width)
    {
        if (controller == null || controller.isInScreen == false || isAlive == false)
        {
            return false;
        }

        for (int i = 0, count = colliders.Length; i < count; i++)
        {
            if (colliders[i] && colliders[i].CheckCollision(ptA, ptB, width))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Compares squared distances, so callers pass radius². For a radius of 3, pass 9. A fish
    /// exactly on the edge is out of range.
    /// </summary>
    public bool CheckInRange(Vector2 ptWorld, float radiusSquared)
    {
        if (controller == null || controller.isInScreen == false || isAlive == false)
        {
            return false;
        }
        return Utils.DistanceSquared(transform.position, ptWorld) < radiusSquared;
    }

    public Vector2 GetAnchor()
    {
        if (controller)
        {
            return controller.GetAnchor();
        }
        return new Vector2(0, 0);
    }

    public void SetLockMark(bool isAnim)
    {
        if (controller)
        {
            controller.SetLockMark(isAnim);
        }
    }

    public void ClearLockMark()
    {
        if (controller)
        {
            controller.ClearLockMark();
        }
    }

    public void SetMatchMark()
    {
        if (controller)
        {
            controller.SetMatchMark();
        }
    }

    public void ClearMatchMark()
    {
        if (controller)
        {
            controller.ClearMatchMark();
        }
    }

    public void SetTargetMark()
    {
        if (controller)
        {
            controller.SetTargetMark();
        }
    }

    public void ClearTargetMark()
    {
        if (controller)
        {
            controller.ClearTargetMark();
        }
    }

    public Vector2 CalcNextPosition(float time)
    {
        if (controller)
        {
            return controller.CalcNextPosition(time);
        }
        return new Vector2(0, 0);
    }

    public virtual void OnBulletHit()
    {
        EventCenter.Trigger("EVT_FISH_NODE_BULLET_HIT", fishId);
    }

    public void Freeze()
    {
        // Fish on tracks whose name contains "unfreeze" ignore global freezes. StopMove and
        // ContinueMove below skip this check.
        if (wave.trackName.Contains("unfreeze")) return;
        controller.Freeze();
    }

    public void Unfreeze(double frozenTime, double unfrozenTime)
    {
        if (wave.trackName.Contains("unfreeze")) return;
        gameObject.SetActive(true);
        controller.Unfreeze(frozenTime, unfrozenTime);
    }

    public void StopMove()
    {
        controller.Freeze();
    }

    public void ContinueMove(double frozenTime, double unfrozenTime)
    {
        gameObject.SetActive(true);
        controller.Unfreeze(frozenTime, unfrozenTime);
    }

    /// <summary>
    /// Marks are cleared and isAlive is dropped before the controller moves the fish, so no further
    /// hits register during the death motion.
    /// </summary>
    public void Die(int reason, int seatId = 0, object items = null, float dirx = 0, float diry = 0)
    {
        ClearLockMark();
        ClearMatchMark();
        ClearTargetMark();
        isAlive = false;
        controller.Die(reason, dirx, diry);
        EventCenter.Trigger("EVT_FISH_NODE_DESTROY", fishId, reason, seatId, items);
        if (_spawnHandle == null)
        {
            // Escaped fish are removed at once. Other deaths keep the object for 3 s while the
            // death motion plays.
            if (reason == (int)Const.FishDieReason.ESCAPED)
                Destroy(gameObject);
            else
                Destroy(gameObject, 3f);
        }
        else
        {
            if (reason == (int)Const.FishDieReason.ESCAPED)
            {
                if (DiscardSpawnHandle)
                {
                    _spawnHandle.Discard();
                    _spawnHandle = null;
                }
                else
                {
                    ClearFishViewHotBehaviour();
                    _spawnHandle.Restore();
                    _spawnHandle = null;
                }
            }
            else
            {
                // Invoke calls the method by name, so renaming DelayRestore breaks the delayed
                // release.
                Invoke("DelayRestore", 3f);
            }
        }
    }

    /// <summary>
    /// Runs the same release as the escaped branch of Die, 3 s later.
    /// </summary>
    private void DelayRestore()
    {
        if (_spawnHandle == null)
        {
            Destroy(gameObject);
        }
        else
        {
            if (DiscardSpawnHandle)
            {
                _spawnHandle.Discard();
                _spawnHandle = null;
            }
            else
            {
                ClearFishViewHotBehaviour();
                _spawnHandle.Restore();
                _spawnHandle = null;
            }
        }
    }
}
}
