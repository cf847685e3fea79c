/*
 * Moves one fish along a timed path and reports where it is. Init turns the server entry time into
 * a local start tick, and each Update calls CalcTransform to place and turn the fish by the time
 * elapsed since then. Freeze, Unfreeze and Die switch isMoving, shift the start tick or speed up
 * the clock, which changes what CalcTransform produces next. CheckInScreen raises events as the
 * fish enters and leaves the view, and reaching the path's end raises an escape event. GetAnchor
 * and CalcNextPosition give other code aim points and predicted positions.
 */
using UnityEngine;
using DG.Tweening;

namespace Fish
{
public class FishController : MonoBehaviour
{
    public FishAdapter fishAdapt;
    /// <summary>
    /// Aim and mark points. GetAnchor reads the last entry as its fallback, so this needs at least
    /// one element.
    /// </summary>
    public FishAnchor[] anchors;
    /// <summary>
    /// Points whose view positions decide isInScreen. Null entries are skipped.
    /// </summary>
    public Transform[] edgePoints;
    [HideInInspector]
    public bool isInScreen = false;
    public bool isPerspective = false;
    private Transform cachedTrans;
    private int fishResId;
    private int fishId;
    private int fishType;
    private FishType.MoveType moveType;
    private Path wave;
    /// <summary>
    /// Entry offset in seconds relative to server time. Unfreeze pushes it back by the length of
    /// the freeze.
    /// </summary>
    public double fishEnterTime = 0;
    /// <summary>
    /// Tick in milliseconds at which path time is zero. For a fish that joined late it lies in the
    /// past.
    /// </summary>
    public long beginMovingTick = 0;
    /// <summary>
    /// Zero until a bullet kill on a fish with res id below 1200. After that CalcTransform runs
    /// path time four times faster from this tick on.
    /// </summary>
    public long beginFastTick = 0;
    /// <summary>
    /// Current and previous path positions. Their difference gives the heading used by the bullet
    /// death drift.
    /// </summary>
    private Vector2 ptHead;
    private Vector2 ptTail;
    /// <summary>
    /// Last applied Z angle, used to detect when the facing crosses the ±90° line.
    /// </summary>
    private float prevRotation;
    public bool isMoving = false;
    public bool isSingleMode = false;

    /// <summary>
    /// Needs a path with at least two points, because the first segment sets the starting heading.
    /// The fish is placed at once, even when it starts frozen.
    /// </summary>
    public void Init(int fishResId, int fishId, int pathId, double enterTime, double frozenTime, bool isSingleMode)
    {
        this.cachedTrans = this.transform;
        this.fishResId = fishResId;
        this.fishId = fishId;
        this.isSingleMode = isSingleMode;
        fishType = Config.GetFish(fishResId).fishType;
        moveType = FishType.GetMoveType(fishResId);
        wave = Path.Get(pathId);
        fishEnterTime = enterTime;
        float serverTimeElapse = (float)Utils.GetServerTimeElapse(frozenTime);
        // Places the start in the past when the fish is already under way. For example, enterTime
        // 2 with 5 s elapsed gives beginMovingTick = Tick − 3000, so the fish appears 3 s into its
        // path.
        beginMovingTick = Utils.Tick + (long)((fishEnterTime - serverTimeElapse) * 1000);
        ptTail = wave.path[0];
        // Nudges the head 1% along the first segment so that ptHead − ptTail has a direction
        // before the first Update.
        ptHead = wave.path[0] + (wave.path[1] - wave.path[0]) * 0.01f;
        // A nonzero frozenTime means the fish arrives frozen. It is still placed by CalcTransform,
        // but Update leaves it still until Unfreeze.
        isMoving = frozenTime == 0;
        CalcTransform();
        fishAdapt.Setup();
    }

    public void Freeze()
    {
        isMoving = false;
    }

    public void Unfreeze(double frozenTime, double unfrozenTime)
    {
        isMoving = true;
        // The start tick is recomputed from the entry time before the freeze length is added to
        // it. Swapping these two lines changes where the fish resumes.
        float serverTimeElapse = (float)Utils.GetServerTimeElapse(frozenTime);
        beginMovingTick = Utils.Tick + (long)((fishEnterTime - serverTimeElapse) * 1000);
        fishEnterTime = fishEnterTime + (unfrozenTime - frozenTime);
    }

