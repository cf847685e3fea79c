/*
 * Drives a chip-bag effect node. Awake caches the bag animator, the total-chip text, three
 * collection points and a fly-score component, all found under fixed child names, and clears the
 * bomb state. FlyScore runs the score float on the cached component. EndBomb plays the bag's end
 * clip and starts the chip flight on the table effect controller a frame later; after half a
 * second it hides the bag and clears the count and text, the same state StopAll clears at once.
 * DoBagJump moves the node along a quadratic Bézier arc built by Bezier2Path and Bezier2.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ.Table;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class TALVARIOChipBagEff : MonoBehaviour
    {
        /// <summary>
        /// _status is only ever set to BOMB_INIT in the code here; StopAll tests for it to detect
        /// an effect that is already cleared.
        /// </summary>
        private const int BOMB_INIT = -1; // 初始态
        private const int BOMB_START = 0;
        private const int THREE_BOMB = 1;
        private const int REWARD_CHIP = 2; // 赏金几倍 其中几倍奖金
        /// <summary>
        /// Kept as float so that i / POINT_COUNT in Bezier2Path is float division; it is cast to
        /// int for the array length.
        /// </summary>
        private const float POINT_COUNT = 20; // 20个点组成一条轨迹

        public Text _totalChipText;

        private GameObject _chipBagGameObject; // 筹码袋动效
        private Animator _bagAni; // 筹码袋动画
        private DDZ.UI.TALVARIOFlyScore flyScore;

        /// <summary>
        /// Init appends JbdPoint1, JbdPoint2 and JbdPoint3 in that order without clearing, so it
        /// relies on running once from Awake; a missing child leaves a null entry.
        /// </summary>
        private List<Transform> _jbdPoints = new List<Transform>(); // 筹码袋收缴的点
        private int _status = BOMB_INIT;

        private int _bombNum = 0; //炸弹倍数
        public int BombNum { get => this._bombNum; set => this._bombNum = value; }

        void Awake()
        {
            Init();
        }
        private void Init()
        {
            _status = BOMB_INIT;
            _bombNum = 0;
            _chipBagGameObject = transform.Find("DDZ_gandengyan20_qiandai").gameObject;
            _chipBagGameObject.SetActive(false);
            _bagAni = _chipBagGameObject.GetComponent<Animator>();
            _totalChipText = transform.Find("TotalChip").gameObject.GetComponent<Text>();
            _totalChipText.text = string.Empty;

            Transform jbd1 = transform.Find("JbdPoint1");
            _jbdPoints.Add(jbd1);
            Transform jbd2 = transform.Find("JbdPoint2");
            _jbdPoints.Add(jbd2);
            Transform jbd3 = transform.Find("JbdPoint3");
            _jbdPoints.Add(jbd3);
            // TryAddComponent reuses an existing TALVARIOFlyScore on the node, so Init can run with one
            // already attached.
            flyScore = transform.Find("FlyScore").gameObject.TryAddComponent<DDZ.UI.TALVARIOFlyScore>();
            flyScore.Init(false);
        }

        /// <summary>
        /// 漂分效果
        /// </summary>
        /// <param name="num"></param>
        /// <param name="mode">0是增 1是减</param>
        public void FlyScore(long num, int mode, int burstCount = 0)
        {
            // Any mode other than 1 counts as an increase. The coroutine runs on this component,
            // so it stops if this object is disabled or destroyed.
            StartCoroutine(flyScore.IEFlyScore(num, mode == 1, burstCount));
        }

        /// <summary>
        /// Runs only as a coroutine started by the caller. ShowChipFly is started first but waits a
        /// frame, so the end clip is already playing when the chips fly; the bag is hidden 0.5 s
        /// later.
        /// </summary>
        public IEnumerator EndBomb(int winSeatId, List<int> loseSeatIds, Dictionary<string, QiWangTrickSettle> winLoseChips)
        {
            StartCoroutine(ShowChipFly(winSeatId, loseSeatIds, winLoseChips));
            _bagAni.Play("qiandai_end");
            yield return new WaitForSeconds(0.5f);
            _chipBagGameObject.SetActive(false);
            _status = BOMB_INIT;
            _bombNum = 0;
            _totalChipText.text = string.Empty;
        }

        private IEnumerator ShowChipFly(int winSeatId, List<int> loseSeatIds, Dictionary<string, QiWangTrickSettle> winLoseChips)
        {
            yield return null;
            TALVARIOTableFxCtrl.Instance.PlayJinbiduiFly(winSeatId, loseSeatIds, winLoseChips);
        }

        public void StopAll()
        {
            // Returns early when the effect is already cleared: status BOMB_INIT, bag hidden or
            // absent, count 0 and no text.
            if (_status == BOMB_INIT && (_chipBagGameObject == null || !_chipBagGameObject.activeSelf)
                && _bombNum == 0 && string.IsNullOrEmpty(_totalChipText.text))
                return;
            if (_chipBagGameObject != null)
            {
                _chipBagGameObject.SetActive(false);
            }

            _status = BOMB_INIT;
            _bombNum = 0;
            _totalChipText.text = string.Empty;
        }
        /// <summary>
        /// Example: start (0,0) and target (4,2) give controlX = 2 and controlY = 2·2/4 = 1, plus
        /// |1|, which is 2, so the arc bends through (2,2). Going down, for example to target
        /// (4,-2), the added distance cancels and the control point stays at the start height.
        /// </summary>
        private void DoBagJump(Vector3 bagNewPosition, float duration)
        {
            Vector3 startPos = transform.position;
            float start_x = startPos.x;
            float start_y = startPos.y;
            float start_z = startPos.z;

            float newPosX = bagNewPosition.x;
            float newPosY = bagNewPosition.y;
            // A near-vertical move skips the arc, which also keeps newPosX - start_x out of the
            // divisor below; the move eases out going up and eases in otherwise.
            if (Math.Abs(newPosX - start_x) < 0.01)
            {
                if (newPosY > start_y)
                {
                    transform.DOMove(bagNewPosition, duration).SetEase(Ease.OutQuad);
                }
                else
                {
                    transform.DOMove(bagNewPosition, duration).SetEase(Ease.InQuad);
                }
                return;
            }

            float controlX = (start_x + newPosX) / 2;
            float controlY = (newPosY - start_y) * (controlX - start_x) / (newPosX - start_x) + start_y;
            controlY += Math.Abs(controlY - start_y);
            // A nearly level jump would give an almost flat curve, so the control point is lifted
            // a fixed 3 units above the start.
            if (Math.Abs(start_y - newPosY) < 1)
            {
                controlY = start_y + 3;
            }
            Vector3 controlPos = new Vector3(controlX, controlY, start_z);

            // 转为二阶贝塞尔曲线的轨迹数组
            Vector3[] bezier2Path = Bezier2Path(startPos, controlPos, bagNewPosition);
            // 抛物线的方式移动
            if (newPosY > start_y)
            {
                transform.DOPath(bezier2Path, duration, PathType.Linear, PathMode.Full3D,
                    10).SetEase(Ease.OutQuad);
            }
            else if (newPosY < start_y)
            {
                transform.DOPath(bezier2Path, duration, PathType.Linear, PathMode.Full3D,
                    10).SetEase(Ease.InQuad);
            }
            else
            {
                transform.DOPath(bezier2Path, duration, PathType.Linear, PathMode.Full3D,
                    10).SetEase(Ease.InOutQuad);
            }
        }

        /// <summary>
        /// 二阶贝塞尔曲线 转路径点Vector3数组
        /// </summary>
        /// <param name="startPos"></param>
        /// <param name="controlPos"></param>
        /// <param name="endPos"></param>
        /// <returns></returns>
        private Vector3[] Bezier2Path(Vector3 startPos, Vector3 controlPos, Vector3 endPos)
        {
            // Samples t = 1/20 through 20/20, so the first point is already 5% along the curve and
            // the last point equals endPos; DOPath starts from the node's current position.
            Vector3[] bezier2Path = new Vector3[(int)POINT_COUNT];

            for (int i = 1; i <= POINT_COUNT; i++)
            {
                float t = i / POINT_COUNT;
                bezier2Path[i - 1] = Bezier2(startPos, controlPos, endPos, t);
            }

            return bezier2Path;
        }

        /// <summary>
        /// 二阶贝塞尔曲线 T值为0%--100% 对应的坐标点
        /// </summary>
        /// <param name="startPos"></param>
        /// <param name="controlPos"></param>
        /// <param name="endPos"></param>
        /// <param name="t"></param>
        /// <returns></returns>
        private Vector3 Bezier2(Vector3 startPos, Vector3 controlPos, Vector3 endPos, float t)
        {
            // Quadratic Bézier blend; at t = 0.5 the result is 0.25·start + 0.5·control +
            // 0.25·end.
            return (1f - t) * (1f - t) * startPos + 2 * t * (1f - t) * controlPos + t * t * endPos;
        }
    }
}
