/*
 * Runs a timed pick-one-card popup: on Awake it builds the card list (3 cards in ZhuLu rooms, 9
 * otherwise), loads each card's back icon and starts a countdown. A pick can come from a player
 * click, from the server-sent auto setting, from the countdown running out, or from a replay
 * coroutine. Every path then calls UpdateCards, RotateCard on the picked index and RotateAllCards,
 * in that order. UpdateCards reorders XLManager's shared card list so the server's card lands on
 * the picked slot, and RotateCard reads that same list afterwards, so the reorder must come first.
 * RotateAllCards ends the round by fading the panel out and closing the window.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ;
using DDZ.Table;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DDZUISelectCardTip : UIAniBaseView
    {
        #region UI
        /// <summary>
        /// These references are assigned by InitUi from UIRuntimeComponents, which overwrites
        /// anything set in the Inspector.
        /// </summary>
        public Text m_tip_Text;
        public GameObject m_cardRoot1_GameObject;
        public GameObject m_cardRoot2_GameObject;
        public QUICountdown m_countdown_Text;
        public UISoundButton m_auto_UISoundButton;
        public Image m_select_Image;
        public GameObject m_zhuluCardRoot1_GameObject;
        #endregion

        #region variable
        private int selectCardIndex = 0;  //用来存储被翻中的牌的Index
        private int countDownTime = 15; //默认十五秒,在InitView方法中会用服务器下发的时间覆盖
        private int cardCount = 9; //只有祝鹿场是3张牌，其他场都是9张牌
        private bool autoState = false;  //默认自动翻牌关闭状态，在InitView方法中会用服务器下发的设置覆盖
        /// <summary>
        /// Delay in seconds before the unpicked cards start their flip, so the picked card is
        /// always seen turning first.
        /// </summary>
        private float rotateTime = 0.5f;
        /// <summary>
        /// Card transforms in on-screen order; a position here is the same index used in
        /// lingjiCardInfoList, lingjiWordIdList and selectCardIndex.
        /// </summary>
        private List<Transform> _cardList = new List<Transform>();
        #endregion

        #region life cycle
        /// <summary>
        /// Only fills the UI fields; the round itself is set up by InitView, which Awake calls.
        /// </summary>
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            UIRuntimeComponents uiComponent = gameObject.GetComponent<UIRuntimeComponents>();
            // Each field takes a successive CurrentObject result after Reset, so the order of
            // these assignments decides which object each field receives.
            uiComponent.Reset();
            m_tip_Text = uiComponent.CurrentObject() as Text;
            m_cardRoot1_GameObject = uiComponent.CurrentObject() as GameObject;
            m_cardRoot2_GameObject = uiComponent.CurrentObject() as GameObject;
            m_countdown_Text = uiComponent.CurrentObject() as QUICountdown;
            m_auto_UISoundButton = uiComponent.CurrentObject() as UISoundButton;
            m_select_Image = uiComponent.CurrentObject() as Image;
            m_zhuluCardRoot1_GameObject = uiComponent.CurrentObject() as GameObject;
        }

        protected override void Awake()
        {
            base.Awake();
            // The whole round is prepared once here when the object wakes; SetView, run from
            // OnEnable, does nothing.
            InitView();
        }

        public void RegisterEventHandler()
        {
        }

        public void UnRegisterEventHandler()
        {
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            RegisterEventHandler();
            SetView();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEventHandler();
            // Stops the countdown so its finish callback is not left pending while the panel is
            // hidden.
            m_countdown_Text.Stop();
        }

        public override void OnAddListener()
        {
        }

        public override void OnRemoveListener()
        {
        }
        #endregion

        public void InitView()
        {
            selectCardIndex = 0; //用来存储用户翻中的牌
            // Without server info the defaults stay in place: 15 seconds and auto off.
            if (MonoSingleton<XLManager>.Instance.lingjiInfo != null)
            {
                countDownTime = MonoSingleton<XLManager>.Instance.lingjiInfo.timeout;
                autoState = MonoSingleton<XLManager>.Instance.lingjiInfo.auto;
            }
            m_countdown_Text.InitUI("", "", 3);
            m_countdown_Text.SetLeftAndRightStr("", "秒", "0");
            // When the countdown reaches zero, CountDownTimeFinish picks a random card.
            m_countdown_Text.Play(countDownTime, CountdownFormat.SS, -1, CountDownTimeFinish, null, null, null, true);
            // The tick image mirrors the auto setting; OnClickAuto later toggles it.
            GameObjectEx.SetActiveEx(m_select_Image.gameObject, autoState);
            m_auto_UISoundButton.AddListener(OnClickAuto,true, true);
            // ZhuLu rooms use the single three-card root. Other rooms use both nine-card roots,
            // appending the first root's children and then the second's, so indices continue
            // across the two.
            if (MonoSingleton<RoomMgr>.Instance.isZhuLuPlayMode(MonoSingleton<RoomMgr>.Instance.curRoomId))
            {
                cardCount = 3;
                GameObjectEx.SetActiveEx(m_zhuluCardRoot1_GameObject, true);
                GameObjectEx.SetActiveEx(m_cardRoot1_GameObject, false);
                GameObjectEx.SetActiveEx(m_cardRoot2_GameObject, false);
                for (int i = 0; i < m_zhuluCardRoot1_GameObject.transform.childCount; i++)
                {
                    _cardList.Add(m_zhuluCardRoot1_GameObject.transform.GetChild(i));
                }
            }
            else
            {
                cardCount = 9;
                GameObjectEx.SetActiveEx(m_zhuluCardRoot1_GameObject, false);
                GameObjectEx.SetActiveEx(m_cardRoot1_GameObject, true);
                GameObjectEx.SetActiveEx(m_cardRoot2_GameObject, true);
                for (int i = 0; i < m_cardRoot1_GameObject.transform.childCount; i++)
                {
                    _cardList.Add(m_cardRoot1_GameObject.transform.GetChild(i));
                }
                for (int i = 0; i < m_cardRoot2_GameObject.transform.childCount; i++)
                {
                    _cardList.Add(m_cardRoot2_GameObject.transform.GetChild(i));
                }
            }

            for (int i = 0; i < _cardList.Count; i++) //注册牌的点击事件
            {
                Transform card = _cardList[i];
                Image cardBack = card.Find("Panel/back/cardTag").GetComponent<Image>();
                // Word ids are read by card position, so lingjiWordIdList needs at least one entry
                // per card.
                int wordId = MonoSingleton<XLManager>.Instance.lingjiWordIdList[i];
                string wordIconPath = Singleton<ThemeMgr>.Instance.GetImgPathForUI($"word{wordId}");
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(wordIconPath, typeof(Sprite), (UnityEngine.Object obj) =>
                {
                    // Guards against the image having been destroyed, or the load returning
                    // nothing, by the time the callback runs.
                    if (cardBack != null && obj != null)
                    {
                        cardBack.sprite = obj as Sprite;
                    }
                });
                UISoundButton btn = card.Find("Panel").GetComponent<UISoundButton>();
                // With auto on, the cards start out non-clickable because AutoSelectCard below
                // picks for the player.
                btn.interactable = !autoState;
                // A per-iteration copy of i, so each click closure keeps its own card index
                // instead of the loop variable's final value.
                int index = i;
                btn.AddListener(() => //监听某张牌的点击事件，只有该事件触发了，才会出发一切翻牌动作
                {
                    GameCommon.ColorDebug("lumen say click index:" + index, null);
                    // The click first locks every card and stops the countdown, so neither a
                    // second click nor the timeout can start another pick.
                    btn.interactable = false;
                    UpdateAllBtnState();
                    m_countdown_Text.Stop();
                    MonoSingleton<XLManager>.Instance.SendLingji(2); //发送信息给服务器
                    selectCardIndex = index; // 标记被用户翻中的那张牌的Index
                    // UpdateCards must reorder the data before RotateCard reads it by index; the
                    // picked card flips at once and the others after rotateTime.
                    UpdateCards(selectCardIndex);
                    RotateCard(selectCardIndex);//翻开被选中的卡牌
                    RotateAllCards();//翻开所有未选中的卡牌
                }, true, true);
            }
            // Checks the auto flag on lingjiInfo rather than the local autoState, so nothing
            // happens here when lingjiInfo is null.
            AutoSelectCard(); //如果客户端本地设置了自动翻牌，则自动翻牌
            //replay 弹出选牌需要监听点击回调，无法统一处理，在此处特殊处理，测试数量级较少，如果以后有大量的回放需要弹出选牌需要统一处理
            if (MonoSingleton<ReplayManager>.Instance.isReplay)
            {
                // A replay has no clicks, so this coroutine makes the pick itself after a
                // two-second wait.
                StartCoroutine(AutoRotateForReplay());
            }
        }

        /// <summary>
        /// 用来统一该面板的所有翻牌按钮的状态
        /// </summary>
        private void UpdateAllBtnState(bool canClick = false)
        {
            // The default of false locks every card; no caller here passes true.
            for (int i = 0; i < _cardList.Count; i++)
            {
                _cardList[i].Find("Panel").GetComponent<UISoundButton>().interactable = canClick;
            }
        }

        public void SetView()
        {

        }

        void OnClickAuto()
        {
            // The tick image's current visibility is the state, so each click flips it. The new
            // value is saved for later rounds, but this round's autoState and card buttons stay as
            // they are.
            bool outState = !m_select_Image.gameObject.activeSelf;
            GameObjectEx.SetActiveEx(m_select_Image.gameObject, outState);

            //把玩家对于【倒计时选牌】的设置记录在本地
            MonoSingleton<XLManager>.Instance.SetLingjiAutoSetting(outState);
        }

        /// <summary>
        /// 倒计时结束之后，会进入随机选择牌的逻辑
        /// </summary>
        void CountDownTimeFinish(object param)
        {
            UpdateAllBtnState();
            // Integer Range excludes its upper bound, so the pick is 0..8 in nine-card rooms or
            // 0..2 in ZhuLu rooms.
            selectCardIndex = UnityEngine.Random.Range(0, cardCount); //随机出存储被选中的牌的index
            UpdateCards(selectCardIndex);
            RotateCard(selectCardIndex);
            RotateAllCards();
        }

        /// <summary>
        /// 如果设置了自动翻牌，则自动翻牌逻辑
        /// </summary>
        void AutoSelectCard()
        {
            if (MonoSingleton<XLManager>.Instance.lingjiInfo != null && MonoSingleton<XLManager>.Instance.lingjiInfo.auto)
            {
                // The random index only decides where the server's card appears, because
                // UpdateCards then moves that card onto this slot.
                selectCardIndex = UnityEngine.Random.Range(0, cardCount);
                MonoSingleton<XLManager>.Instance.SendLingji(2);
                UpdateCards(selectCardIndex);
                RotateCard(selectCardIndex);
                RotateAllCards();
            }
        }

        void UpdateCards(int curIndex)
        {
            // This is the manager's own list, shuffled and swapped in place, so RotateCard sees
            // the same order afterwards.
            var cardInfoList = MonoSingleton<XLManager>.Instance.lingjiCardInfoList;
            XLLingjiInfo xLLingjiInfo = MonoSingleton<XLManager>.Instance.lingjiInfo;
            GameCommon.ColorDebug("lumen say lingjiInfo:" + xLLingjiInfo?.cardId, null);
            // Without card data or the server result nothing is drawn, and RotateCard's own lookup
            // also returns early on a null list.
            if (cardInfoList == null || xLLingjiInfo == null)
            {
                return;
            }
            // Shuffling first scatters the other cards into random slots before the loop below
            // pins the server's card to curIndex.
            Shuffle(cardInfoList); //先随机打乱
            // Example: after a shuffle to [B, C, A] with server card C and curIndex 0, C is found
            // at i=1 and swapped, giving [C, B, A]; if C had already been at index 0, the loop
            // would break at once.
            for (int i = 0; i < cardInfoList.Count; i++) //确保选中的页面总是在的，然后让用户选中的牌的Index是index
            {
                if (cardInfoList[i].cardId == xLLingjiInfo.cardId)
                {
                    if (i == curIndex)
                    {
                        break;
                    }
                    (cardInfoList[curIndex], cardInfoList[i]) = (cardInfoList[i], cardInfoList[curIndex]);
                }
            }

            // Each on-screen card is filled from the list at the same index, so the list needs at
            // least as many entries as _cardList.
            for (int i = 0; i < _cardList.Count; i++)
            {
                UpdateOneCard(_cardList[i], cardInfoList[i]);
            }
        }

        /// <summary>
        /// 设置完Transform之后开始更新该牌的本地信息
        /// </summary>
        void UpdateOneCard(Transform parent, CardInfoLingJi cardInfo)
        {
            // The child paths under Panel are fixed; if one is missing, Find returns null and the
            // GetComponent call throws.
            Image card = parent.Find("Panel/card").GetComponent<Image>();
            Image cardFrame = parent.Find("Panel/frame").GetComponent<Image>();
            Text levelTitle = parent.Find("Panel/frame/title").GetComponent<Text>();
            Text levelFate = parent.Find("Panel/frame/fate").GetComponent<Text>();

            string title = cardInfo.name;
            // Levels ss, s, a and b wrap the name in a rich-text colour; any other level shows the
            // plain name.
            if (cardInfo.level == "ss")
            {
                title = "<color=#8A3510>" + cardInfo.name + "</color>";
            }
            else if (cardInfo.level == "s")
            {
                title = "<color=#670291>" + cardInfo.name + "</color>";
            }
            else if (cardInfo.level == "a")
            {
                title = "<color=#162F9B>" + cardInfo.name + "</color>";
            }
            else if (cardInfo.level == "b")
            {
                title = "<color=#0A5426>" + cardInfo.name + "</color>";
            }
            levelTitle.text = title; 
            // Damage is shown as a percentage, e.g. a value of 25 becomes 25%.
            levelFate.text = $"{cardInfo.damage}%";

            string path = "";
            // ZhuLu cards load a Texture named by cardId into a RawImage on Panel/card; other
            // modes load a Sprite through the theme path into the Image there.
            if (MonoSingleton<RoomMgr>.Instance.isZhuLuPlayMode(MonoSingleton<RoomMgr>.Instance.curRoomId))
            {
                RawImage rImage = parent.Find("Panel/card").GetComponent<RawImage>();
                path = $"UI/Atlas/tableZhuLuWuJiang/{cardInfo.cardId}.png";
                StartCoroutine(MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(path, typeof(Texture), (UnityEngine.Object obj) =>
                {
                    if (rImage != null && obj != null)
                    {
                        rImage.texture = obj as Texture;
                    }
                }));
            }
            else
            {
                path = Singleton<ThemeMgr>.Instance.GetImgPathForUI(cardInfo.cardId);
                StartCoroutine(MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(path, typeof(Sprite), (UnityEngine.Object obj) =>
                {
                    if (card != null && obj != null)
                    {
                        card.sprite = obj as Sprite;
                    }
                }));
            }

            // The frame sprite name is built from the level, e.g. level s gives lingji_card_s.
            string framePath = Singleton<ThemeMgr>.Instance.GetImgPathForUI("lingji_card_" + cardInfo.level);
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(framePath, typeof(Sprite), (UnityEngine.Object obj) =>
            {
                if (cardFrame != null && obj != null)
                {
                    cardFrame.sprite = obj as Sprite;
                }
            });
        }

        void Shuffle(List<CardInfoLingJi> array)
        {
            // In-place Fisher–Yates shuffle. Range(0, n--) draws k from 0..n-1 using the old n,
            // then slot n (now decremented) is swapped with k. Example with 3 items: k in 0..2
            // swaps into slot 2, then k in 0..1 swaps into slot 1, and the loop stops at n=1.
            int n = array.Count;
            while(n > 1)
            {
                int k = UnityEngine.Random.Range(0, n--);
                (array[n], array[k]) = (array[k], array[n]);
            }
        }

        void RotateAllCards() //翻开所有未选中的卡牌
        {
            // Loops over cardCount rather than _cardList.Count, and skips the picked card, which
            // RotateCard has already flipped without delay.
            for (int i = 0; i < cardCount; i++)
            {
                if (i != selectCardIndex)
                {
                    RotateCard(i, rotateTime);
                }
            }

            //翻开所有的卡牌之后，还要让界面逐渐消失
            GameCommon.DelayExecute(2f, (object[] obj) => { 
                CanvasGroup canvasGroup=CommonTools.GetOrAddComponent<CanvasGroup>(transform.gameObject);
                canvasGroup.alpha = 1f;
                Sequence seq = DOTween.Sequence();
                seq.Append(DOTween.To(() => canvasGroup.alpha, x => canvasGroup.alpha = x, 0f, 0.3f).SetEase(Ease.Linear));
                seq.AppendCallback(() => {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZUISelectCardTip>();
                });
            });
        }

        void RotateCard(int index,float delayTime=0f) //翻指定index的卡牌，旋转动画
        {
            List<CardInfoLingJi> cardList = MonoSingleton<XLManager>.Instance.lingjiCardInfoList;
            // Indices outside 0..cardCount-1 and a null list are ignored.
            if (index < 0 || index >= cardCount || cardList == null)
            {
                return;
            }
            CardInfoLingJi cardInfo = cardList[index];
            if (cardInfo == null)
            {
                return;
            }
            // The picked card plays the Animator state named by its upper-cased level, e.g. ss
            // plays SS; every other card plays normal_fanpai.
            string curLevel = cardInfo.level.ToUpper();
            string aniName = curLevel;
            if (index != selectCardIndex)
            {
                aniName = "normal_fanpai";
            }
            Transform tf = _cardList[index];
            Animator ani = tf.GetComponent<Animator>();
            // The DOTween sequence only delays the Play call; the flip itself is the Animator
            // state, restarted on layer 0 from normalized time 0.
            Sequence seq = DOTween.Sequence();
            seq.AppendInterval(delayTime);
            seq.AppendCallback(()=> {
                GameCommon.ColorDebug("lumen say card rotate:" + index, null);
                ani.Play(aniName,0,0);
            });
        }

        /// <summary>
        /// 为replay模式自动旋转牌
        /// </summary>
        IEnumerator AutoRotateForReplay()
        {
            // After the wait, it takes the same random path as the countdown timeout.
            yield return new WaitForSeconds(2);
            selectCardIndex = UnityEngine.Random.Range(0, cardCount); //随机出存储被选中的牌的index
            UpdateCards(selectCardIndex);
            RotateCard(selectCardIndex);
            RotateAllCards();
        }
    }
}
