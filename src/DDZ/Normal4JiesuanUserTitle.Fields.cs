/*
 * Holds the cached node references of the result screen's title panel, which Init fills from fixed
 * child paths, plus the two prefab paths for the medal gain and medal loss effects. Titles that
 * need up to seven medals are drawn with the per-slot objects in huizhang. Larger totals hide that
 * row and show huizhangParent2 with its huizhang2Num counter text instead.
 */
using Coffee.UIExtensions;
using DDZ;
using QFramework;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using EventCenter = DDZ.EventCenter;
namespace DDZ
{
    public partial class Normal4JiesuanUserTitle
    {
        #region 子相关
        Image userTitleBg;
        Image userTitleName;
        Text userNameText;
        GameObject userTitleUpVfx;
        Image userTitleUpBg;
        Image userTitleUpName;
        Image newUserTitleUpBg;
        Image newUserTitleUpName;
        Image newUserTitleMask;
        GameObject userTitleDownVfx;
        Image userTitleDownBg;
        Image userTitleDownName;
        Image newUserTitleDownBg;
        Image newUserTitleDownName;
        GameObject userTitleBaohu;
        GameObject userTitleLiansheng;
        Text userTitleLianshengNum;
        Transform userTitleProtectTrans;
        GameObject userTitleProtectTip;
        Text userTitleProtectTipTitle;
        Button userTitleProtectTipBtn;
        Text userTitleProtectTipBtnTitle;
        GameObject userTitleProtectDes;
        Text userTitleProtectTimes;
        GameObject userTitleProtectDesInfo;
        Text userTitleProtectCost;
        Button userTitleProtectDesBtn;
        Transform huizhangParent;
        Transform huizhangParent2;
        Text huizhang2Num;
        GameObject icon_up;
        GameObject icon_down;


        /// <summary>
        /// Slot i is child i of huizhangParent in hierarchy order, so a slot index equals a medal
        /// position.
        /// </summary>
        List<GameObject> huizhang;
        private Transform contentRoot;
        #endregion

        #region 常量和等待
        private readonly string LOAD_ADD_HUIZHANG_VFX = "EffPref/jiesuanEff/J_Xunzhang_Up.prefab";
        private readonly string LOAD_REDUCE_HUIZHANG_VFX = "EffPref/jiesuanEff/J_XunZhang_Down.prefab";
        #endregion
    }
}
