/*
 * Drives the three-card display of the table's bottom cards and the item that reveals them. Awake
 * caches, for each of three poker nodes under card/KDPAnimation, a back image and a front node
 * with normal, joker and wild-joker sub-layouts. The SetCardInfoByServerNum methods pick one
 * sub-layout per server card value and fill its images by loading sprites asynchronously from
 * paths built from the format constants. UpdateBaseCardShowItem stores the item count and diamond
 * price that BuyBaseCardItem later reads to decide between using an owned item and buying one.
 * Enabling and theme events re-skin the backs and joker faces, and BackBaseCardShow, RunAction and
 * UpdateBaseCardShowCard switch between face-down and face-up states.
 */
using System.Collections.Generic;
using DDZ.Table;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIBaseCardShow : MonoBehaviour
    {
        public UIBaseCardShow()
        {
        }

        /// <summary>
        /// Root folder for card sprites. Each format constant below adds a file name whose {0} is
        /// filled through string.Format, so red_{0} with faceValue 5 loads ".../red_5.png".
        /// </summary>
        private const string PATH_NORMAL_CARD = "UI/Atlas/table_base/card/";
        private const string PATH_NORMAL_CARD_RES_RED_NUM = PATH_NORMAL_CARD + "red_{0}.png";

        private const string PATH_NORMAL_CARD_RES_BLACK_NUM = PATH_NORMAL_CARD + "black_{0}.png";
        private const string PATH_NORMAL_CARD_RES_COLOR = PATH_NORMAL_CARD + "color_{0}.png";
        /// <summary>
        /// The lz_ and lz_gray_ sprites are used only for wild cards. lz_ shows the card's own face
        /// value, while lz_gray_ is filled with the current dilz or tianlz value from
        /// TiandilaiziManager and goes into the LzNum image.
        /// </summary>
        private const string PATH_NORMAL_CARD_RES_WILD_NUM = PATH_NORMAL_CARD + "lz_{0}.png";
        private const string PATH_NORMAL_CARD_RES_WILD_GRAY_NUM = PATH_NORMAL_CARD + "lz_gray_{0}.png";
        /// <summary>
        /// Filled with the face value from WildCard2RealNumGo and drawn into the large JokerLaizi
        /// image.
        /// </summary>
        private const string PATH_NORMAL_CARD_SINGLE_LITTLE_JOKER = PATH_NORMAL_CARD + "joker_{0}_single.png";

        private Transform card;
        private int _serverNum;

        // 普通牌
        private List<Transform> _normalTrans = null;// transform<normal>
        /// <summary>
        /// All of these lists are filled in the same loop in Awake, so entry i in each belongs to
        /// poker node i (0 to 2), and every method indexes them by that same card slot.
        /// </summary>
        private List<Transform> _fontTrans = null;// transform<font>
        private List<Image> _imgNormalNum = null;// image<normal/num>
        private List<Image> _imgNormalColors = null;// image<normal/colors>
        private List<Image> _imgNormalColorl = null;// image<normal/colorl>
        private List<Image> _imgLzNum = null;// image<normal/lznum>

        private List<Transform> _jokerTrans = null;// transform<joker>
        private List<Image> _imgJokerBig = null;// image <jokerbig>
        private List<Image> _imgJokerSmall;// image<jokersmall>

        private List<Transform> _backTrans;

        /// <summary>
        /// Animator on card/KDPAnimation. BackBaseCardShow and RunAction drive it by state name.
        /// </summary>
        private Animator _animation;

        // 春天模式
        private List<Transform> _jokerLaiziTrans;// transform<joker>
        private List<Image> _jokerLaiziNum;// image <jokerbig>
        private List<Image> _jokerLaiziColorS;// image<jokerlaizi/small>
        private List<Image> _jokerLaiziColorL;// image<jokerlaizi/large>

        // 发牌器
        private Transform item;
        private Transform itemCountBg;
        private Text itemCount;
        private Transform btn;
        private Text price;

        /// <summary>
        /// Remaining uses of the reveal item. Only UpdateBaseCardShowItem sets it, and
        /// BuyBaseCardItem reads it to choose between spending an item and buying one.
        /// </summary>
        private int _baseCardItem = 0;
        /// <summary>
        /// Price shown on the buy button. It is recalculated only when the item count is not
        /// positive, so between such updates it keeps its last value, starting at 0.
        /// </summary>
        private int baseCardItemDiamondPrice = 0;


        /// <summary>
        /// Unity runs Awake before the first OnEnable, so the lists are filled when OnEnable calls
        /// UpdateCardBack. Each child lookup expects its node to exist; a missing name makes Find
        /// return null, and the chained Find or GetComponent then throws.
        /// </summary>
        private void Awake()
        {
            card = transform.Find("card");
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
            for (int i = 1; i <= 3; i++)
            {
                // The local named transform is the front node F of poker i and shadows the
                // component's own transform in the loop body. The Normal, Joker and JokerLaizi
                // lookups are therefore relative to F, while the back node B is found from
                // this.transform.
                Transform transform = this.transform.Find(string.Format("card/KDPAnimation/Poker{0}/F", i));
                this._fontTrans.Add(transform);

                #region 普通牌
                Transform tNormal = transform.Find("Normal");
                _normalTrans.Add(tNormal);
                _imgNormalNum.Add(tNormal.Find("CardNum").gameObject.GetComponent<Image>());
                _imgNormalColors.Add(tNormal.Find("ColorS").gameObject.GetComponent<Image>());
                _imgNormalColorl.Add(tNormal.Find("ColorL").gameObject.GetComponent<Image>());
                _imgLzNum.Add(tNormal.Find("LzNum").gameObject.GetComponent<Image>());

                Transform tJoker = transform.Find("Joker");
                _jokerTrans.Add(tJoker);
                _imgJokerBig.Add(tJoker.Find("JokerBig").gameObject.GetComponent<Image>());
                _imgJokerSmall.Add(tJoker.Find("JokerSmall").gameObject.GetComponent<Image>());

                Transform backTrans = this.transform.Find(string.Format("card/KDPAnimation/Poker{0}/B", i));
                this._backTrans.Add(backTrans);
                #endregion

                #region 春天
                // Every poker front must also contain a JokerLaizi node with JokerNum, JokerColorS
                // and JokerColorL images, even though only the GoLaizi path ever shows it.
                Transform jl = transform.Find("JokerLaizi");
                _jokerLaiziTrans.Add(jl);
                _jokerLaiziNum.Add(jl.Find("JokerNum").gameObject.GetComponent<Image>());
                _jokerLaiziColorS.Add(jl.Find("JokerColorS").gameObject.GetComponent<Image>());
                _jokerLaiziColorL.Add(jl.Find("JokerColorL").gameObject.GetComponent<Image>());
                #endregion
            }

            // Applies the current back and joker sprites as soon as the images are cached. It runs
            // before _animation is assigned, which UpdateCardBack does not use.
            UpdateCardBack();
            _animation = card.Find("KDPAnimation").GetComponent<Animator>();

            item = transform.Find("item");
            // Both the item icon and the buy button route to BuyBaseCardItem, so either tap uses
            // an owned item or buys one, depending on _baseCardItem.
            GameCommon.RegisterButtonClickEvent(item.Find("icon/img").GetComponent<Button>(), BuyBaseCardItem, true, true);
            itemCountBg = item.Find("icon/img/countBg");
            itemCount = itemCountBg.Find("count").GetComponent<Text>();
            btn = item.Find("btn");
            GameCommon.RegisterButtonClickEvent(btn.Find("buy").GetComponent<Button>(), BuyBaseCardItem, true, true);
            price = btn.Find("buy/price").GetComponent<Text>();
        }

        /// <summary>
        /// Handler for event 4206. It only forwards to UpdateCardBack, so the same refresh runs as
        /// for a theme change.
        /// </summary>
        private void UpdateMyDecoration()
        {
            UpdateCardBack();
        }

        /// <summary>
        /// 更换牌底
        /// </summary>
        public void UpdateCardBack()
        {
            // While a UITableMatchJD window is active, the backs and joker faces are left
            // unchanged.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableMatchJD>())
            {
                return;
            }

            for (int i = 0; i < _backTrans.Count; ++i)
            {
                var image = _backTrans[i].GetComponent<Image>();
                if (image != null)
                {
                    // TableManager.ChangeCardBg is called with true for every back that has an
                    // Image component; backs without one are skipped.
                    MonoSingleton<TableManager>.Instance.ChangeCardBg(image, true);
                }
            }

            //大王
            for (int i = 0; i < _imgJokerBig.Count; i++)
            {
                var imgJB = _imgJokerBig[i];
                // ThemeMgr resolves joker_53 under table_base/card/ to a themed path, so the big
                // joker follows the current table theme. The load is asynchronous, and a null
                // result keeps the previous sprite.
                string resPath = Singleton<ThemeMgr>.Instance.GetImgPathForUI("joker_53", "table_base/card/");
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(resPath, typeof(Sprite), (obj) =>
                {
                    if (obj == null) return;
                    imgJB.sprite = obj as Sprite;
                });
            }

            //小王
            for (int i = 0; i < _imgJokerSmall.Count; i++)
            {
                // Each loop copies the list element into a local before loading. The callback then
                // writes to its own image and does not depend on the shared loop variable, which
                // has moved on by the time the load completes.
                var imgJS = _imgJokerSmall[i];
                string resPath = Singleton<ThemeMgr>.Instance.GetImgPathForUI("joker_52", "table_base/card/");
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(resPath, typeof(Sprite), (obj) =>
                {
                    if (obj == null) return;
                    imgJS.sprite = obj as Sprite;

                });
            }
        }

        /// <summary>
        /// Registration happens on every enable and is undone in OnDisable, so the handlers fire
        /// only while the component is enabled. Refreshing here also picks up a theme change made
        /// while it was disabled.
        /// </summary>
        private void OnEnable()
        {
            RegisterEvent();

            UpdateCardBack();
        }

        private void OnDisable()
        {
            UnregisterEvent();
        }

        private void OnDestroy()
        {
        }

        #region 事件
        /// <summary>
        /// Must stay paired handler for handler with UnregisterEvent. A mismatch would leave a
        /// stale or duplicate subscription on EventCenter.
        /// </summary>
        private void RegisterEvent()
        {
            EventCenter.Instance.Register(UIEventType.UI_CHANGE_TABLE_THEME, UpdateCardBack);

            EventCenter.Instance.Register(4206, UpdateMyDecoration);
        }

        private void UnregisterEvent()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_CHANGE_TABLE_THEME, UpdateCardBack);

            EventCenter.Instance.Unregister(4206, UpdateMyDecoration);
        }
        #endregion

        #region ugui回调

        //购买发牌器
        private void BuyBaseCardItem(Button btn)
        {
            // While the guide window is open, a tap only advances the guide and sends no table
            // message.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideUITableWuWangZha>())
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_MSGCONTINUE);
                return;
            }
            // Table and seat default to JingdianManager. The play-mode string from
            // QuickStartLogicCtrl overrides them for the three listed modes, and an active
            // fans-match window overrides them again. For example, mode "erdou" with
            // UITableJD_FansMatch open ends with FansMatchJDManager's table and seat.
            TableInfo tableInfo = MonoSingleton<JingdianManager>.Instance.tableInfo;
            int mySeatId = MonoSingleton<JingdianManager>.Instance.mySeatId;
            if (QuickStartLogicCtrl.Instance.quickStartPlayMode == "tiandi_laizi")
            {
                tableInfo = MonoSingleton<TiandilaiziManager>.Instance.tableInfo;
                mySeatId = MonoSingleton<TiandilaiziManager>.Instance.mySeatId;
            }
            else if (QuickStartLogicCtrl.Instance.quickStartPlayMode == "erdou")
            {
                tableInfo = MonoSingleton<ErDouManager>.Instance.tableInfo;
                mySeatId = MonoSingleton<ErDouManager>.Instance.mySeatId;
            }
            else if (QuickStartLogicCtrl.Instance.quickStartPlayMode == "combo_bomb_joker")
            {
                tableInfo = MonoSingleton<WuWangZhaManager>.Instance.tableInfo;
                mySeatId = MonoSingleton<WuWangZhaManager>.Instance.mySeatId;
            }

            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD_FansMatch>())
            {
                tableInfo = MonoSingleton<FansMatchJDManager>.Instance.tableInfo;
                mySeatId = MonoSingleton<FansMatchJDManager>.Instance.mySeatId;
                // The diamond balance is compared with the price last set by
                // UpdateBaseCardShowItem. The check applies only in the two fans-match windows and
                // returns before any message is built.
                if (UserData.Instance.diamond < baseCardItemDiamondPrice)
                {
                    GameCommon.ShowTips("钻石不足");
                    return;
                }
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD_FansMatch310>())
            {
                tableInfo = MonoSingleton<FansMatchJDManager310>.Instance.tableInfo;
                mySeatId = MonoSingleton<FansMatchJDManager310>.Instance.mySeatId;
                if (UserData.Instance.diamond < baseCardItemDiamondPrice)
                {
                    GameCommon.ShowTips("钻石不足");
                    return;
                }
            }
            BaseNetSendPackage package = null;
            // With items left, the request asks the server to show the bottom cards (table_call /
            // showBaseCard); with none, it asks to buy the item (table / buyBaseCardItem). Both
            // requests carry the current room id, table id and seat id.
            if (_baseCardItem > 0)
            {
                package = QMessageTools.GetBaseSendPackage<TableCallShowBaseCardActionVo>("table_call", "showBaseCard");
                TableCallShowBaseCardActionVo param = package.@params as TableCallShowBaseCardActionVo;
                param.roomId = MonoSingleton<RoomMgr>.Instance.curRoomId;
                param.tableId = tableInfo.tableId;
                param.seatId = mySeatId;
            }
            else
            {
                package = QMessageTools.GetBaseSendPackage<TableBuyBaseCardItemActionVo>("table", "buyBaseCardItem");

                TableBuyBaseCardItemActionVo param = package.@params as TableBuyBaseCardItemActionVo;
                param.roomId = MonoSingleton<RoomMgr>.Instance.curRoomId;
                param.tableId = tableInfo.tableId;
                param.seatId = mySeatId;
            }
            // Only sends the request. This method does not change the display itself.
            QMsgService.Instance.SendMsg(package);
        }
        #endregion

        /// <summary>
        /// 设置发牌器显示
        /// </summary>
        public void SetItemActive(bool _bool)
        {
            // Shows or hides the whole item block, with its icon, count and buy button together.
            this.item.gameObject.SetActive(_bool);
        }

        /// <summary>
        /// 恢复活动
        /// </summary>
        public void BackBaseCardShow()
        {
            // 牌底全部显示
            for (int i = 0; i < 3; i++)
            {
                // Face-down reset: every back is shown and every front hidden. The fixed count 3
                // matches the three poker nodes cached in Awake.
                GameObjectEx.SetActiveEx(_backTrans[i].gameObject, true);
                GameObjectEx.SetActiveEx(this._fontTrans[i].gameObject, false);
            }

            SetItemActive(true);

            // "animReset" is a state name on the KDPAnimation Animator, and Play switches straight
            // to it.
            _animation.Play("animReset");
        }

        /// <summary>
        /// 发牌动画
        /// </summary>
        public void RunAction()
        {
            // 牌底消失
            for (int i = 0; i < 3; i++)
            {
                // Only the backs are hidden before "AnimQXK" starts. The fronts keep whatever
                // state earlier calls left them in.
                this._backTrans[i].gameObject.SetActive(false);
            }

            _animation.Play("AnimQXK");
        }

        public void UpdateBaseCardShowCard(List<int> basecardShow)
        {
            // Sorts the server values into CardInfo order, then fills at most three slots. With
            // fewer than three cards, the remaining fronts keep their earlier visibility and
            // faces. With more, only the first three sorted cards are shown; for example, five
            // values fill slots 0 to 2.
            List<CardInfo> infos = CardCommon.GetCardListSorted(basecardShow, false);
            for (int i = 0; i < 3 && i < infos.Count; i++)
            {
                GameObjectEx.SetActiveEx(this._fontTrans[i].gameObject, true);
                SetCardInfoByServerNum(infos[i].ServerNum, i);
            }
            // Hides the item once the bottom cards are face up.
            SetItemActive(false);
        }

        /// <summary>
        /// 根据服务器牌值设置出牌
        /// </summary>
        /// <param name="serverNum">服务器发送过来的AssetNum</param>
        /// <param name="index"></param>
        public void SetCardInfoByServerNum(int serverNum, int index)
        {
            //春天模式
            if (MonoSingleton<JingdianManager>.Instance.isGoLaiziPlayMode)
            {
                // The mode flag is always read from JingdianManager, whichever table window is
                // active.
                SetCardInfoByServerNumGoLaizi(serverNum, index);
                return;
            }

            SetCardInfoByServerNumNormal(serverNum, index);
        }

        /// <summary>
        /// 根据服务器牌值设置出牌 普通模式
        /// </summary>
        /// <param name="serverNum"></param>
        /// <param name="index"></param>
        public void SetCardInfoByServerNumNormal(int serverNum, int index)
        {
            // Records the value last drawn by this component. Each call overwrites it, whatever
            // the slot index.
            _serverNum = serverNum;

            bool isJoker = GameCommon.IsJoker(serverNum);
            // The normal and joker layouts are toggled as opposites. The wild-joker layout, used
            // only by the GoLaizi path, is always hidden here.
            UnityExtension.SetTransActive(_normalTrans[index], !isJoker);
            UnityExtension.SetTransActive(_jokerTrans[index], isJoker);
            UnityExtension.SetTransActive(_jokerLaiziTrans[index], false);

            if (isJoker)
            {
                //大小王
                if (serverNum == 52)
                {
                    // serverNum 52 shows the JokerSmall image and 53 shows JokerBig; any other
                    // joker value leaves both unchanged. The sprites in these images come from
                    // UpdateCardBack, not from this method.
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
            else
            {
                //财神&玩家手牌
                if (GameCommon.IsWildCard(serverNum))
                {
                    // Wild cards reuse the normal layout. LzNum is hidden first and shown again
                    // only by the gray-number callback below, so it stays hidden when the card's
                    // face value equals the current wild value.
                    UnityExtension.SetTransActive(_normalTrans[index], true);
                    UnityExtension.SetTransActive(_jokerTrans[index], false);
                    //财神花色隐藏
                    UnityExtension.SetTransActive(_imgLzNum[index].transform, false);

                    int color = 9;// 财神花色
                    int num;
                    if (GameCommon.IsNormalWildCard(serverNum))
                    {
                        // Normal wild cards subtract 54 to get num and compare it with dilz; the
                        // others subtract 69 and compare with tianlz. If num equals that wild
                        // value, no gray load starts.
                        num = serverNum - 54;// 该牌面值

                        if (num != MonoSingleton<TiandilaiziManager>.Instance.dilz)
                        {
                            // The gray image shows the current dilz number, not the card's own
                            // num.
                            string tiandispath = string.Format(PATH_NORMAL_CARD_RES_WILD_GRAY_NUM, MonoSingleton<TiandilaiziManager>.Instance.dilz.ToString());
                            MonoSingleton<ResourceMgr>.Instance.LoadAsync(tiandispath, typeof(Sprite), (obj) =>
                            {
                                _imgLzNum[index].sprite = obj as Sprite;
                                UnityExtension.SetTransActive(_imgLzNum[index].transform, true);
                            }, true);
                        }
                    }
                    else
                    {
                        num = serverNum - 69;// 该牌面值

                        if (num != MonoSingleton<TiandilaiziManager>.Instance.tianlz)
                        {
                            string tiandispath = string.Format(PATH_NORMAL_CARD_RES_WILD_GRAY_NUM, MonoSingleton<TiandilaiziManager>.Instance.tianlz.ToString());
                            MonoSingleton<ResourceMgr>.Instance.LoadAsync(tiandispath, typeof(Sprite), (obj) =>
                            {
                                _imgLzNum[index].sprite = obj as Sprite;
                                UnityExtension.SetTransActive(_imgLzNum[index].transform, true);
                            }, true);
                        }
                    }

                    // The rank image uses lz_{num}, and both suit images get color_9, which the
                    // constant above marks as the wild suit.
                    string resPathNum = string.Format(PATH_NORMAL_CARD_RES_WILD_NUM, num.ToString());// 牌面值首张图片路径
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(resPathNum, typeof(Sprite), (obj) =>
                    {
                        _imgNormalNum[index].sprite = obj as Sprite;
                    }, true);

                    string resPathColor = string.Format(PATH_NORMAL_CARD_RES_COLOR, color.ToString());// 牌面花色小
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(resPathColor, typeof(Sprite), (obj) =>
                    {
                        if (_imgNormalColors[index] != null)
                        {
                            _imgNormalColors[index].sprite = obj as Sprite;
                        }

                        if (_imgNormalColorl[index] != null)
                        {
                            _imgNormalColorl[index].sprite = obj as Sprite;
                        }
                    });
                    return;
                }
                else
                {
                    // Plain cards encode suit and rank as serverNum = color * 13 + faceValue, so
                    // serverNum 28 gives color 2 and faceValue 2. Colors 0 and 2 take the red rank
                    // sprite and the others take the black one.
                    int color = serverNum / 13;// 花色
                    int faceValue = serverNum % 13; // 该牌面值

                    UnityExtension.SetTransActive(_normalTrans[index], true);
                    UnityExtension.SetTransActive(_jokerTrans[index], false);
                    if (color == 0 || 2 == color)
                    {
                        string resPathNum = string.Format(PATH_NORMAL_CARD_RES_RED_NUM, faceValue.ToString());// 牌面值首张图片路径
                        MonoSingleton<ResourceMgr>.Instance.LoadAsync(resPathNum, typeof(Sprite), (obj) =>
                        {
                            if (_imgNormalNum[index] != null)
                            {
                                _imgNormalNum[index].sprite = obj as Sprite;
                            }
                        });
                    }
                    else
                    {
                        string resPathNum = string.Format(PATH_NORMAL_CARD_RES_BLACK_NUM, faceValue.ToString());// 牌面值首张图片路径
                        MonoSingleton<ResourceMgr>.Instance.LoadAsync(resPathNum, typeof(Sprite), (obj) =>
                        {
                            if (_imgNormalNum[index] != null)
                            {
                                _imgNormalNum[index].sprite = obj as Sprite;
                            }
                        });
                    }

                    // In this branch the small and large suit images receive the same
                    // color_{color} sprite.
                    string resPathColor = string.Format(PATH_NORMAL_CARD_RES_COLOR, color.ToString());// 牌面花色小
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(resPathColor, typeof(Sprite), (obj) =>
                    {
                        if (_imgNormalColors[index] != null)
                        {
                            _imgNormalColors[index].sprite = obj as Sprite;
                        }

                        if (_imgNormalColorl[index] != null)
                        {
                            _imgNormalColorl[index].sprite = obj as Sprite;
                        }
                    });
                }
            }
        }

        /// <summary>
        /// 根据服务器牌值设置出牌 春天模式
        /// </summary>
        /// <param name="serverNum"></param>
        /// <param name="index"></param>
        public void SetCardInfoByServerNumGoLaizi(int serverNum, int index)
        {
            // Three cases are tried in order: ordinary card, 2-wild card, then little or big joker
            // wild card. A value matching none of them updates only _serverNum and leaves every
            // layout as it was.
            _serverNum = serverNum;

            if (GameCommon.IsOrdinaryCardGo(serverNum))
            {
                //普通牌
                int color = serverNum / 13;// 花色
                // Ordinary cards use the same color * 13 + faceValue split and red/black rule as
                // the normal path, and they also hide the wild-joker layout.
                int faceValue = serverNum % 13; // 该牌面值

                UnityExtension.SetTransActive(_normalTrans[index], true);
                UnityExtension.SetTransActive(_jokerTrans[index], false);
                UnityExtension.SetTransActive(_jokerLaiziTrans[index], false);
                if (color == 0 || 2 == color)
                {
                    string resPathNum = string.Format(PATH_NORMAL_CARD_RES_RED_NUM, faceValue.ToString());// 牌面值首张图片路径
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(resPathNum, typeof(Sprite), (obj) =>
                    {
                        // this == null uses Unity's overloaded comparison, which is true once the
                        // component is destroyed, so a load that completes after destruction does
                        // nothing. The sprite comparison skips assigning a sprite the image
                        // already has.
                        if (this == null) return;
                        if (_imgNormalNum[index].sprite != (obj as Sprite))
                        {
                            _imgNormalNum[index].sprite = obj as Sprite;
                        }
                    }, true);
                }
                else
                {
                    string resPathNum = string.Format(PATH_NORMAL_CARD_RES_BLACK_NUM, faceValue.ToString());// 牌面值首张图片路径
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(resPathNum, typeof(Sprite), (obj) =>
                    {
                        if (this == null) return;
                        if (_imgNormalNum[index].sprite != (obj as Sprite))
                        {
                            _imgNormalNum[index].sprite = obj as Sprite;
                        }
                    }, true);
                }

                string resPathColor = string.Format(PATH_NORMAL_CARD_RES_COLOR, color.ToString());// 牌面花色小
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(resPathColor, typeof(Sprite), (obj) =>
                {
                    if (this == null) return;
                    if (_imgNormalColors[index].sprite != (obj as Sprite))
                    {
                        _imgNormalColors[index].sprite = obj as Sprite;
                    }

                    if (_imgNormalColorl[index].sprite != (obj as Sprite))
                    {
                        _imgNormalColorl[index].sprite = obj as Sprite;
                    }
                }, true);
            }
            else if (GameCommon.Is2WildCardGo(serverNum))
            {
                // 2财神
                UnityExtension.SetTransActive(_normalTrans[index], true);
                UnityExtension.SetTransActive(_jokerTrans[index], false);
                UnityExtension.SetTransActive(_jokerLaiziTrans[index], false);
                //普通牌
                int color = 9;// 花色
                // WildCard2RealNumGo supplies the number for the lz_ rank image. Unlike ordinary
                // cards, the small suit gets color_9 and the large suit gets color_9_big.
                int faceValue = GameCommon.WildCard2RealNumGo(serverNum); // 该牌面值

                string resPathNum = string.Format(PATH_NORMAL_CARD_RES_WILD_NUM, faceValue.ToString());// 牌面值首张图片路径
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(resPathNum, typeof(Sprite), (obj) =>
                {
                    if (_imgNormalNum[index].sprite != (obj as Sprite))
                    {
                        _imgNormalNum[index].sprite = obj as Sprite;
                    }
                }, true);

                string resPathColor = string.Format(PATH_NORMAL_CARD_RES_COLOR, color.ToString());// 牌面花色小
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(resPathColor, typeof(Sprite), (obj) =>
                {
                    if (_imgNormalColors[index].sprite != (obj as Sprite))
                    {
                        _imgNormalColors[index].sprite = obj as Sprite;
                    }
                }, true);

                string resPathColorl = string.Format(PATH_NORMAL_CARD_RES_COLOR, color.ToString() + "_big");// 牌面花色大
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(resPathColorl, typeof(Sprite), (obj) =>
                {
                    if (_imgNormalColorl[index].sprite != (obj as Sprite))
                    {
                        _imgNormalColorl[index].sprite = obj as Sprite;
                    }
                }, true);
            }
            else if (GameCommon.IsLittleWangWildCardGo(serverNum) || GameCommon.IsBigWangWildCardGo(serverNum))
            {
                //2王财神
                UnityExtension.SetTransActive(_normalTrans[index], false);
                // Joker wild cards hide the normal and joker layouts and draw into JokerLaizi: the
                // rank from lz_, the small suit color_9, and the large image
                // joker_{faceValue}_single.
                UnityExtension.SetTransActive(_jokerTrans[index], false);
                UnityExtension.SetTransActive(_jokerLaiziTrans[index], true);

                //普通牌
                int color = 9;// 花色
                int faceValue = GameCommon.WildCard2RealNumGo(serverNum); // 该牌面值

                string resPathNum = string.Format(PATH_NORMAL_CARD_RES_WILD_NUM, faceValue.ToString());// 牌面值首张图片路径
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(resPathNum, typeof(Sprite), (obj) =>
                {
                    if (_jokerLaiziNum[index].sprite != (obj as Sprite))
                    {
                        _jokerLaiziNum[index].sprite = obj as Sprite;
                    }
                }, true);

                string resPathColor = string.Format(PATH_NORMAL_CARD_RES_COLOR, color.ToString());// 牌面花色小
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(resPathColor, typeof(Sprite), (obj) =>
                {
                    if (_jokerLaiziColorS[index].sprite != (obj as Sprite))
                    {
                        _jokerLaiziColorS[index].sprite = obj as Sprite;
                    }
                }, true);

                string resPath = string.Format(PATH_NORMAL_CARD_SINGLE_LITTLE_JOKER, faceValue.ToString());// 牌面值首张图片路径
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(resPath, typeof(Sprite), (obj) =>
                {
                    if (_jokerLaiziColorL[index].sprite != (obj as Sprite))
                    {
                        _jokerLaiziColorL[index].sprite = obj as Sprite;
                    }
                }, true);
            }
        }

        /// <summary>
        /// 更新发牌器显示
        /// </summary>
        public void UpdateBaseCardShowItem(int baseCardItem)
        {
            this._baseCardItem = baseCardItem;
            // A positive count is shown as the count followed by "局" (3 gives "3局") and the buy
            // button is hidden. Zero or a negative count shows the buy button with a price
            // instead.
            if (_baseCardItem > 0)
            {
                itemCount.text = _baseCardItem.ToString() + "局";
                btn.gameObject.SetActive(false);
                itemCountBg.gameObject.SetActive(true);
            }
            else
            {
                TableInfo tableInfo = null;;
                // The UITableJD check stands apart from the else-if chain that follows, so a later
                // window match replaces its table. If none of the windows is active, tableInfo
                // stays null and the price becomes 0.
                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD>())
                {
                    tableInfo = MonoSingleton<JingdianManager>.Instance.tableInfo;
                }
                // 急点
                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableWuWangZha>())
                {
                    tableInfo = MonoSingleton<WuWangZhaManager>.Instance.tableInfo;
                }
                // 春天
                else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableTDLZ>())
                {
                    tableInfo = MonoSingleton<TiandilaiziManager>.Instance.tableInfo;
                }
                // 二斗
                else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableErdou>())
                {
                    tableInfo = MonoSingleton<ErDouManager>.Instance.tableInfo;
                }
                // 钻石赛
                else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD_FansMatch>())
                {
                    tableInfo = MonoSingleton<FansMatchJDManager>.Instance.tableInfo;
                }
                // 钻石赛310
                else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD_FansMatch310>())
                {
                    tableInfo = MonoSingleton<FansMatchJDManager310>.Instance.tableInfo;
                }
                this.baseCardItemDiamondPrice = tableInfo != null ? tableInfo.baseCardItemDiamondPrice : 0;
                price.text = baseCardItemDiamondPrice.ToString();
                itemCountBg.gameObject.SetActive(false);
                btn.gameObject.SetActive(true);
            }
            // The item block is shown in both cases, which undoes the hiding done by
            // UpdateBaseCardShowCard.
            SetItemActive(true);
        }
    }
}