    public void Die(int reason, float dirx, float diry)
    {
        // For bullet kills, res ids below 1200 keep following the path at fast speed. Other ids
        // stop and drift forward.
        if (reason == (int)Const.FishDieReason.BULLET)
        {
            if (fishResId < 1200)
            {
                beginFastTick = Utils.Tick;
            }
            else
            {
                isMoving = false;
                Vector2 ptDir = (ptHead - ptTail).normalized;
                // Drifts 16 units along the last heading over 1 s. Because isMoving is false,
                // Update no longer overrides this tween.
                Vector2 pt = (Vector2)cachedTrans.localPosition + ptDir * 16f;
                cachedTrans.DOLocalMove(pt, 1.0f).SetEase(Ease.Linear);
            }
        }
        else if (reason == (int)Const.FishDieReason.AUTO ||
                 reason == (int)Const.FishDieReason.BOMB ||
                 reason == (int)Const.FishDieReason.WORMHOLE)
        {
            isMoving = false;
            // Auto, bomb and wormhole deaths stop path motion. Ids below 1200, except 1115, are
            // pushed along the given direction with a 0.25 s ease-out.
            if (fishResId < 1200 && fishResId != 1115)
            {
                Vector2 offset = Position.Design2View(new Vector2(dirx, diry)).normalized;
                float dist = Mathf.Pow(Config.GetFish(fishResId).score, 0.0f);
                Vector2 newPos = (Vector2)cachedTrans.localPosition + offset * dist;
                cachedTrans.DOLocalMove(newPos, 0.25f).SetEase(Ease.OutCubic);
            }
        }
    }

    /// <summary>
    /// Returns the first anchor whose position lies in the view, converted to view space.
    /// Perspective fish are projected through the perspective camera first.
    /// </summary>
    public Vector2 GetAnchor()
    {
        for (int i = 0, count = anchors.Length; i < count; i++)
        {
            Vector3 pos = anchors[i].cachedTrans.position;
            if (isPerspective)
            {
                if (Position.CheckInScreenViewPerspective(pos) && UI.perspectiveCamera)
                {
                    return Position.ConvertPtView(Position.Screen2View(UI.perspectiveCamera.WorldToScreenPoint(pos)));
                }
            }
            else
            {
                if (Position.CheckInScreenView(pos))
                {
                    return Position.ConvertPtView(pos);
                }
            }
        }

        // When no anchor is visible, the last anchor's converted position is returned anyway.
        Vector3 lastPos;
        if (isPerspective)
        {
            lastPos = Position.ConvertPtView(Position.Screen2View(UI.perspectiveCamera.WorldToScreenPoint(anchors[anchors.Length - 1].cachedTrans.position)));
        }
        else
        {
            lastPos = Position.ConvertPtView(anchors[anchors.Length - 1].cachedTrans.position);
        }
        return lastPos;
    }

    public void SetLockMark(bool isAnim)
    {
        for (int i = 0, count = anchors.Length; i < count; i++)
        {
            anchors[i].SetLockMark(GameView.inst.lockRoot, isAnim);
        }
    }

    public void ClearLockMark()
    {
        for (int i = 0, count = anchors.Length; i < count; i++)
        {
            anchors[i].ClearLockMark();
        }
    }

    public void SetMatchMark()
    {
        for (int i = 0, count = anchors.Length; i < count; i++)
        {
            anchors[i].SetMatchMark();
        }
    }

    public void ClearMatchMark()
    {
        for (int i = 0, count = anchors.Length; i < count; i++)
        {
            anchors[i].ClearMatchMark();
        }
    }

    public void SetTargetMark()
    {
        for (int i = 0, count = anchors.Length; i < count; i++)
        {
            anchors[i].SetTargetMark();
        }
    }

    public void ClearTargetMark()
    {
        for (int i = 0, count = anchors.Length; i < count; i++)
        {
            anchors[i].ClearTargetMark();
        }
    }

    /// <summary>
    /// Predicts the aim point `time` seconds ahead. The anchor is shifted by the distance between
    /// the future path point and the current position. A frozen fish returns the anchor unchanged.
    /// </summary>
    public Vector2 CalcNextPosition(float time)
    {
        Vector3 anchor = (Vector3)GetAnchor();

        if (!isMoving)
        {
            return anchor;
        }
        // Uses normal-speed time even after beginFastTick is set.
        float elapseTime = (Utils.Tick - beginMovingTick) / 1000.0f + time;
        int i = 1;
        // Linear scan for the first key time greater than the elapsed time. For times [0,2,5] and
        // 3 s elapsed it stops at i=2, and t = (3−2)/(5−2) ≈ 0.33.
        for (; i < wave.times.Count && wave.times[i] <= elapseTime; i++) { }
        if (i >= wave.times.Count)
        {
            // Past the last key time, the raw last path point is returned, without the anchor
            // offset.
            return wave.path[wave.path.Count - 1];
        }
        float t = (elapseTime - wave.times[i - 1]) / (wave.times[i] - wave.times[i - 1]);
        Vector3 nextPt = Vector3.Lerp(wave.path[i - 1], wave.path[i], t);
        return anchor + nextPt - cachedTrans.localPosition;
    }

