/*
 * Drives the pot bag that collects chips during a run of bombs. StartChipHeap shows the bag, flies
 * the losers' chips into it and then writes the pot total. EndBomb flies the pot to the winner and
 * hides the bag, and StopAll or InitView reset it. _status carries the cycle: at -1 the next
 * StartChipHeap places the bag directly, and at 0 it hops the bag along a quadratic Bezier arc
 * with DOTween first. Init runs from Awake and must finish before other calls, since every method
 * uses the children it caches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ.UI;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class GDYChipBagEff_XL : MonoBehaviour
    {
        private const int BOMB_INIT = -1;

        private const int BOMB_START = 0;

        private const int THREE_BOMB = 1;

        private const int REWARD_CHIP = 2;

        private const float POINT_COUNT = 20f;

        public Text _totalChipText;

        private GameObject _chipBagGameObject;

        private Animator _bagAni;

        private GDYFlyScore flyScore;

        private List<Transform> _jbdPoints = new List<Transform>();

        /// <summary>
        /// -1 while the bag is hidden and 0 once StartChipHeap has shown it; StartChipHeap uses it
        /// to choose between the first-appearance and move branches.
        /// </summary>
        private int _status = -1;

        private int _bombNum;

        public int BombNum
        {
            get
            {
                return _bombNum;
            }
            set
            {
                _bombNum = value;
            }
        }

        private void Awake()
        {
            Init();
        }

        private void Init()
        {
            // Children are found by name; Find returns null for a missing child, and the following
            // .gameObject then throws, so the prefab must contain each of these.
            _chipBagGameObject = base.transform.Find("DDZ_gandengyan20_qiandai").gameObject;
            _bagAni = _chipBagGameObject.GetComponent<Animator>();
            _totalChipText = base.transform.Find("TotalChip").gameObject.GetComponent<Text>();
            // Kept in this order and handed to PlayJinbiduiGoldFly when the pot is paid out.
            Transform item = base.transform.Find("JbdPoint1");
            _jbdPoints.Add(item);
            Transform item2 = base.transform.Find("JbdPoint2");
            _jbdPoints.Add(item2);
            Transform item3 = base.transform.Find("JbdPoint3");
            _jbdPoints.Add(item3);
            flyScore = base.transform.Find("FlyScore").gameObject.TryAddComponent<GDYFlyScore>();
            InitView();
        }

        public void InitView()
        {
            _status = -1;
            _bombNum = 0;
            _chipBagGameObject.SetActive(value: false);
            _totalChipText.text = string.Empty;
            flyScore.Init(false);
        }

        /// <summary>
        /// Coroutine, so the caller must run it through StartCoroutine. On reconnect the bag is
        /// restored at once with its total and no animation. Otherwise the total stays blank until
        /// chipFlyTime after the losers' chips start flying, so the number appears as they land.
        /// </summary>
        public IEnumerator StartChipHeap(int bombNumber, long chipHeapChipTotal, int winSeatId, List<long> winChips, Vector3 bagNewPosition, List<int> loseSeatIds, Dictionary<string, List<long>> loseChips, float chipFlyTime = 0f, float bagJumpTime = 0f, bool isReconnect = false)
        {
            _bombNum = bombNumber;
            if (isReconnect)
            {
                base.transform.position = bagNewPosition;
                _totalChipText.text = GameCommon.ConvertLongNum2DisplayStrNew(chipHeapChipTotal);
                _chipBagGameObject.SetActive(value: true);
                _status = 0;
                yield break;
            }
            // First bomb: place the bag directly, give it half a second to appear, then start the
            // chip flight.
            if (_status == -1)
            {
                base.transform.position = bagNewPosition;
                _totalChipText.text = "";
                _status = 0;
                _chipBagGameObject.SetActive(value: true);
                yield return new WaitForSeconds(0.5f);
                GDYTableFxCtrl_XL.Instance.BombLoseGoldFly(loseChips, loseSeatIds, base.transform);
                yield return new WaitForSeconds(chipFlyTime);
                _totalChipText.text = GameCommon.ConvertLongNum2DisplayStrNew(chipHeapChipTotal);
                yield break;
            }
            // Bag already on the table: the hop and the displace animation run together for
            // bagJumpTime, then the loop animation resumes and the chips fly in.
            DoBagJump(bagNewPosition, bagJumpTime);
            _bagAni.Play("qiandai_displace");
            yield return new WaitForSeconds(bagJumpTime);
            _bagAni.Play("qiandai_loop");
            GDYTableFxCtrl_XL.Instance.BombLoseGoldFly(loseChips, loseSeatIds, base.transform);
            yield return new WaitForSeconds(chipFlyTime);
            _totalChipText.text = GameCommon.ConvertLongNum2DisplayStrNew(chipHeapChipTotal);
        }

        public void FlyScore(long num, int mode, int burstCount = 0)
        {
            // Mode 1 becomes the true flag of IEFlyScore, and any other mode passes false.
            StartCoroutine(flyScore.IEFlyScore(num, mode == 1, burstCount));
        }

        /// <summary>
        /// The payout flight runs on its own coroutine, one frame late through ShowChipFly, while
        /// the end animation plays. After 0.5 s the bag is hidden and _status returns to -1, so the
        /// next StartChipHeap takes the first-appearance branch.
        /// </summary>
        public IEnumerator EndBomb(int number, Transform dstSeatTrans, int winSeatId, long winChip)
        {
            StartCoroutine(ShowChipFly(winSeatId, _jbdPoints, winChip));
            _bagAni.Play("qiandai_end");
            yield return new WaitForSeconds(0.5f);
            _chipBagGameObject.SetActive(value: false);
            _status = -1;
            _bombNum = 0;
            _totalChipText.text = string.Empty;
        }

        private IEnumerator ShowChipFly(int winSeatId, List<Transform> jbdPoints, long winChip)
        {
            yield return null;
            GDYTableFxCtrl_XL.Instance.PlayJinbiduiGoldFly(winSeatId, jbdPoints, winChip);
        }

        public void StopAll()
        {
            QDebug.Log((_status == -1).ToString());
            // Resets only while a bag is shown, so a call while idle changes nothing.
            if (_status != -1)
            {
                if (_chipBagGameObject != null)
                {
                    QDebug.Log((_status == -1).ToString());
                    _chipBagGameObject.SetActive(value: false);
                }
                _status = -1;
                _bombNum = 0;
                _totalChipText.text = string.Empty;
            }
        }

        private void DoBagJump(Vector3 bagNewPosition, float duration)
        {
            Vector3 position = base.transform.position;
            float x = position.x;
            float y = position.y;
            float z = position.z;
            float x2 = bagNewPosition.x;
            float y2 = bagNewPosition.y;
            // When the x positions differ by less than 0.01 the move is a straight DOMove, easing
            // out when rising and in when falling. This also keeps x2 - x out of the division
            // below.
            if (Math.Abs(x2 - x) < 0.01)
            {
                if (y2 > y)
                {
                    base.transform.DOMove(bagNewPosition, duration).SetEase(Ease.OutQuad);
                }
                else
                {
                    base.transform.DOMove(bagNewPosition, duration).SetEase(Ease.InQuad);
                }
                return;
            }
            float midX = (x + x2) / 2f;
            // This is the y of the straight line at the midpoint, which is the average of y and
            // y2; adding |controlY - y| lifts it by half the height gap. Example: y=0, y2=4 gives 2,
            // raised to 4.
            float controlY = (y2 - y) * (midX - x) / (x2 - x) + y;
            controlY += Math.Abs(controlY - y);
            // Within one unit of height the lift is small, so the control point is set 3 units
            // above the start instead. Example: y=0 and y2=0.5 give controlY=3.
            if (Math.Abs(y - y2) < 1f)
            {
                controlY = y + 3f;
            }
            Vector3 controlPos = new Vector3(midX, controlY, z);
            Vector3[] path = Bezier2Path(position, controlPos, bagNewPosition);
            // The easing follows the vertical case, and equal heights use InOutQuad.
            if (y2 > y)
            {
                base.transform.DOPath(path, duration).SetEase(Ease.OutQuad);
            }
            else if (y2 < y)
            {
                base.transform.DOPath(path, duration).SetEase(Ease.InQuad);
            }
            else
            {
                base.transform.DOPath(path, duration).SetEase(Ease.InOutQuad);
            }
        }

        /// <summary>
        /// Samples t = 1/20 to 20/20, so the 20 points leave out the start, which DOPath takes from
        /// the current position, and the last point equals endPos.
        /// </summary>
        private Vector3[] Bezier2Path(Vector3 startPos, Vector3 controlPos, Vector3 endPos)
        {
            Vector3[] array = new Vector3[(int)20f];
            for (int i = 1; i <= 20f; i++)
            {
                float t = i / 20f;
                array[i - 1] = Bezier2(startPos, controlPos, endPos, t);
            }
            return array;
        }

        private Vector3 Bezier2(Vector3 startPos, Vector3 controlPos, Vector3 endPos, float t)
        {
            // Quadratic Bezier that gives startPos at t=0 and endPos at t=1. At t=0.5 the point is
            // a quarter of each end plus half the control point.
            return (1f - t) * (1f - t) * startPos + 2f * t * (1f - t) * controlPos + t * t * endPos;
        }
    }
}
