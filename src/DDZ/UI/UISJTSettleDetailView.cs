/*
 * Settlement detail popup. For each of four seats it fills a row with the player name, card count,
 * chip change, bomb value and final value, coloring the numbers by sign. All data come from the
 * UIJiesuanFourMgr singleton's game-win record and seat dictionary, read once in initView. The
 * close button passes the window close as a callback to PlayVoiceWithCallback.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using DDZ.Table;
using System.Collections.Generic;

namespace DDZ.UI
{
    /// <summary>
    /// 结算详情页
    /// </summary>
    public class UISJTSettleDetailView : UIBaseView
    {
        private const string Btn_close_path = "ContentRoot/UIWindowBigBg/bg/btn_close";  //关闭按钮
        private const string _playInfoPath = "ContentRoot/UIWindowBigBg/bg";     //分数
        private UIButtonScale Button_x;               //关闭按钮

        private Transform SelfTrans;

        private List<List<object>> listSeat = new List<List<object>>();
        TableCallGameWin _gameWin;
        public override void initView()
        {
            base.initView();
            SelfTrans = transform;
            Button_x = SelfTrans.Find(Btn_close_path).GetComponent<UIButtonScale>();
            BtnOnclick();
            // The game-win data must be read before InitListSeat, which takes its four seat rows.
            _gameWin = MonoSingleton<UIJiesuanFourMgr>.Instance.gameWinData;
            InitListSeat();
            var tableseatDict = MonoSingleton<UIJiesuanFourMgr>.Instance.tableseatDict;
            Transform _playInfo = SelfTrans.Find(_playInfoPath);

            // Loop index i maps to the UI node player{i+1}, seat key i+1 and listSeat[i].
            for (int i = 0; i < 4; i++)
            {
                var seatData = listSeat[i];
                Transform Player = _playInfo.Find($"player{i + 1}");
                var nicknameTxt = Player.Find("title_player").GetComponent<Text>();
                // If the seat is missing or null, the name text stays unchanged; otherwise
                // ConvertLongStr2Short shortens it with limit 5.
                if (tableseatDict != null && tableseatDict.ContainsKey((i + 1)) && tableseatDict[(i + 1)] != null)
                {
                    nicknameTxt.text = GameCommon.ConvertLongStr2Short(tableseatDict[(i + 1)].name, 5);
                }
                Text cardTxt = Player.Find("title_left").GetComponent<Text>();
                // Shows the size of that seat's card list.
                cardTxt.text = _gameWin.cards[i].Count.ToString();

                // Row columns used: 3 is the chip change, 2 the bomb value, 0 the final value.
                var chipDelta = seatData[3];
                var chipDeltaTxt = Player.Find("title_settle").GetComponent<Text>();
                chipDeltaTxt.text = TransObjectToString(chipDelta);
                SetTextColor(chipDeltaTxt, Convert.ToInt64(chipDelta));

                var bomb = seatData[2];
                Text bombTxt = Player.Find("title_bomb").GetComponent<Text>();
                bombTxt.text = TransObjectToString(bomb);
                SetTextColor(bombTxt, Convert.ToInt64(bomb));
                var final = seatData[0];
                Text finalTxt = Player.Find("title_final").GetComponent<Text>();
                finalTxt.text = TransObjectToString(final);
                SetTextColor(finalTxt, Convert.ToInt64(final));
            }
        }

        private void SetTextColor(Text dataText, long chipDelta)
        {
            // Only negative values get the first color; zero and positive values share the second.
            if (chipDelta < 0)
            {
                dataText.color = new Color32(151, 68, 36, 255);
            }
            else
            {
                dataText.color = new Color32(25, 131, 7, 255);
            }
        }

        /// <summary>
        /// Order matters: seat1 to seat4 become indexes 0 to 3.
        /// </summary>
        private void InitListSeat()
        {
            listSeat.Add(_gameWin.seat1);
            listSeat.Add(_gameWin.seat2);
            listSeat.Add(_gameWin.seat3);
            listSeat.Add(_gameWin.seat4);

        }

        private string TransObjectToString(object numObj)
        {
            // Values arrive as object and go through Convert.ToInt64 before formatting.
            return GameCommon.ConvertLongNum2DisplayStrNew(Convert.ToInt64(numObj));
        }

        private void BtnOnclick()
        {
            // Listeners are cleared first so running this again does not add a second close
            // handler.
            Button_x.onClick.RemoveAllListeners();
            Button_x.onClick.AddListener(closeView);
        }

        private void closeView()
        {
            SoundMgr.Instance.PlayVoiceWithCallback("effect_btn_close", () =>
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISJTSettleDetailView>();
            });
        }

    }
}
