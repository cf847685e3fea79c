/*
 * Shows a scoreboard badge and plays a "+points" effect when points are gained. Init caches child
 * UI by path and wires the button click. ShowScoreboardAnimator writes the delta from the current
 * play mode's scoreboard data and starts RunAnimator. RunAnimator may end by calling
 * UpdateScoreboardInfo, which sets the title and icon and then either writes score and rank at
 * once or counts the score up in UpdateScoreTxt. Init must run before any other public method,
 * since each of them reads the cached fields.
 */
using DG.Tweening;
using QFramework;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class TopScoreboard : MonoBehaviour
    {
        private Button scoreboardBtn; //积分榜按钮

        private URLRawImage img_icon;
        private Text txt_desc;
        private Text txt_title;
        private Text txt_score;
        private Text txt_rank;
        private GameObject img_tag;

        private Animator addScoreboardAnimator; //+积分动画
        private Text effectScoreTxt; //+积分数量
        private Text addScoreTxt; //增加积分数值
        private Transform pos1; //对局结束增加映票显示初始位置
        private Transform pos2; //对局结束增加映票显示目标位置

        /// <summary>
        /// Latest scoreboard result read from the mode manager. It is reassigned on every show or
        /// update, so it only holds the most recent snapshot.
        /// </summary>
        private TableGetScoreboardTablePluginInfoResult tableGetScoreboardTablePluginInfo;

        /// <summary>
        /// Handle to the running RunAnimator, so a repeated call can stop it before starting again.
        /// </summary>
        private Coroutine runAnimatorCoroutine;
        /// <summary>
        /// Handle to the running UpdateScoreTxt. It is stopped when a new animation starts, so two
        /// count-ups never write the score label at once.
        /// </summary>
        private Coroutine updateScoreCoroutine;

        void OnEnable()
        {

        }

        void OnDisable()
        {

        }
        #region Init
        public void Init()
        {
            // Paths are relative to this object; if a child is missing, Find returns null and the
            // GetComponent call throws.
            scoreboardBtn = transform.Find("BtnScoreboardIcon").GetComponent<Button>();
            // Clearing listeners first keeps repeated Init calls from stacking click handlers.
            scoreboardBtn.onClick.RemoveAllListeners();
            GameCommon.RegisterButtonClickEvent(scoreboardBtn, ScoreboardBtnOnclickFunc);

            img_icon = transform.Find("BtnScoreboardIcon/bg/pic").GetComponent<URLRawImage>();
            txt_desc = transform.Find("BtnScoreboardIcon/bg/desc").GetComponent<Text>();
            txt_title = transform.Find("BtnScoreboardIcon/bg/txt_title").GetComponent<Text>();
            txt_score = transform.Find("BtnScoreboardIcon/bg/txt_score").GetComponent<Text>();
            txt_rank = transform.Find("BtnScoreboardIcon/bg/txt_rank").GetComponent<Text>();
            img_tag = transform.Find("BtnScoreboardIcon/bg/img_tag").gameObject;

            addScoreboardAnimator = transform.Find("M_JF").GetComponent<Animator>();
            // The effect and the floating text start hidden; RunAnimator turns them on.
            addScoreboardAnimator.gameObject.SetActive(false);
            effectScoreTxt = transform.Find("M_JF/Node/Text").GetComponent<Text>();
            addScoreTxt = transform.Find("txt_addScore").GetComponent<Text>();
            addScoreTxt.gameObject.SetActive(false);
            pos1 = transform.Find("pos1");
            pos2 = transform.Find("pos2");
        }
        #endregion

        public void ShowScoreboardAnimator(bool needUpdate)
        {
            // The play mode string picks which manager holds the scoreboard data; any other value
            // falls through to the JingdianManager branch.
            if (QuickStartLogicCtrl.Instance.quickStartPlayMode == "tiandi_laizi")
            {
                tableGetScoreboardTablePluginInfo = MonoSingleton<TiandilaiziManager>.Instance.tableGetScoreboardTablePluginInfo;
            }
            else if (QuickStartLogicCtrl.Instance.quickStartPlayMode == "erdou")
            {
                tableGetScoreboardTablePluginInfo = MonoSingleton<ErDouManager>.Instance.tableGetScoreboardTablePluginInfo;
            }
            else if (QuickStartLogicCtrl.Instance.quickStartPlayMode == "match")
            {
                tableGetScoreboardTablePluginInfo = MonoSingleton<MatchTableManager>.Instance.tableGetScoreboardTablePluginInfo;
            }
            else
            {
                tableGetScoreboardTablePluginInfo = MonoSingleton<JingdianManager>.Instance.tableGetScoreboardTablePluginInfo;
            }
            ScoreUp up = tableGetScoreboardTablePluginInfo.scoreUp;

            // Both labels show the same delta, e.g. a scoreDelta of 15 gives "+15".
            addScoreTxt.text = "+" + up.scoreDelta.ToString();
            effectScoreTxt.text = "+" + up.scoreDelta.ToString();
            // Stopping both coroutines before restarting means a second call mid-animation
            // restarts the effect and cancels any count-up. The score label keeps whatever number
            // it had reached, and the next count-up starts from there.
            if (runAnimatorCoroutine != null)
            {
                StopCoroutine(runAnimatorCoroutine);
            }
            if (updateScoreCoroutine != null)
            {
                StopCoroutine(updateScoreCoroutine);
            }
            runAnimatorCoroutine = StartCoroutine(RunAnimator(needUpdate));
        }

        //积分动画时序
        IEnumerator RunAnimator(bool needUpdate)
        {
            // Timeline: first 1 s of the Animator effect. If the button is visible, the "+delta"
            // text then flies and scales from pos1 to pos2 over 0.5 s before the optional refresh.
            // If the button is hidden, the flight is skipped and the refresh follows the effect
            // directly.
            addScoreboardAnimator.gameObject.SetActive(true);
            addScoreboardAnimator.Play("AnimMG_Start");
            yield return new WaitForSeconds(1.0f);

            addScoreboardAnimator.gameObject.SetActive(false);
            if (scoreboardBtn.gameObject.activeSelf)
            {
                addScoreTxt.gameObject.SetActive(true);
                // Snapping to the start marker before tweening keeps an interrupted earlier flight
                // from starting mid-path.
                addScoreTxt.transform.localPosition = pos1.localPosition;
                addScoreTxt.transform.localScale = pos1.localScale;
                addScoreTxt.transform.DOLocalMove(pos2.localPosition, 0.5f).SetEase(Ease.InOutQuad);
                addScoreTxt.transform.DOScale(pos2.localScale, 0.5f).SetEase(Ease.InOutQuad);
                // The wait matches the tween length, so the text hides as it arrives at pos2.
                yield return new WaitForSeconds(0.5f);

                addScoreTxt.gameObject.SetActive(false);
                // Moving back to pos1 after hiding leaves the text ready for the next run.
                addScoreTxt.transform.localPosition = pos1.localPosition;
                addScoreTxt.transform.localScale = pos1.localScale;
                if (needUpdate)
                {
                    // Passing true makes the score count up instead of jumping to the new value.
                    UpdateScoreboardInfo(true);
                }
            }
            else
            {
                if (needUpdate)
                {
                    UpdateScoreboardInfo(true);
                }
            }
        }

        //积分榜信息更新
        public void UpdateScoreboardInfo(bool needAction = false)
        {
            // Rereads the scoreboard data using the same play-mode choice as
            // ShowScoreboardAnimator, so both see the same manager.
            if (QuickStartLogicCtrl.Instance.quickStartPlayMode == "tiandi_laizi")
            {
                tableGetScoreboardTablePluginInfo = MonoSingleton<TiandilaiziManager>.Instance.tableGetScoreboardTablePluginInfo;
            }
            else if (QuickStartLogicCtrl.Instance.quickStartPlayMode == "erdou")
            {
                tableGetScoreboardTablePluginInfo = MonoSingleton<ErDouManager>.Instance.tableGetScoreboardTablePluginInfo;
            }
            else if (QuickStartLogicCtrl.Instance.quickStartPlayMode == "match")
            {
                tableGetScoreboardTablePluginInfo = MonoSingleton<MatchTableManager>.Instance.tableGetScoreboardTablePluginInfo;
            }
            else
            {
                tableGetScoreboardTablePluginInfo = MonoSingleton<JingdianManager>.Instance.tableGetScoreboardTablePluginInfo;
            }
            TablePluginInfo info = tableGetScoreboardTablePluginInfo.tablePluginInfo;

            // A null or empty image URL leaves the previous icon in place.
            if (info.nextRewardImg != null && info.nextRewardImg != "")
            {
                img_icon.ImgUrl = info.nextRewardImg;
            }
            txt_title.text = info.title;
            // Without animation, score and rank are written at once. A rank of 0 or below shows
            // the fixed unranked text instead of a number.
            if (!needAction)
            {
                txt_score.text = info.score.ToString();
                if (info.rank > 0)
                {
                    txt_rank.text = info.rank.ToString();
                }
                else
                {
                    txt_rank.text = "未上榜";
                }
                return;
            }

            // The handle is kept so the next ShowScoreboardAnimator can stop this count-up.
            updateScoreCoroutine = StartCoroutine(UpdateScoreTxt(info));
        }

        IEnumerator UpdateScoreTxt(TablePluginInfo tablePluginInfo)
        {
            // The start value is parsed from the label, so the label must already hold an integer,
            // for example from an earlier non-animated update.
            int oldScore = int.Parse(txt_score.text);
            int newScore = tablePluginInfo.score;
            // Adds one point per 0.05 s: old 120 and new 125 show 121 through 125 over 0.25 s. If
            // the new score is not above the old one, the loop body never runs and the label keeps
            // the old value.
            for (int idx = 0; idx < newScore - oldScore; idx++)
            {
                txt_score.text = (oldScore + idx + 1).ToString();
                yield return new WaitForSeconds(0.05f);

            }

            // The rank is written only after the count finishes.
            if (tablePluginInfo.rank > 0)
            {
                txt_rank.text = tablePluginInfo.rank.ToString();
            }
            else
            {
                txt_rank.text = "未上榜";
            }
        }

        /// <summary>
        /// 设置按钮隐藏显示
        /// </summary>
        /// <param name="show"></param>
        public void ShowScoreboardBtn(bool show)
        {
            // Hiding also hides the effect and the floating text, but leaves coroutines running.
            // RunAnimator checks activeSelf after its first wait and skips the flight if the
            // button is hidden.
            scoreboardBtn.gameObject.SetActive(show);
            if (!show)
            {
                addScoreboardAnimator.gameObject.SetActive(false);
                addScoreTxt.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 获取按钮可见性
        /// </summary>
        /// <returns></returns>
        public bool GetScoreboardBtnShow()
        {
            // activeSelf reads only the button's own flag, not whether its parents are active.
            return scoreboardBtn.gameObject.activeSelf;
        }

        private void ScoreboardBtnOnclickFunc(Button btn)
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIMastersTournamentTableView>();
        }
    }

}
