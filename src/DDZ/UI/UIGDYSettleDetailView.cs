/*
 * Fills the settlement detail panel for four players from the result data and seat table kept by
 * UIJiesuanFourMgr, all during initView. Panels player1 to player4 each get a shortened name, the
 * count of cards left and three amounts from that seat's list, each coloured by its sign. The
 * close button plays the close sound and closes the window in its callback.
 */
using UnityEngine;
using DDZ.Table;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

namespace DDZ.UI
{
    public class UIGDYSettleDetailView : UIBaseView
    {
        const string Btn_close_path = "ContentRoot/UIWindowBigBg/bg/btn_close";
        const string _playInfoPath = "ContentRoot/UIWindowBigBg/bg";

        UIButtonScale Button_x;

        Transform SelfTrans;

        /// <summary>
        /// Entries are seat1 to seat4 in order, so index i belongs to seat id i + 1 and panel
        /// player{i+1}.
        /// </summary>
        private List<List<object>> listSeat = new List<List<object>>();

        private TableCallGameWin _gameWin;

        public override void initView()
        {
            base.initView();
            SelfTrans = transform;
            Button_x = SelfTrans.Find(Btn_close_path).GetComponent<UIButtonScale>();
            BtnOnclick();

            _gameWin = MonoSingleton<UIJiesuanFourMgr>.Instance.gameWinData;

            InitListSeat();
            Dictionary<int, TableSeat> seatList = MonoSingleton<UIJiesuanFourMgr>.Instance.tableseatDict;
            
            
            Transform _playInfoRoot = SelfTrans.Find(_playInfoPath);
            // The loop expects exactly four entries in both listSeat and _gameWin.cards.
            for (int i = 0; i < 4; i++)
            {
                List<object> data = listSeat[i];

                Transform _playInfoObj = _playInfoRoot.Find(string.Format("player{0}", i + 1));
              
                Text _seatText = _playInfoObj.Find("title_player").GetComponent<Text>();
                if (seatList != null && 
                    seatList.ContainsKey(i + 1) && 
                    seatList[i + 1] != null)
                {
                    // Names are cut to 5 by ConvertLongStr2Short; a seat missing from the
                    // dictionary keeps whatever text the prefab had.
                    _seatText.text = GameCommon.ConvertLongStr2Short(seatList[i+1].name, 5);
                }


                Text _leftCardCount = _playInfoObj.Find("title_left").GetComponent<Text>();
                _leftCardCount.text = _gameWin.cards[i].Count.ToString();

                Text _settleDetailText = _playInfoObj.Find("title_settle").GetComponent<Text>();
                // Element 3 of the seat list goes to title_settle, element 2 to title_bomb and
                // element 0 to title_final. Each must convert to long or Convert.ToInt64 throws.
                _settleDetailText.text = TransObjectToString(data[3]);
                SetTextColor(_settleDetailText, Convert.ToInt64(data[3]));

                Text _bombDetailText = _playInfoObj.Find("title_bomb").GetComponent<Text>();
                _bombDetailText.text = TransObjectToString(data[2]);
                SetTextColor(_bombDetailText, Convert.ToInt64(data[2]));

                Text _finalSettleText = _playInfoObj.Find("title_final").GetComponent<Text>();
                _finalSettleText.text = TransObjectToString(data[0]);
                SetTextColor(_finalSettleText, Convert.ToInt64(data[0]));

            }          
        }

        /// <summary>
        /// Negative amounts get one colour; zero is coloured like the positive amounts.
        /// </summary>
        void SetTextColor(Text dataText, long chipDelta)
        {
            if (chipDelta < 0)
                dataText.color = new Color32(151, 68, 36, 255);
            else
                dataText.color = new Color32(25, 131, 7, 255);
        }
  
        void InitListSeat()
        {
            listSeat.Add(_gameWin.seat1);
            listSeat.Add(_gameWin.seat2);
            listSeat.Add(_gameWin.seat3);
            listSeat.Add(_gameWin.seat4);
        }

        string TransObjectToString(System.Object numObj)
        {
            return GameCommon.ConvertLongNum2DisplayStrNew(Convert.ToInt64(numObj));
        }

        void BtnOnclick()
        {
            // Clearing first keeps a repeated initView from adding a second close handler.
            Button_x.onClick.RemoveAllListeners();
            Button_x.onClick.AddListener(closeView);
        }

        void closeView()
        {
            SoundMgr.Instance.PlayVoiceWithCallback("effect_btn_close", () =>
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGDYSettleDetailView>();
            });
        }

    }
}
