/*
 * Shows how a score-ranking gain breaks down by hand type. Init must be called with a
 * ScoreRankingScoreUpDetail: it caches the bomb, straight, plane and consecutive-pairs texts under
 * info/GridLayoutGroup, plus the finished-hand and bonus-rate texts under info, then renders once.
 * Nothing redraws afterwards, so a new detail needs another Init call.
 */
using DDZ.Table;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UITableScoreboardDetails : MonoBehaviour
    {
        #region otherParams
        /// <summary>
        /// Label followed by its value inside a rich-text colour tag.
        /// </summary>
        const string COLOR_TEXT = "{0}<color=#F16509>{1}</color>";
        #endregion

        #region UIParams
        /// <summary>
        /// The category containers are kept; the text child inside each one is what gets written.
        /// </summary>
        private GameObject Bomb;
        private GameObject ShunZi;
        private GameObject FeiJi;
        private GameObject LianDui;
        //炸弹倍数
        private Text _txtDetailBomb;
        //顺子倍数
        private Text _txtDetailShunZi;
        //飞机倍数
        private Text _txtDetailFeiJi;
        //连对倍数
        private Text _txtDetailLianDui;
        //完成牌局
        private Text _txtDetailWanChengPaiJu;
        //加成倍率
        private Text _txtDetailJiaChengBeiLv;
        #endregion

        void Awake()
        {
            RegisterEvent();
        }

        void OnDestroy()
        {
            UnregisterEvent();
        }

        private void RegisterEvent()
        {
        }

        private void UnregisterEvent()
        {
        }

        /// <summary>
        /// Node paths are fixed. If one is missing, Find returns null and the next call throws
        /// before anything is rendered.
        /// </summary>
        public void Init(ScoreRankingScoreUpDetail scoreRankingScoreUpDetail)
        {
            Transform transRoot = this.transform;
            Transform transInfo = transRoot.Find("info");
            Transform transDownGridRoot = transRoot.Find("info/GridLayoutGroup");

            //炸弹
            Bomb = transDownGridRoot.Find("Bomb").gameObject;
            _txtDetailBomb = Bomb.transform.Find("txt_bomb").GetComponent<Text>();
            //顺子
            ShunZi = transDownGridRoot.Find("ShunZi").gameObject;
            _txtDetailShunZi = ShunZi.transform.Find("txt_shunzi").GetComponent<Text>();
            //飞机
            FeiJi = transDownGridRoot.Find("FeiJi").gameObject;
            _txtDetailFeiJi = FeiJi.transform.Find("txt_feiji").GetComponent<Text>();
            //连对
            LianDui = transDownGridRoot.Find("LianDui").gameObject;
            _txtDetailLianDui = LianDui.transform.Find("txt_liandui").GetComponent<Text>();
            //完成牌局
            _txtDetailWanChengPaiJu = transInfo.Find("WanChengPaiJu").GetComponent<Text>();
            //加成倍率
            _txtDetailJiaChengBeiLv = transInfo.Find("JiaChengBeiLv").GetComponent<Text>();

            // Renders right after caching, so the texts are filled within the same Init call.
            UpdateScoreboardDetails(scoreRankingScoreUpDetail);
        }

        /// <summary>
        /// Each count shows as +N when positive; zero and negative values both read +0, e.g. a
        /// byBombs of -1 shows +0.
        /// </summary>
        void UpdateScoreboardDetails(ScoreRankingScoreUpDetail scoreRankingScoreUpDetail)
        {
            //炸弹
            if (scoreRankingScoreUpDetail.byBombs > 0)
            {
                _txtDetailBomb.text = string.Format(COLOR_TEXT, "炸弹", " +" + scoreRankingScoreUpDetail.byBombs.ToString());
            }
            else
            {
                _txtDetailBomb.text = string.Format(COLOR_TEXT, "炸弹", " +" + "0");
            }

            //顺子
            if (scoreRankingScoreUpDetail.byShunZi > 0)
            {
                _txtDetailShunZi.text = string.Format(COLOR_TEXT, "顺子", " +" + scoreRankingScoreUpDetail.byShunZi.ToString());
            }
            else
            {
                _txtDetailShunZi.text = string.Format(COLOR_TEXT, "顺子", " +" + "0");
            }

            //飞机
            if (scoreRankingScoreUpDetail.byFeiJi > 0)
            {
                _txtDetailFeiJi.text = string.Format(COLOR_TEXT, "飞机", " +" + scoreRankingScoreUpDetail.byFeiJi.ToString());
            }
            else
            {
                _txtDetailFeiJi.text = string.Format(COLOR_TEXT, "飞机", " +" + "0");
            }

            //连对
            if (scoreRankingScoreUpDetail.byLianDui > 0)
            {
                _txtDetailLianDui.text = string.Format(COLOR_TEXT,"连对", " +" + scoreRankingScoreUpDetail.byLianDui.ToString());
            }
            else
            {
                _txtDetailLianDui.text = string.Format(COLOR_TEXT,"连对", " +" + "0");
            }          

            //完成牌局
            if(scoreRankingScoreUpDetail.byRoundOver>0)
            {
                _txtDetailWanChengPaiJu.text = string.Format(COLOR_TEXT, "完成牌局", " +" + scoreRankingScoreUpDetail.byRoundOver.ToString());
            }
            else
            {
                _txtDetailWanChengPaiJu.text = string.Format(COLOR_TEXT, "完成牌局", " +" + "0");
            }

            // The rate is a fraction turned into a percentage, e.g. 0.5 shows 50%. Unlike the
            // counts, it is shown as is, even at zero or below.
            _txtDetailJiaChengBeiLv.text = string.Format(COLOR_TEXT,"加成倍率", " " + (scoreRankingScoreUpDetail.scoreAdditionRate*100).ToString() + "%");
        }
    }
}
