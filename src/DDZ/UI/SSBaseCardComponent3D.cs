/*
 * Drives a 3D card view built on JokerBase3D. Awake runs Init, which calls the base Init(false)
 * and caches the transform. Outside the guide it then reads the worn card-back decoration and
 * parses its "x,y" table coordinate into _cardBackVector. SetNumber stores a server card value in
 * JokerNum.
 */
using UnityEngine;
using UnityEngine.UI;
using DDZ.AssetBundles;
using System;

namespace DDZ.UI
{
    public class SSBaseCardComponent3D : JokerBase3D
    {
        Transform _normalTrans;
        Image _imgNormalNum;
        Transform _jokerTrans;
        Image _imgJokerBig;
        Image _imgJokerSmall;
        GameObject _back;
        Transform _front;
        GameObject _gray;
        Transform _bao;

        public bool isLocked = false;
        public bool isSelected = false;//是否在cardBar中被选中
        public bool isMoving = false;//是否在动画中

        XLCardButton _selfButton;

        Transform hint1;//提示1
        Transform hint2;//提示2
        Image frontImage;
        Transform hintback;
        GameObject _ssTiShi_Da;
        GameObject _ssTiShi_Xiao;

        int _serverNum = -1;
        int heFlag = -1;

        protected void Awake()
        {
            Init();
        }

        virtual public void Init()
        {
            Init(false);
            _transform = transform;

            // During the guide the lookup is skipped, so _cardBackVector keeps its default.
            if (!MonoSingleton<GuideManager>.Instance.isGuide)
            {
                var cardInfo = Singleton<DecorationMgr>.Instance.GetWoreItemData(1001, DecorationType.CardBack);
                if (cardInfo != null)
                {
                    var coorStr = MonoSingleton<TableManager>.Instance.Get3dCardCoor(cardInfo.kindId);
                    // A missing coordinate string, or one without exactly two comma-separated
                    // parts, returns early and leaves the vector unchanged.
                    if (string.IsNullOrEmpty(coorStr))
                    {
                        return;
                    }
                    var strs = coorStr.Split(',');
                    if (strs.Length != 2)
                    {
                        return;
                    }
                    // For "3,5" this sets x to 3 and y to 5. int.Parse throws if either part is
                    // not an integer.
                    _cardBackVector.x = int.Parse(strs[0]);
                    _cardBackVector.y = int.Parse(strs[1]);
                }
            }
        }

        /// <summary>
        /// Only the base JokerNum property receives the value.
        /// </summary>
        public void SetNumber(int serverNum)
        {
            JokerNum = serverNum;
        }

        /// <summary>
        /// Forwards directly to the base implementation with the same flag.
        /// </summary>
        public void SetActive(bool active)
        {
            base.SetActive(active);
        }
    }
}
