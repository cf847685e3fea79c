/*
 * Observer screen for an endgame match. It lists every match user as a selectable node and shows a
 * rank list and the match title. It shows the watched player's hand and played cards, plus a
 * countdown. initView looks up all child references, registers the room message and rank-refresh
 * event handlers, and builds the nodes. Building the nodes selects the first user. Selecting a
 * user through ChangeUser stores _curPlayer, refreshes the head display, clears both play areas
 * and sends an "egm_watch" request. Card containers are reconciled through RefreshCard, which
 * keeps one PokerCard list per container in _cardDict. OnDisable unregisters the handlers that
 * initView registered.
 */
using System.Collections;
using System.Collections.Generic;
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class DDZCanjuMatchTableOB : UIBaseView
    {
        private GameObject _cardPre;
        private GameObject _outCardPre;
        private GameObject _rankNodePre;
        private GameObject _obNodePre;
        private Text _userName;

        private Transform _myHandCardParent;
        private Transform _robotHandCardParent;
        private Transform _myOutCardParent;
        private Transform _robotOutCardParent;
        private Transform _rankTrans;
        private Transform _obTrans;

        private GameObject _robotBuchu;
        private GameObject _playerBuchu;

        /// <summary>
        /// One PokerCard list per card container, created the first time RefreshCard sees that
        /// container.
        /// </summary>
        private Dictionary<Transform, List<PokerCard>> _cardDict = new Dictionary<Transform, List<PokerCard>>();
        /// <summary>
        /// Observer nodes keyed by user id, so a user's node can be found from rank or user data.
        /// </summary>
        private Dictionary<int, DDZCanjuMatchOBNode> _obNodeDict = new Dictionary<int, DDZCanjuMatchOBNode>();
        /// <summary>
        /// Rank rows in display order; index i shows rank i + 1.
        /// </summary>
        private List<DDZCanjuMatchRankNode> _rankNodeList = new List<DDZCanjuMatchRankNode>();
        /// <summary>
        /// User id of the player being watched; protected so subclasses can exclude or highlight
        /// that player.
        /// </summary>
        protected int _curPlayer;

        private Button _closeBtn;
        private DDZCanjuMatchOBNode _lastSelectNode;
        private DDZCanjuMatchTableUser _user;
        private Text _topTitleText;
        private Text _topDesText;
        private Text _timeText;
        private int _curSeatId;

        private Text _textScoreInfo;
        private Text _textRankInfo;
        private Transform _waitingObj;
        /// <summary>
        /// Order matters. References are looked up first, because InitNodes selects a user and
        /// ChangeUser already uses the head, card parents and text fields. RefreshRank runs after
        /// InitNodes so the rank rows exist.
        /// </summary>
        public override void initView()
        {
            var mainNode = transform.Find("content/scaleNode");
            var obContentNode = transform.Find("content/left");
            _cardPre = transform.Find("content/CardPrefab").gameObject;
            _outCardPre = transform.Find("content/OutCardPrefab").gameObject;
            _myHandCardParent = mainNode.Find("cardsPanel/myHandCardsPanel");
            _robotHandCardParent = mainNode.Find("cardsPanel/landLordHandCardsPanel");
            _myOutCardParent = mainNode.Find("cardsPanel/myOutCardsPanel");
            _robotOutCardParent = mainNode.Find("cardsPanel/landLordOutCardsPanel");
            _robotBuchu = mainNode.Find("cardsPanel/robotBuchu").gameObject;
            _playerBuchu = mainNode.Find("cardsPanel/playerBuchu").gameObject;
            _userName = mainNode.Find("headsPanel/headUser/Image/textUserName").GetComponent<Text>();
            _closeBtn = transform.Find("content/close_btn").GetComponent<Button>();
            _rankTrans = transform.Find("content/rank");
            _obTrans = obContentNode;
            _obNodePre = transform.Find("content/userPrefab").gameObject;
            _rankNodePre = transform.Find("content/userRankPrefab").gameObject;
            _user = mainNode.Find("headsPanel/headUser").gameObject.AddComponent<DDZCanjuMatchTableUser>();
            _topDesText = transform.Find("content/top/des/des").GetComponent<Text>();
            _topTitleText = transform.Find("content/top/des/title").GetComponent<Text>();
            _timeText = mainNode.Find("levelInfo/bg_time/time").GetComponent<Text>();
            _textScoreInfo = mainNode.Find("levelInfo/textScoreInfo").GetComponent<Text>();
            _textRankInfo = mainNode.Find("levelInfo/textRankInfo").GetComponent<Text>();
            _waitingObj = transform.transform.Find("content/waiting");
            
            RegisterMsgHandler();
            InitNodes();
            RefreshNode();
            _closeBtn.onClick.AddListener((() =>
            {
                DDZCanjuMatchMgr.Instance.OpenMatchLobbyView(DDZCanjuMatchMgr.CanjuLobbyReturnView.Lobby);
            }));
            RefreshRank();
            StartCoroutine(StartTime());
        }

        /// <summary>
        /// Creates one observer node and one rank row per user, then selects the first key in
        /// enumeration order. A first key of 0 counts as unset, so the next key is chosen instead.
        /// </summary>
        private void InitNodes()
        {
            var userInfos = DDZCanjuMatchMgr.Instance.UserInfos;
            int firstSeatUserId = 0;
            foreach (var kv in userInfos)
            {
                if (firstSeatUserId == 0)
                {
                    firstSeatUserId = kv.Key;
                }
                var node = GameObject.Instantiate(_obNodePre, _obTrans).AddComponent<DDZCanjuMatchOBNode>();
                _obNodeDict[kv.Key] = node;
                
                var rankNode =  GameObject.Instantiate(_rankNodePre, _rankTrans).AddComponent<DDZCanjuMatchRankNode>();
                _rankNodeList.Add(rankNode);
                
                // Clicking a node calls ChangeUser with that node's user and the node itself.
                node.Init(ChangeUser);
            }
            // Skipped when there are no users, so nothing is selected or requested.
            if (_obNodeDict.TryGetValue(firstSeatUserId, out var obNode))
            {
                ChangeUser(firstSeatUserId, obNode);
            }
        }
        

        private void RefreshNode()
        {
            foreach (var kv in DDZCanjuMatchMgr.Instance.UserInfos)
            {
                if (_obNodeDict.TryGetValue(kv.Key, out var node))
                {
                    node.RefreshUI(kv.Value.name, kv.Value.userId, true);
                }
            }
            _topTitleText.text = DDZCanjuMatchMgr.Instance.CurMatchNameStr;
            _topDesText.text = DDZCanjuMatchMgr.Instance.CurMatchTurnStr;

        }

        protected virtual void RefreshUI(int userId)
        {
            if (DDZCanjuMatchMgr.Instance.UserInfos.TryGetValue(userId, out var info))
            {
                _user.SetShow(info);
            }
        }

        /// <summary>
        /// Makes the cards under parent match cardInfo. It sorts the numbers, then adds or removes
        /// PokerCards so the counts match. It only changes a card's face when the number at its
        /// position differs. A null or empty list destroys every card in the container. It also
        /// hides both pass markers, so callers that want a marker shown must set it after this
        /// call.
        /// </summary>
        private void RefreshCard(List<int> cardInfo, Transform parent)
        {
            _robotBuchu.SetActive(false);
            _playerBuchu.SetActive(false);
            List<CardInfo> cardListSorted = CardCommon.GetCardListSorted(cardInfo);
            List<PokerCard> cardList;
            if (!_cardDict.TryGetValue(parent, out cardList))
            {
                cardList = _cardDict[parent] = new List<PokerCard>();
            }
            if (cardInfo == null || cardInfo.Count == 0)
            {
                foreach (var card in cardList)
                {
                    GameObject.Destroy(card.gameObject);
                }
                cardList.Clear();
                return;
            }
            if (cardInfo.Count > cardList.Count)
            {
                // Grows the list, using the out-card prefab for play areas and the normal card
                // prefab for hands.
                var missingCount = cardInfo.Count - cardList.Count;
                for (var i = 0; i < missingCount; i++)
                {
                    GameObject pre;
                    if (parent == _myOutCardParent || parent == _robotOutCardParent)
                    {
                        pre = _outCardPre;
                    }
                    else
                    {
                        pre = _cardPre;
                    }
                    var card = GameObject.Instantiate(pre, parent).AddComponent<PokerCard>();
                    if (parent == _robotHandCardParent)
                    {
                        // The opponent's hand is drawn at 60% size.
                        card.transform.localScale = Vector3.one * 0.6f;
                    }
                    // Observer cards never react to clicks, and the bomb indicator is kept hidden.
                    card.CanNotClick = true;
                    card.cardClickable = card.gameObject.AddComponent<JDCardEndgameClickable>();
                    card.cardClickable.SetZhaShow(false);
                    cardList.Add(card);
                }
            }
            else if (cardInfo.Count < cardList.Count)
            {
                // Shrinks from the front. With 5 cards and 3 numbers, j runs from 1 down to 0,
                // removing indices 1 and 0 and keeping the last three.
                for (var j = cardList.Count - cardInfo.Count - 1; j >= 0; j--)
                {
                    var card = cardList[j];
                    GameObject.Destroy(card.gameObject);
                    cardList.RemoveAt(j);
                }
            }
            for (var k = 0; k < cardInfo.Count; k++)
            {
                var card = cardList[k];
                // Reuses the card object and only rebuilds its face when the sorted number at this
                // position has changed.
                if (card.cardInfo == null || card.cardInfo.ServerNum != cardListSorted[k].ServerNum)
                {
                    card.cardInfo = new CardInfo(cardListSorted[k].ServerNum);
                    card.cardClickable.SetCardInfoByNum(card.cardInfo.ServerNum);
                }
                card.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Applies one play. It clears the play area first. An empty list is a pass: the other
        /// side's play area is also cleared and the passer's marker is shown. Otherwise each played
        /// number removes one matching active card from the hand, searching from the end. The play
        /// area and the remaining hand are then redrawn and a voice line is played. The hand
        /// container must already be in _cardDict, or the indexer throws.
        /// </summary>
        private void OutCard(List<int> outCardInfo, Transform handTrans, Transform outTrans)
        {
            RefreshCard(null, outTrans);
            if (outCardInfo == null || outCardInfo.Count == 0)
            {
                if (handTrans == _myHandCardParent)
                {
                    RefreshCard(null, _robotOutCardParent);
                    _playerBuchu.SetActive(true);
                }
                else
                {
                    RefreshCard(null, _myOutCardParent);
                    _robotBuchu.SetActive(true);
                }
                return;
            }
            _robotBuchu.SetActive(false);
            _playerBuchu.SetActive(false);
            List<PokerCard> handCardList = _cardDict[handTrans];
            for (int i = 0; i < outCardInfo.Count; ++i)
            {
                for (int j = handCardList.Count - 1; j >= 0; --j)
                {
                    if (handCardList[j].gameObject.activeSelf && handCardList[j].cardInfo.ServerNum == outCardInfo[i])
                    {
                        GameObject.Destroy(handCardList[j].gameObject);
                        handCardList.RemoveAt(j);
                        break;
                    }
                }
            }

            var handCard = new List<int>();
            foreach (var card in handCardList)
            {
                handCard.Add(card.cardInfo.ServerNum);
            }
            // Both redraws call RefreshCard, which hides the pass markers again.
            RefreshCard(outCardInfo, outTrans);
            RefreshCard(handCard, handTrans);
            
            // The card type is needed only to choose the voice line; the other outputs are
            // discarded.
            int cardType = DDZJDCardHelper.GetCardType(outCardInfo, out _, out _, 0);
            string voicename = TableVoiceHelper.ChuPai(JingdianManager.Instance.myGender, outCardInfo, cardType, 0);
            if (voicename != null)
            {
                SoundMgr.Instance.PlayVoice(voicename);
            }

        }

        /// <summary>
        /// Switching users clears the previous node's highlight, highlights the new node, and sets
        /// _curPlayer before RefreshUI so overrides see the new player. It then empties both play
        /// areas before asking the server for the new player's table. Any open settlement window is
        /// closed because it belonged to the previous player.
        /// </summary>
        private void ChangeUser(int userId, DDZCanjuMatchOBNode obNode)
        {
            if (_lastSelectNode != null)
            {
                _lastSelectNode.CancelSelect();
            }
            obNode.SetSelect();
            _lastSelectNode = obNode;
            _curPlayer = userId;
            RefreshUI(userId);
            RefreshCard(null, _myOutCardParent);
            RefreshCard(null, _robotOutCardParent);
            SendChangeUserReq(userId);
            if (DDZUIMgr.Instance.GetWindowActive<DDZCanjuMatchJieSuanOB>())
            {
                DDZUIMgr.Instance.CloseWindow<DDZCanjuMatchJieSuanOB>();
            }
        }

        /// <summary>
        /// Counts down once per second to the match stop time, taking now as NowTimer / 1000. The
        /// post-decrement means the first display is one second below the computed remainder. For
        /// 3725 the first display is 3724, shown as 01:02:04. The loop ends after showing 00:00:00.
        /// If the stop time has passed, nothing is shown.
        /// </summary>
        private IEnumerator StartTime()
        {
            var time = GameCommon.NowTimer() / 1000;
            var stopTime = DDZCanjuMatchMgr.Instance.StopTimeSecond - time;
            var timeSeconds = new WaitForSeconds(1f);
            while (stopTime-- > 0)
            {
                var second = stopTime % 60;
                var minutes = (stopTime / 60) % 60;
                var hour = stopTime / 3600;
                var secondStr = second < 10 ? "0" + second : second.ToString();
                var minutesStr = minutes < 10 ? "0" + minutes : minutes.ToString();
                // Hours are not wrapped at 24, so a long remainder shows more than two hour
                // digits.
                var hourStr = hour < 10 ? "0" + hour : hour.ToString();
                _timeText.text = hourStr + ":" + minutesStr + ":" + secondStr;
                yield return timeSeconds;
            }
        }

        /// <summary>
        /// Pairs with RegisterMsgHandler in initView, so handlers do not outlive the view. It also
        /// raises ExitEndless each time the view is disabled.
        /// </summary>
        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterMsgHandler();
            EventCenter.Instance.SendEvent(EventDefine.ExitEndless);
        }

        private void RegisterMsgHandler()
        {
            QMsgService.Instance.RegisterMsg("room", HandleCanjuMsg);
            EventCenter.Instance.Register(EventDefine.EndlessRefreshRankList, RefreshRank);
        }

        private void UnRegisterMsgHandler()
        {
            QMsgService.Instance.UnregisterMsg("room", HandleCanjuMsg);
            EventCenter.Instance.Unregister(EventDefine.EndlessRefreshRankList, RefreshRank);
        }

        private void RefreshLevelInfo(int rank, int score)
        {
            // The rich-text color tags are kept inside the format string; the Text component must
            // have rich text enabled for them to render as color.
            _textScoreInfo.text = string.Format("通过关卡：<color=#F9FF55>{0}</color>", score);
            _textRankInfo.text = string.Format("当前排行：<color=#F9FF55>{0}</color>", rank);
        }

        private void HandleCanjuMsg(TMsgBody netpackage)
        {
           
        }
        /// <summary>
        /// Finds the watched player in the rank list and shows their 1-based rank and score. If
        /// they are absent, the labels keep their old values.
        /// </summary>
        private void RefreshLevelInfo()
        {
            for (int i = 0; i < DDZCanjuMatchMgr.Instance.RankList.Count; i++)
            {
                var ranksItem = DDZCanjuMatchMgr.Instance.RankList[i];
                if (ranksItem.userId == _curPlayer)
                {
                    RefreshLevelInfo(i + 1, ranksItem.score);
                    break;
                }
            }
        }

      
        
        /// <summary>
        /// Copies the table result into static DDZCanjuMatchTableTools fields before opening the
        /// settlement window. IsWin compares the winner with the watched player. IsGameFinished is
        /// set after the window is opened.
        /// </summary>
        private void OpenTableJiesuan(DDZEgmTableWinInfo info)
        {
            DDZCanjuMatchTableTools.IsWin = info.winner == _curPlayer;
            DDZCanjuMatchTableTools.Progress = info.progressWin;
            DDZCanjuMatchTableTools.ProgressMax = info.stageCount;
            DDZCanjuMatchTableTools.WinScore = info.winScore;
            DDZCanjuMatchTableTools.FirstWinScore = info.firstWinScore;
            DDZUIMgr.Instance.OpenWindow<DDZCanjuMatchJieSuanOB>();

            DDZCanjuMatchTableTools.IsGameFinished = true;
        }
        
        
         

        private void SendChangeUserReq(int watchId)
        {
            // Builds a "room"/"egm_watch" package; its params object is created as
            // DDZCanjuMatchTableWatchVo, which the cast relies on.
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DDZCanjuMatchTableWatchVo>("room", "egm_watch");
            DDZCanjuMatchTableWatchVo ddzEgmActionVo = package.@params as DDZCanjuMatchTableWatchVo;
            ddzEgmActionVo.roomId = DDZCanjuMatchMgr.Instance.CurRoomId;
            ddzEgmActionVo.watch = watchId;
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// Redraws rank rows from the manager's rank list and updates the level info for the
        /// watched player. If no rows exist yet, it runs InitNodes, which also creates observer
        /// nodes and selects the first user. Ranks beyond the number of rows still update the level
        /// info. Users missing from UserInfos get an empty name.
        /// </summary>
        private void RefreshRank()
        {
            var rankList = DDZCanjuMatchMgr.Instance.RankList;
            if (rankList == null)
            {
                return;
            }

            if (_rankNodeList.Count == 0)
            {
                InitNodes();
            }
            for (int i = 0; i < rankList.Count; i++)
            {
                var ranksItem = rankList[i];
                if (_rankNodeList.Count > i)
                {
                    var name = "";
                   
                    if (DDZCanjuMatchMgr.Instance.UserInfos.TryGetValue(ranksItem.userId, out var info))
                    {
                        name = info.name;
                    }
                    var scoreStr = "";
                    scoreStr = ranksItem.score.ToString() + "分";
                    _rankNodeList[i].SetShow(i+ 1, name, scoreStr);
                }

                if (ranksItem.userId == _curPlayer)
                {
                    RefreshLevelInfo(i+1, ranksItem.score);
                }
            }
        }


    }

    /// <summary>
    /// Head display for one player: avatar URL and name.
    /// </summary>
    public class DDZCanjuMatchTableUser : MonoBehaviour
    {
        private URLRawImage _headImage;
        private Text _nameText;
        private bool _isInit;
        private Transform _challenger;
        private Transform _champion;

        void Init()
        {
            if(_isInit)return;
            _headImage = transform.Find("imgHead").GetComponent<URLRawImage>();
            _nameText = transform.Find("Image/textUserName").GetComponent<Text>();
            _challenger = transform.Find("challenger");
            _champion = transform.Find("champion");
        }

        /// <summary>
        /// Calls Init first so the child references are found before the fields are set.
        /// </summary>
        public void SetShow(DDZEgmEnterUserInfo userInfo)
        {
            Init();
            _headImage.ImgUrl = userInfo.avatar;
            _nameText.text = userInfo.name;
        }

    }
}
