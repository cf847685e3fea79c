/*
 * Drives the button row over the dark card table: settlement info, start game, change tablecloth
 * and shuffle. Awake looks up the children, hides every button and wires the clicks. While the
 * component is enabled, event-center notifications map onto numeric states that UpdateState turns
 * into visibility. btnLockStatus is shared between the clicks: the tablecloth click sets it, its
 * tween callback clears it, and the start, tablecloth and shuffle handlers return early while it
 * is set.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using Newtonsoft.Json;
using DDZ.UI;
using QFramework;
using UniFramework.Event;
using EvmeTia;

namespace DDZ
{
    public class DarkCardTipComponent : DDZMonoBehaviour
    {
        #region 
        Button btnJiesuanInfo;
        Button btnStartGame;
        GameObject objStartGame0;
        GameObject objStartGame1;

        Button btnChangeTablecloth;
        Button btnShuffleCards;
        /// <summary>
        /// True from a tablecloth click until its fade sequence finishes, about 2.2 seconds later.
        /// </summary>
        public bool btnLockStatus = false;

        private void Awake()
        {
            // Child paths must match the prefab hierarchy, because Transform.Find returns null for
            // a missing path. UIButtonScale components are stored in Button fields, so
            // UIButtonScale must convert to Button.
            btnJiesuanInfo = transform.Find("TipBtns/BtnJiesuanInfo").GetComponent<UIButtonScale>();

            btnStartGame = transform.Find("TipBtns/BtnStartGame").GetComponent<UIButtonScale>();
            btnChangeTablecloth = transform.Find("BtnChangeTablecloth").GetComponent<Button>();
            btnShuffleCards = transform.Find("BtnShuffleCards").GetComponent<Button>();
            objStartGame0 = transform.Find("TipBtns/BtnStartGame/Img0").gameObject;
            objStartGame1 = transform.Find("TipBtns/BtnStartGame/Img1").gameObject;
            // Img0 is the default start-button face. Only state 31 swaps to Img1, and every other
            // handled state hides Img1 again.
            GameObjectEx.SetActiveEx(objStartGame0, true);
            GameObjectEx.SetActiveEx(objStartGame1, false);
            GameCommon.RegisterButtonClickEvent(btnStartGame, OnClickStartGame, true, true);

            // The ticket tip is attached here once, and again on each userMoney notification
            // outside replays.
            MonoSingleton<RuChangKaMgr>.Instance.TryAddTicketTip(btnStartGame.transform);

            GameCommon.RegisterButtonClickEvent(btnJiesuanInfo, OnClickJieSuan, true, true);
            // All four buttons start hidden and reappear only through UpdateState, for example in
            // state 10 or 40.
            GameObjectEx.SetActiveEx(btnJiesuanInfo.gameObject, false);
            GameObjectEx.SetActiveEx(btnStartGame.gameObject, false);
            GameObjectEx.SetActiveEx(btnChangeTablecloth.gameObject, false);
            GameObjectEx.SetActiveEx(btnShuffleCards.gameObject, false);

            btnChangeTablecloth.onClick.AddListener(() =>
            {
                if(btnLockStatus)
                {
                    return;
                }
                SoundMgr.Instance.PlayVoice("btn_huanpaizhuo");
                SoundMgr.Instance.PlayVoice("btn_click_positive");
               
                // The lock is set before the change event is sent, so the checks above drop any
                // clicks that arrive during the transition.
                btnLockStatus = true;
                EventCenter.Instance.SendEvent(UIEventType.UI_CHANGETABLECLOTH);

                // The start button's CanvasGroup drops to alpha 0 at once, waits 1 s, then fades
                // back in over 1.2 s. Unlocking and UI_CHANGETABLECLOTHOVER therefore happen about
                // 2.2 s after the click. The start button needs a CanvasGroup component.
                Sequence mySequence = DOTween.Sequence();
                mySequence.Append(btnStartGame.GetComponent<CanvasGroup>().DOFade(0, 0));
                mySequence.AppendInterval(1f);
                mySequence.Append(btnStartGame.GetComponent<CanvasGroup>().DOFade(1,1.2f));
                mySequence.AppendCallback(() => {
                    btnLockStatus = false;
                    EventCenter.Instance.SendEvent(UIEventType.UI_CHANGETABLECLOTHOVER);
                });

                // The tag array is sent as-is with the event name darkCardTableClick, under the
                // game event type.
                string[] strArray = new string[] {"card4","changeTable"};
               

                GAManager.EventType eventType = new GAManager.EventType();
                eventType = GAManager.EventType.game;

                MonoSingleton<GAManager>.Instance. track(eventType, "darkCardTableClick", strArray);
            });

            btnShuffleCards.onClick.AddListener(() =>
            {
                if(btnLockStatus)
                {
                    return;
                }
                // Shuffle checks the lock but never sets it, so it is blocked only during a
                // tablecloth change.
                SoundMgr.Instance.PlayVoice("btn_xipai");
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIShuffleCardsEffectView>();

                string[] strArray = new string[] { "card4", "washCard" };
                GAManager.EventType eventType = new GAManager.EventType();
                eventType = GAManager.EventType.game;

                MonoSingleton<GAManager>.Instance.track(eventType, "darkCardTableClick", strArray);

            });

           
            

        }

        //打开结算详情
        public void OnClickJieSuan()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            // Settlement details open only while the UITableDarkCard window is active; otherwise
            // the click just plays the sound.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableDarkCard>())
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJiesuanDarkCard>();
            }
        }

        public void OnClickStartGame()
        {
            if (btnLockStatus)
            {
                return;
            }
            string[] strArray = new string[] { "card1", "table" ,"card2","kaishi"};

 


            GAManager.EventType eventType = new GAManager.EventType();
            eventType = GAManager.EventType.game;

            MonoSingleton<GAManager>.Instance.track(eventType, "darkCardTableClick", strArray);



            // State 20 hides every button as soon as the start request goes out, without waiting
            // for a reply. GetFakeTable (state 40) or FeedBackDataMsg (state 31) brings buttons
            // back.
            MonoSingleton<DarkCardManager>.Instance.SendStartGame();
            UpdateState(20);
        }

        /// <summary>
        /// 添加消息监听
        /// </summary>
        private void OnAddListener()
        {
            // GetFakeTable leads to state 40, FeedBackDataMsg to state 31, and userMoney to a
            // ticket-tip refresh.
            EventCenter.Instance.Register(NotifyID.GetFakeTable, ReturnFakeTable); 
            EventCenter.Instance.Register(NotifyID.FeedBackDataMsg, JinbibuzuClose);
            EventCenter.Instance.Register(NotifyID.userMoney, UpdateMyChipInfo);
        }

        /// <summary>
        /// 移除消息监听
        /// </summary>
        private void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(NotifyID.GetFakeTable, ReturnFakeTable); 
            EventCenter.Instance.Unregister(NotifyID.FeedBackDataMsg, JinbibuzuClose);
            EventCenter.Instance.Unregister(NotifyID.userMoney, UpdateMyChipInfo);
        }


        /// <summary>
        /// Listeners exist only while the component is enabled. OnDisable removes the same method
        /// groups, so a disabled panel ignores table and money notifications.
        /// </summary>
        private void OnEnable()
        {
            OnAddListener();
        }

        private void OnDisable()
        {
            OnRemoveListener();
        }

        //返回假牌桌
        private void ReturnFakeTable()
        {
            UpdateState(40);
        }
        //金币不足关闭
        public void JinbibuzuClose()
        {

            UpdateState(31);
        }
        private void UpdateMyChipInfo()
        {
            // During a replay the ticket tip is left unchanged.
            if (MonoSingleton<ReplayManager>.Instance.isReplay)
                return;
           
            MonoSingleton<RuChangKaMgr>.Instance.TryAddTicketTip(btnStartGame.transform);
        }
        //状态
        public void UpdateState(int stat)
        {
            // State 10 shows start, tablecloth and shuffle with settlement hidden. States 20 and
            // 30 hide all four. State 31 shows only start, with its Img1 face. State 40 shows all
            // four. Any other value leaves everything as it was.
            switch (stat)
            {
                case 10:
                    GameObjectEx.SetActiveEx(btnJiesuanInfo.gameObject, false);
                    GameObjectEx.SetActiveEx(btnStartGame.gameObject, true);
                    GameObjectEx.SetActiveEx(btnChangeTablecloth.gameObject, true);
                    GameObjectEx.SetActiveEx(btnShuffleCards.gameObject, true);
                    GameObjectEx.SetActiveEx(objStartGame0, true);
                    GameObjectEx.SetActiveEx(objStartGame1, false);



                    break;
                case 20:
                case 30:
                    GameObjectEx.SetActiveEx(btnJiesuanInfo.gameObject, false);
                    GameObjectEx.SetActiveEx(btnStartGame.gameObject, false);
                    GameObjectEx.SetActiveEx(btnChangeTablecloth.gameObject, false);
                    GameObjectEx.SetActiveEx(btnShuffleCards.gameObject, false);
                    GameObjectEx.SetActiveEx(objStartGame0, true);
                    GameObjectEx.SetActiveEx(objStartGame1, false);
                    break;

                case 31:
                    GameObjectEx.SetActiveEx(btnJiesuanInfo.gameObject, false);
                    GameObjectEx.SetActiveEx(btnStartGame.gameObject, true);
                    GameObjectEx.SetActiveEx(btnChangeTablecloth.gameObject, false);
                    GameObjectEx.SetActiveEx(btnShuffleCards.gameObject, false);
                    GameObjectEx.SetActiveEx(objStartGame0, false);
                    GameObjectEx.SetActiveEx(objStartGame1, true);

                    break;
                case 40:
                    // In fans match mode, state 40 keeps the current visibility and only hides
                    // Img1, so if state 20 came first the row stays hidden.
                    if (!MonoSingleton<FansMatchManager310>.Instance.isFansMatchMode)
                    {
                        GameObjectEx.SetActiveEx(btnJiesuanInfo.gameObject, true);
                        GameObjectEx.SetActiveEx(btnStartGame.gameObject, true);
                        GameObjectEx.SetActiveEx(btnChangeTablecloth.gameObject, true);
                        GameObjectEx.SetActiveEx(btnShuffleCards.gameObject, true);
                        GameObjectEx.SetActiveEx(objStartGame0, true);
                    }
                    GameObjectEx.SetActiveEx(objStartGame1, false);
                    break;
            }
        }

        #endregion

    }
}
