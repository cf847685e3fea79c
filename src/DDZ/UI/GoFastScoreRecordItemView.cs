/*
 * One row of a scrolling score record list. Awake caches the background, description and amount
 * text, and SetData fills the row from a string array, colouring the amount by its first
 * character.
 */
using DDZ.EnhancedUI.EnhancedScroller;
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI {
public class GoFastScoreRecordItemView : EnhancedScrollerCellView
{
    private Color32 winColor = new Color32(0xe4, 0x66, 0x22, 0xff);
    private Color32 loseColor = new Color32(0x60, 0x9e, 0x29, 0xff);

    private Text desText;
    private Text numText;
    private GameObject bgGo;

    void Awake()
    {
        bgGo = transform.Find("img_bg").gameObject;
        desText = transform.Find("desc").GetComponent<Text>();
        numText = transform.Find("num").GetComponent<Text>();
    }

    public void SetData(string[] s)
    {
        GameObjectEx.SetActiveEx(desText.gameObject, true);
        GameObjectEx.SetActiveEx(numText.gameObject, true);
        GameObjectEx.SetActiveEx(bgGo.gameObject, true);

        desText.text = s[0];

        int winFlag;
        // Only the first character of s[1] is parsed. "0" gives the lose colour, and so does any
        // non-digit such as '-', because a failed TryParse leaves 0. Other digits give the win
        // colour, and an empty s[1] makes Substring throw.
        int.TryParse(s[1].Substring(0, 1), out winFlag);
        if (winFlag == 0)
        {
            numText.color = loseColor;
        }
        else
        {
            numText.color = winColor;
        }
        numText.text = s[1];
    }
}
}
