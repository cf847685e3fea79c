/*
 * One row of the dark-card score history. Awake caches the round, description and amount texts,
 * and SetData fills them from a three-string entry: round, description, chip amount.
 */
using System.Collections.Generic;
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DarkCardScoreRecordCell : EnhancedScrollerCellView
    {
        private Text roundText;

        private Text desText;

        private Text numText;

        private Color32 winColor = new Color32(255, 94, 78, 255);

        private Color32 loseColor = new Color32(45, 183, 65, 255);
        
        void Awake()
        {
            roundText = transform.Find("round").GetComponent<Text>();
            desText = transform.Find("des").GetComponent<Text>();
            numText = transform.Find("num").GetComponent<Text>();
        }

        public void SetData(List<string> s)
        {
            roundText.text = "[" + s[0] + "]";
            desText.text = s[1];
            // The third entry must parse as a long; otherwise long.Parse throws. For example,
            // "1500" shows with a plus sign in winColor, while "0" or "-200" shows in loseColor
            // with no sign added.
            long chip = long.Parse(s[2]);
            string displayStr = GameCommon.ConvertLongNum2DisplayStrStore(chip);

            if (chip > 0)
            {
                displayStr = "+" + displayStr;
                numText.color = winColor;
            }
            else
            {
                numText.color = loseColor;
            }

            numText.text = displayStr;
        }
    }
}
