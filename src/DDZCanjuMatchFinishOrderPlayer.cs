/*
 * Fills one row of the finish-order table from a ScoreBoardItem. Show first runs Init, which looks
 * up the child objects only once. It then writes rank, total and round scores, the table score,
 * the win-streak score and count, the give-up score, the head image and the double marker.
 * Positive values get a plus sign and green, penalties are pink, and other values stay white. The
 * local player's row uses selfbg instead of bg.
 */
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;
using DDZ;

public class DDZCanjuMatchFinishOrderPlayer : MonoBehaviour
{
    GameObject _bg;
    GameObject _selfbg;

    GameObject _abandonNode;
    GameObject _quit;
    
    Text _rankText;
    Text _allScoreText;
    Text _curScoreText;
    Text _tableScoreText;
    Text _consecutiveScoreText;
    Text _consecutiveWinText;
    Text _abandonScoreText;

    URLRawImage _headImg;

    GameObject _doubleObj;

    /// <summary>
    /// Makes Init run its lookups only once, however often Show is called.
    /// </summary>
    bool _isInit = false;

    void Init()
    {
        if (_isInit)
        {
            return;
        }
        
        _isInit = true;

        var tran = transform;
        _bg = tran.Find("bg").gameObject;
        _selfbg = tran.Find("selfbg").gameObject;
        _rankText = tran.Find("rank/Text").GetComponent<Text>();
        _allScoreText = tran.Find("allScore").GetComponent<Text>();
        _curScoreText = tran.Find("curScore").GetComponent<Text>();
        _tableScoreText = tran.Find("tableScore").GetComponent<Text>();
        _consecutiveScoreText = tran.Find("consecutiveScore").GetComponent<Text>();
        _consecutiveWinText = tran.Find("consecutiveScore/consecution").GetComponent<Text>();
        _abandonScoreText = tran.Find("abandonScore").GetComponent<Text>();
        _abandonNode = tran.Find("abandonScore/abandon").gameObject;
        _headImg = tran.Find("head").GetComponent<URLRawImage>();
        _doubleObj = tran.Find("double").gameObject;
        _quit = tran.Find("quit").gameObject;;
    }

    public void Show(ScoreBoardItem data)
    {
        Init();
        _bg.SetActive(data.userId != UserData.Instance.userId);
        _selfbg.SetActive(data.userId == UserData.Instance.userId);
        _quit.SetActive(data.is_quit);
        _rankText.text = data.totalRank.ToString();
        _allScoreText.text = data.totalScore.ToString();
        _curScoreText.text = data.roundScore.ToString();
        // A nonzero chooseWrongScore replaces the table score in pink. Otherwise roundRankScore 5
        // shows "+5" in green, while 0 or -3 show plainly in white.
        if (data.chooseWrongScore == 0)
        {
            if (data.roundRankScore > 0)
            {
                _tableScoreText.text = $"+{data.roundRankScore}";
                _tableScoreText.color = new Color32(140, 255, 134, 255); 
            }
            else
            {
                _tableScoreText.text = $"{data.roundRankScore}";
                _tableScoreText.color = new Color32(255, 255, 255, 255); 
            } 
        }
        else
        {
            _tableScoreText.text = $"{data.chooseWrongScore}";
            _tableScoreText.color = new Color32(255, 64, 127, 255); //FF407F
        }

        // A positive streak score gets a plus sign and green; zero or negative stays white.
        if (data.winStreakScore > 0)
        {
            _consecutiveScoreText.text = $"+{data.winStreakScore}";
            _consecutiveScoreText.color = new Color32(140, 255, 134, 255);
        }
        else
        {
            _consecutiveScoreText.text = $"{data.winStreakScore}";
            _consecutiveScoreText.color = new Color32(255, 255, 255, 255);
        }

        // The streak label appears only above 2, so 3 shows "3连冠" and 2 shows nothing.
        _consecutiveWinText.text = data.winStreakCount > 2 ? $"{data.winStreakCount}连冠" : "";

        // Three cases: positive is green with a plus sign, negative is pink, and zero is white.
        if (data.giveUpScore > 0)
        {
            _abandonScoreText.color = new Color32(140, 255, 134, 255);
            _abandonScoreText.text = $"+{data.giveUpScore}";
        }
        else if (data.giveUpScore < 0)
        {
            _abandonScoreText.color = new Color32(255, 64, 127, 255); //FF407F
            _abandonScoreText.text = $"{data.giveUpScore}";
        }
        else
        {
            _abandonScoreText.color = new Color32(255, 255, 255, 255);
            _abandonScoreText.text = $"{data.giveUpScore}";
        }
        // The abandon marker is shown only when giveUpScore is exactly zero.
        _abandonNode.SetActive(data.giveUpScore == 0);

        // The head id goes in as an "item:" string alongside the avatar.
        var url = string.Format("item:{0}", data.headKindId);
        GameCommon.SetHeadAvatar(_headImg, data.avatar, url);

        // The double marker appears only when multi is exactly 2.
        _doubleObj.SetActive(data.multi == 2);
    }
}
