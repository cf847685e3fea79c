/*
 * Fills one row of a scrolling list of cheer records from a FootballHistory entry. SetDate looks
 * up its child labels on first use. It then writes the date, the three total and player support
 * values, the two team names, the result and the player's score, and alternates the row background
 * by index.
 */
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;
using DDZ;

/// <summary>
/// 助威记录记录条
/// </summary>
public class CheerRecordItem : EnhancedScrollerCellView
{
    Text m_date;

    Text m_totalValue1;
    Text m_totalValue2;
    Text m_totalValue3;

    Text m_myValue1;
    Text m_myValue2;
    Text m_myValue3;

    Text m_tema1;
    Text m_tex;
    Text m_team2;
    Text m_result;
    Text m_score;
 
    Transform m_bg1, m_bg2;

    /// <summary>
    /// Set once Init has run, so a reused cell skips the child lookups.
    /// </summary>
    bool isInit = false;

    public void Init()
    {
        m_date = transform.Find("date").GetComponent<Text>();

        m_totalValue1 = transform.Find("totalValue1").GetComponent<Text>();
        m_totalValue2 = transform.Find("totalValue2").GetComponent<Text>();
        m_totalValue3 = transform.Find("totalValue3").GetComponent<Text>();

        m_myValue1 = transform.Find("myValue1").GetComponent<Text>();
        m_myValue2 = transform.Find("myValue2").GetComponent<Text>();
        m_myValue3 = transform.Find("myValue3").GetComponent<Text>();

        m_tema1 = transform.Find("tema1").GetComponent<Text>();
        m_tex = transform.Find("tex").GetComponent<Text>();
        m_team2 = transform.Find("team2").GetComponent<Text>();

        m_result = transform.Find("result").GetComponent<Text>();
        m_score = transform.Find("score").GetComponent<Text>();
        m_bg1 = transform.Find("bg1");
        m_bg2 = transform.Find("bg2");
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    void RegisterButtonsEvent()
    {
    }

    void UnRegisterButtonsEvent()
    {

    }

    public void SetDate(FootballHistory data,int dataIndex)
    {
        if (!isInit)
        {
            Init();
            isInit = true;
        }
        // Even indices show bg1 and odd indices show bg2, so row 0 uses bg1, row 1 bg2, and
        // adjacent rows alternate.
        m_bg1.gameObject.SetActiveEx(dataIndex % 2 == 0);
        m_bg2.gameObject.SetActiveEx(dataIndex % 2 != 0);
        //日期
        m_date.text = data.time;
        //总助威
        m_totalValue1.text = data.totalSupport[0].ToString();
        m_totalValue2.text = data.totalSupport[1].ToString();
        m_totalValue3.text = data.totalSupport[2].ToString();
        //玩家助威
        m_myValue1.text = data.userSupport[0] == 0 ? "" : data.userSupport[0].ToString();
        // A zero player value shows as blank rather than 0, so only options the player backed show
        // a number; totalSupport and userSupport each need at least three entries.
        m_myValue2.text = data.userSupport[1] == 0 ? "" : data.userSupport[1].ToString();
        m_myValue3.text = data.userSupport[2] == 0 ? "" : data.userSupport[2].ToString();
        //主队
        m_tema1.text = data.team[0];
        //客队
        m_team2.text = data.team[2];
        //开奖结果
        m_result.text = data.matchResult;
        //玩家结果
        int support1 = data.userSupport[0] + data.userSupport[1] + data.userSupport[2];
        // The score shows only when the player's three supports sum above zero; supports 0, 5, 0
        // sum to 5 and show data.score, while all zeros show the not-cheered text.
        m_score.text = support1 > 0 ? data.score.ToString() : "未助威";
    }
}
