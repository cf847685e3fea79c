/*
 * Static helpers for Unity UI display work: DOTween-driven timers and value tweens, coordinate
 * conversion between transforms, slicing lists into segments, easing a moving sprite's rotation, a
 * squash-and-stretch scale effect, screenshots, and creating objects under a container. Most
 * timing goes through doTweenValue, which tweens a private float from 0 to a target and reports
 * progress; delayCall, nextFrameCall and CircleTrajectoryJoin build on it. segmentLoop and
 * segmentLoopTwoList get their index ranges from splitSegment, and angleFix feeds angleFollow.
 * DoPath moves a target along one of fourteen stored 30-point curves. It tweens a hidden child
 * point and copies that point's position to the target on each update through syncPos.
 */
using System;
using QFramework;
using System.Linq;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System.Reflection;
using System.Diagnostics;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DisplayUtils
    {
        #region 帧播放管理
        /// <summary>
        /// Schedules callback_ through delayCall with a 0.01 second wait rather than by counting
        /// frames, so the callback runs on whichever tween update completes that wait.
        /// </summary>
        public static void nextFrameCall(Action callback_)
        {
            delayCall(0.01f, callback_);
        }
        #endregion

        #region 延迟调用方法
        /// <summary>
        /// Uses a value tween only as a timer: no progress callback is passed and the completion
        /// lambda forwards to callback_. The tween is not returned, so the caller cannot cancel the
        /// delay through this method.
        /// </summary>
        public static void delayCall(float time_, Action callback_)
        {
            doTweenValue(time_, null, () =>
            {
                callback_();
            });
        }
        #endregion

        #region Dotween返回动画播放百分数
        public static Tween doTweenValue(float time_, Action<float> pecentCallback_, Action callback_, float targetValue_ = 100)
        {
            // Captured by both lambdas below. DOTween writes it through the setter and the update
            // handler reads it, so each call gets its own progress variable.
            float _disPecent = 0;
            // Tweens from 0 to targetValue_ over time_ seconds. With the default 100 the value
            // reads as a percentage; CircleTrajectoryJoin multiplies it by 0.01 to get a 0 to 1
            // fraction.
            var _result = DOTween.To(() => { return _disPecent; }, (value_) => { _disPecent = value_; }, targetValue_, time_);
            // The update handler is attached only when a progress callback is given, so plain
            // timers add no per-frame call.
            if (pecentCallback_ != null)
            {
                _result.OnUpdate(() =>
                {
                    pecentCallback_(_disPecent);
                });
            }
            // Completion is always attached and calls callback_ without a null check, so callback_
            // is required even when only progress matters.
            _result.OnComplete(() =>
            {
                callback_();
            });

            // Returned so the caller can chain SetEase or Kill on the same tween, as
            // CircleTrajectoryJoin does with its ease type.
            return _result;
        }
        #endregion

        #region 获得某个中心点，指定半径范围内的随机坐标
        /// <summary>
        /// Example: center (0,0,0), inR_ 50 and outR_ 80 give a radius of 50 plus up to 30 in a
        /// random direction, so one possible result is (0,-65,0).
        /// </summary>
        public static UnityEngine.Vector3 getRingPos(UnityEngine.Vector3 center_, float inR_, float outR_)
        {
            // The radius is inR_ plus a random extra, then multiplied by a unit direction, so
            // results land between inR_ and outR_. The z offset is always 0.
            UnityEngine.Vector3 vPos_ = UnityEngine.Random.insideUnitCircle.normalized * (inR_ + UnityEngine.Random.Range(0, outR_ - inR_));
            return new UnityEngine.Vector3(center_.x + vPos_.x, center_.y + vPos_.y, center_.z + vPos_.z);
        }
        #endregion

        #region 快捷坐标转换方法
        /// <summary>
        /// Moves trans_ onto targetTrans_'s pivot while trans_ stays under its own parent. The
        /// target's world position is re-expressed in trans_.parent's local space and assigned as
        /// localPosition. DoPath calls this on each update so its target follows the hidden move
        /// point.
        /// </summary>
        public static void syncPos(Transform trans_, Transform targetTrans_)
        {
            trans_.localPosition = getBPosInAParentContainer(trans_, targetTrans_);
        }
        /// <summary>
        /// transA_'s parent is the reference frame, so transA_ must have a parent; on a root
        /// transform the parent access fails.
        /// </summary>
        public static UnityEngine.Vector3 getBPosInAParentContainer(Transform transA_, Transform transB_)
        {
            return getBPosInAAsContainer(transA_.parent.transform, transB_);
        }
        public static UnityEngine.Vector3 getBPosInAAsContainer(Transform transAContainer_, Transform transB_)
        {
            // TransformPoint(Vector3.zero) gives B's pivot in world space, and
            // InverseTransformPoint removes the container's position, rotation and scale. A
            // container at world (100,0,0) with scale 2 and B at world (140,0,0) give (20,0,0).
            return transAContainer_.InverseTransformPoint(transB_.TransformPoint(Vector3.zero));
        }
        //获取在指定容器中的物体的范围
        //点A(对齐的左下角) 点B(对齐的右上角)
        public static UnityEngine.Rect getRectInContainer(UnityEngine.RectTransform rectTransform_, UnityEngine.Transform containerTrans_)
        {
            // Rect corners are in the RectTransform's local space relative to its pivot; a 100 by
            // 50 rect with a centred pivot gives (-50,-25) here and (50,25) on the next line.
            Vector3 _pointA = new Vector3(rectTransform_.rect.xMin, rectTransform_.rect.yMin, 0);
            Vector3 _pointB = new Vector3(rectTransform_.rect.xMax, rectTransform_.rect.yMax, 0);
            // Each corner goes from rect-local to world, then into container-local space, so any
            // scale or offset between the two transforms is carried into the result.
            _pointA = containerTrans_.InverseTransformPoint(rectTransform_.TransformPoint(_pointA));
            _pointB = containerTrans_.InverseTransformPoint(rectTransform_.TransformPoint(_pointB));
            // Builds the Rect in container space with corner A as the minimum and corner B as the
            // maximum.
            return UnityEngine.Rect.MinMaxRect(_pointA.x, _pointA.y, _pointB.x, _pointB.y);
        }
        #endregion

        #region 关闭UI开启特效效果
        /// <summary>
        /// Computes one world-space axis-aligned Bounds around obj_'s own Renderer and every
        /// descendant Renderer. The corners start from obj_'s renderer bounds when it has one. The
        /// nested function widens them axis by axis over the whole hierarchy. ClacCenter then
        /// recomputes the center from the final corners.
        /// </summary>
        private Bounds ClacBounds(GameObject obj_)
        {
            //获取obj以及子物体中的最大BounPoint(最高，最远端点) 和 BounPoint(最低，最近端点)

            //最大Bounds
            Vector3 _pMax = new Vector3(0, 0, 0);
            //最小Bounds
            Vector3 _pMin = new Vector3(0, 0, 0);

            #region 递归遍历子物体
            // Local function that captures _pMax and _pMin, so every level of the recursion widens
            // the same pair of corners. It walks children depth-first; a transform without a
            // Renderer adds nothing but is still searched.
            void RecursionClacBounds(UnityEngine.Transform transParent_)
            {
                // A leaf has no children to visit, so this ends that branch of the recursion.
                if (transParent_.childCount <= 0)
                {
                    return;
                }
                foreach (Transform item_trans_ in transParent_)
                {
                    UnityEngine.Renderer _obj_Renderer_ = item_trans_.GetComponent<UnityEngine.Renderer>();
                    if (_obj_Renderer_ != null)
                    {
                        Bounds _objBounds_ = _obj_Renderer_.bounds;
                        // While both corners are still the zero vector, the first renderer found
                        // sets them to its own bounds. The comparisons below then start from real
                        // values instead of from the origin.
                        if (_pMax.Equals(Vector3.zero) && _pMin.Equals(Vector3.zero))
                        {
                            _pMax = _objBounds_.max;
                            _pMin = _objBounds_.min;
                        }
                        // Each axis is widened on its own, giving the union box: child boxes
                        // spanning x 0 to 2 and x 1 to 5 combine to x 0 to 5.
                        if (_objBounds_.max.x > _pMax.x)
                        {
                            _pMax.x = _objBounds_.max.x;
                        }
                        if (_objBounds_.max.y > _pMax.y)
                        {
                            _pMax.y = _objBounds_.max.y;
                        }
                        if (_objBounds_.max.z > _pMax.z)
                        {
                            _pMax.z = _objBounds_.max.z;
                        }

                        if (_objBounds_.min.x < _pMin.x)
                        {
                            _pMin.x = _objBounds_.min.x;
                        }
                        if (_objBounds_.min.y < _pMin.y)
                        {
                            _pMin.y = _objBounds_.min.y;
                        }
                        if (_objBounds_.min.z < _pMin.z)
                        {
                            _pMin.z = _objBounds_.min.z;
                        }
                    }
                    // Recurses into every child, with or without a Renderer, so renderers nested
                    // under empty transforms are still counted.
                    RecursionClacBounds(item_trans_);
                }
            }
            #endregion

            //起始点设为自身中心点，如果自身没有renderer，会使用子物体进行计算
            Vector3 _center = Vector3.zero;
            Renderer obj_Renderer = obj_.GetComponent<UnityEngine.Renderer>();
            // When obj_ has its own renderer, its bounds set the starting corners, and descendant
            // boxes can only widen them.
            if (obj_Renderer != null)
            {
                Bounds objBounds = obj_Renderer.bounds;
                _pMax = objBounds.max;
                _pMin = objBounds.min;
                _center = objBounds.center;
            }

            RecursionClacBounds(obj_.transform);
            // The center taken above from obj_'s renderer is replaced by the midpoint of the final
            // corners, which includes the descendants.
            ClacCenter(_pMax, _pMin, out _center);

            Vector3 _size = new Vector3(_pMax.x - _pMin.x, _pMax.y - _pMin.y, _pMax.z - _pMin.z);
            // Bounds takes a full size and keeps extents at half of it; the initializer assigns
            // both again with those same values.
            return new Bounds(_center, _size) { size = _size, extents = _size / 2 };
        }
        /// <summary>
        /// 获取物体中段的中心点
        /// </summary>
        /// <param name="max_">物体的最大范围点</param>
        /// <param name="min_">物体的最小范围点</param>
        /// <param name="center_">物体中段的中心点</param>
        private void ClacCenter(Vector3 max_, Vector3 min_, out Vector3 center_)
        {
            // Midpoint on each axis: corners (4,2,0) and (0,-2,0) give a center of (2,0,0).
            float _centerX = (max_.x + min_.x) / 2f;
            float _centerY = (max_.y + min_.y) / 2f;
            float _centerZ = (max_.z + min_.z) / 2f;

            center_ = new Vector3(_centerX, _centerY, _centerZ);
        }
        /// <summary>
        /// 更改 Obj 层级
        /// </summary>
        /// <param name="gameObject_"></param>
        /// <param name="layerInt_"></param>
        private void ChangeObjLayer(GameObject gameObject_, int layerInt_)
        {
            gameObject_.layer = layerInt_;
            //本物体层级修改，为保证子物体层级也成功修改，遍历出所有子物体进行修改
            foreach (Transform item in gameObject_.transform)
            {
                item.gameObject.layer = layerInt_;
                // The recursive call covers the child's own subtree, so every depth of the
                // hierarchy ends on layerInt_.
                ChangeObjLayer(item.gameObject, layerInt_);
            }
        }
        #endregion

        #region 截图方法
        /// <summary>
        /// Writes a PNG of the current screen to fileName_ under Application.persistentDataPath. It
        /// then passes the full path and the captured texture to callBack_, synchronously and after
        /// the write. The texture is left for the caller to show or destroy. callBack_ is called
        /// without a null check.
        /// </summary>
        public static void screenShot(string fileName_, Action<string, Texture2D> callBack_)
        {
            string _path = Path.Combine(Application.persistentDataPath, fileName_);
            // An earlier file with the same name is deleted first, so only the latest capture is
            // kept under that name.
            if (File.Exists(_path))
            {
                File.Delete(_path);
            }

            var screenTexture2D = screenShot();
            // WriteAllBytes blocks until the encoded bytes are on disk, and an I/O error throws
            // before the callback runs.
            File.WriteAllBytes(_path, UnityEngine.ImageConversion.EncodeToPNG(screenTexture2D));
            callBack_(_path, screenTexture2D);
        }

        private static Texture2D screenShot()
        {
            // Returns a new Texture2D of the screen; Apply uploads its pixel data to the GPU
            // before it is handed back.
            var screenTexture = ScreenCapture.CaptureScreenshotAsTexture();
            screenTexture.Apply();
            return screenTexture;
        }
        #endregion

        #region 鱼头角度跟随移动方向方法
        /// <summary>
        /// Eases trans_'s rotation toward its direction of travel, comparing lastPostion_ from the
        /// previous call with trans_.localPosition now, and returns whether the move was leftward.
        /// For a leftward move the direction vector runs from the new position back to the old one,
        /// so the angle stays near 0 instead of near 180. Moving up then gives a negative angle,
        /// which is why the two clamp limits swap sides between branches.
        /// </summary>
        public static bool angleFix(Transform trans_, UnityEngine.Vector3 lastPostion_, float upAngleRange_, float downAngleRange_, float xs_)
        {
            UnityEngine.Vector3 postion_ = trans_.localPosition;
            bool isLeftMove = false;
            // Stays 0 when the object has not moved, so a still object eases back to level through
            // angleFollow.
            float targetAngle = 0f;

            //不移动的情况下，不用进行角度处理
            if (!approximateEqualV2(postion_, lastPostion_, 0.01f))
            {
                // Equal x counts as rightward, so a purely vertical move returns false and uses
                // the right-move formula.
                if (lastPostion_.x > postion_.x)
                {
                    isLeftMove = true;
                }

                if (isLeftMove)
                {
                    //左移
                    targetAngle = UnityEngine.Mathf.Atan2(lastPostion_.y - postion_.y, lastPostion_.x - postion_.x) * Mathf.Rad2Deg;
                    // Example with upAngleRange_ 20: moving left from (10,0) to (0,5) gives
                    // Atan2(-5,10), about -26.6 degrees, which is raised to -20.
                    if (targetAngle < -1 * upAngleRange_)
                    {
                        targetAngle = -1 * upAngleRange_;
                    }
                    if (targetAngle > downAngleRange_)
                    {
                        targetAngle = downAngleRange_;
                    }
                }
                else
                {
                    //右移
                    targetAngle = UnityEngine.Mathf.Atan2(postion_.y - lastPostion_.y, postion_.x - lastPostion_.x) * Mathf.Rad2Deg;
                    // Moving right and up gives a positive angle capped at upAngleRange_, and
                    // moving right and down is floored at -downAngleRange_. From (0,0) to (10,-10)
                    // the raw angle is -45, so with downAngleRange_ 30 the target becomes -30.
                    if (targetAngle < -1 * downAngleRange_)
                    {
                        targetAngle = -1 * downAngleRange_;
                    }
                    if (targetAngle > upAngleRange_)
                    {
                        targetAngle = upAngleRange_;
                    }
                }
            }

            // Runs even when there was no movement, so the rotation keeps easing by the fraction
            // xs_ on every call.
            angleFollow(trans_, targetAngle, xs_);
            return isLeftMove;
        }
        #endregion

        #region 大小双循环按段打散list
        /// <summary>
        /// Visits one slice of the pairs of listA_ and listB_, calling elementCallback_ once per
        /// pair in that slice. currentSegmentIdx_ runs from 0 to segmentCount_ squared minus one:
        /// dividing by segmentCount_ picks A's segment, and the remainder picks B's. With
        /// segmentCount_ 3 and index 5, A's segment 1 is paired with B's segment 2. Indexes 0 to 8
        /// then cover every pair once, provided both lists split into real segments.
        /// </summary>
        public static void segmentLoopTwoList<T>(List<T> listA_, List<T> listB_, int segmentCount_, int currentSegmentIdx_, Action<T, T> elementCallback_)
        {
            // splitSegment returns a whole list when it is no longer than segmentCount_ or when
            // each segment would hold one element. In that case every index repeats that list's
            // full range.
            Vector2Int _bigListIdxRange = splitSegment(listA_.Count, segmentCount_, currentSegmentIdx_ / segmentCount_);
            Vector2Int _smallListIdxRange = splitSegment(listB_.Count, segmentCount_, currentSegmentIdx_ % segmentCount_);

            for (int i = _bigListIdxRange.x; i < _bigListIdxRange.y; i++)
            {
                for (int j = _smallListIdxRange.x; j < _smallListIdxRange.y; j++)
                {
                    elementCallback_(listA_[i], listB_[j]);
                }
            }
        }
        #endregion

        #region 双循环按段打散list
        /// <summary>
        /// Visits one segment of list_ per call. Calls with indexes 0 to segmentCount_ minus one,
        /// spread over time, process the list in pieces. A short list comes back whole from
        /// splitSegment, so every such call visits all of it.
        /// </summary>
        public static void segmentLoop<T>(List<T> list_, int segmentCount_, int currentSegmentIdx_, Action<T> elementCallback_)
        {
            Vector2Int _listIdxRange = splitSegment(list_.Count, segmentCount_, currentSegmentIdx_);
            for (int i = _listIdxRange.x; i < _listIdxRange.y; i++)
            {
                elementCallback_(list_[i]);
            }
        }
        #endregion

        #region 根据list的长度与要分割的段数返回单段对应的出始索引值
        /// <summary>
        /// 返回任意长度的集合，分成segmentCount_段后，currentSegmentIdx_段所对应的索引值范围
        /// list_.length:任意长度的集合  segmentCount_:任意长度的集合，分成segmentCount_段  currentSegmentIdx_:段索引，索引值从0开始 
        /// </summary>
        /// <param name="length_"></param>
        /// <param name="segmentCount_"></param>
        /// <param name="currentSegmentIdx_"></param>
        public static Vector2Int splitSegment(int length_, int segmentCount_, int currentSegmentIdx_)
        {
            // An empty list gives the empty range (0,0) for any segment, so the callers' loops do
            // nothing.
            if (length_ == 0)
            {
                return new Vector2Int(0, 0);
            }
            // When there are no more elements than segments, every index gets the whole range
            // rather than one element each: length 5 with 5 segments gives (0,5).
            if (segmentCount_ >= length_)
            {
                return new Vector2Int(0, length_);
            }

            // An index past the last segment is only logged, and the method goes on to return a
            // range that starts at or past length_; length 10, 3 segments and index 3 give (9,12).
            // A segmentCount_ of 0 with a non-empty list reaches the integer division below and
            // throws.
            if (currentSegmentIdx_ >= segmentCount_)
            {
                // The message names the declaring type through reflection and the current method
                // through a new stack trace, followed by the three inputs.
                UnityEngine.Debug.LogError("ERROR " + MethodBase.GetCurrentMethod().ReflectedType.FullName + " -> " + new StackTrace().GetFrame(0).GetMethod().Name + " :  当前段数 超过 上限 : " + length_ + " , " + segmentCount_ + " , " + currentSegmentIdx_);
            }

            //将集合A的数量均分
            int _eachSegmentSize = length_ / segmentCount_;
            // Integer division floors, so a size of 1 means fewer than twice as many elements as
            // segments. Length 7 with 4 segments gives size 1, and the whole range (0,7) is
            // returned.
            if (_eachSegmentSize == 1)
            {
                return new Vector2Int(0, length_);
            }
            // The last segment takes the remainder: length 10 with 3 segments gives size 3, so
            // index 2 returns (6,10) rather than (6,9).
            if (currentSegmentIdx_ == segmentCount_ - 1 && _eachSegmentSize * segmentCount_ != length_)
            {
                //最后一段，且等分非整数
                return new Vector2Int(currentSegmentIdx_ * _eachSegmentSize, length_);
            }
            // Other segments are fixed windows with an exclusive end; with the same numbers, index
            // 0 gives (0,3) and index 1 gives (3,6).
            return new Vector2Int(currentSegmentIdx_ * _eachSegmentSize, (currentSegmentIdx_ + 1) * _eachSegmentSize);
        }
        #endregion

        #region
        /// <summary>
        /// 求出value_在valueMin_ 到 valueMax_ 区间内的大小在 toValueMin_ 到 toValueMax_ 区间的结果
        /// 如果在valueMin_ 到 valueMax_ 区间之外 则close到最近的 valueMin_ 到 valueMax_ 边界点上
        /// </summary>
        /// <param name="value_"></param>
        /// <param name="valueMin_"></param>
        /// <param name="valueMax_"></param>
        /// <param name="toValueMin_"></param>
        /// <param name="toValueMax_"></param>
        /// <returns></returns>
        public static float getEqualProportion(float value_, float valueMin_, float valueMax_, float toValueMin_, float toValueMax_)
        {
            // Clamps first, so inputs outside the source range map to the nearest end of the
            // target range. Value 15 in 10..20 mapped to 0..100 gives (15-10)/10*100+0 = 50, and
            // 25 clamps to 20 and gives 100. Equal valueMin_ and valueMax_ make this 0/0, which is
            // NaN in float arithmetic. Swapped target bounds invert the mapping.
            return (Mathf.Clamp(value_, valueMin_, valueMax_) - valueMin_) / (valueMax_ - valueMin_) * (toValueMax_ - toValueMin_) + toValueMin_;
        }
        #endregion

        #region UI鱼头角度跟随移动方向方法
        /// <summary>
        /// Moves the z rotation a fraction xs_ of the remaining gap toward targetAngle_ on each
        /// call, so repeated calls slow down as they close in; xs_ of 1 reaches the target in one
        /// call.
        /// </summary>
        public static void angleFollow(Transform trans_, float targetAngle_, float xs_)
        {
            float _currentAngle = trans_.eulerAngles.z;

            // eulerAngles reports 0 to 360, while targets from angleFix lie around 0. Readings
            // above 180 are therefore shifted into -180..180: 350 becomes -10, and the gap to a
            // target of 10 is 20 degrees instead of 340.
            if (_currentAngle > 180.0f)
            {
                _currentAngle = _currentAngle - 360.0f;
            }
            if (!approximateEqual(_currentAngle, targetAngle_, 0.01f))
            {
                // Example: current -10, target 20 and xs_ 0.25 give -10 + 30*0.25 = -2.5.
                _currentAngle += (targetAngle_ - _currentAngle) * xs_;
                // Within 0.01 degrees the exact target is written, so the rotation settles on
                // targetAngle_ instead of creeping toward it forever.
                if (approximateEqual(_currentAngle, targetAngle_, 0.01f))
                {
                    trans_.localRotation = UnityEngine.Quaternion.Euler(new UnityEngine.Vector3(0, 0, targetAngle_));
                }
                else
                {
                    trans_.localRotation = UnityEngine.Quaternion.Euler(new UnityEngine.Vector3(0, 0, _currentAngle));
                }
            }
        }
        #endregion

        #region 近似比较相等方法
        /// <summary>
        /// Strictly less than range_, so values exactly range_ apart count as different.
        /// </summary>
        public static bool approximateEqual(float v1_, float v2_, float range_)
        {
            if (Mathf.Abs(v1_ - v2_) < range_)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Only x and y are compared; z differences are ignored. Squared distance is tested against
        /// squared range to avoid a square root: offsets of 0.005 on both axes give 0.00005, below
        /// 0.0001, so those points count as equal for range_ 0.01.
        /// </summary>
        public static bool approximateEqualV2(Vector3 v1_, Vector3 v2_, float range_)
        {
            float _xDis_ = v1_.x - v2_.x;
            float _yDis_ = v1_.y - v2_.y;
            return _xDis_ * _xDis_ + _yDis_ * _yDis_ < range_ * range_;
        }
        #endregion

        #region 果冻戳图弹动效果
        /// <summary>
        /// trans_:移动的对象，scaleRange_:缩放强度，faceY_:缩放是选择Y轴为正方向,time_:单个方向移动完成所用时间，
        /// times_:弹动范围（限定5以内），callBack_:动画完成后的调用方法
        /// </summary>
        /// <param name="trans_"></param>
        /// <param name="scaleRange_"></param>
        /// <param name="faceY_"></param>
        /// <param name="time_"></param>
        /// <param name="times_"></param>
        /// <param name="callBack_"></param>
        /// doTween 的特殊情况： 挤压动画的制作： 先min后max min + max /min
        public static void jellyPunchScale(Transform trans_, float scaleRange_, bool faceY_, float time_, int times_, Action callBack_)
        {
            //参数不合格拒绝继续
            if (scaleRange_ > 2)
            {
                // Returns before any tween is built, and callBack_ is not called in this case.
                return;
            }
            // Steps per axis: two per bounce plus one final settle, so times_ 2 gives 5 steps.
            float _onTimes_ = 1 + times_ * 2;
            // Step times shrink linearly: step i lasts (n - i)*d, and the sum n(n+1)/2*d is set
            // equal to time_ minus a small margin. For example n=5 and time_ 1 gives d of about
            // 0.065.
            float _singleDeceleration_ = (time_ - time_ * 0.1f / (_onTimes_)) * 2 / (_onTimes_ * (_onTimes_ + 1));
            // With time_ 1 and 5 steps the durations are about 0.327, 0.261, 0.196, 0.131 and
            // 0.065 seconds, which add up to 0.98.
            float[] _listTime_ = new float[(int)_onTimes_];
            for (int i = 0; i < _onTimes_; i++)
            {
                _listTime_[i] = (_onTimes_ - i) * _singleDeceleration_;
            }

            //缩放起始值
            Vector3 _scaleBegin = trans_.localScale;
            //生成缩放列表
            float _eachScaleStep = (scaleRange_ - 1) / (times_ * 4 + 1);
            // Two values per step: even slots drive the leading axis and odd slots the other axis.
            // With scaleRange_ 1.2 and times_ 2, the level spacing computed above is 0.2/9, about
            // 0.022, and the list holds 10 values.
            int _listScaleCount = (int)_onTimes_ * 2;
            float[] _listScale = new float[_listScaleCount];
            // Fills four slots per bounce. For scaleRange_ 1.2 and times_ 2 the list becomes about
            // 1.2, 0.844, 0.867, 1.133, 1.178, 0.933, 0.956, 1.044, then the two 1s set below.
            // Paired by step: (1.2, 0.844), (0.867, 1.133), (1.178, 0.933), (0.956, 1.044), (1,
            // 1). The axes trade stretch for squash at each step, and the swing shrinks.
            for (int i = 0; i < times_; i++)
            {
                _listScale[i * 4] = scaleRange_ - _eachScaleStep * i;
                _listScale[i * 4 + 1] = 1 - _eachScaleStep * ((times_ * 4) - (i * 4 + 1));
                _listScale[i * 4 + 2] = 1 - _eachScaleStep * ((times_ * 4) - (i * 4 + 2));
                _listScale[i * 4 + 3] = scaleRange_ - _eachScaleStep * (i * 4 + 3);
            }
            // The last step takes both axes to 1. All entries are absolute scale values, not
            // multiples of the starting scale.
            _listScale[_listScaleCount - 2] = 1;
            _listScale[_listScaleCount - 1] = 1;

            //动画执行对象序列
            var _moveSequenceX = DOTween.Sequence();
            // One sequence per axis runs in parallel. Each step drives X and Y to different
            // targets with the same duration, so the axes stay in step.
            var _moveSequenceY = DOTween.Sequence();

            //生成两个动画进行播放
            for (int i = 0; i < _onTimes_; i++)
            {
                // faceY_ decides which axis takes the even slots; when true, Y leads with the
                // first stretch.
                if (faceY_)
                {
                    _moveSequenceY.Append(trans_.DOScaleY(_listScale[2 * i], _listTime_[i]).SetEase(Ease.InOutCirc));
                    _moveSequenceX.Append(trans_.DOScaleX(_listScale[2 * i + 1], _listTime_[i]).SetEase(Ease.InOutCirc));
                }
                else
                {
                    _moveSequenceX.Append(trans_.DOScaleX(_listScale[2 * i], _listTime_[i]).SetEase(Ease.InOutCirc));
                    _moveSequenceY.Append(trans_.DOScaleY(_listScale[2 * i + 1], _listTime_[i]).SetEase(Ease.InOutCirc));
                }
            }

            // Only the X sequence carries the finish handler, and both sequences have the same
            // total length. The handler restores the scale saved before the effect, replacing
            // whatever the tweens left, then calls callBack_ if given.
            _moveSequenceX.AppendCallback(() =>
            {
                trans_.localScale = _scaleBegin;
                if (callBack_ != null)
                {
                    callBack_();
                }
            });
            // Both sequences start in the same call so their steps line up.
            _moveSequenceX.Play();
            _moveSequenceY.Play();
        }
        #endregion

        #region 服务器连接是否正常
        /// <summary>
        /// Returns false when the device reports no network or when
        /// QMsgService.Instance.isConnecting() returns false; true needs both checks to pass. The
        /// network check runs first, so the message service is not queried while offline.
        /// </summary>
        public static bool isServerReachable()
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                return false;
            }
            if (!QMsgService.Instance.isConnecting())
            {
                return false;
            }
            return true;
        }
        #endregion

        #region 生成一个新的gameObject 并添加到指定容器
        /// <summary>
        /// 生成一个新GObj 并放置到 containerTrans_ 下的 gameObjectName_ 空物体 添加坐标 缩放重置 方便计算
        /// containerTrans_:指定的容器 gameObjectName_ :新建对象的名字
        /// </summary>
        /// <param name="containerTrans_"></param>
        /// <param name="gameObjectName_"></param>
        /// <returns></returns>
        public static Transform newGameObjectThenAddTo(UnityEngine.Transform containerTrans_, string gameObjectName_)
        {
            // Creates an empty GameObject with the given name and attaches it through
            // setParentAndInitPosScale, so it starts at the container's origin with unit local
            // scale.
            return setParentAndInitPosScale(new GameObject(gameObjectName_).transform, containerTrans_);
        }
        /// <summary>
        /// 生成一个GObj预制体 并放置到 containerTrans_ 下 添加坐标 缩放重置 方便计算
        /// containerTrans_:指定的容器 copyUseObj :新建对象的预制体
        /// </summary>
        /// <param name="copyUseObj_"></param>
        /// <param name="containerTrans_"></param>
        /// <returns></returns>
        public static Transform instantiatePrefabThenAddTo(GameObject copyUseObj_, Transform containerTrans_)
        {
            // Clones the prefab and attaches the clone the same way; the clone's position and
            // scale are reset, and its rotation is kept.
            return setParentAndInitPosScale(UnityEngine.Object.Instantiate(copyUseObj_).transform, containerTrans_);
        }
        /// <summary>
        /// 给childTrans_ 设置spi并初始化本地坐标 本地坐标设为 V3 0 0 0 缩放设为 V3  1 1 1
        /// 主要方便 子部件作盒子方便的坐标换算
        /// </summary>
        /// <param name="childTrans_"></param>
        /// <param name="parentContainerTrans_"></param>
        /// <returns></returns>
        public static Transform setParentAndInitPosScale(UnityEngine.Transform childTrans_, UnityEngine.Transform parentContainerTrans_)
        {
            // SetParent with one argument keeps the world pose, so the two resets below place the
            // child at the container's origin. localRotation is left as it was.
            childTrans_.SetParent(parentContainerTrans_);
            childTrans_.localScale = UnityEngine.Vector3.one;
            childTrans_.localPosition = UnityEngine.Vector3.zero;

            return childTrans_;
        }
        #endregion

        #region 获取鼠标坐标相对于窗口的偏移坐标
        /// <summary>
        /// Converts the current mouse position into local coordinates of a RectTransform that also
        /// carries a Canvas with a worldCamera. Each missing piece returns false with a zero
        /// vector, as does a point the utility cannot project onto the rectangle's plane. The
        /// result is relative to the rect's pivot.
        /// </summary>
        public static bool getLocalInputPostion(Transform transWithCanvas_, out Vector2 localPositionV2_)
        {
            RectTransform _rectTransform = (transWithCanvas_ as RectTransform);
            if (_rectTransform == null)
            {
                localPositionV2_ = Vector2.zero;
                return false;
            }

            Canvas _childRootCanvas = _rectTransform.GetComponent<Canvas>();
            if (_childRootCanvas == null)
            {
                localPositionV2_ = Vector2.zero;
                return false;
            }

            // A canvas with no worldCamera assigned stops here, so only canvases rendered through
            // a camera are handled.
            UnityEngine.Camera _UI_Camera = _childRootCanvas.worldCamera;
            if (_UI_Camera == null)
            {
                localPositionV2_ = Vector2.zero;
                return false;
            }

            // Input.mousePosition is in screen pixels. The utility casts a ray from the camera
            // through it onto the rect's plane and writes the hit point in the rect's local space.
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(
                _rectTransform,
                Input.mousePosition,
                _UI_Camera,
                out localPositionV2_
                ))
            {
                return true;
            }
            return false;
        }
        #endregion

        #region 沿曲线移动的方法
        /// <summary>
        /// MonoBehaviour placed on a helper GameObject created next to the target. Static factories
        /// choose a stored curve and a random mirror, then doPathFromTo rotates and scales that
        /// curve to run from fromPos_ to toPos_. A child point follows the curve through DOTween,
        /// and the target copies that point's position on each update, so the target itself is
        /// never tweened.
        /// </summary>
        public class DoPath : MonoBehaviour
        {
            /// <summary>
            /// 固定长度 停留在 500 0 坐标
            /// </summary>
            public static List<PathInfo> pathInfoList;
            /// <summary>
            /// Builds the shared table once for the type, before first use. It holds fourteen
            /// curves of thirty points each, running from (500,0) to (0,0), each paired with a
            /// stored length that doPathFromTo turns into the tween duration. The point count has
            /// to match the fixed array size of 30 in PathInfo.
            /// </summary>
            static DoPath()
            {
                List<PathInfo> _tempPathInfoList = new List<PathInfo>();

                _tempPathInfoList.Add(new PathInfo(new Vector3[]
                {
                    new Vector3(500.00f, 0.00f,0),
                    new Vector3(500.45f, 0.40f,0),
                    new Vector3(501.25f, 1.85f,0),
                    new Vector3(502.55f, 4.40f,0),
                    new Vector3(504.35f, 8.10f,0),
                    new Vector3(506.70f, 13.05f,0),
                    new Vector3(509.40f, 19.50f,0),
                    new Vector3(512.30f, 27.55f,0),
                    new Vector3(514.80f, 37.50f,0),
                    new Vector3(515.40f, 50.05f,0),
                    new Vector3(508.70f, 63.85f,0),
                    new Vector3(489.40f, 70.90f,0),
                    new Vector3(465.55f, 69.80f,0),
                    new Vector3(440.05f, 64.45f,0),
                    new Vector3(412.30f, 56.10f,0),
                    new Vector3(381.80f, 45.10f,0),
                    new Vector3(348.20f, 31.40f,0),
                    new Vector3(311.25f, 15.00f,0),
                    new Vector3(271.15f, -4.10f,0),
                    new Vector3(229.65f, -23.95f,0),
                    new Vector3(185.05f, -43.50f,0),
                    new Vector3(139.05f, -61.10f,0),
                    new Vector3(93.35f, -74.60f,0),
                    new Vector3(50.65f, -80.65f,0),
                    new Vector3(14.60f, -73.60f,0),
                    new Vector3(-3.45f, -49.30f,0),
                    new Vector3(-4.80f, -26.10f,0),
                    new Vector3(-2.55f, -11.10f,0),
                    new Vector3(-0.65f, -3.00f,0),
                    new Vector3(0.00f,  0.00f,0)
                }, 669.2938f));

                _tempPathInfoList.Add(new PathInfo(new Vector3[]
                {
                    new Vector3(500.00f , 0.00f ,0),
                    new Vector3(523.90f , -21.15f ,0),
                    new Vector3(497.35f , -37.15f ,0),
                    new Vector3(464.15f , -36.60f ,0),
                    new Vector3(431.50f , -33.75f ,0),
                    new Vector3(399.05f , -27.75f ,0),
                    new Vector3(367.70f , -16.85f ,0),
                    new Vector3(339.75f , 1.50f ,0),
                    new Vector3(316.55f , 25.10f ,0),
                    new Vector3(290.05f , 44.25f ,0),
                    new Vector3(258.20f , 53.95f ,0),
                    new Vector3(224.70f , 46.90f ,0),
                    new Vector3(196.90f , 26.15f ,0),
                    new Vector3(175.20f , -0.35f ,0),
                    new Vector3(154.35f , -25.05f ,0),
                    new Vector3(128.75f , -44.45f ,0),
                    new Vector3(97.25f , -40.25f ,0),
                    new Vector3(79.60f , -10.30f ,0),
                    new Vector3(59.30f , 17.10f ,0),
                    new Vector3(31.95f , 37.80f ,0),
                    new Vector3(1.50f , 49.90f ,0),
                    new Vector3(-30.80f , 54.25f ,0),
                    new Vector3(-60.90f , 40.60f ,0),
                    new Vector3(-75.05f , 10.05f ,0),
                    new Vector3(-72.55f , -22.65f ,0),
                    new Vector3(-50.90f , -47.85f ,0),
                    new Vector3(-18.05f , -53.65f ,0),
                    new Vector3(11.60f , -39.85f ,0),
                    new Vector3(20.90f , -9.00f ,0),
                    new Vector3(0.00f,  0.00f,0)
                }, 894.6271f));


                _tempPathInfoList.Add(new PathInfo(new Vector3[]
                {
                    new Vector3(500.00f , 0.00f ,0),
                    new Vector3(514.85f , -12.55f ,0),
                    new Vector3(493.30f , -24.80f ,0),
                    new Vector3(469.90f , -29.90f ,0),
                    new Vector3(447.45f , -33.45f ,0),
                    new Vector3(425.80f, -35.95f ,0),
                    new Vector3(404.70f , -37.15f ,0),
                    new Vector3(383.55f , -36.25f ,0),
                    new Vector3(363.15f , -30.75f ,0),
                    new Vector3(352.70f , -12.65f ,0),
                    new Vector3(361.10f , 8.25f ,0),
                    new Vector3(368.35f , 26.95f ,0),
                    new Vector3(353.80f , 43.20f ,0),
                    new Vector3(327.20f , 44.10f ,0),
                    new Vector3(303.00f , 40.80f ,0),
                    new Vector3(279.95f , 36.00f ,0),
                    new Vector3(257.50f , 30.45f ,0),
                    new Vector3(235.50f , 24.35f ,0),
                    new Vector3(213.80f , 17.85f ,0),
                    new Vector3(192.35f , 11.05f ,0),
                    new Vector3(171.30f , 3.60f ,0),
                    new Vector3(151.80f , -5.10f ,0),
                    new Vector3(132.15f , -13.20f ,0),
                    new Vector3(112.20f , -20.50f ,0),
                    new Vector3(91.90f , -26.75f ,0),
                    new Vector3(71.20f , -31.50f ,0),
                    new Vector3(49.95f , -33.80f ,0),
                    new Vector3(28.50f , -31.55f ,0),
                    new Vector3(9.65f , -20.60f ,0),
                    new Vector3(0.00f,  0.00f,0)
                }, 601.0792f));

                _tempPathInfoList.Add(new PathInfo(new Vector3[]
                {
                    new Vector3(500.00f , 0.00f ,0),
                    new Vector3(521.40f , -6.85f ,0),
                    new Vector3(526.80f , 11.80f ,0),
                    new Vector3(513.80f , 32.85f ,0),
                    new Vector3(492.05f , 43.75f ,0),
                    new Vector3(466.20f , 44.35f ,0),
                    new Vector3(441.35f , 39.35f ,0),
                    new Vector3(417.75f , 31.60f ,0),
                    new Vector3(395.10f , 22.25f ,0),
                    new Vector3(373.10f , 11.90f ,0),
                    new Vector3(351.80f , 0.75f ,0),
                    new Vector3(331.15f , -10.05f ,0),
                    new Vector3(310.30f , -20.10f ,0),
                    new Vector3(288.95f , -29.35f ,0),
                    new Vector3(267.15f , -37.65f ,0),
                    new Vector3(244.90f , -44.85f ,0),
                    new Vector3(222.20f , -50.60f ,0),
                    new Vector3(199.05f , -54.65f ,0),
                    new Vector3(175.50f , -56.65f ,0),
                    new Vector3(151.80f , -56.05f ,0),
                    new Vector3(128.25f , -52.40f ,0),
                    new Vector3(105.40f , -45.25f ,0),
                    new Vector3(83.85f , -34.60f ,0),
                    new Vector3(64.65f , -20.50f ,0),
                    new Vector3(47.40f , -5.75f ,0),
                    new Vector3(29.95f , 8.55f ,0),
                    new Vector3(12.25f , 22.10f ,0),
                    new Vector3(-6.50f , 34.05f ,0),
                    new Vector3(-13.10f , 21.85f ,0),
                    new Vector3(0.00f,  0.00f,0)
                }, 627.3658f));

                _tempPathInfoList.Add(new PathInfo(new Vector3[]
                {
                    new Vector3(500.00f , 0.00f ,0),
                    new Vector3(522.50f , -8.40f ,0),
                    new Vector3(528.90f , -28.40f ,0),
                    new Vector3(507.50f , -41.40f ,0),
                    new Vector3(486.85f , -30.90f ,0),
                    new Vector3(483.20f , -3.80f ,0),
                    new Vector3(486.25f , 22.15f ,0),
                    new Vector3(491.15f , 46.45f ,0),
                    new Vector3(479.00f , 62.30f ,0),
                    new Vector3(451.30f , 50.15f ,0),
                    new Vector3(428.35f , 34.80f ,0),
                    new Vector3(407.30f , 18.95f ,0),
                    new Vector3(387.15f , 2.80f ,0),
                    new Vector3(367.50f , -13.65f ,0),
                    new Vector3(348.30f , -30.25f ,0),
                    new Vector3(329.05f , -45.70f ,0),
                    new Vector3(307.90f , -59.40f ,0),
                    new Vector3(285.20f , -70.65f ,0),
                    new Vector3(261.15f , -79.05f ,0),
                    new Vector3(236.00f , -84.20f ,0),
                    new Vector3(210.25f , -86.05f ,0),
                    new Vector3(184.45f , -84.70f ,0),
                    new Vector3(158.90f , -80.45f ,0),
                    new Vector3(133.95f , -73.75f ,0),
                    new Vector3(109.75f , -64.90f ,0),
                    new Vector3(86.30f , -54.40f ,0),
                    new Vector3(63.65f , -42.45f ,0),
                    new Vector3(41.75f , -29.40f ,0),
                    new Vector3(20.55f , -15.35f ,0),
                    new Vector3(0.00f,  0.00f,0)
                }, 686.2242f));

                _tempPathInfoList.Add(new PathInfo(new Vector3[]
                {
                    new Vector3(500.00f , 0.00f ,0),
                    new Vector3(502.90f , -28.65f ,0),
                    new Vector3(498.45f , -56.10f ,0),
                    new Vector3(483.10f , -80.65f ,0),
                    new Vector3(456.15f , -95.90f ,0),
                    new Vector3(425.10f , -101.05f ,0),
                    new Vector3(394.30f , -100.25f ,0),
                    new Vector3(364.35f , -96.10f ,0),
                    new Vector3(335.25f , -89.90f ,0),
                    new Vector3(306.80f , -82.30f ,0),
                    new Vector3(278.95f , -73.70f ,0),
                    new Vector3(251.50f , -64.35f ,0),
                    new Vector3(224.45f , -54.35f ,0),
                    new Vector3(197.75f , -43.80f ,0),
                    new Vector3(171.30f , -32.90f ,0),
                    new Vector3(144.65f , -23.30f ,0),
                    new Vector3(116.05f , -22.95f ,0),
                    new Vector3(88.50f , -31.60f ,0),
                    new Vector3(64.00f , -46.35f ,0),
                    new Vector3(40.40f , -61.05f ,0),
                    new Vector3(13.55f , -67.85f ,0),
                    new Vector3(-12.60f , -58.45f ,0),
                    new Vector3(-28.30f , -35.00f ,0),
                    new Vector3(-30.40f , -6.65f ,0),
                    new Vector3(-17.90f , 18.30f ,0),
                    new Vector3(9.10f , 18.50f ,0),
                    new Vector3(30.90f , 2.75f ,0),
                    new Vector3(26.25f , -22.45f ,0),
                    new Vector3(1.50f , -29.05f ,0),
                    new Vector3(0.00f,  0.00f,0)
                }, 771.1326f));

                _tempPathInfoList.Add(new PathInfo(new Vector3[]
                {
                    new Vector3(500.00f , 0.00f ,0),
                    new Vector3(501.05f , 25.10f ,0),
                    new Vector3(474.85f , 20.65f ,0),
                    new Vector3(469.70f , -4.40f ,0),
                    new Vector3(494.45f , -21.80f ,0),
                    new Vector3(521.20f , -18.15f ,0),
                    new Vector3(531.85f , 8.45f ,0),
                    new Vector3(527.90f , 36.75f ,0),
                    new Vector3(510.00f , 58.90f ,0),
                    new Vector3(482.10f , 65.60f ,0),
                    new Vector3(454.10f , 55.70f ,0),
                    new Vector3(429.90f , 39.15f ,0),
                    new Vector3(404.45f , 26.25f ,0),
                    new Vector3(376.55f , 20.00f ,0),
                    new Vector3(347.85f , 23.40f ,0),
                    new Vector3(322.40f , 36.35f ,0),
                    new Vector3(295.85f , 45.95f ,0),
                    new Vector3(267.15f , 44.75f ,0),
                    new Vector3(241.70f , 30.20f ,0),
                    new Vector3(222.35f , 8.20f ,0),
                    new Vector3(199.95f , -11.05f ,0),
                    new Vector3(173.15f , -24.90f ,0),
                    new Vector3(144.65f , -34.05f ,0),
                    new Vector3(115.50f , -39.85f ,0),
                    new Vector3(86.20f , -43.10f ,0),
                    new Vector3(56.95f , -44.50f ,0),
                    new Vector3(28.95f , -41.35f ,0),
                    new Vector3(2.55f , -34.85f ,0),
                    new Vector3(-20.25f , -21.45f ,0),
                    new Vector3(0.00f,  0.00f,0)
                }, 772.8998f));

                _tempPathInfoList.Add(new PathInfo(new Vector3[]
                {
                    new Vector3(500.00f , 0.00f ,0),
                    new Vector3(496.50f , -30.35f ,0),
                    new Vector3(475.75f , -49.35f ,0),
                    new Vector3(446.95f , -27.05f ,0),
                    new Vector3(425.70f , -0.05f ,0),
                    new Vector3(406.80f , 27.20f ,0),
                    new Vector3(387.05f , 51.25f ,0),
                    new Vector3(365.65f , 73.35f ,0),
                    new Vector3(340.60f , 91.55f ,0),
                    new Vector3(309.80f , 92.35f ,0),
                    new Vector3(292.00f , 62.25f ,0),
                    new Vector3(285.95f , 28.55f ,0),
                    new Vector3(283.80f , -4.60f ,0),
                    new Vector3(281.45f , -35.35f ,0),
                    new Vector3(277.10f , -65.90f ,0),
                    new Vector3(268.50f , -95.30f ,0),
                    new Vector3(245.50f , -113.95f ,0),
                    new Vector3(215.85f , -92.60f ,0),
                    new Vector3(195.25f , -63.90f ,0),
                    new Vector3(178.10f , -34.75f ,0),
                    new Vector3(162.70f , -5.30f ,0),
                    new Vector3(149.85f , 23.55f ,0),
                    new Vector3(133.65f , 49.75f ,0),
                    new Vector3(106.60f , 64.00f ,0),
                    new Vector3(79.45f , 42.85f ,0),
                    new Vector3(62.80f , 13.10f ,0),
                    new Vector3(49.85f , -16.30f ,0),
                    new Vector3(33.70f , -42.05f ,0),
                    new Vector3(9.05f , -33.35f ,0),
                    new Vector3(0.00f,  0.00f,0)
                }, 869.1556f));

                _tempPathInfoList.Add(new PathInfo(new Vector3[]
                {
                    new Vector3(500.00f , 0.00f ,0),
                    new Vector3(500.45f , 0.35f ,0),
                    new Vector3(501.20f , 1.80f ,0),
                    new Vector3(502.45f , 4.30f ,0),
                    new Vector3(504.10f , 8.00f ,0),
                    new Vector3(506.05f , 13.05f ,0),
                    new Vector3(508.05f , 19.70f ,0),
                    new Vector3(509.45f , 28.20f ,0),
                    new Vector3(508.95f , 38.85f ,0),
                    new Vector3(503.80f , 51.50f ,0),
                    new Vector3(491.50f , 63.55f ,0),
                    new Vector3(473.15f , 72.70f ,0),
                    new Vector3(450.80f , 78.85f ,0),
                    new Vector3(425.25f , 82.70f ,0),
                    new Vector3(396.45f , 84.70f ,0),
                    new Vector3(364.20f , 85.05f ,0),
                    new Vector3(328.25f , 83.85f ,0),
                    new Vector3(288.20f , 81.05f ,0),
                    new Vector3(244.30f , 76.70f ,0),
                    new Vector3(196.90f , 70.85f ,0),
                    new Vector3(147.00f , 63.65f ,0),
                    new Vector3(96.65f , 55.60f ,0),
                    new Vector3(48.45f , 47.05f ,0),
                    new Vector3(8.20f , 35.80f ,0),
                    new Vector3(-24.50f , 24.75f ,0),
                    new Vector3(-46.75f , 10.70f ,0),
                    new Vector3(-25.75f , 1.60f ,0),
                    new Vector3(-10.55f , 0.10f ,0),
                    new Vector3(-2.50f , -0.40f ,0),
                    new Vector3(0.00f,  0.00f,0)
                }, 668.8362f));

                _tempPathInfoList.Add(new PathInfo(new Vector3[]
                {
                    new Vector3(500.00f , 0.00f ,0),
                    new Vector3(466.70f , -8.40f ,0),
                    new Vector3(434.00f , -15.50f ,0),
                    new Vector3(400.90f , -20.20f ,0),
                    new Vector3(378.75f , -7.10f ,0),
                    new Vector3(404.80f , 19.25f ,0),
                    new Vector3(418.20f , 49.25f ,0),
                    new Vector3(389.05f , 71.15f ,0),
                    new Vector3(352.00f , 76.65f ,0),
                    new Vector3(318.30f , 71.60f ,0),
                    new Vector3(309.35f , 35.70f ,0),
                    new Vector3(317.85f , -1.50f ,0),
                    new Vector3(330.55f , -35.85f ,0),
                    new Vector3(343.15f , -67.95f ,0),
                    new Vector3(349.05f , -99.55f ,0),
                    new Vector3(316.70f , -91.30f ,0),
                    new Vector3(287.40f , -64.10f ,0),
                    new Vector3(261.80f , -37.25f ,0),
                    new Vector3(237.50f , -10.30f ,0),
                    new Vector3(213.40f , 15.15f ,0),
                    new Vector3(187.60f , 37.75f ,0),
                    new Vector3(158.70f , 56.70f ,0),
                    new Vector3(125.95f , 68.50f ,0),
                    new Vector3(90.45f , 67.00f ,0),
                    new Vector3(58.80f , 49.40f ,0),
                    new Vector3(34.65f , 22.45f ,0),
                    new Vector3(13.70f , -4.00f ,0),
                    new Vector3(-7.50f , -29.60f ,0),
                    new Vector3(-19.35f , -33.30f ,0),
                    new Vector3(0.00f,  0.00f,0)
                }, 921.7374f));

                _tempPathInfoList.Add(new PathInfo(new Vector3[]
                {
                    new Vector3(500.00f , 0.00f ,0),
                    new Vector3(499.60f , -0.75f ,0),
                    new Vector3(498.35f , -1.55f ,0),
                    new Vector3(496.20f , -2.85f ,0),
                    new Vector3(493.10f , -4.75f ,0),
                    new Vector3(488.95f , -7.30f ,0),
                    new Vector3(483.55f , -10.50f ,0),
                    new Vector3(476.90f , -14.35f ,0),
                    new Vector3(468.80f , -18.90f ,0),
                    new Vector3(459.05f , -24.15f ,0),
                    new Vector3(447.45f , -30.05f ,0),
                    new Vector3(433.75f , -36.60f ,0),
                    new Vector3(417.65f , -43.70f ,0),
                    new Vector3(398.75f , -51.05f ,0),
                    new Vector3(376.60f , -58.40f ,0),
                    new Vector3(350.70f , -65.15f ,0),
                    new Vector3(320.80f , -70.35f ,0),
                    new Vector3(286.50f , -72.70f ,0),
                    new Vector3(248.25f , -70.35f ,0),
                    new Vector3(207.20f , -61.55f ,0),
                    new Vector3(165.60f , -45.40f ,0),
                    new Vector3(126.25f , -22.65f ,0),
                    new Vector3(92.00f , 3.05f ,0),
                    new Vector3(61.20f , 24.50f ,0),
                    new Vector3(33.25f , 38.65f ,0),
                    new Vector3(8.75f , 39.85f ,0),
                    new Vector3(-0.90f , 22.80f ,0),
                    new Vector3(-1.10f , 9.40f ,0),
                    new Vector3(-0.40f , 2.20f ,0),
                    new Vector3(0.00f,  0.00f,0)
                }, 574.5547f));

                _tempPathInfoList.Add(new PathInfo(new Vector3[]
                {
                    new Vector3(500.00f , 0.00f ,0),
                    new Vector3(507.25f , -19.55f ,0),
                    new Vector3(512.35f , -39.25f ,0),
                    new Vector3(513.15f , -59.70f ,0),
                    new Vector3(503.90f , -78.55f ,0),
                    new Vector3(482.60f , -86.95f ,0),
                    new Vector3(459.75f , -86.50f ,0),
                    new Vector3(437.85f , -82.45f ,0),
                    new Vector3(416.80f , -76.60f ,0),
                    new Vector3(396.30f , -69.65f ,0),
                    new Vector3(376.65f , -61.65f ,0),
                    new Vector3(357.70f , -54.10f ,0),
                    new Vector3(338.60f , -46.70f ,0),
                    new Vector3(319.50f , -39.50f ,0),
                    new Vector3(300.25f , -32.50f ,0),
                    new Vector3(280.95f , -25.70f ,0),
                    new Vector3(261.55f , -19.15f ,0),
                    new Vector3(242.00f , -12.90f ,0),
                    new Vector3(222.40f , -6.95f ,0),
                    new Vector3(202.65f , -1.40f ,0),
                    new Vector3(182.70f , 3.75f ,0),
                    new Vector3(162.60f , 8.40f ,0),
                    new Vector3(142.35f , 12.45f ,0),
                    new Vector3(121.95f , 15.75f ,0),
                    new Vector3(101.40f , 18.15f ,0),
                    new Vector3(80.60f , 19.30f ,0),
                    new Vector3(59.75f , 18.85f ,0),
                    new Vector3(38.95f , 16.15f ,0),
                    new Vector3(18.70f , 10.20f ,0),
                    new Vector3(0.00f,  0.00f,0)
                }, 565.7914f));

                _tempPathInfoList.Add(new PathInfo(new Vector3[]
                {
                    new Vector3(500.00f , 0.00f ,0),
                    new Vector3(524.65f , 2.45f ,0),
                    new Vector3(504.50f , 20.50f ,0),
                    new Vector3(479.50f , 18.40f ,0),
                    new Vector3(485.45f , -7.30f ,0),
                    new Vector3(490.75f , -31.45f ,0),
                    new Vector3(463.60f , -36.15f ,0),
                    new Vector3(438.30f , -27.95f ,0),
                    new Vector3(422.30f , -6.65f ,0),
                    new Vector3(423.90f , 21.40f ,0),
                    new Vector3(433.05f , 46.70f ,0),
                    new Vector3(423.45f , 63.50f ,0),
                    new Vector3(394.45f , 49.55f ,0),
                    new Vector3(370.10f , 33.30f ,0),
                    new Vector3(347.50f , 16.70f ,0),
                    new Vector3(325.65f , -0.20f ,0),
                    new Vector3(305.35f , -17.50f ,0),
                    new Vector3(284.65f , -33.25f ,0),
                    new Vector3(261.70f , -45.45f ,0),
                    new Vector3(235.60f , -48.00f ,0),
                    new Vector3(214.40f , -30.70f ,0),
                    new Vector3(204.50f , -4.65f ,0),
                    new Vector3(192.10f , 18.50f ,0),
                    new Vector3(165.25f , 30.80f ,0),
                    new Vector3(135.70f , 32.60f ,0),
                    new Vector3(107.10f , 29.60f ,0),
                    new Vector3(79.40f , 24.10f ,0),
                    new Vector3(52.40f , 17.05f ,0),
                    new Vector3(26.00f , 9.00f ,0),
                    new Vector3(0.00f,  0.00f,0)
                }, 733.5339f));

                _tempPathInfoList.Add(new PathInfo(new Vector3[]
                {
                    new Vector3(500.00f , 0.00f ,0),
                    new Vector3(485.70f , 17.00f ,0),
                    new Vector3(477.20f , 14.45f ,0),
                    new Vector3(489.75f , -11.45f ,0),
                    new Vector3(502.20f , -34.55f ,0),
                    new Vector3(512.65f , -55.75f ,0),
                    new Vector3(504.05f , -70.00f ,0),
                    new Vector3(477.65f , -54.50f ,0),
                    new Vector3(455.70f , -38.10f ,0),
                    new Vector3(435.25f , -21.50f ,0),
                    new Vector3(415.40f , -4.80f ,0),
                    new Vector3(396.85f , 12.35f ,0),
                    new Vector3(375.15f , 24.80f ,0),
                    new Vector3(348.80f , 24.55f ,0),
                    new Vector3(324.45f , 13.35f ,0),
                    new Vector3(303.45f , -2.75f ,0),
                    new Vector3(285.00f , -21.10f ,0),
                    new Vector3(267.80f , -40.25f ,0),
                    new Vector3(242.80f , -49.05f ,0),
                    new Vector3(215.00f , -47.50f ,0),
                    new Vector3(188.65f , -41.65f ,0),
                    new Vector3(163.45f , -33.75f ,0),
                    new Vector3(139.00f , -24.65f ,0),
                    new Vector3(115.15f , -14.75f ,0),
                    new Vector3(91.95f , -4.50f ,0),
                    new Vector3(69.55f , 4.90f ,0),
                    new Vector3(47.20f , 13.35f ,0),
                    new Vector3(24.20f , 20.35f ,0),
                    new Vector3(0.55f , 22.20f ,0),
                    new Vector3(0.00f,  0.00f,0)
                }, 677.1004f));

                // Assigned only after every entry is built, so the static field is never seen
                // half-filled.
                pathInfoList = _tempPathInfoList;
            }

            /// <summary>
            /// The hidden child point moved by the path tween; DOKill stops tweens on it.
            /// </summary>
            public Transform moveTrans;
            /// <summary>
            /// Scaled copy of the chosen curve, kept so the waypoint callback can report the point
            /// for an index.
            /// </summary>
            public Vector3[] curretPathV2Copy;

            /// <summary>
            /// Picks any of the fourteen stored curves; the int overload of Random.Range excludes
            /// its upper bound, giving indexes 0 to 13.
            /// </summary>
            public static DoPath doPathFromToRamdom(Transform target_, Vector3 fromPos_, Vector3 toPos_, float speed_, float xs_, DG.Tweening.Ease easeType_ = Ease.Linear, System.Action endCallBack_ = null, System.Action<int, Vector3> wayChange_ = null)
            {
                return doPathByIdx(
                    UnityEngine.Random.Range(0, pathInfoList.Count),
                    target_,
                    fromPos_,
                    toPos_,
                    speed_,
                    xs_,
                    easeType_,
                    endCallBack_,
                    wayChange_
                    );
            }

            public static DoPath doShortPathFromToRamdom(Transform target_, Vector3 fromPos_, Vector3 toPos_, float speed_, float xs_, DG.Tweening.Ease easeType_ = Ease.Linear, System.Action endCallBack_ = null, System.Action<int, Vector3> wayChange_ = null)
            {
                // A fixed subset of six curve indexes, one picked with equal chance. Each index
                // must stay below the number of stored curves.
                int[] _shortPathIdxs = new int[] { 0, 2, 3, 8, 10, 11 };
                return doPathByIdx(
                    _shortPathIdxs[UnityEngine.Random.Range(0, _shortPathIdxs.Length)],
                    target_,
                    fromPos_,
                    toPos_,
                    speed_,
                    xs_,
                    easeType_,
                    endCallBack_,
                    wayChange_
                    );
            }

            public static DoPath doPathByIdx(int idx_, Transform target_, Vector3 fromPos_, Vector3 toPos_, float speed_, float xs_, DG.Tweening.Ease easeType_ = Ease.Linear, System.Action endCallBack_ = null, System.Action<int, Vector3> wayChange_ = null)
            {
                // Enum.GetNames gives four names, so the int range 0..3 maps onto None, XFlip,
                // YFlip or XYFlip with equal chance.
                FlipType flipType = (FlipType)UnityEngine.Random.Range(0, Enum.GetNames(typeof(FlipType)).Length);
                // The helper is created under the target's parent, so fromPos_, later set as its
                // localPosition, is in the target's own coordinates. Its name is the target's name
                // with a suffix.
                DoPath newDoPath = newGameObjectThenAddTo(target_.parent, target_.gameObject.name + "_DoPath").gameObject.AddComponent<DoPath>();
                newDoPath.doPathFromTo(target_, fromPos_, toPos_, idx_, flipType, speed_, xs_, easeType_, endCallBack_, wayChange_);
                return newDoPath;
            }
            public void Awake()
            {

            }
            private void doPathFromTo(Transform target_, Vector3 fromPos_, Vector3 toPos_, int whichPath_, FlipType flipType_, float speed_, float xs_, DG.Tweening.Ease easeType_ = Ease.Linear, System.Action endCallBack_ = null, System.Action<int, Vector3> wayChange_ = null)
            {
                // The target jumps to the start at once, before the first tween update.
                target_.localPosition = fromPos_;
                // Direction from start to end in degrees, with 57.2958 converting from radians;
                // (0,0) to (300,400) gives about 53.1.
                float _angle = UnityEngine.Mathf.Atan2(toPos_.y - fromPos_.y, toPos_.x - fromPos_.x) * 57.2958f;
                // Stored curves span 500 units along x, and 0.002 is 1/500, so this factor
                // stretches a curve to the start-to-end distance. For (0,0) to (300,400) the
                // distance is 500 and the factor is 1.
                float _xs = (toPos_ - fromPos_).magnitude * 0.002f;

                Vector3[] pathV2ListCopy_;
                // Each variant is precomputed in PathInfo; any other FlipType value throws.
                if (flipType_ == FlipType.None)
                {
                    pathV2ListCopy_ = pathInfoList[whichPath_].pathV2List;
                }
                else if (flipType_ == FlipType.XFlip)
                {
                    pathV2ListCopy_ = pathInfoList[whichPath_].pathV2ListX;
                }
                else if (flipType_ == FlipType.YFlip)
                {
                    pathV2ListCopy_ = pathInfoList[whichPath_].pathV2ListY;
                }
                else if (flipType_ == FlipType.XYFlip)
                {
                    pathV2ListCopy_ = pathInfoList[whichPath_].pathV2ListXY;
                }
                else
                {
                    throw new Exception("FlipType.Error");
                }

                // A new array is allocated, so scaling leaves the shared table untouched.
                curretPathV2Copy = new Vector3[pathV2ListCopy_.Length];
                for (int i = 0; i < pathV2ListCopy_.Length; i++)
                {
                    // xs_ multiplies the fitted size, so xs_ 1 ends exactly at toPos_; other
                    // values shrink or stretch the path from fromPos_ along the same direction.
                    curretPathV2Copy[i].x = pathV2ListCopy_[i].x * _xs * xs_;
                    curretPathV2Copy[i].y = pathV2ListCopy_[i].y * _xs * xs_;
                    curretPathV2Copy[i].z = 0;}
                // Duration is the stored length, scaled like the points, divided by speed_. Length
                // 669.29 with factor 1, xs_ 1 and speed_ 1000 gives about 0.67 seconds.
                float _pathLength = pathInfoList[whichPath_].length * _xs * xs_ / speed_;
                bool _isMoved = false;
                // The move point is a child of the helper, so its local path is rotated by the
                // helper's rotation and placed at the helper's position.
                moveTrans = newGameObjectThenAddTo(base.transform, "MovePoint");
                // A linear path type joins the thirty points with straight segments.
                Tweener _tween = moveTrans.DOLocalPath(curretPathV2Copy, _pathLength, PathType.Linear, PathMode.Full3D);
                _tween.SetEase(easeType_);
                _tween.OnUpdate(() =>
                {
                    // The first update places the helper at fromPos_ and rotates it toward toPos_.
                    // From the next update on, syncPos copies the move point's position to the
                    // target, converted into the target's parent space.
                    if (!_isMoved)
                    {
                        transform.localPosition = fromPos_;
                        transform.localRotation = UnityEngine.Quaternion.Euler(new UnityEngine.Vector3(0, 0, _angle));
                        _isMoved = true;
                    }
                    else
                    {
                        DisplayUtils.syncPos(target_, moveTrans);
                    }
                });

                if (wayChange_ != null)
                {
                    // The waypoint index matches curretPathV2Copy, so the callback receives the
                    // point in the helper's rotated local space, not in the target's.
                    _tween.OnWaypointChange((idx_) =>
                    {
                        wayChange_(idx_, curretPathV2Copy[idx_]);
                    });
                }

                if (endCallBack_ != null)
                {
                    // The completion handler, which also destroys the helper, is attached only
                    // when endCallBack_ is given; otherwise the helper remains until DOKill is
                    // called.
                    _tween.OnComplete(() =>
                    {
                        endCallBack_();
                        _isMoved = false;
                        Destroy(this.gameObject);
                    });
                }
            }



            /// <summary>
            /// Stops the path tween on the move point and destroys the helper with it. The target
            /// stays where it was last synced, and endCallBack_ is not called.
            /// </summary>
            public void DOKill()
            {
                moveTrans.DOKill();
                Destroy(this.gameObject);
            }

            

            /// <summary>
            /// Precomputes four orientations of one curve. pathV2List reverses the input so it runs
            /// from (0,0) to (500,0). pathV2ListX keeps input order and replaces x with 500 minus
            /// x, so it also runs from (0,0) to (500,0) with the shape mirrored. pathV2ListY and
            /// pathV2ListXY negate y of those two, mirroring across the x axis, so all four share
            /// the same start and end.
            /// </summary>
            public class PathInfo
            {
                public Vector3[] pathV2List;
                public Vector3[] pathV2ListX;
                public Vector3[] pathV2ListY;
                public Vector3[] pathV2ListXY;

                /// <summary>
                /// Stored for each curve and scaled by doPathFromTo into the tween duration; it is
                /// not derived from the points.
                /// </summary>
                public float length;
                public PathInfo(Vector3[] pathV2List_, float length_)
                {
                    length = length_;
                    // Arrays hold exactly 30 entries: a shorter input leaves trailing zero points,
                    // and a longer one causes an index error.
                    pathV2List = new Vector3[30];
                    for (int i = pathV2List_.Length - 1; i >= 0; i--)
                    {
                        var pathV2 = pathV2List_[i];
                        // Input index i lands at Length-1-i, so the last input point (0,0) becomes
                        // index 0.
                        pathV2List[pathV2List_.Length - 1 - i].x = pathV2.x;
                        pathV2List[pathV2List_.Length - 1 - i].y = pathV2.y;
                        pathV2List[pathV2List_.Length - 1 - i].z = pathV2.z;
                    }

                    pathV2ListX = new Vector3[30];
                    for (int i = 0; i < pathV2List_.Length; i++)
                    {
                        var pathV2 = pathV2List_[i];
                        // The input start (500,0) becomes (0,0), and the input end (0,0) becomes
                        // (500,0).
                        pathV2ListX[i].x = 500f - pathV2.x;
                        pathV2ListX[i].y = pathV2.y;
                        pathV2ListX[i].z = pathV2.z;
                    }

                    pathV2ListY = new Vector3[30];
                    // Built from the reversed list, so pathV2ListY runs in the same order as
                    // pathV2List.
                    for (int i = 0; i < pathV2List.Length; i++)
                    {
                        var pathV2 = pathV2List[i];
                        pathV2ListY[i].x = pathV2.x;
                        pathV2ListY[i].y = -pathV2.y;
                        pathV2ListY[i].z = pathV2.z;
                    }

                    pathV2ListXY = new Vector3[30];
                    for (int i = 0; i < pathV2ListX.Length; i++)
                    {
                        var pathV2 = pathV2ListX[i];
                        pathV2ListXY[i].x = pathV2.x;
                        pathV2ListXY[i].y = -pathV2.y;
                        pathV2ListXY[i].z = pathV2.z;
                    }
                }
            }
            /// <summary>
            /// doPathByIdx casts a random int from 0 to 3 to this enum, so the members and their
            /// order set the mirror choices.
            /// </summary>
            public enum FlipType
            {
                None,
                XFlip,
                YFlip,
                XYFlip
            }
        }
        #endregion

        #region 两个对象按圆周轨迹互换坐标的算法
        /// <summary>
        /// Moves two transforms along mirrored arcs to a shared end point above their midpoint. The
        /// motion is driven by one doTweenValue tween started in the constructor, whose update
        /// callback rewrites the position fields below on each frame.
        /// </summary>
        public class CircleTrajectoryJoin
        {
            //对像A的初始位置
            private Vector3 posA;
            //对象B的初始位置
            private Vector3 posB;

            //对象A的临时存储初始位置
            private Vector3 startPosA;
            //对象B的临时存储初始位置
            private Vector3 startPosB;

            //对象A的实时圆心
            private Vector3 centerPosA;
            //对象B的实时圆心
            private Vector3 centerPosB;

            /// <summary>
            /// 实现任意两个点沿圆周模式进行换位置的方法
            /// </summary>
            /// <param name="transformA_">对象A</param>
            /// <param name="transformB_">对象B</param>
            /// <param name="beginR_">初始圆半径</param>
            /// <param name="endR_">最终圆半径</param>
            /// <param name="time_">总计花费时间</param>
            /// <param name="disEaseType_">变速曲线的类型</param>
            /// <param name="endCallBack_">移动完成后的回调</param>
            /// <param name="bufferY_">交换过程中按进度附加到y方向的偏移量</param>
            public CircleTrajectoryJoin(Transform transformA_, Transform transformB_, float beginR_, float endR_, float time_, Ease disEaseType_, Action endCallBack_, float bufferY_ = 0)
            {
                // Only local positions are read and written, so the midpoint below means something
                // only for transforms under the same parent.
                this.posA = transformA_.localPosition;
                this.posB = transformB_.localPosition;

                this.startPosA = posA;
                this.startPosB = posB;

                this.centerPosA = posA;
                this.centerPosB = posB;

                // Midpoint of the two starts, with z forced to 0; both objects drift toward it as
                // the tween advances.
                Vector3 _center = new Vector3((posA.x + posB.x) * 0.5f, (posA.y + posB.y) * 0.5f, 0);
                // Progress runs 0 to 100 shaped by disEaseType_, and _inter below turns it into 0
                // to 1.
                DisplayUtils.doTweenValue(time_, (float currentValue_) =>
                {
                    float _inter = currentValue_ * 0.01f;
                    // posA and posB slide in a straight line from their starts to the midpoint as
                    // _inter goes from 0 to 1.
                    this.posA.x = this.startPosA.x + (_center.x - this.startPosA.x) * _inter;
                    this.posA.y = this.startPosA.y + (_center.y - this.startPosA.y) * _inter;

                    this.posB.x = this.startPosB.x + (_center.x - this.startPosB.x) * _inter;
                    this.posB.y = this.startPosB.y + (_center.y - this.startPosB.y) * _inter;

                    // The arc radius is _pathDis times _pathScale: beginR_ times 2 at the start
                    // and endR_ times 1 at the end.
                    float _pathScale = 2 - _inter;
                    float _pathDis = beginR_ + (endR_ - beginR_) * _inter;
                    this.centerPosA.x = posA.x;
                    this.centerPosB.x = posB.x;
                    // Each arc's center sits one radius above the sliding point, which lets the
                    // cosine term below put the object back on that point at the start.
                    this.centerPosA.y = posA.y + _pathDis * _pathScale;
                    this.centerPosB.y = posB.y + _pathDis * _pathScale;

                    // A's angle runs from 180 to 0 and B's from 180 to 360. At _inter 0 both get
                    // sin 0 and cos -1, an offset of (0,-r) that cancels the center's lift, so
                    // each starts where it stood. At _inter 0.5, A's sine is 1 and B's is -1, so
                    // they swing to opposite sides; at _inter 1 both get (0,+r).
                    float _aAngle = 180 - 180 * _inter;
                    float _aX = Mathf.Sin(Mathf.Deg2Rad * _aAngle) * _pathDis * _pathScale;
                    float _aY = Mathf.Cos(Mathf.Deg2Rad * _aAngle) * _pathDis * _pathScale;
                    float _bAngle = 180 + 180 * _inter;
                    float _bX = Mathf.Sin(Mathf.Deg2Rad * _bAngle) * _pathDis * _pathScale;
                    float _bY = Mathf.Cos(Mathf.Deg2Rad * _bAngle) * _pathDis * _pathScale;

                    // z is forced to 0, and bufferY_ adds an upward offset that grows with
                    // progress.
                    transformA_.localPosition = new UnityEngine.Vector3(this.centerPosA.x + _aX, this.centerPosA.y + _aY + _inter * bufferY_, 0);
                    transformB_.localPosition = new UnityEngine.Vector3(this.centerPosB.x + _bX, this.centerPosB.y + _bY + _inter * bufferY_, 0);
                },
                () =>
                {
                    // Both are placed on the same point: the midpoint raised by 2 times endR_. The
                    // final arc step also gives this, with its center raised by endR_ plus an
                    // offset of endR_.
                    transformA_.localPosition = new UnityEngine.Vector3(_center.x, _center.y + 2 * endR_);
                    transformB_.localPosition = transformA_.localPosition;

                    // endCallBack_ is called without a null check, so it must be supplied.
                    endCallBack_();
                }, 100).SetEase(disEaseType_);
            }
        }
        #endregion
    }
}
