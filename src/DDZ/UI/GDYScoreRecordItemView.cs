/*
 * Fills one row of the score record list from a string array; Awake caches the four child texts
 * that SetData writes.
 */
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class GDYScoreRecordItemView : EnhancedScrollerCellView
    {
        private Text seatText;
        private Text desText;
        private Text beiText;
        private Text numText;
        private Color32 winColor = new Color32(228, 102, 34, 255);
        private Color32 loseColor = new Color32(96, 158, 41, 255);

        private void Awake()
        {
            
            seatText = transform.Find("seat").GetComponent<Text>();
            desText = transform.Find("des").GetComponent<Text>();
            beiText = transform.Find("bei").GetComponent<Text>();
            numText = transform.Find("num").GetComponent<Text>();
        }
        
        public void SetData(string[] s)
        {
            beiText.text = "";
            seatText.text = "[" + s[0] + "]";
            desText.text = s[1];
            // Descriptions over 18 characters switch to font size 20.
            if (s[1].Length > 18)
            {
                desText.fontSize = 20;
            }
            // s[2] must parse as an integer or long.Parse throws. Above zero it gets a plus sign
            // and the win colour, so 300 becomes "+" followed by the formatted 300; zero or less
            // uses the lose colour.
            long isWin = long.Parse(s[2]);
            var show = GameCommon.ConvertLongNum2DisplayStrStore(isWin);
            if (isWin > 0)
            {
                show = "+" + show;
                numText.color = winColor;
            }
            else
            {
                numText.color = loseColor;
            }
            numText.text = show;
        }

       
    }

}
