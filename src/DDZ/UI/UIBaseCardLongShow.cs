/*
 * Drives a three-card display of the base cards, plus an item button beside it. Awake caches the
 * front, back and joker objects of Poker1 to Poker3 into parallel lists indexed 0 to 2. The public
 * methods switch those objects on and off and load sprites into them asynchronously.
 * BackBaseCardShow turns the cards face-down, RunAction plays the reveal animation, and
 * UpdateBaseCardShowCard fills the faces from server card numbers. UpdateBaseCardShowItem stores
 * the item count that BuyBaseCardItem later reads to choose between a show request and a buy
 * request. A PlayerPrefs flag lets the guide tip appear at most once per device.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using QFramework;

namespace DDZ.UI
{
    public class UIBaseCardLongShow : MonoBehaviour
    {
        const string PATH_NORMAL_CARD = "UI/Atlas/table_base/card/";
        const string PATH_NORMAL_CARD_RES_RED_NUM = PATH_NORMAL_CARD + "red_{0}.png";
        const string PATH_NORMAL_CARD_RES_BLACK_NUM = PATH_NORMAL_CARD + "black_{0}.png";
        const string PATH_NORMAL_CARD_RES_COLOR = PATH_NORMAL_CARD + "color_{0}.png";
        const string PATH_NORMAL_CARD_RES_WILD_NUM = PATH_NORMAL_CARD + "lz_{0}.png";
        const string PATH_NORMAL_CARD_RES_WILD_GRAY_NUM = PATH_NORMAL_CARD + "lz_gray_{0}.png";
        const string PATH_NORMAL_CARD_SINGLE_LITTLE_JOKER = PATH_NORMAL_CARD + "joker_{0}_single.png";

        /// <summary>
        /// The "card" child; Awake uses it to find the Animator.
        /// </summary>
        Transform card;
        /// <summary>
        /// Only the value from the most recent SetCardInfoByServerNumNormal call is kept, whichever
        /// of the three indexes it targeted.
        /// </summary>
        int _serverNum = 0;

        /// <summary>
        /// These lists are parallel: entry i of each belongs to Poker{i+1}, and Awake fills each of
        /// them once, in that order.
        /// </summary>
        private List<Transform> _normalTrans = null;
        List<Transform> _fontTrans = null;
        List<Image> _imgNormalNum = null;
        List<Image> _imgNormalColors = null;
        List<Image> _imgNormalColorl = null;
        List<Image> _imgLzNum = null;
        List<Transform> _jokerTrans = null;
        List<Image> _imgJokerBig = null;
        List<Image> _imgJokerSmall = null;
        /// <summary>
        /// Back faces; they are shown while the cards are face-down and re-skinned by
        /// UpdateCardBack.
        /// </summary>
        List<Transform> _backTrans = null;


        //斗地主相关
        Animator _animation = null;          //动画

        /// <summary>
        /// Filled in Awake, but SetCardInfoByServerNumNormal only ever hides the JokerLaizi group.
        /// </summary>
        private List<Transform> _jokerLaiziTrans = null;
        List<Image> _jokerLaiziNum = null;
        List<Image> _jokerLaiziColorS = null;
        List<Image> _jokerLaiziColorL = null;

        //道具相关
        Transform item;
        Transform itemCountBg;
        Text itemCount;
        Transform btn;
        Text price;
        /// <summary>
        /// PlayerPrefs key; a stored value of 1 means the tip has already been shown on this
        /// device.
        /// </summary>
        readonly string tipsDiPaiKey = "SHOU_CI_CHU_FA_DIPAI_TISHI";
        GameObject tipsGObj;

        /// <summary>
        /// Count passed to UpdateBaseCardShowItem; a value above 0 makes BuyBaseCardItem send the
        /// show request instead of the buy request.
        /// </summary>
        int _baseCardItem;
        int baseCardItemDiamondPrice;

        /// <summary>
        /// Gate read by SetGuideTipsState. UpdateCardBack and BackBaseCardShow set it true;
        /// RunAction sets it false.
        /// </summary>
        bool CanShowTips = false;

        void Awake()
        {
            card = this.transform.Find("card");

            _fontTrans = new List<Transform>();
            _normalTrans = new List<Transform>();
            _imgNormalNum = new List<Image>();
            _imgNormalColors = new List<Image>();
            _imgNormalColorl = new List<Image>();
            _imgLzNum = new List<Image>();
            _jokerTrans = new List<Transform>();
            _imgJokerBig = new List<Image>();
            _imgJokerSmall = new List<Image>();
            _backTrans = new List<Transform>();
            _jokerLaiziTrans = new List<Transform>();
            _jokerLaiziNum = new List<Image>();
            _jokerLaiziColorS = new List<Image>();
            _jokerLaiziColorL = new List<Image>();
            // Iteration i reads Poker{i}. Transform.Find returns null for a missing child, so the
            // next Find or GetComponent throws; the prefab must hold all three pokers with every
            // named child.
            for (int i = 1; i <= 3; ++i)
            {
                Transform font = transform.Find(string.Format("card/KDP_LongWangD_Animation/Poker{0}/F", i));
                _fontTrans.Add(font);
                Transform normal = font.Find("Normal");
                _normalTrans.Add(normal);
                _imgNormalNum.Add(normal.Find("CardNum").gameObject.GetComponent<Image>());
                _imgNormalColors.Add(normal.Find("ColorS").gameObject.GetComponent<Image>());
                _imgNormalColorl.Add(normal.Find("ColorL").gameObject.GetComponent<Image>());
                _imgLzNum.Add(normal.Find("LzNum").gameObject.GetComponent<Image>());
                Transform joker = font.Find("Joker");
                _jokerTrans.Add(joker);
                _imgJokerBig.Add(joker.Find("JokerBig").gameObject.GetComponent<Image>());
                _imgJokerSmall.Add(joker.Find("JokerSmall").gameObject.GetComponent<Image>());
                // The back is looked up from the root path, not under the F face.
                Transform back = transform.Find(string.Format("card/KDP_LongWangD_Animation/Poker{0}/B", i));
                _backTrans.Add(back);

                //斗地主
                Transform landlordJoker = font.Find("JokerLaizi");
                _jokerLaiziTrans.Add(landlordJoker);
                _jokerLaiziNum.Add(landlordJoker.Find("JokerNum").gameObject.GetComponent<Image>());
                _jokerLaiziColorS.Add(landlordJoker.Find("JokerColorS").gameObject.GetComponent<Image>());
                _jokerLaiziColorL.Add(landlordJoker.Find("JokerColorL").gameObject.GetComponent<Image>());
            }
            // Applies the theme sprites at once. It also sets CanShowTips, unless the
            // UITableMatchJD window is open.
            UpdateCardBack();
            // Runs the tip check once, one second later, using CanShowTips and the table info as
            // they are at that moment.
            Invoke(nameof(SetGuideTipsState), 1);

            _animation = card.Find("KDP_LongWangD_Animation").GetComponent<Animator>();
            tipsGObj = transform.Find("guideTips").gameObject;

            //初始化道具
            item = transform.Find("item");
            // Clicks on the icon image and on the buy button both go to BuyBaseCardItem.
            GameCommon.RegisterButtonClickEvent(item.Find("icon/img").GetComponent<Button>(), BuyBaseCardItem);
            itemCountBg = item.Find("icon/img/countBg");
            itemCount = itemCountBg.Find("count").GetComponent<Text>();
            btn = item.Find("btn");
            GameCommon.RegisterButtonClickEvent(btn.Find("buy").GetComponent<Button>(), BuyBaseCardItem);
            price = btn.Find("buy/price").GetComponent<Text>();
        }
        /// <summary>
        /// Parameterless handler registered for event 4206; it only re-themes the cards.
        /// </summary>
        void UpdateMyDecoration()
        {
            UpdateCardBack();
        }

        public void UpdateCardBack()
        {
            // While UITableMatchJD is active, the whole method is skipped, including the
            // CanShowTips assignment at the end.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableMatchJD>()) return;
            for (int i = 0; i < _backTrans.Count; i++)
            {
                // Backs without an Image component are skipped.
                var backImg = _backTrans[i].GetComponent<Image>();
                if (backImg != null)
                    MonoSingleton<TableManager>.Instance.ChangeCardBg(backImg, true);
            }
            for (int i = 0; i < _imgJokerBig.Count; i++)
            {
                var bigJoker = _imgJokerBig[i];
                string path = Singleton<ThemeMgr>.Instance.GetImgPathForUI("joker_53", "table_base/card/");
                // The sprite is applied in the load callback, and a null result keeps the current
                // sprite. bigJoker is declared inside the loop, so each callback writes to its own
                // card.
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), (obj) =>
                {
                    if (obj == null)
                        return;
                    bigJoker.sprite = obj as Sprite;
                });
            }
            for (int i = 0; i < _imgJokerSmall.Count; i++)
            {
                var smallJoker = _imgJokerSmall[i];
                string path = Singleton<ThemeMgr>.Instance.GetImgPathForUI("joker_52", "table_base/card/");
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), (obj) =>
                {
                    if (obj == null)
                        return;
                    smallJoker.sprite = obj as Sprite;
                });
            }
            // Set once the loads have been requested, not when the sprites arrive.
            CanShowTips = true;
        }

        void SetGuideTipsState()
        {
            // The tip shows only when this flag is not 1, CanShowTips is true and the table info
            // asks for it. Writing 1 makes every later call hide it. Without table info the tip is
            // hidden.
            int defaultState = PlayerPrefs.GetInt(tipsDiPaiKey, 0);
            if (MonoSingleton<LWDManager>.Instance.tableInfo != null)
            {
                var showGuideTip = MonoSingleton<LWDManager>.Instance.tableInfo.showGuideTip;
                if (defaultState != 1 && CanShowTips && showGuideTip)
                {
                    PlayerPrefs.SetInt(tipsDiPaiKey, 1);
                    tipsGObj.SetActiveEx(true);
                    return;
                }
            }
            tipsGObj.SetActiveEx(false);
        }

        /// <summary>
        /// Registration is repeated on every enable, and the re-theme catches theme events that
        /// fired while the object was disabled and unregistered.
        /// </summary>
        void OnEnable()
        {
            RegisterEvent();
            UpdateCardBack();
        }
        void OnDisable()
        {
            UnregisterEvent();
        }

        void OnDestroy()
        {
        }

        void RegisterEvent()
        {
            // The same method groups are passed to Unregister in UnregisterEvent, so each pair
            // matches.
            EventCenter.Instance.Register(UIEventType.UI_CHANGE_TABLE_THEME, UpdateCardBack);
            EventCenter.Instance.Register(4206, UpdateMyDecoration);
        }
        void UnregisterEvent()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_CHANGE_TABLE_THEME, UpdateCardBack);
            EventCenter.Instance.Unregister(4206, UpdateMyDecoration);
        }

        void BuyBaseCardItem(Button btn)
        {
            // While the GuideUITableWuWangZha window is active, a click only advances the guide
            // and sends no network message.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideUITableWuWangZha>())
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_MSGCONTINUE);
            }
            else
            {

                var tableInfo = MonoSingleton<LWDManager>.Instance.tableInfo;
                int seatId = MonoSingleton<LWDManager>.Instance.mySeatId;
                BaseNetSendPackage package = null;

                // _baseCardItem stays 0 until UpdateBaseCardShowItem runs, so a click before that
                // sends the buy request.
                if (_baseCardItem > 0)
                {
                    package = QMessageTools.GetBaseSendPackage<TableCallShowBaseCardActionVo>("table_call", "showBaseCard");
                    // Both branches fill the same room, table and seat fields; only the message
                    // type and route differ.
                    var vo = package.@params as TableCallShowBaseCardActionVo;
                    vo.roomId = MonoSingleton<RoomMgr>.Instance.curRoomId;
                    vo.tableId = tableInfo.tableId;
                    vo.seatId = seatId;
                }
                else
                {
                    package = QMessageTools.GetBaseSendPackage<TableBuyBaseCardItemActionVo>("table", "buyBaseCardItem");
                    var vo = package.@params as TableBuyBaseCardItemActionVo;
                    vo.roomId = MonoSingleton<RoomMgr>.Instance.curRoomId;
                    vo.tableId = tableInfo.tableId;
                    vo.seatId = seatId;
                }
                QMsgService.Instance.SendMsg(package);
            }
        }
        public void SetItemActive(bool _bool)
        {
            item.gameObject.SetActive(_bool);
        }
        public void BackBaseCardShow()
        {
            // Indexes 0 to 2 directly, which relies on Awake having filled three entries.
            for (int i = 0; i < 3; i++)
            {
                _backTrans[i].gameObject.SetActiveEx(true);
                _fontTrans[i].gameObject.SetActiveEx(false);
            }

            //只有背丢牌才显示
            SetItemActive(true);
            CanShowTips = true;

            // Played after the objects are reset and the item area and tips are re-enabled.
            _animation.Play("AnimLWK_Reset");
        }
        public void RunAction()
        {
            // Only the backs are hidden; the fronts keep whatever state UpdateBaseCardShowCard
            // gave them.
            for (int i = 0; i < 3; ++i)
            {
                _backTrans[i].gameObject.SetActive(false);
            }
            CanShowTips = false;
            // CanShowTips was cleared just before, so this call always hides the tip.
            SetGuideTipsState();

            _animation.Play("AnimLWK_shou");
        }
        public void UpdateBaseCardShowCard(List<int> basecardShow)
        {
            // Entries equal to 10000 are removed, the rest sorted by CardCommon, and at most the
            // first three shown. For example, input [10000, 5, 40] fills two cards and leaves the
            // third front unchanged.
            List<CardInfo> list = CardCommon.GetCardListSorted(TiChuLongPai(basecardShow),false);

            for (int i = 0; i < 3 && i < list.Count; ++i)
            {
                _fontTrans[i].gameObject.SetActiveEx(true);
                SetCardInfoByServerNum(list[i].ServerNum, i);
            }

            // The item area is hidden once the faces are filled.
            SetItemActive(false);
        }

        public List<int> TiChuLongPai(List<int> basecardShow)
        {
            // Builds a new list, so the caller's list is not modified. An empty input gives an
            // empty list, and a null input throws in the foreach.
            List<int> listbasecardShow = new List<int>();
            foreach (var card in basecardShow) {
                if (card == 10000) continue;
                listbasecardShow.Add(card);
            }
            return listbasecardShow;
        }
        #region basecardCommon

        public void SetCardInfoByServerNum(int serverNum, int index)
        {
            SetCardInfoByServerNumNormal(serverNum, index);
        }
        public void SetCardInfoByServerNumNormal(int serverNum, int index)
        {
            _serverNum = serverNum;

            bool isJoker = GameCommon.IsJoker(serverNum);

            _normalTrans[index].SetTransActive(!isJoker);
            _jokerTrans[index].SetTransActive(isJoker);
            // The JokerLaizi group is hidden for every card value.
            _jokerLaiziTrans[index].SetTransActive(false);

            if (isJoker)
            {
                // 52 shows the small joker image and 53 the big one. Any other value
                // GameCommon.IsJoker accepts leaves both image states as they were.
                if (serverNum == 52)
                {
                    _imgJokerBig[index].gameObject.SetActive(false);
                    _imgJokerSmall[index].gameObject.SetActive(true);
                }
                else if (serverNum == 53)
                {
                    _imgJokerBig[index].gameObject.SetActive(true);
                    _imgJokerSmall[index].gameObject.SetActive(false);
                }
            }
            else
            {
                // Suit is serverNum / 13 and rank is serverNum % 13. For example, 27 gives suit 2
                // and rank 1, which loads red_1.png and color_2.png.
                int cardColor = serverNum / 13;
                int cardNum = serverNum % 13;

                _normalTrans[index].SetTransActive(true);
                _jokerTrans[index].SetTransActive(false);                

                // Suits 0 and 2 use red rank sprites; every other suit uses black ones.
                if (cardColor == 0 || 2 == cardColor)
                {
                    string numPath = string.Format(PATH_NORMAL_CARD_RES_RED_NUM, cardNum.ToString());

                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(numPath, typeof(Sprite), (Object obj) =>
                    {
                        // The list entry is read when the sprite arrives. A destroyed Image
                        // compares equal to null under Unity's overloaded operator, so the
                        // assignment is skipped for it.
                        if (_imgNormalNum[index] != null)
                            _imgNormalNum[index].sprite = obj as Sprite;
                    });
                }
                else
                {
                    string numPath = string.Format(PATH_NORMAL_CARD_RES_BLACK_NUM, cardNum.ToString());

                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(numPath, typeof(Sprite), (Object obj) =>
                    {
                        if (_imgNormalNum[index] != null)
                            _imgNormalNum[index].sprite = obj as Sprite;
                    });
                }

                string colorPath = string.Format(PATH_NORMAL_CARD_RES_COLOR, cardColor.ToString());

                // One suit sprite fills both the small and the large suit image.
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(colorPath, typeof(Sprite), (Object obj) =>
                {
                    if (_imgNormalColors[index] != null)
                        _imgNormalColors[index].sprite = obj as Sprite;
                    if (_imgNormalColorl[index] != null)
                        _imgNormalColorl[index].sprite = obj as Sprite;
                });
            }
        }

        #endregion

        #region 道具相关
        public void UpdateBaseCardShowItem(int baseCardItem)
        {
            // A positive count shows the count label (3 becomes "3局") and hides the buy button.
            // Otherwise the diamond price from the table info, or 0 if there is none, is shown on
            // the buy button. Both paths then show the item area.
            _baseCardItem = baseCardItem;
            if (_baseCardItem > 0)
            {
                itemCount.text = _baseCardItem.ToString() + "局";
                btn.gameObject.SetActive(false);
                itemCountBg.gameObject.SetActive(true);
            }
            else
            {
                var tableInfo = MonoSingleton<LWDManager>.Instance.tableInfo;
                baseCardItemDiamondPrice = tableInfo != null ? tableInfo.baseCardItemDiamondPrice : 0;
                price.text = baseCardItemDiamondPrice.ToString();

                itemCountBg.gameObject.SetActive(false);
                btn.gameObject.SetActive(true);
            }
            SetItemActive(true);
        }
        #endregion
    }
}