    /// <summary>
    /// Places and rotates the fish for the current tick. It returns false once the elapsed time
    /// passes the last key time, which Update treats as the end of the path.
    /// </summary>
    private bool CalcTransform()
    {
        float elapseTime;
        if (beginFastTick > 0)
        {
            long d1 = beginFastTick - beginMovingTick;
            long d2 = Utils.Tick - beginFastTick;
            // Time before the bullet kill counts once and time after it counts four times. For
            // example, 2000 ms before and 500 ms after gives (2000 + 2000) / 1000 = 4 s of path
            // time.
            elapseTime = (d1 + d2 * 4f) / 1000.0f;
        }
        else
        {
            elapseTime = (Utils.Tick - beginMovingTick) / 1000.0f;
        }
        int i = 1;
        for (; i < wave.times.Count && wave.times[i] <= elapseTime; i++) { }
        if (i >= wave.times.Count)
        {
            return false;
        }
        float t = (elapseTime - wave.times[i - 1]) / (wave.times[i] - wave.times[i - 1]);

        ptTail = ptHead;
        // Vector3.Lerp clamps t, so before entry (negative elapsed time) the fish sits on path[0].
        // The head moves to ptTail first so that the heading stays current.
        cachedTrans.localPosition = ptHead = Vector3.Lerp(wave.path[i - 1], wave.path[i], t);

        if (moveType == FishType.MoveType.TurnAndRotate || moveType == FishType.MoveType.TurnNotRotate)
        {
            // Wraps the turn into [−180, 180] so the fish takes the short way round. From 170° to
            // −170°, df is −340 and becomes +20.
            float df = wave.angles[i] - wave.angles[i - 1];
            if (df > 180)
            {
                df -= 360;
            }
            if (df < -180)
            {
                df += 360;
            }
            float newDegree = wave.angles[i - 1] + df * t;
            if (moveType == FishType.MoveType.TurnNotRotate)
            {
                // TurnNotRotate only faces left or right: angles strictly between −90 and 90 snap
                // to 0, and all others snap to 180.
                newDegree = ((-90 < newDegree && newDegree < 90) ? 0 : 180);
            }
            cachedTrans.localEulerAngles = new Vector3(0, 0, newDegree);
            // Re-runs the adapter setup when the facing crosses the ±90° line, except for circle
            // fish.
            if (fishType != (int)Const.FishType.CircleFish &&
                Mathf.Sign(Mathf.Abs(prevRotation) - 90) != Mathf.Sign(Mathf.Abs(newDegree) - 90))
            {
                fishAdapt.Setup();
            }
            prevRotation = newDegree;
        }
        CheckInScreen();
        return true;
    }

    /// <summary>
    /// The fish counts as in screen while any non-null edge point is in view. Events fire only on a
    /// change of state, not every frame.
    /// </summary>
    private void CheckInScreen()
    {
        for (int i = 0, count = edgePoints.Length; i < count; i++)
        {
            if (edgePoints[i] != null)
            {
                Vector3 pt = edgePoints[i].position;
                if (isPerspective && UI.perspectiveCamera != null)
                {
                    pt = Position.Screen2View(UI.perspectiveCamera.WorldToScreenPoint(pt));
                }
                if (Position.CheckInScreenView(pt))
                {
                    if (!isInScreen)
                    {
                        isInScreen = true;
                        EventCenter.Trigger("INNER_FISH_IN_SCREEN", fishId, fishResId);
                    }
                    return;
                }
            }
        }

        if (isInScreen)
        {
            isInScreen = false;
            EventCenter.Trigger("INNER_FISH_OUT_SCREEN", fishId, fishResId);
        }
    }

    /// <summary>
    /// Frozen or dying fish skip path updates, which lets Die's tweens move them freely.
    /// </summary>
    void Update()
    {
        if (isMoving == false)
        {
            return;
        }
        if (!CalcTransform())
        {
            OnReachPathEnd();
        }
    }

    /// <summary>
    /// Reports the fish as dead for the escaped reason. FishNode.Die handles that reason by
    /// destroying or returning the object at once.
    /// </summary>
    private void OnReachPathEnd()
    {
        EventCenter.Trigger("INNER_FISH_DIE", fishId, (int)Const.FishDieReason.ESCAPED);
    }
}
}
