/*
 * Fills the multiplier breakdown panel for a finished hand, with one text per factor plus common,
 * landlord, farmer and total figures. Init must run first: it stores the win data, the base
 * multiplier and the 1-based seat ids, and caches the Text nodes. Start, and every
 * TDDZ_BOUNS_ONE_WIN_GAME event, then redraws the panel. When the UITableMatchJD window is open it
 * uses the match layout, which lists additive "+" bonuses. Otherwise it uses the regular layout,
 * which lists "X" factors that multiply into the total.
 */
using DDZ.Table;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UITableMultiDetails : MonoBehaviour
    {
        #region otherParams
        /// <summary>
        /// Format for each factor line: the label, then the value inside a rich-text colour tag,
        /// e.g. a label with " X8" shows the label followed by a coloured X8.
        /// </summary>
        const string COLOR_TEXT = "{0}<color=#F16509>{1}</color>";
        /// <summary>
        /// Placeholder value shown when a factor does not apply.
        /// </summary>
        const string NO_VALUE = " --";
        #endregion

        #region UIParams
        //初始倍数
        private Text _txtDetailChushi;
        //炸弹火箭倍数
        private Text _txtDetailBomb;
        //抢地主倍数
        private Text _txtDetailGrabDiZhu;
        //底牌倍数
        private Text _txtDetailBaseCard;
        //春天倍数
        private Text _txtDetailChuntian;
        //明牌倍数
        private Text _txtDetailMingPai;
        //自己昵称
        private Text _txtDetailMyName;
        //公共倍数
        private Text _txtDetailCommonMulti;
        //地主倍数
        private Text _txtDetailDiZhuMulti;
        //农民倍数
        private Text _txtDetailNongMinMulti;
        //总倍数
        private Text _txtDetailTotalMulti;
        #endregion

        #region Data Params
        /// <summary>
        /// Win result for the hand. Both update methods read stat, publicmulti, basemulti and
        /// seatmulti from it, so they throw if Init never set it.
        /// </summary>
        TableCallGameWin _gameWinData;
        /// <summary>
        /// Seat ids are 1-based, because seatmulti is indexed with sid - 1: a landlord in seat 2
        /// reads seatmulti[1]. oppositeSid stays 0 unless the caller passes it.
        /// </summary>
        int leftSid = 0;
        int rightSid = 0;
        int oppositeSid = 0;
        int mySid = 0;
        int dizhuSid = 0;
        /// <summary>
        /// Base multiplier passed to Init and shown as the initial factor; the common figure uses
        /// _gameWinData.basemulti instead.
        /// </summary>
        int basemulti = 1;
        #endregion

        #region UI
        GameObject dizhuIconGo;
        #endregion

        /// <summary>
        /// Listening starts in Awake and ends in OnDestroy, so the panel keeps redrawing on the
        /// event even while it is inactive.
        /// </summary>
        void Awake()
        {
            RegisterEvent();
        }

        /// <summary>
        /// Init must be called in the frame the panel is created, before Start runs, because both
        /// update paths dereference the stored data and the cached texts.
        /// </summary>
        void Start()
        {
            if(MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableMatchJD>())
            {
                UpdateMatchMultiDetails();
                return;
            }
            UpdateMultiDetails();
        }

        void OnDestroy()
        {
            UnregisterEvent();
        }

        private void RegisterEvent()
        {
            EventCenter.Instance.Register(EventEnum.TDDZ_BOUNS_ONE_WIN_GAME, UpdateMultiDetails_Handler);
        }

        private void UnregisterEvent()
        {
            EventCenter.Instance.Unregister(EventEnum.TDDZ_BOUNS_ONE_WIN_GAME, UpdateMultiDetails_Handler);
        }

        /// <summary>
        /// Stores the data first, then caches the texts. If a child path is missing, Find returns
        /// null and GetComponent throws, which leaves the later fields unset.
        /// </summary>
        public void Init(TableCallGameWin gameWin,int baseMulti, int mySeatId, int leftSeatId, int rightSeatId, int dizhuSeatId, int oppositeSeatId = 0)
        {
            _gameWinData = gameWin;
            mySid = mySeatId;
            leftSid = leftSeatId;
            rightSid = rightSeatId;
            oppositeSid = oppositeSeatId;
            dizhuSid = dizhuSeatId;
            basemulti = baseMulti;
            //up info
            Transform transRoot = this.transform;
            Transform transUpinfoRoot = transRoot.Find("UpInfo/GridLayoutGroup");
            _txtDetailChushi = transUpinfoRoot.Find("ChuShi").GetComponent<Text>();
            _txtDetailBomb = transUpinfoRoot.Find("Bomb").GetComponent<Text>();          
            _txtDetailGrabDiZhu = transUpinfoRoot.Find("GrabDiZhu").GetComponent<Text>();
            _txtDetailBaseCard = transUpinfoRoot.Find("BaseCard").GetComponent<Text>();
            _txtDetailChuntian = transUpinfoRoot.Find("ChunTian").GetComponent<Text>();
            _txtDetailMingPai = transUpinfoRoot.Find("MingPai").GetComponent<Text>();
       
            //down info
            Transform transDownInfoRoot = transRoot.Find("DownInfo");
            Transform transDownGridRoot = transDownInfoRoot.Find("GridLayoutGroup");
            _txtDetailMyName = transDownInfoRoot.Find("MyName").GetComponent<Text>();
            _txtDetailCommonMulti = transDownGridRoot.Find("Common/Multi").GetComponent<Text>();
            _txtDetailDiZhuMulti = transDownGridRoot.Find("DiZhu/Multi").GetComponent<Text>();
            _txtDetailNongMinMulti = transDownGridRoot.Find("NongMin/Multi").GetComponent<Text>();
            _txtDetailTotalMulti = transDownInfoRoot.Find("Total/Multi").GetComponent<Text>();

            // 地主皇冠
            dizhuIconGo = transDownInfoRoot.Find("dizhuIcon").gameObject;
        }

        /// <summary>
        /// Repeats Start's choice on each event, so the layout follows whichever window is open
        /// when the event arrives.
        /// </summary>
        private void UpdateMultiDetails_Handler()
        {
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableMatchJD>())
            {
                UpdateMatchMultiDetails();
                return;
            }
            UpdateMultiDetails();
        }

        /// <summary>
        /// Additive layout: each factor is shown as a bonus added to the total rather than a
        /// multiplier.
        /// </summary>
        void UpdateMatchMultiDetails()
        {
            //基础倍数
            _txtDetailChushi.text = string.Format(COLOR_TEXT,"初始"," +"+ basemulti.ToString());
            //炸弹
            long bombMulti_count = 0;
            // Each bomb adds two, e.g. 3 bombs give +6; with no bombs the value is 0 and the
            // placeholder is shown.
            bombMulti_count = _gameWinData.stat.bomb*2;

            if (bombMulti_count > 1)
            {
                _txtDetailBomb.text = string.Format(COLOR_TEXT, "炸弹", " +" + bombMulti_count.ToString());
            }
            else
            {
                _txtDetailBomb.text = string.Format(COLOR_TEXT, "炸弹", NO_VALUE);
            }
            //抢地主
            int grabDiZhuCount = _gameWinData.stat.call<=0? 1:_gameWinData.stat.call;
            // The call count was raised to at least 1 just above, so this test passes and the line
            // shows +1 or more.
            if (grabDiZhuCount > 0)
            {
                _txtDetailGrabDiZhu.text = string.Format(COLOR_TEXT, "叫地主", " +" + grabDiZhuCount.ToString());
            }
            else
            {
                _txtDetailGrabDiZhu.text = string.Format(COLOR_TEXT, "叫地主", NO_VALUE);
            }
            //春天倍数
            int chutianMuti = _gameWinData.stat.chuntian;
            // Spring and base-card values are shown only when above 1; 0 and 1 both give the
            // placeholder.
            if (chutianMuti > 1)
            {
                _txtDetailChuntian.text = string.Format(COLOR_TEXT, "春天", " +" + chutianMuti.ToString());
            }
            else
            {
                _txtDetailChuntian.text = string.Format(COLOR_TEXT, "春天", NO_VALUE);
            }
            //底牌倍数
            int baseCardMulti = _gameWinData.stat.bcmulti;
            if (baseCardMulti > 1)
            {
                _txtDetailBaseCard.text = string.Format(COLOR_TEXT, "底牌", " +" + baseCardMulti.ToString());
            }
            else
            {
                _txtDetailBaseCard.text = string.Format(COLOR_TEXT, "底牌", NO_VALUE);
            }

            // The MingPai line is hidden in both layouts.
            _txtDetailMingPai.gameObject.SetActive(false);

            //昵称
            _txtDetailMyName.text = GameCommon.ConvertLongStr2Short(UserData.Instance.userName, 2);

            int multiDize = 0;
            long multiTotal = 0;
            int multiNongMing = 0;
            long multiNongMingTotal;
            //公共倍数
            if (dizhuSid == mySid)
            {
                // A landlord sees the common multiplier marked x 2 because its share of the total
                // is doubled below.
                _txtDetailCommonMulti.text = (_gameWinData.publicmulti).ToString() + " x 2";
            }
            else
            {
                _txtDetailCommonMulti.text = (_gameWinData.publicmulti).ToString();
            }
            //地主倍数

            multiTotal = 1;
            {
                multiNongMing = 1;
                //农民部分
                for (int i = 0; i < _gameWinData.seatmulti.Count; i++)
                {
                    if (i != dizhuSid - 1)
                    {
                        multiNongMing *= _gameWinData.seatmulti[i];
                    }
                }
            }
            if (dizhuSid == mySid)
            {
                //地主始终全包

                multiDize = (_gameWinData.seatmulti[dizhuSid - 1] > 1) ? _gameWinData.seatmulti[dizhuSid - 1] : 0;
                // The landlord's seat value counts only when above 1 and is 0 otherwise, e.g. a
                // value of 3 shows +3 x 2.
                _txtDetailDiZhuMulti.text = string.Format("+{0} x 2", multiDize);
                // Only a three-seat table fills the farmer and total texts; with any other seat
                // count they keep their previous content.
                if (_gameWinData.seatmulti.Count == 3) //2个农民
                {
                    int mingMulit1 = (_gameWinData.seatmulti[leftSid - 1] > 1) ? _gameWinData.seatmulti[leftSid - 1] : 0;
                    int mingMulit2 = (_gameWinData.seatmulti[rightSid - 1] > 1) ? _gameWinData.seatmulti[rightSid - 1] : 0;
                    multiNongMingTotal = mingMulit1 + mingMulit2;
                    // Total = (common + landlord) × 2 + both farmers, with each farmer counted
                    // only above 1. For example, publicmulti 5 and seatmulti [3,1,2] with the
                    // landlord in seat 1 give (5+3)×2+0+2 = 18.
                    multiTotal = (_gameWinData.publicmulti + multiDize) * 2 + multiNongMingTotal;
                    _txtDetailTotalMulti.text = multiTotal.ToString();
                    _txtDetailNongMinMulti.text = "+(" + mingMulit1.ToString() + "+" + mingMulit2.ToString() + ")";
                }


                // The landlord crown is shown only when this player is the landlord.
                dizhuIconGo.SetActive(true);
            }
            else
            {
                //农民始终全包
                multiDize = (_gameWinData.seatmulti[dizhuSid - 1] > 1) ? _gameWinData.seatmulti[dizhuSid - 1] : 0;
                _txtDetailDiZhuMulti.text = "+" + multiDize.ToString();
                int smallMulit = (_gameWinData.seatmulti[mySid - 1] > 1) ? _gameWinData.seatmulti[mySid - 1] : 0;

                // A farmer's total adds only the landlord's value and its own, each counted above
                // 1, e.g. publicmulti 5, landlord 3 and own 1 give 5+3+0 = 8.
                multiTotal = _gameWinData.publicmulti + multiDize + smallMulit;
                _txtDetailTotalMulti.text = multiTotal.ToString();
                _txtDetailNongMinMulti.text = "+" + smallMulit.ToString();
                dizhuIconGo.SetActive(false);
            }

            //底分 / 公共倍数 / 个人倍数 = 分数  
        }

        /// <summary>
        /// Multiplicative layout: factors are shown with X, and the total is the product of the
        /// base, common and seat multipliers.
        /// </summary>
        void UpdateMultiDetails()
        {
            //基础倍数
            if (_txtDetailChushi != null)
            {
                _txtDetailChushi.text = string.Format(COLOR_TEXT, "初始", " X" + basemulti.ToString());
            }

            //炸弹
            long bombMulti_count = 0;
            // On UITableTDLZ and UITableNormal4 tables, the bomb factor comes ready-made from
            // stat.bombMulti. Elsewhere each bomb doubles it, e.g. 3 bombs give 2^3 = 8, and no
            // bombs give 1, which shows the placeholder.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableTDLZ>()||MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableNormal4>())
            {
                bombMulti_count = _gameWinData.stat.bombMulti;
            }
            else
            {
                bombMulti_count =(int)Math.Pow(2, _gameWinData.stat.bomb);
            }
           
            if (_txtDetailBomb != null)
            {
                if (bombMulti_count > 1)
                {
                    _txtDetailBomb.text = string.Format(COLOR_TEXT, "炸弹", " X" + bombMulti_count.ToString());
                }
                else
                {
                    _txtDetailBomb.text = string.Format(COLOR_TEXT, "炸弹", NO_VALUE);
                }
            }
            
            //抢地主
            int grabDiZhuCount = _gameWinData.stat.call<=0? 1:_gameWinData.stat.call;
            if(_txtDetailGrabDiZhu!=null)
            {
                if (grabDiZhuCount > 0)
                {
                    _txtDetailGrabDiZhu.text = string.Format(COLOR_TEXT, "叫地主", " X" + grabDiZhuCount.ToString());
                }
                else
                {
                    _txtDetailGrabDiZhu.text = string.Format(COLOR_TEXT, "叫地主", NO_VALUE);
                }
            }
           
            //春天倍数
            int chutianMuti = _gameWinData.stat.chuntian;
            if (_txtDetailChuntian!=null)
            {
                if (chutianMuti > 1)
                {
                    _txtDetailChuntian.text = string.Format(COLOR_TEXT, "春天", " X" + chutianMuti.ToString());
                }
                else
                {
                    _txtDetailChuntian.text = string.Format(COLOR_TEXT, "春天", NO_VALUE);
                }
            }
          

            //底牌倍数
            int baseCardMulti = _gameWinData.stat.bcmulti;
            if (_txtDetailBaseCard!=null)
            {
                if (baseCardMulti > 1)
                {
                    _txtDetailBaseCard.text = string.Format(COLOR_TEXT, "底牌", " X" + baseCardMulti.ToString());
                }
                else
                {
                    _txtDetailBaseCard.text = string.Format(COLOR_TEXT, "底牌", NO_VALUE);
                }
            }

            //  判断明牌
            if (_txtDetailMingPai != null)
            {
                GameObjectEx.SetActiveEx(_txtDetailMingPai.gameObject, false);
            }
            //昵称
            if (_txtDetailMyName!=null)
            {
                _txtDetailMyName.text = GameCommon.ConvertLongStr2Short(UserData.Instance.userName, 2);
            }
            
            int multiDize = 0;
            int multiTotal = 0;
            int multiNongMing = 0;
            //公共倍数
            if(_txtDetailCommonMulti!=null)
            {
                // The common figure is the win data's base multiplier times its public multiplier,
                // e.g. 1 × 6 shows 6.
                _txtDetailCommonMulti.text = (_gameWinData.basemulti * _gameWinData.publicmulti).ToString();
            }
            
            //地主倍数
            if (dizhuSid==mySid)
            {
                multiDize = (_gameWinData.seatmulti[dizhuSid - 1] );
                // Uses Unity's implicit bool test, which is false when the Text is null or
                // destroyed.
                if (_txtDetailDiZhuMulti)
                {
                    _txtDetailDiZhuMulti.text = "X" + multiDize.ToString();
                }
                
                multiTotal = 1;
                 multiNongMing = 1;
                //农民部分
                for (int i = 0; i < _gameWinData.seatmulti.Count; i++)
                {
                    if (i!=dizhuSid-1)
                    {
                        multiNongMing *= _gameWinData.seatmulti[i];
                    }
                }
                if (_gameWinData.seatmulti.Count == 3)
                {                    
                    // The landlord total sums the farmers' seat values and scales the sum by the
                    // landlord's value. For example, seatmulti [2,1,1] with the landlord in seat 1
                    // gives (1+1)×2 = 4, which with base 1 and public 6 makes a total of 24.
                    multiTotal = _gameWinData.seatmulti[leftSid - 1] + _gameWinData.seatmulti[rightSid - 1];
                    multiTotal *= multiDize;
                    if (_txtDetailTotalMulti!=null)
                    {
                        
                        // The four-player table formats the total through
                        // GameCommon.ConvertLongNum2DisplayStrStore; other tables print the plain
                        // number.
                        if(MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableNormal4>())
                        {
                            _txtDetailTotalMulti.text = GameCommon.ConvertLongNum2DisplayStrStore(_gameWinData.basemulti * _gameWinData.publicmulti * multiTotal);
                        }
                        else
                        {
                            _txtDetailTotalMulti.text = (_gameWinData.basemulti * _gameWinData.publicmulti * multiTotal).ToString();
                        }
                     
                    }
                    if (_txtDetailNongMinMulti)
                    {
                        // The farmer line lists each farmer's value as a sum, e.g. X(1+1).
                        _txtDetailNongMinMulti.text = "X(" + _gameWinData.seatmulti[leftSid - 1].ToString() + "+" + _gameWinData.seatmulti[rightSid - 1].ToString() + ")";
                    }
                    
                }
                else if (_gameWinData.seatmulti.Count == 4)
                {
                    // Four seats add the opposite player's value, so oppositeSid must be a real
                    // seat here; left at 0, it would index -1, which is out of range.
                    multiTotal = _gameWinData.seatmulti[leftSid - 1] + _gameWinData.seatmulti[rightSid - 1] + _gameWinData.seatmulti[oppositeSid - 1];
                    multiTotal *= multiDize;
                    if (_txtDetailTotalMulti != null)
                    {
                        if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableNormal4>())
                        {
                            _txtDetailTotalMulti.text = GameCommon.ConvertLongNum2DisplayStrStore(_gameWinData.basemulti * _gameWinData.publicmulti * multiTotal);
                        }
                        else
                        {
                            _txtDetailTotalMulti.text = (_gameWinData.basemulti * _gameWinData.publicmulti * multiTotal).ToString();
                        }
                    }
                    if (_txtDetailNongMinMulti != null)
                    {
                        _txtDetailNongMinMulti.text = "X(" + _gameWinData.seatmulti[leftSid - 1].ToString() + "+" + _gameWinData.seatmulti[rightSid - 1].ToString() + "+" + _gameWinData.seatmulti[oppositeSid - 1].ToString() + ")";
                    }
                }

                if (dizhuIconGo != null)
                {
                    // 地主icon
                    GameObjectEx.SetActiveEx(dizhuIconGo, true);
                }
            }
            else
            {
                multiDize = (_gameWinData.seatmulti[dizhuSid - 1]);
                if (_txtDetailDiZhuMulti!=null)
                {
                    _txtDetailDiZhuMulti.text = "X" + multiDize.ToString();
                }                
                // A farmer's total is its own seat value times the landlord's, e.g. own 2 and
                // landlord 2, with base 1 and public 6, give 24.
                multiTotal = _gameWinData.seatmulti[mySid - 1] * _gameWinData.seatmulti[dizhuSid - 1];
                if (_txtDetailTotalMulti != null)
                {
                    if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableNormal4>())
                    {
                        _txtDetailTotalMulti.text = GameCommon.ConvertLongNum2DisplayStrStore(_gameWinData.basemulti * _gameWinData.publicmulti * multiTotal);
                    }
                    else
                    {
                        _txtDetailTotalMulti.text = (_gameWinData.basemulti * _gameWinData.publicmulti * multiTotal).ToString();
                    }
                }
                if (_txtDetailNongMinMulti!=null)
                {
                    // The farmer line shows only this player's own value, not the partners'.
                    _txtDetailNongMinMulti.text = "X" + _gameWinData.seatmulti[mySid - 1].ToString();
                }
                if (dizhuIconGo != null)
                {
                    // 地主icon
                    GameObjectEx.SetActiveEx(dizhuIconGo, false);
                }
            }
           
            //底分 / 公共倍数 / 个人倍数 = 分数  
        }
    }
}
