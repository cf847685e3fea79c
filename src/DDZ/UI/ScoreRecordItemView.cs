/*
 * Renders one row of a score-record list inside an enhanced scroller, with two layouts chosen per
 * call by whether the current room is in zhulu play mode. SetData reads a string array where s[0]
 * is the description, s[1] the multiplier, s[2] an integer chip amount and s[3] the seat label;
 * only the zhulu layout also reads s[4]. In zhulu mode it keeps the row index and array so that
 * ClickDetail can hand them to XLManager. ClickDetail then either opens the zhulu detail window at
 * once or asks for the flow detail first.
 */
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class ScoreRecordItemView : EnhancedScrollerCellView
    {
        /// <summary>
        /// Applied to the amount text when the parsed chip value is above zero; loseColor is used
        /// for every other value, zero included.
        /// </summary>
        Color32 winColor = new Color32(228, 102, 34, 255);
        Color32 loseColor = new Color32(96, 158, 41, 255);

        private Text seatText;
        private Text desText;
        private Text beiText;
        private Text numText;
        private GameObject bgGo;

        private Transform zhuluRoot;
        private Text seatTextZhulu;
        private Text desTextZhulu;
        private Text beiTextZhulu;
        private Text numTextZhulu;
        private Button showDetailBtn;

        /// <summary>
        /// Filled by SetData and read only by ClickDetail, so the button always acts on the data
        /// most recently bound to this cell.
        /// </summary>
        int itemIndex = 0;
        string[] flowInfo;

        /// <summary>
        /// Looks up fixed child names once; every one of these children must exist under the cell,
        /// or a later access fails on a null reference.
        /// </summary>
        private void Awake()
        {
            bgGo = transform.Find("img_bg").gameObject;
            seatText = transform.Find("seat").GetComponent<Text>();
            desText = transform.Find("des").GetComponent<Text>();
            beiText = transform.Find("bei").GetComponent<Text>();
            numText = transform.Find("num").GetComponent<Text>();


            zhuluRoot = transform.Find("zhulu");
            seatTextZhulu = zhuluRoot.Find("seat").GetComponent<Text>();
            desTextZhulu = zhuluRoot.Find("des").GetComponent<Text>();
            beiTextZhulu = zhuluRoot.Find("bei").GetComponent<Text>();
            numTextZhulu = zhuluRoot.Find("num").GetComponent<Text>();
            showDetailBtn = zhuluRoot.Find("btn_detail").GetComponent<Button>();
        }

        // 设置记录数据
        public void SetData(string[] s, int itemIdx)
        {
            // The mode is checked again on every bind, and each branch sets the visibility of both
            // layouts, because a recycled cell may last have shown the other mode.
            if (MonoSingleton<RoomMgr>.Instance.isZhuLuPlayMode(MonoSingleton<RoomMgr>.Instance.curRoomId))
            {
                //***注录模式
                zhuluRoot.gameObject.SetActiveEx(true);
                seatText.gameObject.SetActiveEx(false);
                desText.gameObject.SetActiveEx(false);
                beiText.gameObject.SetActiveEx(false);
                numText.gameObject.SetActiveEx(false);
                bgGo.gameObject.SetActiveEx(false);


                // These are stored before the button is wired, so a click always reports this
                // row's index and array.
                this.itemIndex = itemIdx;
                this.flowInfo = s;
                seatTextZhulu.text = "[" + s[3] + "]";
                desTextZhulu.text = s[0];
                beiTextZhulu.text = s[1] + "倍";
                // long.Parse throws on text that is not an integer. For "-1500" the text gets no
                // plus sign and the lose colour; "0" also takes the lose colour.
                long chip = long.Parse(s[2]);
                var strZhuLu = GameCommon.ConvertLongNum2DisplayStrStore(chip);

                if (chip > 0) {
                    strZhuLu = "+" + strZhuLu;
                    numTextZhulu.color = winColor;
                } else {
                    numTextZhulu.color = loseColor;
                }
                numTextZhulu.text = strZhuLu;

                // An empty or null s[4] hides the detail button, so this layout needs an array of
                // at least five entries; the other layout reads only the first four.
                if (string.IsNullOrEmpty(s[4])) {
                    showDetailBtn.gameObject.SetActiveEx(false);
                }
                else {
                    showDetailBtn.gameObject.SetActiveEx(true);
                    // Clearing the listeners first keeps one handler per click after a cell is
                    // reused many times.
                    showDetailBtn.onClick.RemoveAllListeners();
                    showDetailBtn.onClick.AddListener(ClickDetail);
                }
            }
            else
            {
                //***血流模式
                seatText.gameObject.SetActiveEx(true);
                desText.gameObject.SetActiveEx(true);
                beiText.gameObject.SetActiveEx(true);
                numText.gameObject.SetActiveEx(true);
                bgGo.gameObject.SetActiveEx(true);
                zhuluRoot.gameObject.SetActiveEx(false);


                this.itemIndex = itemIdx;
                this.flowInfo = s;
                seatText.text = "[" + s[3] + "]";
                desText.text = s[0];
                beiText.text = s[1] + "倍";
                long chip = long.Parse(s[2]);
                var str = GameCommon.ConvertLongNum2DisplayStrStore(chip);

                if (chip > 0) {
                    str = "+" + str;
                    numText.color = winColor;
                } else {
                    numText.color = loseColor;
                }
                numText.text = str;
                showDetailBtn.gameObject.SetActiveEx(false);
            }
        }

        /// <summary>
        /// The index and array are written to XLManager before either branch, so the detail window
        /// or the request's response handler can read them. When zhuLuFlowDataDic already holds
        /// this index, the window opens; otherwise SendFlowDetail fetches the data.
        /// </summary>
        private void ClickDetail() {
            MonoSingleton<XLManager>.Instance.CurShowRecordIndex = this.itemIndex;
            MonoSingleton<XLManager>.Instance.CurShowRecordFlowInfo = this.flowInfo;
            if (MonoSingleton<XLManager>.Instance.zhuLuFlowDataDic.ContainsKey(this.itemIndex)) {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIScoreRecordZhuluView>();
            } else {
                MonoSingleton<XLManager>.Instance.SendFlowDetail(this.itemIndex);
            }
        }
    }
}
