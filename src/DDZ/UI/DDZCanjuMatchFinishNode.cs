/*
 * Shows one row of a match finish scoreboard: avatar, name, total score and rank, using the win
 * style for ranks below 2 and the fail style otherwise. Child references are resolved on the first
 * SetShow and cached behind _isInit. The node registers for onJDXianerFinishCircleAni only while
 * it is enabled.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DDZCanjuMatchFinishNode : MonoBehaviour
    {
        

        private GameObject _bgWinObj;
        private GameObject _bgFailObj;

        private Text _nameText;
        private Text _scoreText;
        private Text _upRankText;
        private Text _failRankText;
        private URLRawImage _headImage;

        private URLRawImage _frameImage;
        private GameObject _tagSelfObj;
        private GameObject _tagUpObj;

        private RectTransform _rect;
        private Vector2 _oriSize;
        /// <summary>
        /// Makes InitSelf run its lookups only once.
        /// </summary>
        private bool _isInit;

        Animator _ani;

        void InitSelf()
        {
            if (_isInit)
            {
                return;
            }
            _isInit = true;

            // Every part sits under a root child; a missing path throws on the first SetShow.
            var root = transform.Find("root");

            _bgWinObj = root.Find("bg_win").gameObject;
            _upRankText = root.Find("bg_win/rankbg/rank").GetComponent<Text>();

            _bgFailObj = root.Find("bg_fail").gameObject;
            _failRankText = root.Find("bg_fail/rankbg/rank").GetComponent<Text>();

            _headImage = root.Find("head").GetComponent<URLRawImage>();
            _nameText = root.Find("des").GetComponent<Text>();
            _tagSelfObj = root.Find("head/tag/self").gameObject;
            _scoreText = root.Find("score").GetComponent<Text>();

            _ani = GetComponent<Animator>();
            // The Animator is turned off during setup, so the row stays static until something
            // enables it.
            _ani.enabled = false;

            _rect = GetComponent<RectTransform>();
            // The size is recorded at setup, before SetShow changes any scale.
            _oriSize = _rect.sizeDelta;
        }

        private void OnEnable()
        {
            // Registration follows the enabled state, so a disabled row receives no events.
            EventCenter.Instance.Register(EDDZEvent.onJDXianerFinishCircleAni, OnAniEnd);
        }

        private void OnDisable()
        {
            EventCenter.Instance.Unregister(EDDZEvent.onJDXianerFinishCircleAni, OnAniEnd);
        }

        public void SetShow(ScoreBoardItem data)
        {
            InitSelf();

            _tagSelfObj.SetActive(data.userId == UserData.Instance.userId);

            // Ranks 0 and 1 get the win background, and 2 and above the fail one; both rank texts
            // are filled either way, e.g. rank 3 shows the fail background with 3.
            _bgWinObj.SetActive(data.totalRank < 2);
            _upRankText.text = data.totalRank.ToString();

            _bgFailObj.SetActive(data.totalRank >= 2);
            _failRankText.text = data.totalRank.ToString();


            Color color;
            if (data.totalRank < 2)
            {
                color = new Color(0.77254903f, 0.33333334f, 0.20392157f); 
            }
            else
            {
                color = new Color(0.3137255f, 0.5254902f, 0.8666667f);
            }
            var scale = 0.9f;
            // Scale is always reset to 0.9, replacing any previous value.
            _rect.localScale = Vector3.one * scale;
            _nameText.color = color;
            _scoreText.color = color;
            _headImage.ImgUrl = data.avatar;
            _nameText.text = data.name;
            _scoreText.text = $"总积分：{data.totalScore}";
        }

        private void OnAniEnd()
        {
        }
    }
}
