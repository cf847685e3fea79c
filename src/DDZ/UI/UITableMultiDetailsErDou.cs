/*
 * Shows the multiplier breakdown of a finished hand: the shared factors (initial, bomb, landlord
 * call, spring, base cards) and the landlord, farmer and total multipliers for the local seat.
 * Init must be called before Start, because Start calls UpdateMultiDetails, which reads the
 * game-win data and the labels that Init looks up. Awake subscribes to the update-multi-details
 * event and OnDestroy unsubscribes. Each raised event rebuilds all labels from the data held since
 * Init.
 */
using QFramework;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UITableMultiDetailsErDou : MonoBehaviour
    {
        /// <summary>
        /// Placeholder {0} is the label and {1} the value, which is wrapped in a rich-text color
        /// tag.
        /// </summary>
        private const string COLOR_TEXT = "{0}<color=#F16509>{1}</color>";
        private const string NO_VALUE = " --";
        private Text _txtDetailChushi;
        private Text _txtDetailBomb;
        private Text _txtDetailGrabDiZhu;
        private Text _txtDetailBaseCard;
        private Text _txtDetailChuntian;
        private Text _txtDetailMingPai;

        private Text _txtDetailMyName;
        private Text _txtDetailCommonMulti;
        private Text _txtDetailDiZhuMulti;
        private Text _txtDetailNongMinMulti;
        private Text _txtDetailTotalMulti;

        private Table.TableCallGameWin _gameWinData;

        /// <summary>
        /// Seat ids are 1-based; seatmulti is indexed with the id minus 1.
        /// </summary>
        private int leftSid = 0;
        private int mySid = 0;
        private int dizhuSid;//庄家位置
        /// <summary>
        /// Shown as the initial factor; the common and total values below use
        /// _gameWinData.basemulti instead.
        /// </summary>
        private int basemulti;

        private void Awake()
        {
            RegisterEvent();
        }

        private void Start()
        {
            UpdateMultiDetails();
        }

        private void OnDestroy()
        {
            UnregisterEvent();
        }

        private void RegisterEvent()
        {
            EventCenter.Instance.Register(UIEventType.UI_TABLE_UPDATE_MULTI_DETAILS, UpdateMultiDetails_Handler);
        }

        private void UnregisterEvent()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_UPDATE_MULTI_DETAILS, UpdateMultiDetails_Handler);
        }

        public void Init(Table.TableCallGameWin gameWin, int baseMulti, int mySeatId, int leftSeatId, int dizhuSeatId)
        {
            _gameWinData = gameWin;
            this.mySid = mySeatId;
            this.leftSid = leftSeatId;
            this.dizhuSid = dizhuSeatId;
            basemulti = baseMulti;

            Transform parent = this.transform;

            Transform multiContent = parent.Find("UpInfo/GridLayoutGroup");
            _txtDetailChushi = multiContent.Find("ChuShi").GetComponent<Text>();
            _txtDetailBomb = multiContent.Find("Bomb").GetComponent<Text>();
            _txtDetailGrabDiZhu = multiContent.Find("GrabDiZhu").GetComponent<Text>();
            _txtDetailBaseCard = multiContent.Find("BaseCard").GetComponent<Text>();
            _txtDetailChuntian = multiContent.Find("ChunTian").GetComponent<Text>();
            _txtDetailMingPai = multiContent.Find("MingPai").GetComponent<Text>();

            Transform playerMultiContent = parent.Find("DownInfo");
            Transform gridLayoutGroup = playerMultiContent.Find("GridLayoutGroup");
            _txtDetailMyName = playerMultiContent.Find("MyName").GetComponent<Text>();
            _txtDetailCommonMulti = gridLayoutGroup.Find("Common/Multi").GetComponent<Text>();
            _txtDetailDiZhuMulti = gridLayoutGroup.Find("DiZhu/Multi").GetComponent<Text>();
            _txtDetailNongMinMulti = gridLayoutGroup.Find("NongMin/Multi").GetComponent<Text>();
            _txtDetailTotalMulti = playerMultiContent.Find("Total/Multi").GetComponent<Text>();
        }

        private void UpdateMultiDetails_Handler()
        {
            UpdateMultiDetails();
        }

        private void UpdateMultiDetails()
        {
            _txtDetailChushi.text = string.Format(COLOR_TEXT, "初始", " X" + basemulti.ToString());
            // Each bomb doubles the factor: 0 bombs gives 1 and shows the dash, and 3 bombs give
            // 2^3 = 8 and show X8.
            int bombMulti = (int)Math.Pow(2, _gameWinData.stat.bomb);
            if (bombMulti > 1)
            {
                _txtDetailBomb.text = string.Format(COLOR_TEXT, "炸弹", " X" + bombMulti.ToString());
            }
            else
            {
                _txtDetailBomb.text = string.Format(COLOR_TEXT, "炸弹", NO_VALUE);
            }

            // A call value of zero or below is shown as X1.
            int callMulti = _gameWinData.stat.call <= 0 ? 1 : _gameWinData.stat.call;
            if (callMulti > 0)
            {
                _txtDetailGrabDiZhu.text = string.Format(COLOR_TEXT, "叫地主", " X" + callMulti.ToString());
            }
            else
            {
                _txtDetailGrabDiZhu.text = string.Format(COLOR_TEXT, "叫地主", NO_VALUE);
            }

            // The spring and base-card factors show a number only when above 1; 0 or 1 shows the
            // dash.
            int chunTianMulti = _gameWinData.stat.chuntian;
            if (chunTianMulti > 1)
            {
                _txtDetailChuntian.text = string.Format(COLOR_TEXT, "春天", " X" + chunTianMulti.ToString());
            }
            else
            {
                _txtDetailChuntian.text = string.Format(COLOR_TEXT, "春天", NO_VALUE);
            }

            int baseCardMulti = _gameWinData.stat.bcmulti;
            if (baseCardMulti > 1)
            {
                _txtDetailBaseCard.text = string.Format(COLOR_TEXT, "底牌", " X" + baseCardMulti.ToString());
            }
            else
            {
                _txtDetailBaseCard.text = string.Format(COLOR_TEXT, "底牌", NO_VALUE);
            }

            // The open-hand label is always hidden in this view.
            _txtDetailMingPai.gameObject.SetActive(false);

            _txtDetailMyName.text = GameCommon.ConvertLongStr2Short(UserData.Instance.userName, 2);
            // The common factor is the base multiple times the public multiple, so 2 and 3 show 6.
            _txtDetailCommonMulti.text = (_gameWinData.basemulti * _gameWinData.publicmulti).ToString();

            int ndzmulti;
            int dzmaxmulti = 1;
            int nndTotalMulti = 1;

            // Multiplies every seat except the landlord's: with seatmulti [2, 1, 2] and landlord
            // seat 1 the product is 1 × 2 = 2.
            for (int i = 0; i < _gameWinData.seatmulti.Count; i++)
            {
                if (i != dizhuSid - 1)
                {
                    nndTotalMulti *= _gameWinData.seatmulti[i];
                }
            }
            // When the local seat is the landlord, the total multiplies all seat multipliers, so
            // [2, 1, 2] with base 1 and public 3 gives 1 × 3 × 4 = 12. The farmer label shows only
            // the left seat's multiplier.
            if (dizhuSid == mySid)
            {
                ndzmulti = _gameWinData.seatmulti[dizhuSid - 1];
                 _txtDetailDiZhuMulti.text = "X" + ndzmulti.ToString();

                for (int i = 0; i < _gameWinData.seatmulti.Count; i++)
                {
                    dzmaxmulti = _gameWinData.seatmulti[i] * dzmaxmulti;
                }
                _txtDetailTotalMulti.text = (_gameWinData.basemulti * _gameWinData.publicmulti * dzmaxmulti).ToString();

                _txtDetailNongMinMulti.text = "X" + _gameWinData.seatmulti[leftSid - 1].ToString();
            }
            else
            {
                // As a farmer, the total uses only the local seat's and the landlord's
                // multipliers: with [2, 1, 2], landlord 1 and local seat 2 that is 1 × 2 = 2,
                // times base and public. The farmer label shows the product of both farmers'
                // multipliers.
                ndzmulti = _gameWinData.seatmulti[dizhuSid - 1];
                _txtDetailDiZhuMulti.text = "X" + ndzmulti.ToString();

                dzmaxmulti = _gameWinData.seatmulti[mySid - 1] * _gameWinData.seatmulti[dizhuSid - 1];
                _txtDetailTotalMulti.text = (_gameWinData.basemulti * _gameWinData.publicmulti * dzmaxmulti).ToString();

                _txtDetailNongMinMulti.text = "X" + nndTotalMulti.ToString();
            }
        }
    }
}
