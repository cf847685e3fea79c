/*
 * Plays the card-peeling clip NianPaiTest01, either scrubbed by the player's vertical drag or run
 * automatically. A setup call fetches the Animator and arms playEnd and isAuto: SetAnimatorInfo
 * for the manual case, SetAutoCuoPaiAnimatorInfo for the automatic one. Until that call, the
 * pointer handlers and Update return early. In the manual flow, OnPointerDown records the start
 * point and notifies XLManager, OnDrag maps drag distance to normalized time, and OnEndDrag banks
 * that progress. Update waits for the clip to pass its end, then raises end events, runs the
 * callback and hides the object, while OnCancel resets everything.
 */
using DDZ.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using QFramework;

namespace DDZ
{
    public class NianPai : MonoBehaviour, IPointerDownHandler, IDragHandler, IEndDragHandler
    {
        private Animator _anim;
        private float Speed = 0.1f;
        private Vector2 startPos = Vector2.zero;
        private float offsetY = 2;
        /// <summary>
        /// Together with offsetY this turns pixels into normalized time: every 2 pixels of vertical
        /// travel add 1/200 of the clip.
        /// </summary>
        private float offsetToPlayEnd = 200;
        private System.Action _playEndCallBack;
        private Text nianPaiText;
        private GameObject countDownRoot;
        private int serverNum;
        private Transform cardTransform;
        private float x;
        private float y;
        private float beginPos;
        private float playPos;

        private void Start()
        {
        }

        private void Update()
        {
            if(_anim == null)
            {
                return;
            }

            if (playEnd)
            {
                return;
            }

            // Normalized time above 1 means the clip has run past its end. playEnd is set at once,
            // so this block runs a single time per setup.
            if(_anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1f)
            {
                playEnd = true;
                isAuto = false;
                if (XLManager.Instance.isNianpaiMax == 1)
                {
                    EventCenter.Instance.SendEvent(UIEventType.UI_NIANPAI_SHOW_MAX);
                }

                // The end event, fade, callback and deactivation all wait 0.3 s after the clip
                // ends.
                var sequence = DOTween.Sequence();
                sequence.AppendInterval(0.3f);
                sequence.AppendCallback(() =>
                {
                    EventCenter.Instance.SendEvent(UIEventType.UI_NIANPAI_PLAY_END);
                    gameObject.GetComponent<Image>().DOFade(0f, 0.2f);
                    if (_playEndCallBack != null)
                        _playEndCallBack();                   
                    this.gameObject.SetActiveEx(false);
                });
                
            }
        }

        private void OnDisable()
        {

        }

        private void OnEnable()
        {

        }
        /// <summary>
        /// Set on pointer down and cleared once the drag crosses the threshold, on cancel, or on
        /// auto-play, so later drags are ignored.
        /// </summary>
        bool CanBackwardPlay;

        /// <summary>
        /// playEnd and isAuto both start true, which keeps Update and the input handlers idle
        /// before a setup call.
        /// </summary>
        private bool playEnd = true;
        public void OnCancel()
        {
            CanBackwardPlay = false;
            beginPos = 0;
            playPos = 0;

            playEnd = true;
            isAuto = false;

            // Alpha 0, an inactive object, the clip rewound to time 0 and the animator's parent
            // scaled to zero restore the pre-setup look.
            this.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            gameObject.SetActiveEx(false);
            if (_anim != null)
            {
                _anim.Play("NianPaiTest01", 0, 0f);
                _anim.transform.parent.localScale = Vector3.zero;
            }

            if (countDownRoot)
                countDownRoot.gameObject.SetActiveEx(false);
            if (spineObj)
                spineObj.gameObject.SetActiveEx(false);
        }

