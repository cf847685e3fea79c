/*
 * Pairs one battle pass tab button with the image paths and texts for that tab; every string the
 * constructor omits defaults to empty.
 */
using DDZ.UI;
using UnityEngine;

public class AnPaiBattlePassTabInfo
{
    public string tittleImagePath { get; set; }

    public string zhiZunBgPath { get; set; }

    public string zhiZunText { get; set; }

    public string buyText { get; set; }
    
    public string chipCountText { get; set; }

    public MButton tabButton { get; set; }

    public AnPaiBattlePassTabInfo(MButton tab, string tittle = "", string bg = "", string txt = "", string buy = "", string chipCount = "")
    {
        tabButton = tab;
        tittleImagePath = tittle;
        zhiZunBgPath = bg;
        zhiZunText = txt;
        buyText = buy;
        chipCountText = chipCount;
    }
}
