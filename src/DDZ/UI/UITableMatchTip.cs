/*
 * In-game banner showing the match stage. Awake caches the texts and the animator and leaves the
 * animator off. ShowMatchTip writes the stage and advancement text, re-shows the object and plays
 * "MatchTip_Animation". A coroutine then hides the banner after three seconds and clears
 * matchTipAniStart on MatchTableManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    //对局中比赛进度提示
    public class UITableMatchTip : MonoBehaviour
    {
        private Transform jifenTrans;
        private Text jifenRoundNumTxt;
        private Text jifenStateTxt;
        private Text jifenRoomDesc;

        private Animator _animator;
        public void Awake()
        {
            Init();
        }

        private void Init()
        {
            jifenTrans = transform.Find("0/jifenType");
            jifenRoundNumTxt = jifenTrans.Find("roundNum").GetComponent<Text>();
            jifenStateTxt = jifenTrans.Find("stateTxt").GetComponent<Text>();
            jifenRoomDesc = jifenTrans.Find("RoomDesc").GetComponent<Text>();
            _animator = transform.GetComponent<Animator>();
            // The animator starts disabled so that nothing plays until ShowMatchTip turns it on.
            _animator.enabled = false;
        }     

        //显示比赛提示
        public void ShowMatchTip(int round, int totalRound, int curGame, int totalGame, int up, long baseScore = 0, int chipScore=0)
        {
            // The object and animator are switched off before the texts change, then both are
            // switched back on and the clip is played from here.
            gameObject.SetActiveEx(false);
            _animator.enabled = false;
            // This repeats Init when Awake has not yet run, for example when the tip is shown
            // before its object has ever been active.
            if (jifenTrans == null)
            {
                Init();
            }
            jifenTrans.gameObject.SetActive(true);
            // For example, round 2 with curGame 1 and totalGame 3 gives "第2关 第1场 ". With totalGame
            // 1, the same round gives "第2关 " only.
            if (totalGame > 1)
            {
                jifenRoundNumTxt.text = string.Format("第{0}关 第{1}场 ", round, curGame);
            }
            else
            {
                jifenRoundNumTxt.text = string.Format("第{0}关 ", round);
            }
            // On the last round (round equals totalRound) the text shows the win-first-place line.
            // Otherwise it shows the top-up advance line, e.g. up 6 gives "前6名晋级".
            jifenStateTxt.text = round == totalRound ? "第1名夺冠" : string.Format("前{0}名晋级", up);
            gameObject.SetActiveEx(true);
            _animator.enabled = true;
            _animator.Play("MatchTip_Animation");
            StartCoroutine(DelayHideTip());
        }

        private IEnumerator DelayHideTip()
        {
            // After three seconds only jifenTrans is hidden, and the flag is cleared so that
            // MatchTableManager knows the tip animation has ended.
            yield return new WaitForSeconds(3);
            jifenTrans.gameObject.SetActive(false);
            MonoSingleton<MatchTableManager>.Instance.matchTipAniStart = false;
        }
    }
}       
