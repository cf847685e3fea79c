/*
 * Drives the money bag shown on the table during a bomb round. StartChipHeap shows or moves the
 * bag and updates its total, and EndBomb sends the pile to the winner and then hides the bag. The
 * _status field chooses the branch: the first bomb brings the bag in, a later bomb makes it jump,
 * and a reconnect restores it at once. EndBomb and StopAll reset _status to BOMB_INIT. Chip
 * flights are handed to GDYTableFxCtrl, and a later bomb's jump follows a sampled quadratic Bezier
 * path.
 */
using System.Collections;
using System.Collections.Generic;
using DDZ.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class GDYChipBagEff : MonoBehaviour
    {
        /// <summary>
        /// Filled in Init in the order JbdPoint1, JbdPoint2, JbdPoint3, and passed to
        /// PlayJinbiduiGoldFly as the sources of the winner's chip flight.
        /// </summary>
        private List<Transform> _jbdPoints = new List<Transform>();
        private const int BOMB_INIT = -1;
        private const int BOMB_START = 0;
        private const int THREE_BOMB = 1;
        private const int REWARD_CHIP = 2;
        /// <summary>
        /// Starts at BOMB_INIT and StartChipHeap moves it to BOMB_START. EndBomb or StopAll move it
        /// back, so the next StartChipHeap takes the entry branch again.
        /// </summary>
        private int _status = -1;
        private int _bombNum = 0;
        public int BombNum
        {
            get => _bombNum;
            set => _bombNum = value;
        }
        /// <summary>
        /// Number of samples on the bag's Bezier path. It is a float so that i / POINT_COUNT in
        /// Bezier2Path divides without truncation.
        /// </summary>
        private const float POINT_COUNT = 20;

        public Text _totalChipText;

        private GameObject _chipBagGameObject;
        private Animator _bagAni;
        private GDYFlyScore flyScore;

        private void Awake()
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
            
            var jbdPoint1 = transform.Find("JbdPoint1");
            _jbdPoints.Add(jbdPoint1);
            var jbdPoint2 = transform.Find("JbdPoint2");
            _jbdPoints.Add(jbdPoint2);
            var jbdPoint3 = transform.Find("JbdPoint3");
            _jbdPoints.Add(jbdPoint3);

            flyScore = transform.Find("FlyScore").gameObject.TryAddComponent<GDYFlyScore>();
            flyScore.Init(false);
        }

        /// <summary>
        /// 大小炸的动画表现（尽量小而美，别把全部逻辑写到这里）
        /// </summary>
        public IEnumerator StartChipHeap(int bombNumber, long chipHeapChipTotal, int winSeatId, List<long> winChips,
            Vector3 bagNewPosition, List<int> loseSeatIds, Dictionary<string, List<long>> loseChips, float chipFlyTime = 0f, float bagJumpTime = 0f, bool isReconnect = false)
        {
            _bombNum = bombNumber;
            // A reconnect restores the finished state at once, with no yield and no animation, and
            // the total is shown straight away.
            if (isReconnect)
            {
                transform.position = bagNewPosition;
                _totalChipText.text = GameCommon.ConvertLongNum2DisplayStrNew(chipHeapChipTotal);
                _chipBagGameObject.SetActive(true);
                _status = BOMB_START;
            }
            else if (_status == BOMB_INIT)
            {
                transform.position = bagNewPosition;
                _totalChipText.text = "";
                _status = BOMB_START;
                _chipBagGameObject.SetActive(true);
                
                // The first bag appears empty. After 0.5 s the losers' chips fly in, and the total
                // appears only after chipFlyTime so that it lands with the chips.
                yield return new WaitForSeconds(0.5f);
                
                GDYTableFxCtrl.Instance.BombLoseGoldFly(loseChips, loseSeatIds, transform);
            
                yield return new WaitForSeconds(chipFlyTime);

                _totalChipText.text = GameCommon.ConvertLongNum2DisplayStrNew(chipHeapChipTotal);
            }
            else
            {
                // For a later bomb, the bag tweens to its new spot while the displacement
                // animation plays. After bagJumpTime it returns to its loop animation and then
                // receives the chips.
                DoBagJump(bagNewPosition, bagJumpTime);
                _bagAni.Play("qiandai_displace");
                yield return new WaitForSeconds(bagJumpTime);
                _bagAni.Play("qiandai_loop");
                
                GDYTableFxCtrl.Instance.BombLoseGoldFly(loseChips, loseSeatIds, transform);
                
                yield return new WaitForSeconds(chipFlyTime);

                _totalChipText.text = GameCommon.ConvertLongNum2DisplayStrNew(chipHeapChipTotal);
            }
        }
        
        public void FlyScore(long num, int mode, int burstCount = 0)
        {
            StartCoroutine(flyScore.IEFlyScore(num, mode == 1, burstCount));
        }

        public IEnumerator EndBomb(int number, Transform dstSeatTrans, int winSeatId, long winChip)
        {
            StartCoroutine(ShowChipFly(winSeatId, _jbdPoints, winChip));
            _bagAni.Play("qiandai_end");
            yield return new WaitForSeconds(0.5f);
            _chipBagGameObject.SetActive(false);
            _status = BOMB_INIT;
            _bombNum = 0;
            _totalChipText.text = string.Empty;
        }
        
        private IEnumerator ShowChipFly(int winSeatId, List<Transform> jbdPoints, long winChip)
        {
            yield return null;
            GDYTableFxCtrl.Instance.PlayJinbiduiGoldFly(winSeatId, jbdPoints, winChip);
        }

        public void StopAll()
        {
            if (_status == BOMB_INIT) return;
            if (_chipBagGameObject != null)
            {
                _chipBagGameObject.SetActive(false);
            }
            _status = BOMB_INIT;
            _bombNum = 0;
            _totalChipText.text = string.Empty;
        }

        private void DoBagJump(Vector3 bagNewPosition, float duration)
        {
            var oldPosition = transform.position;
            float dstX = oldPosition.x;
            float dstY = oldPosition.y;
            float dstZ = oldPosition.z;
            float newX = bagNewPosition.x;
            float newY = bagNewPosition.y;
            // A nearly vertical move (x differs by under 0.01) skips the curve and tweens
            // straight, which also avoids dividing by newX - dstX below.
            if (System.Math.Abs(newX - dstX) < 0.01)
            {
                if (newY > dstY)
                {
                    transform.DOMove(bagNewPosition, duration).SetEase(Ease.OutQuad);
                }
                else
                {
                    transform.DOMove(bagNewPosition, duration).SetEase(Ease.InQuad);
                }
                return;
            } 
            
            float midX = (dstX + newX) / 2;
            // midY first lies on the straight line at midX, then gains its own distance from dstY,
            // so the control point ends up as high as the higher endpoint. Example: from (0,0) to
            // (4,2), midY is 1 and then 2; from (0,0) to (4,-2), midY is -1 and then 0.
            float midY = (newY - dstY) * (midX - dstX) / (newX - dstX) + dstY;
            midY += System.Math.Abs(midY - dstY);
            // When the two ends differ by under 1 in height, the control point is instead lifted 3
            // above the start. For example, (0,0) to (4,0.5) gets midY = 3.
            if (System.Math.Abs(dstY - newY) < 1)
            {
                midY = dstY + 3;
            }
            var c = new Vector3(midX, midY, dstZ); 
            var path = Bezier2Path(oldPosition, c, bagNewPosition);
            // Rising moves ease out, falling moves ease in, and moves at equal height ease both
            // ways.
            if (newY > dstY)
            {
                transform.DOPath(path, duration, PathType.Linear, PathMode.Full3D).SetEase(Ease.OutQuad);
            }
            else if(newY < dstY)
            {
                transform.DOPath(path, duration, PathType.Linear, PathMode.Full3D).SetEase(Ease.InQuad);
            } 
            else
            {
                transform.DOPath(path, duration, PathType.Linear, PathMode.Full3D).SetEase(Ease.InOutQuad);
            }
        }

        private Vector3[] Bezier2Path(Vector3 startPos, Vector3 controlPos, Vector3 endPos)
        {
            // Samples t = 1/20 through 20/20, so the path leaves out the start point, where the
            // tween already begins, and ends exactly at endPos.
            Vector3[] path = new Vector3[((int)POINT_COUNT)];
            for (int i = 1; i <= POINT_COUNT; i++)
            {
                float percent = i / POINT_COUNT;
                Vector3 point = Bezier2(startPos, controlPos, endPos, percent);
                path[i - 1] = point;
            }
            return path;
        }
        
        /// <summary>
        /// 二阶贝塞尔公式.
        /// </summary>
        /// <param name="startPos">开始位置.</param>
        /// <param name="controlPos">控制点位置.</param>
        /// <param name="endPos">结束位置.</param>
        /// <param name="t">[0.0, 1.0].</param>
        private Vector3 Bezier2(Vector3 startPos, Vector3 controlPos, Vector3 endPos, float t)
        {
            // Quadratic Bezier: t = 0 gives startPos, t = 1 gives endPos, and t = 0.5 gives a
            // quarter of each end plus half of the control point.
            Vector3 p = (1 - t)*(1 - t)*startPos + 2*t*(1 - t)*controlPos + t*t*endPos;
            return p;
        }
    }
}
