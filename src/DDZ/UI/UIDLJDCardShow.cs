/*
 * Runs the display of a table's bottom cards: up to six card slots, each with a back face and a
 * front that shows a normal, joker or joker-wild layout, plus an item panel that reveals or buys
 * those cards. Awake caches every slot's parts by hierarchy path, styles the backs through
 * TableManager, wires both item buttons to one handler and registers an event that restyles the
 * backs; OnDestroy removes that registration. BackBaseCardShow resets slots to their backs,
 * RunAction hides the backs and plays the reveal animation, and the Update methods fill fronts
 * from server card numbers, whose sprites load asynchronously from the card atlas paths. Whether
 * six or three slots are used follows isDoubleDizhu on DLJingdianManager, while the item panel's
 * mode follows the count given to UpdateBaseCardShowItem.
 */
using UnityEngine;
using System.Collections.Generic;
using DDZ.Table;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIDLJDCardShow : MonoBehaviour
    {
        //-------------------Res-------------------
        const string PATH_NORMAL_CARD = "UI/Atlas/table_base/card/";
        /// <summary>
        /// The templates take one value through string.Format; for example red_{0} with 5 becomes
        /// UI/Atlas/table_base/card/red_5.png.
        /// </summary>
        const string PATH_NORMAL_CARD_RES_RED_NUM = PATH_NORMAL_CARD + "red_{0}.png";
        const string PATH_NORMAL_CARD_RES_BLACK_NUM = PATH_NORMAL_CARD + "black_{0}.png";
        const string PATH_NORMAL_CARD_RES_COLOR = PATH_NORMAL_CARD + "color_{0}.png";
        /// <summary>
        /// The lz and lz_gray templates are used only for wild cards: lz draws the card's own
        /// number, and lz_gray draws an overlay number.
        /// </summary>
        const string PATH_NORMAL_CARD_RES_WILD_NUM = PATH_NORMAL_CARD + "lz_{0}.png";
        const string PATH_NORMAL_CARD_RES_WILD_GRAY_NUM = PATH_NORMAL_CARD + "lz_gray_{0}.png";
        /// <summary>
        /// This template is formatted with the wild card's real number in the Go joker-wild layout,
        /// not with a joker id.
        /// </summary>
        const string PATH_NORMAL_CARD_SINGLE_LITTLE_JOKER = PATH_NORMAL_CARD + "joker_{0}_single.png";
        public Transform card;
        /// <summary>
        /// All the lists below are parallel and filled only in Awake: entry i belongs to slot
        /// Poker{i+1}, so every method indexes them with the same 0–5 slot index.
        /// </summary>
        private List<Transform> _normalTrans;
        private List<Transform> _fontTrans;
        private List<Image> _imgNormalNum;
        private List<Image> _imgNormalColors;
        /// <summary>
        /// The ColorS and ColorL images get the same sprite in normal mode. In Go mode a wild card
        /// gives them separate sprites.
        /// </summary>
        private List<Image> _imgNormalColorl;
        /// <summary>
        /// The LzNum overlay is hidden on every wild card and shown again only when a gray overlay
        /// sprite is loaded.
        /// </summary>
        private List<Image> _imgLzNum;
        private List<Transform> _jokerTrans;
        private List<Image> _imgJokerBig;
        private List<Image> _imgJokerSmall;
        private List<Transform> _backTrans;
        /// <summary>
        /// The JokerLaizi layout is used only by the Go decoding, for joker wild cards; normal
        /// decoding always hides it.
        /// </summary>
        private List<Transform> _jokerLaiziTrans;
        private List<Image> _jokerLaiziNum;
        private List<Image> _jokerLaiziColorS;
        private List<Image> _jokerLaiziColorL;
        /// <summary>
        /// This is public, but Awake overwrites it with card/KDPAnimation, so a value set in the
        /// inspector does not survive.
        /// </summary>
        public Transform _kdpAniTrans;
        public Animator _animation;

        public Transform item;
        private Transform itemCountBg;
        private Text itemCount;
        private Transform btn;
        private Text price;

        /// <summary>
        /// This holds the count last passed to UpdateBaseCardShowItem. A positive value makes the
        /// item buttons send a show request instead of a buy request.
        /// </summary>
        int _baseCardItem;

        void Awake()
        {
            // This is reassigned from the hierarchy even though the field is public; later lookups
            // in Awake depend on it.
            card = transform.Find("card");
            
            _fontTrans = new List<Transform>();
            _normalTrans = new List<Transform>();
            _imgNormalNum =new List<Image>();
            _imgNormalColors = new List<Image>();
            _imgNormalColorl = new List<Image>();
            _imgLzNum = new List<Image>();
            _jokerTrans = new List<Transform>();
            _imgJokerBig = new List<Image>();
            _imgJokerSmall = new List<Image>();
            _backTrans = new List<Transform> ();
            _jokerLaiziTrans = new List<Transform>();
            _jokerLaiziNum = new List<Image>();
            _jokerLaiziColorS = new List<Image>();
            _jokerLaiziColorL = new List<Image>();
            // The loop runs 1 to 6 to match the child names Poker1–Poker6, so list index i-1 holds
            // slot i.
            for (int i = 1; i <= 6; i++)
            {
                Transform frontTrans = transform.Find(string.Format("card/KDPAnimation/Poker{0}/F", i));
                _fontTrans.Add(frontTrans);
                Transform normalTrans = frontTrans.Find("Normal");
                _normalTrans.Add(normalTrans);
                // Each Find must succeed: a missing child leaves a null Transform, and the next
                // Find or GetComponent call on it throws, which aborts the rest of Awake,
                // including button wiring and listener registration.
                _imgNormalNum.Add(normalTrans.Find("CardNum").gameObject.GetComponent<Image>());
                _imgNormalColors.Add(normalTrans.Find("ColorS").gameObject.GetComponent<Image>());
                _imgNormalColorl.Add(normalTrans.Find("ColorL").gameObject.GetComponent<Image>());
                _imgLzNum.Add(normalTrans.Find("LzNum").gameObject.GetComponent<Image>());
                Transform jokerTrans = frontTrans.Find("Joker");
                _jokerTrans.Add(jokerTrans);
                _imgJokerBig.Add(jokerTrans.Find("JokerBig").gameObject.GetComponent<Image>());
                _imgJokerSmall.Add(jokerTrans.Find("JokerSmall").gameObject.GetComponent<Image>());
                _backTrans.Add(transform.Find(string.Format("card/KDPAnimation/Poker{0}/B", i)));
                Transform jokerLaiziTrans = frontTrans.Find("JokerLaizi");
                _jokerLaiziTrans.Add(jokerLaiziTrans);
                _jokerLaiziNum.Add(jokerLaiziTrans.Find("JokerNum").gameObject.GetComponent<Image>());
                _jokerLaiziColorS.Add(jokerLaiziTrans.Find("JokerColorS").gameObject.GetComponent<Image>());
                _jokerLaiziColorL.Add(jokerLaiziTrans.Find("JokerColorL").gameObject.GetComponent<Image>());
            }
            // This has to run after the loop, because UpdateCardBack walks _backTrans and would do
            // nothing on an empty list.
            UpdateCardBack();

            _kdpAniTrans = card.Find("KDPAnimation");
            _animation = _kdpAniTrans.GetComponent<Animator>();

            item = transform.Find("item");
            // The icon and the buy button both call BuyBaseCardItem, which decides between show
            // and buy from _baseCardItem.
            GameCommon.RegisterButtonClickEvent(item.Find("icon/img").GetComponent<Button>(), BuyBaseCardItem);
            itemCountBg = item.Find("icon/img/countBg");
            itemCount = itemCountBg.Find("count").GetComponent<Text>();
            btn = item.Find("btn");
            GameCommon.RegisterButtonClickEvent(btn.Find("buy").GetComponent<Button>(), BuyBaseCardItem);
            price = btn.Find("buy/price").GetComponent<Text>();

            // This registration is paired with OnRemoveListener in OnDestroy.
            OnAddListener();
        }

        void OnAddListener()
        {
            // Every time this event fires, the card backs are restyled again.
            EventCenter.Instance.Register(UIEventType.UIEVT_FEEDBACK_SEND_MEG, UpdateMyDecoration);
        }

        void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UIEVT_FEEDBACK_SEND_MEG, UpdateMyDecoration);
        }

        void UpdateMyDecoration()
        {
            UpdateCardBack();
        }

        public void UpdateCardBack()
        {
            // Backs without an Image component are skipped; the sprite choice itself is left to
            // TableManager.ChangeCardBg.
            for (int i = 0; i < _backTrans.Count; i++)
            {
                Image image = _backTrans[i].GetComponent<Image>();
                if (null != image) {
                    MonoSingleton<TableManager>.Instance.ChangeCardBg(image);
                }
            }
        }

        void OnDestroy()
        {
            UnregisterEvent();
            // Unregistering here stops EventCenter from calling UpdateMyDecoration on a destroyed
            // component.
            OnRemoveListener();
        }

        void RegisterEvent()
        {
        }

        void UnregisterEvent()
        {
        }

        void BuyBaseCardItem(Button btn) 
        {
            // During the guide, the tap only advances the guide and no request is sent.
            if (MonoSingleton<GuideManager>.Instance.isGuide)
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_MSGCONTINUE);
                return;
            }

            // The table and seat come from DLJingdianManager by default. Only the play-mode
            // strings tiandi_laizi and erdou switch them to the other managers, and any other mode
            // keeps the default.
            TableInfo tableInfo = MonoSingleton<DLJingdianManager>.Instance.tableInfo;
            //当前服务器也分配的seatId
            int seatId = MonoSingleton<DLJingdianManager>.Instance.mySeatId;
            if (QuickStartLogicCtrl.Instance.quickStartPlayMode == "tiandi_laizi")
            {
                tableInfo = MonoSingleton<TiandilaiziManager>.Instance.tableInfo;
                seatId = MonoSingleton<TiandilaiziManager>.Instance.mySeatId;
            }
            else if (QuickStartLogicCtrl.Instance.quickStartPlayMode == "erdou")
            {
                tableInfo = MonoSingleton<ErDouManager>.Instance.tableInfo;
                seatId = MonoSingleton<ErDouManager>.Instance.mySeatId;
            }

            BaseNetSendPackage package = null;
            // A positive owned count sends showBaseCard, which uses the item; zero or a negative
            // count sends buyBaseCardItem instead. Both requests carry the same room, table and
            // seat fields.
            if (_baseCardItem > 0)
            {
                package = QMessageTools.GetBaseSendPackage<TableCallShowBaseCardActionVo>("table_call", "showBaseCard");
                // The params object is created by GetBaseSendPackage for the requested type, so
                // the cast picks that instance and the fields are filled in place before sending.
                var value = package.@params as TableCallShowBaseCardActionVo;
                value.roomId = MonoSingleton<RoomMgr>.Instance.curRoomId;
                value.tableId = tableInfo.tableId;
                value.seatId = seatId;
            }
            else 
            {
                package = QMessageTools.GetBaseSendPackage<TableBuyBaseCardItemActionVo>("table", "buyBaseCardItem");
                var value = package.@params as TableBuyBaseCardItemActionVo;
                value.roomId = MonoSingleton<RoomMgr>.Instance.curRoomId;
                value.tableId = tableInfo.tableId;
                value.seatId = seatId;
            }
            // The method only sends the request and changes no local state; the panel stays as it
            // is until UpdateBaseCardShowItem runs again.
            QMsgService.Instance.SendMsg(package);
        }

        public void SetItemActive(bool _bool)
        {
            item.gameObject.SetActive(_bool);
        }

        //底牌背面展示出来
        public void BackBaseCardShow()
        {
            // With isDoubleDizhu equal to 1, slots 0–5 are reset; with any other value only slots
            // 0–2 are reset, and slots 3–5 keep whatever state they had.
            int times = MonoSingleton<DLJingdianManager>.Instance.isDoubleDizhu == 1? 6:3;//多几倍的底牌数量
            for (int i = 0; i < times; i++)
            {
                _backTrans[i].gameObject.SetActiveEx(true);
                _fontTrans[i].gameObject.SetActiveEx(false);
            }
            SetItemActive(true);
            // animReset returns the animator to its starting pose, so a later RunAction plays from
            // the beginning.
            _animation.Play("animReset");
        }

        public void BackBaseCardShow2()
        {
            int times = MonoSingleton<DLJingdianManager>.Instance.isDoubleDizhu == 1 ? 6 : 3;//多几倍的底牌数量
            for (int i = 0; i < times; i++)
            {
                // This sets each front's Image tint to opaque white. It needs an Image on every
                // front root of the slots used.
                _fontTrans[i].GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            }
        }

        public void RunAction()
        {
            // The same slot count as BackBaseCardShow is hidden, and the animation that matches
            // the layout is chosen: doubleLandlord_AnimQXK for six slots, AnimQXK for three.
            if (MonoSingleton<DLJingdianManager>.Instance.isDoubleDizhu == 1)
            {
                for (int i = 0; i < 6; i++)
                {
                    _backTrans[i].gameObject.SetActive(false);
                }
                _animation.Play("doubleLandlord_AnimQXK");
            }
            else
            {
                for (int i = 0; i < 3; i++)
                {
                    _backTrans[i].gameObject.SetActive(false);
                }
                _animation.Play("AnimQXK");
            }
        }

        public void UpdateBaseCardShowCard(List<int> basecardShow)//正面展示三张底牌
        {
            // The cards are sorted by CardCommon, and at most the first three fill slots 0–2.
            // Extra cards are ignored, and with fewer cards the remaining slots keep their
            // previous state.
            List<CardInfo> listCardInfo = CardCommon.GetCardListSorted(basecardShow);
            int times = 3;//默认三张牌

            for (int i = 0; i < times && i < listCardInfo.Count; i++)
            {
                _fontTrans[i].gameObject.SetActiveEx(true);
                SetCardInfoByServerNum(listCardInfo[i].ServerNum, i);
            }
            // The item panel is hidden once the fronts are shown.
            SetItemActive(false);
        }

        public void UpdateDoubleLandlordBaseCardShowCard(List<int> basecardShow)//夺宝奇兵模式在原经典2分专用底牌基础上加倍到6张翻倍底牌
        {
            List<CardInfo> listCardInfo = CardCommon.GetCardListSorted(basecardShow);
            // Slots 3–5 take sorted cards 0–2 through i-3, so the list needs at least three
            // entries. Slots 0–2 are left untouched.
            int times = 6;//默认三张牌 此处加倍6

            for (int i = 3; i < times; i++)
            {
                _fontTrans[i].gameObject.SetActiveEx(true);
                SetCardInfoByServerNum(listCardInfo[i-3].ServerNum, i);
            }
            SetItemActive(false);
        }

        #region public function
        /// <summary>
        /// The decoding scheme is chosen by the Go flag on DLJingdianManager, whichever table is
        /// active.
        /// </summary>
        public void SetCardInfoByServerNum(int serverNum,int index)
        {
            //if not normal card region
            if(MonoSingleton<DLJingdianManager>.Instance.isGoLaiziPlayMode)
            {
                SetCardInfoByServerNumGoLaizi(serverNum,index);
                return;
            }
            SetCardInfoByServerNumNormal(serverNum,index);
        }

        public void SetCardInfoByServerNumNormal(int serverNum,int index)
        {
            _serverNum = serverNum;
            // Layout visibility is set before any branch, so a joker card returns with only the
            // joker layout showing.
            var isJoker = GameCommon.IsJoker(serverNum);
            _normalTrans[index].SetTransActive(!isJoker);
            _jokerTrans[index].SetTransActive(isJoker);
            _jokerLaiziTrans[index].SetTransActive(false);

            //joker region
            if (isJoker)
            {

                // A server number of 52 shows the small joker image and 53 shows the big one; any
                // other joker value leaves both images as they were.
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

                return;
            }
            //normal
            if (GameCommon.IsWildCard(serverNum))
            {
                _normalTrans[index].SetTransActive(true);
                _jokerTrans[index].SetTransActive(false);
                //NumberPic Info
                _imgLzNum[index].transform.SetTransActive(false);
                // numInt is fixed at 9, so every wild card loads color_9.png into both suit
                // images, whatever its number.
                int numInt = 9;
                int realNum;
                // Two number ranges are decoded by subtraction. For example, a normal wild card of
                // 60 gives realNum 6 and loads lz_6.png; the other range subtracts 69 instead.
                if(GameCommon.IsNormalWildCard(serverNum))
                {
                    realNum = serverNum - 54;
                    // When the card's real number differs from dilz, a gray overlay of dilz is
                    // loaded and shown. When it matches, the overlay stays hidden from the step
                    // above.
                    if(realNum != MonoSingleton<TiandilaiziManager>.Instance.dilz)
                    {
                        string lz1 = string.Format(PATH_NORMAL_CARD_RES_WILD_GRAY_NUM,MonoSingleton<TiandilaiziManager>.Instance.dilz.ToString());
                        MonoSingleton<ResourceMgr>.Instance.LoadAsync(lz1, typeof(Sprite), delegate (Object obj)
                        {
                            _imgLzNum[index].sprite = obj as Sprite;
                            _imgLzNum[index].transform.SetTransActive(true);
                        }, true);
                    }
                }
                else
                {
                    realNum = serverNum - 69;
                    if(realNum != MonoSingleton<TiandilaiziManager>.Instance.tianlz)
                    {
                        string lz2 = string.Format(PATH_NORMAL_CARD_RES_WILD_GRAY_NUM,MonoSingleton<TiandilaiziManager>.Instance.tianlz.ToString());
                        MonoSingleton<ResourceMgr>.Instance.LoadAsync(lz2, typeof(Sprite), delegate (Object obj)
                        {
                            _imgLzNum[index].sprite = obj as Sprite;
                            _imgLzNum[index].transform.SetTransActive(true);
                        }, true);
                    }
                }
                // The card's own number always loads through the lz template, whether or not an
                // overlay was loaded.
                string numStr = string.Format(PATH_NORMAL_CARD_RES_WILD_NUM, realNum.ToString());
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(numStr, typeof(Sprite), delegate (Object obj)
                {
                    _imgNormalNum[index].sprite = obj as Sprite;
                }, true);
                //ColorPic
                string colorStrSmall = string.Format(PATH_NORMAL_CARD_RES_COLOR, numInt.ToString());
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(colorStrSmall, typeof(Sprite), delegate (Object obj)
                {
                    if (null != _imgNormalColors[index])
                    {
                        _imgNormalColors[index].sprite = obj as Sprite;
                    }

                    if (null != _imgNormalColorl[index])
                    {
                        _imgNormalColorl[index].sprite = obj as Sprite;
                    }
                });
                return;
            }

            // The server number splits into suit and rank: 27 gives colorInt 2 and numInt2 1,
            // which loads red_1.png and color_2.png. Suits 0 and 2 use red numbers, and other
            // suits use black ones.
            int colorInt = serverNum / 13;
            int numInt2 = serverNum % 13;
            _normalTrans[index].SetTransActive(true);
            _jokerTrans[index].SetTransActive(false);
            if (colorInt == 0 || 2 == colorInt)
            {
                string numStr = string.Format(PATH_NORMAL_CARD_RES_RED_NUM, numInt2.ToString());
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(numStr, typeof(Sprite), delegate (Object obj)
                {
                    // The callback runs after loading finishes, so the image is null-checked at
                    // that point rather than when the request is made.
                    if (null != _imgNormalNum[index])
                    {
                        _imgNormalNum[index].sprite = obj as Sprite;
                    }
                });
            }
            else
            {
                string numStr = string.Format(PATH_NORMAL_CARD_RES_BLACK_NUM, numInt2.ToString());
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(numStr, typeof(Sprite), delegate (Object obj)
                {
                    if (null != _imgNormalNum[index])
                    {
                        _imgNormalNum[index].sprite = obj as Sprite;
                    }
                });
            }

            // The same suit sprite is assigned to both the small and the large suit image.
            string colorStr = string.Format(PATH_NORMAL_CARD_RES_COLOR, colorInt.ToString());
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(colorStr, typeof(Sprite), delegate (Object obj)
            {
                if (null != _imgNormalColors[index])
                {
                    _imgNormalColors[index].sprite = obj as Sprite;
                }

                if (null != _imgNormalColorl[index])
                {
                    _imgNormalColorl[index].sprite = obj as Sprite;
                }
            });

        }

        /// <summary>
        /// Go decoding tries three checks in order: ordinary card, wild card, then little or big
        /// joker wild card. A number that matches none of them leaves the slot unchanged.
        /// </summary>
        public void SetCardInfoByServerNumGoLaizi(int serverNum,int index)
        {
            _serverNum = serverNum;
            // Ordinary cards use the same /13 and %13 split and the same red/black choice as
            // normal mode, but also hide the JokerLaizi layout.
            if(GameCommon.IsOrdinaryCardGo(serverNum))
            {
                //normal牌
                int colorInt = serverNum / 13;
                int numInt = serverNum % 13;
                _normalTrans[index].SetTransActive(true);
                _jokerTrans[index].SetTransActive(false);
                _jokerLaiziTrans[index].SetTransActive(false);
                if (colorInt == 0 || 2 == colorInt)
                {
                    string numStr = string.Format(PATH_NORMAL_CARD_RES_RED_NUM, numInt.ToString());
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(numStr, typeof(Sprite), delegate (Object obj)
                    {
                        // Unity's overloaded equality makes a destroyed component compare equal to
                        // null, so a load that finishes after destruction is ignored.
                        if (null == this)
                        {
                            return;
                        }
                        // The sprite is assigned only when it differs from the current one, so a
                        // repeated load of the same card leaves the Image as is.
                        if(_imgNormalNum[index].sprite != obj as Sprite)
                        {
                            _imgNormalNum[index].sprite = obj as Sprite;
                        }
                    },true);
                }
                else
                {
                    string numStr = string.Format(PATH_NORMAL_CARD_RES_BLACK_NUM, numInt.ToString());
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(numStr, typeof(Sprite), delegate (Object obj)
                    {
                        if (null == this)
                        {
                            return;
                        }
                        if(_imgNormalNum[index].sprite != obj as Sprite)
                        {
                            _imgNormalNum[index].sprite = obj as Sprite;
                        }
                    },true);
                }

                string colorStr = string.Format(PATH_NORMAL_CARD_RES_COLOR, colorInt.ToString());
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(colorStr, typeof(Sprite), delegate (Object obj)
                {
                    if (null == this)
                    {
                        return;
                    }
                    if(_imgNormalColors[index].sprite != obj as Sprite)
                    {
                        _imgNormalColors[index].sprite = obj as Sprite;
                    }
                    if(_imgNormalColorl[index].sprite != obj as Sprite)
                    {
                        _imgNormalColorl[index].sprite = obj as Sprite;
                    }
                },true);
                return;
            }

            //wildCard 赖子牌
            if(GameCommon.Is2WildCardGo(serverNum))
            {
                _normalTrans[index].SetTransActive(true);
                _jokerTrans[index].SetTransActive(false);
                _jokerLaiziTrans[index].SetTransActive(false);
                int numInt = 9;
                int realNum;
                // Here the real number comes from GameCommon.WildCard2RealNumGo, not from a fixed
                // subtraction as in normal mode.
                realNum = GameCommon.WildCard2RealNumGo(serverNum);
                string numStrSmall = string.Format(PATH_NORMAL_CARD_RES_WILD_NUM, realNum.ToString());
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(numStrSmall, typeof(Sprite), delegate (Object obj)
                {
                    if(_imgNormalNum[index].sprite != obj as Sprite)
                    {

                        _imgNormalNum[index].sprite = obj as Sprite;
                    }
                },true);
                string colorStrSmall = string.Format(PATH_NORMAL_CARD_RES_COLOR, numInt.ToString());
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(colorStrSmall, typeof(Sprite), delegate (Object obj)
                {
                    if(_imgNormalColors[index].sprite != obj as Sprite)
                    {
                        _imgNormalColors[index].sprite = obj as Sprite;
                    }
                },true);
                // Unlike normal mode, the large suit image loads the color_9_big.png variant,
                // while the small one loads color_9.png.
                string colorStrBig = string.Format(PATH_NORMAL_CARD_RES_COLOR, string.Format("{0}_big", numInt));
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(colorStrBig, typeof(Sprite), delegate (Object obj)
                {
                    if(_imgNormalColorl[index].sprite != obj as Sprite)
                    {
                        _imgNormalColorl[index].sprite = obj as Sprite;
                    }
                },true);
                return;
            }

            // Joker wild cards switch to the JokerLaizi layout and hide both the normal and the
            // plain joker layouts.
            if(GameCommon.IsLittleWangWildCardGo(serverNum) || GameCommon.IsBigWangWildCardGo(serverNum))
            {
                _normalTrans[index].SetTransActive(false);
                _jokerTrans[index].SetTransActive(false);
                _jokerLaiziTrans[index].SetTransActive(true);
                int numInt = 9;
                int realNum;
                realNum = GameCommon.WildCard2RealNumGo(serverNum);
                string numStrSmall = string.Format(PATH_NORMAL_CARD_RES_WILD_NUM, realNum.ToString());
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(numStrSmall, typeof(Sprite), delegate (Object obj)
                {
                    if(_jokerLaiziNum[index].sprite != obj as Sprite)
                    {
                        _jokerLaiziNum[index].sprite = obj as Sprite;
                    }
                },true);
                string colorStrSmall = string.Format(PATH_NORMAL_CARD_RES_COLOR, numInt.ToString());
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(colorStrSmall, typeof(Sprite), delegate (Object obj)
                {
                    if(_jokerLaiziColorS[index].sprite != obj as Sprite)
                    {
                        _jokerLaiziColorS[index].sprite = obj as Sprite;
                    }
                },true);
                // The large image uses the joker single template with the real number; for
                // example, realNum 3 loads joker_3_single.png.
                string colorStrBig = string.Format(PATH_NORMAL_CARD_SINGLE_LITTLE_JOKER, realNum.ToString());
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(colorStrBig, typeof(Sprite), delegate (Object obj)
                {
                    if(_jokerLaiziColorL[index].sprite != obj as Sprite)
                    {
                        _jokerLaiziColorL[index].sprite = obj as Sprite;
                    }
                },true);
                return;
            }
        }

        /// <summary>
        /// This stores the owned count that BuyBaseCardItem reads and switches the item panel
        /// between count display and price display.
        /// </summary>
        public void UpdateBaseCardShowItem(int baseCardItem)
        {
            _baseCardItem = baseCardItem;
            if(_baseCardItem > 0)
            {
                // A positive count shows the count with a unit suffix and hides the buy button.
                itemCount.text = _baseCardItem.ToString() + "局";
                btn.gameObject.SetActive(false);
                itemCountBg.gameObject.SetActive(true);
            }
            else
            {
                TableInfo tableInfo = null;
                // The price source is chosen by which table window is active, unlike
                // BuyBaseCardItem, which uses the play-mode string. With none of these windows
                // active, tableInfo stays null and the price shows 0.
                if(MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD_DoubleLandlord>())
                {
                    tableInfo = MonoSingleton<DLJingdianManager>.Instance.tableInfo;
                }
                else if(MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableTDLZ>())
                {
                    tableInfo =  MonoSingleton<TiandilaiziManager>.Instance.tableInfo;
                }
                else if(MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableErdou>())
                {
                    tableInfo =  MonoSingleton<ErDouManager>.Instance.tableInfo;
                }

                int baseCardItemDiamondPrice = tableInfo != null? tableInfo.baseCardItemDiamondPrice : 0;
                price.text = baseCardItemDiamondPrice.ToString();
                itemCountBg.gameObject.SetActive(false);
                btn.gameObject.SetActive(true);
            }
            // The item panel is made visible in both branches.
            SetItemActive(true);
        }
        #endregion

        #region private_data
        /// <summary>
        /// This holds only the most recent server number passed to either Set method; each call
        /// overwrites it.
        /// </summary>
        private int _serverNum;
        #endregion
    }
}