        private bool isAuto = true;
        public void AutoNianPai()        
        {            
            CanBackwardPlay = false;
            // Performs the same hand-off as crossing the drag threshold, but without notifying
            // XLManager; isAuto is left unchanged.
            _anim.SetFloat("Speed", 2f);
            beginPos = 0;
            playPos = 0;
            if (countDownRoot)
                countDownRoot.gameObject.SetActiveEx(false);
            if (spineObj)
                spineObj.gameObject.SetActiveEx(false);
        }
        public void OnDrag(PointerEventData eventData)
        {
            if(_anim == null)
            {
                return;
            }

            if(isAuto)
            {
                return;
            }

            if (!CanBackwardPlay)
            {
                return;
            }

            // Example: with startPos.y 300 and the pointer at 511, floor(211 / 2) = 105 and 105 /
            // 200 = 0.525. Upward movement advances the clip and downward movement rewinds it,
            // starting from beginPos.
            playPos = Mathf.Floor((eventData.position.y - startPos.y) / offsetY) / offsetToPlayEnd;
            _anim.Play("NianPaiTest01", 0, beginPos + playPos);
            // Past 0.52 the drag stops controlling the clip: Speed goes to 2, the drag state is
            // cleared and XLManager is told the peel ended. Update then finishes the sequence.
            if (beginPos + playPos > 0.52f)
            {
                CanBackwardPlay = false;
                _anim.SetFloat("Speed", 2f);
                beginPos = 0;
                playPos = 0;
                XLManager.Instance.SendNianPaiEnd();
            }
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if(_anim == null)
            {
                return;
            }

            if(isAuto)
            {
                return;
            }

            // Banks this drag's offset so the next press resumes from where the clip was left.
            beginPos += playPos;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if(_anim == null)
            {
                return;
            }

            if(isAuto)
            {
                return;
            }

            startPos = eventData.position;
            CanBackwardPlay = true;
            // Speed is set to 0 on press and goes back to 2 only once the drag threshold is
            // crossed.
            _anim.SetFloat("Speed", 0f);
            XLManager.Instance.SendNianPaiStart();
            if (countDownRoot)
                countDownRoot.gameObject.SetActiveEx(false);
            if (spineObj)
                spineObj.gameObject.SetActiveEx(false);
        }

        /// <summary>
        /// 设置动画信息
        /// </summary>
        /// <param name="cardTran"></param>
        /// <param name="number"></param>
        /// <param name="nianpaiObj"></param>
        /// <param name="callBack"></param>
        public void SetAnimatorInfo(Transform cardTran, int number, GameObject nianpaiObj, System.Action callBack = null)
        {
            _anim = nianpaiObj.transform.Find("NianPai").gameObject.GetComponent<Animator>();
            _anim.SetFloat("Speed", 0f);
            _anim.Play("NianPaiTest01", 0, 0f);
            _playEndCallBack = callBack;
            this.serverNum = number;
            this.cardTransform = cardTran;
            beginPos = 0;
            playPos = 0;
            playEnd = false;
            isAuto = false;

            if (spineObj == null)
                spineObj = transform.Find("ske").gameObject;

            if (nianPaiText == null)
                nianPaiText = transform.Find("countDown/Text").GetComponent<Text>();

            if (countDownRoot == null)
                countDownRoot = transform.Find("countDown").gameObject;

            // The displayed count is the difference between XLManager's deadline stamp and the
            // current stamp.
            long duration = XLManager.Instance.cuopaiTimestamp - GlobalFunc.GetTimeStamp(true);
            nianPaiText.text = string.Format("上下滑动搓牌（{0}）秒", duration);
            countDownRoot.gameObject.SetActiveEx(true);

            // Removing timer 50008 first keeps repeated setups from stacking countdowns. Each tick
            // lowers the count by one down to 1 and then restarts at 30, so a start of 3 shows 2,
            // 1, then 30.
            EventCenter.Instance.RemoveTimerEvent(50008);
            EventCenter.Instance.SendTimerHandlerEvent(50008, () =>
            {
                if (duration > 1)
                    duration--;
                else
                    duration = 30;
                   nianPaiText.text = string.Format("上下滑动搓牌（{0}）秒", duration);
                
            }, 1, -1);

            spineObj.gameObject.SetActiveEx(true);
        }

        /// <summary>
        /// 设置自动搓牌动画信息
        /// </summary>
        /// <param name="cardTran"></param>
        /// <param name="number"></param>
        /// <param name="nianpaiObj"></param>
        /// <param name="callBack"></param>
        public void SetAutoCuoPaiAnimatorInfo(Transform cardTran, int number, GameObject nianpaiObj, System.Action callBack = null)
        {
            // isAuto is set first so the pointer handlers ignore input during the automatic play,
            // and Update clears it once the clip ends. No countdown or prompt is shown on this
            // path.
            this.isAuto = true;
            _anim = nianpaiObj.transform.Find("NianPai").gameObject.GetComponent<Animator>();
            _anim.Play("NianPaiTest01", 0, 0f);
            _anim.SetFloat("Speed", 2f);
            _playEndCallBack = callBack;
            this.serverNum = number;
            this.cardTransform = cardTran;
            beginPos = 0;
            playPos = 0;
            playEnd = false;
            SoundMgr.Instance.PlayVoice("btn_nianpai", null);
        }

        GameObject spineObj;
    }

}
