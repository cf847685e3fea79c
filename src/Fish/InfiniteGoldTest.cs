/*
 * Runs a test round in which a score counts up from 888 at 200 per second until the player stops
 * it or it passes a hidden maximum. _playState moves from 0 (set by Init) to 1 (OnClickBegin) to 2
 * (either ending), and only Init, on enable or restart, returns it to 0. InitMaxScore draws the
 * hidden multiplier when each round is set up. Stopping early shows the unused amount, and passing
 * the maximum shows the fail effect and switches the score font.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class InfiniteGoldTest : MonoBehaviour
    {
        private int _playState;//玩法状态  0未开始  1游戏中  2游戏结束
        float _curScoreF;
        int _curScore;
        int _maxScore;

        private Button _playBtn;

        private Button _restartBtn;
        private Button _giveupBtn;

        private Text _scoreText;

        private GameObject _residualScoreGo;
        private Text _residualScoreText;

        private GameObject _textFailEffect;

        private Animation _skinAni;

        private GameObject _coinEffect;

        private Font _srcFnt;
        private Font _chgFnt;
        // Use this for initialization
        void Awake()
        {
            _scoreText = this.GetComponentInChildren<Text>();
            // Takes the second Text among the children in hierarchy order; _scoreText is the
            // first.
            _residualScoreText = this.GetComponentsInChildren<Text>()[1];
            // The parent is shown and hidden as a group, so the residual text and its background
            // appear together.
            _residualScoreGo = _residualScoreText.transform.parent.gameObject;

            _restartBtn = transform.Find("UI/btn_restart").GetComponent<Button>();
            _restartBtn.onClick.AddListener(() =>
            {
                ReStart();
            });

            _textFailEffect = transform.Find("Score/effect_fail").gameObject;
            _coinEffect = transform.Find("skin_prefab/effect_coin").gameObject;
            _textFailEffect.SetActive(false);
            _coinEffect.SetActive(false);
        }

        void OnEnable()
        {
            Init();
        }

        void Start()
        {

        }

        void ReStart()
        {
            Init();
        }

        /// <summary>
        /// Does nothing after the round has ended (state 2); a restart is needed before another
        /// round.
        /// </summary>
        public void OnClickBegin()
        {
            Debug.Log("OnClickBegin");
            if (this._playState == 2)
            {
                return;
            }

            this._playState = 1;
            _coinEffect.SetActive(true);
        }

        public void OnClickStop()
        {
            Debug.Log("OnClickStop");
            if (this._playState != 1)
            {
                return;
            }
            PlaySuccOver();
        }


        void Init()
        {
            _playState = 0;
            InitData();

            // The original font is captured only on the first Init, so later Inits can restore it
            // after PlayFailOver has switched it.
            if (_srcFnt == null)
            {
                _srcFnt = _scoreText.font;

                // Resources.Load returns null if the asset is absent, and PlayFailOver would then
                // set a null font.
                _chgFnt = Resources.Load<Font>("Test/InfiniteGoldTest/fnt/fnt_turntable_grey_test");

                Debug.Log($"_chgFnt  :{_chgFnt}");
            }

            _scoreText.font = _srcFnt;

            _residualScoreGo.SetActive(false);
            _textFailEffect.SetActive(false);
        }


        //初始化特效
        void InitSkin()
        {
        }

        void InitData()
        {
            _curScore = InitCurScore();
            _curScoreF = _curScore;
            _maxScore = InitMaxScore();
            _scoreText.text = $"x{_curScore}";
        }


        /// <summary>
        /// Draws a multiplier 1 + 0.01·(n−1) through a chain of stop tests. Step 1 stops with
        /// probability 0.04, leaving 1.0. At step n the stop chance is 1 − r(n−1)/r(n), so the
        /// chance of continuing from one step to the next cancels out across steps. As a result,
        /// P(multiplier ≥ r) is about 0.96 / r, so a maximum of at least 2x happens about 48% of
        /// the time.
        /// </summary>
        int InitMaxScore()
        {
            int maxN = 10000;
            float interval = 0.01f;
            int n = 1;
            float resoult = 1.0f;
            float Bi = 0.04f / resoult;
            float randNum = UnityEngine.Random.Range(0f, 1f);

            while (randNum > Bi)
            {
                n++;
                // Leaves before resoult is updated, so the largest multiplier is 1 + 0.01·9999 =
                // 100.99.
                if (n > maxN)
                    break;
                resoult = 1f + interval * (n - 1);
                var resoultEthe = 1f + interval * (n - 2);
                Bi = 1f - resoultEthe / resoult;

                randNum = UnityEngine.Random.Range(0f, 1f);
            }

            // Depends on _curScore already holding the start score, which InitData sets first.
            // With n = 51 the multiplier is 1.5, so the maximum is (int)(1.5·888) = 1332.
            return (int)(resoult * _curScore);
        }

        /// <summary>
        /// Runs the same draw 100000 times and logs the mean multiplier. It also logs the mean of a
        /// uniform value in [1, 101] that counts only when it doesn't exceed the sampled
        /// multiplier, divided over all runs.
        /// </summary>
        void CalcProbability()
        {
            int maxN = 10000;
            int randC = 100000;
            float interval = 0.01f;
            float averageAi = 0.0f;
            float averageMultiple = 0.0f;
            for (var j = 0; j < randC; j++)
            {
                var n = 1;
                var resoult = 1.0f;
                var Bi = 0.04f / resoult;
                var randNum = UnityEngine.Random.Range(0f, 1f);

                while (randNum > Bi)
                {

                    n++;
                    if (n > maxN)
                        break;

                    resoult = 1f + interval * (n - 1);

                    var resoultEthe = 1f + interval * (n - 2);
                    Bi = 1f - resoultEthe / resoult;

                    randNum = UnityEngine.Random.Range(0f, 1f);
                }
                var num = UnityEngine.Random.Range(1f, 1f + maxN * interval);

                if (num <= resoult)
                {
                    averageMultiple += num;
                }
                averageAi += resoult;

            }
            averageAi = averageAi / randC;
            averageMultiple = averageMultiple / randC;
            Debug.Log($"infinite    infinite   maxN:{maxN}  interval:{interval}     averageAi:{averageAi}    averageMultiple:{averageMultiple} ");
        }


        int InitCurScore()
        {
            return 888;
        }

        /// <summary>
        /// Switches the score to the alternate font that Init loaded; Init puts back the original.
        /// </summary>
        void PlayFailOver()
        {
            _playState = 2;
            _textFailEffect.SetActive(true);
            _scoreText.font = _chgFnt;

            _coinEffect.SetActive(false);
        }

        void PlaySuccOver()
        {
            _playState = 2;
            // Shows the unused amount. For example, a maximum of 1332 stopped at 1000 shows
            // "x332".
            _residualScoreText.text = $"x{_maxScore - _curScore}";
            _residualScoreGo.SetActive(true);
            _coinEffect.SetActive(false);
            Debug.Log("PlaySuccOver");
        }

        // Update is called once per frame
        void Update()
        {
            if (this._playState != 1)
            {
                return;
            }

            // Adds 200 points per second to a float total so that small per-frame amounts, about
            // 3.33 at 60 fps, aren't lost when cast to int.
            float delta = 200;

            _curScoreF += Time.deltaTime * delta;
            _curScore = (int)_curScoreF;

            _scoreText.text = $"x{_curScore}";

            // Uses a strict comparison, so only passing the maximum fails. In the 4% case where
            // the maximum is 888, the first frame that adds anything ends the round.
            if (_curScore > _maxScore)
            {
                PlayFailOver();
            }
        }

    }
}
