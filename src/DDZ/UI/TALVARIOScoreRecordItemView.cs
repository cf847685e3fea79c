/*
 * Fills one score-history row from a string array: the seat in brackets, a description, and a chip
 * change parsed from text and colored by its sign.
 */
using UnityEngine.UI;
using UnityEngine;
using Vector2 = UnityEngine.Vector2;
using DDZ.Table;
using DDZ.EnhancedUI.EnhancedScroller;

namespace DDZ.UI
{
    /// <summary>
    /// 单次得分
    /// </summary>
    public class TALVARIOScoreRecordItemView : EnhancedScrollerCellView
    {
        private Text seatText;
        private Text desText;
        private Text beiText;
        private Text numText;

        private Color32 winColor = new Color32(228, 102, 34, 255);
        private Color32 loseColor = new Color32(96, 158, 41, 255);

        void Awake()
        {
            seatText = transform.Find("seat").GetComponent<Text>();
            desText = transform.Find("des").GetComponent<Text>();
            beiText = transform.Find("bei").GetComponent<Text>();
            numText = transform.Find("num").GetComponent<Text>();
        }
        /// <summary>
        /// Expects at least three entries: seat, description and chip amount. long.Parse throws if
        /// the third is not an integer.
        /// </summary>
        public void SetData(string[] s)
        {
            beiText.text = "";
            seatText.text = "[" + s[0] + "]";
            desText.text = s[1];
            // Descriptions longer than 18 characters drop to font size 20 to fit. For example, a
            // 19-character text gets 20, while an 18-character one keeps 25.
            if (s[1].Length > 18)
            {
                desText.fontSize = 20;
            }
            else
            {
                desText.fontSize = 25;
            }
            long chip = long.Parse(s[2]);
            string numStr = GameCommon.ConvertLongNum2DisplayStrStore(chip);
            // Only positive values get the plus sign and the win color; zero shares the lose color
            // with negatives.
            if (chip > 0)
            {
                numStr = "+" + numStr;
                numText.color = winColor;
            }
            else
            {
                numText.color = loseColor;
            }
            numText.text = numStr;
        }
    }
}
