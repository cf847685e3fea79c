/*
 * Runs the bottom bar of the dark-card table. Init finds child widgets, wires the chat and record
 * buttons, ties press-and-release on the info button to showing and hiding a room-info tip, and
 * starts a coroutine that loads two prefabs. UpdateInfoContent fills that tip from the current
 * room and table data, then sizes and places it. AutoShowRuleTip shows the tip for three seconds
 * when TableManager allows it, and a press on the info button kills that timed sequence. Init must
 * run before the other members, since they use the fields it sets.
 */
using DDZ.Table;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;
using Newtonsoft.Json;
using DG.Tweening;

namespace DDZ.UI
{
    public class DarkCardBottomComponent : DDZMonoBehaviour
    {
        UIButtonScale chatButton;//聊天
        UIButtonScale recordButton;//结算记录

        GameObject infoTouch;//场次标签按钮
        RectTransform imgInfoRect;//场次标签背景大小
        Image imgArrow;//标签左侧的箭头
        Text txtTitle;//场次名称
        Text txtContent;//场次描述

        Sequence ruleTipSeq;

        //主唱信息头和冠军赛分数板
        public UISelfBuiltComAnchorInTable competitionInfo;

        /// <summary>
        /// Loaded by LoadRes into disCard_Prefab.
        /// </summary>
        protected string disCard_path = "UI/Prefabs/Common/XueLiu/XLDisCardPrefab.prefab";   //丢牌预制体

        protected GameObject disCard_Prefab;    //预制

        private GameObject ItemTRecommendCardType_Prefab;    //预制

        /// <summary>
        /// Counts LoadRes runs; LoadResAndCallFunc only reloads and calls back while this is below
        /// 3.
        /// </summary>
        private int loadTime = 0;

        private string ItemRecommendCardType_path = "UI/Prefabs/View/CardTypePanel/UIRecommendCardTypeItem.prefab";

        public void SetChatButton(bool active)
        {
            chatButton.gameObject.SetActive(active);
        }

        public void Init()
        {
            infoTouch = transform.Find("RightCorner/infoContainer/btn_info").gameObject;
            imgInfoRect = transform.Find("RightCorner/infoContainer/imgBg").GetComponent<RectTransform>();
            imgArrow = transform.Find("RightCorner/infoContainer/arrow").GetComponent<Image>();
            txtTitle = transform.Find("RightCorner/infoContainer/imgBg/txtTitle").GetComponent<Text>();
            txtContent = transform.Find("RightCorner/infoContainer/imgBg/txtContent").GetComponent<Text>();
            chatButton = transform.Find("RightCorner/btn_chat").GetComponent<UIButtonScale>();//聊天
            recordButton = transform.Find("RightCorner/btn_record").GetComponent<UIButtonScale>();//结算记录
            competitionInfo = transform.Find("competitionInfoNode").gameObject.AddComponent<UISelfBuiltComAnchorInTable>();

            // The tip starts hidden and only appears on press or through AutoShowRuleTip.
            HideShowInfoTip();

            GameCommon.RegisterButtonClickEvent(chatButton, (btn) =>
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<ChatPanelView>();
            }, true, true);

            GameCommon.RegisterButtonClickEvent(recordButton, (btn) =>
            {
                string[] pramNames = new string[] { "card1", "table", "card2", "coin_jilu" };
                // Sends a tracking event with fixed parameter names before the record window
                // opens.
                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "darkCardTableClick", pramNames);
                OnClickRecordButton();
            }, true, true);


            // Holding the info button shows the tip; releasing hides it.
            EventTriggerListener.GetListener(infoTouch).onPointerDown += OnPointerDown_Handler;
            EventTriggerListener.GetListener(infoTouch).onPointerUp += OnPointerUp_Handler;

            // The coroutine runs on this MonoBehaviour, so it stops if the object is disabled or
            // destroyed.
            StartCoroutine(LoadRes());

            // In replay the competition info node is hidden.
            if (ReplayManager.Instance.isReplay)
            {
                competitionInfo.gameObject.SetActive(false);
            }
        }

        private void OnEnable()
        {
            RegisterMsgHandler();
        }

        private void OnDisable()
        {
            UnRegisterMsgHandler();
        }

        void RegisterMsgHandler()
        {
        }

        void UnRegisterMsgHandler()
        {
        }

        void OnClickRecordButton()
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DarkCardScoreRecord>();
        }

        public void OnPointerDown_Handler(GameObject go, PointerEventData eventData)
        {
            SoundMgr.Instance.PlayVoice("click_cards");
            // Kills a pending auto-show sequence so its scheduled hide cannot close the tip while
            // it is held.
            if (ruleTipSeq != null)
            {
                ruleTipSeq.Kill();
                ruleTipSeq = null;
            }
            ShowInfoTip();
        }

        public void OnPointerUp_Handler(GameObject go, PointerEventData eventData)
        {
            HideShowInfoTip();
        }

        /// <summary>
        /// Waits one frame, counts the run, then loads the recommend-item prefab and the discard
        /// prefab one after the other; each callback stores its result cast with as, so a
        /// non-GameObject result becomes null.
        /// </summary>
        protected IEnumerator LoadRes()
        {
            yield return null;
            loadTime++;


            yield return ResourceMgr.Instance.CoLoadAsync(ItemRecommendCardType_path, typeof(GameObject), (pref) =>
            {
                ItemTRecommendCardType_Prefab = pref as GameObject;
            }, true, false);

            yield return ResourceMgr.Instance.CoLoadAsync(disCard_path, typeof(GameObject), (pref) =>
            {
                disCard_Prefab = pref as GameObject;
            }, true, false);
        }

        protected IEnumerator LoadResAndCallFunc(System.Action func)
        {
            // Once three loads have happened, neither the reload nor func runs.
            if (loadTime < 3)
            {
                yield return LoadRes();

                func();
            }
        }

        public void ShowInfoTip()
        {
            imgInfoRect.gameObject.SetActiveEx(true);
            imgArrow.gameObject.SetActiveEx(true);
        }

        /// <summary>
        /// Builds the title from the room name minus its first five characters (Substring throws if
        /// the name is shorter). In fans-match mode the cap text is dropped if any of the four
        /// seats is the anchor; otherwise the cap is baseScore times winRatesLimit. Outside that
        /// mode roommulti is the base and winCoinLimit the cap.
        /// </summary>
        public void UpdateInfoContent(long roommulti)
        {
            RoomInfo _roomInfo = RoomMgr.Instance.curRoomInfo;

            string name = _roomInfo.name.Substring(5);
            if (FansMatchManager310.Instance.isFansMatchMode)
            {
                var tableInfo = DarkCardManager.Instance.tableInfo;

                var anchorId = tableInfo.fansMatchInfo.anchorId;
                string str;

                if (tableInfo.seat1.uid == anchorId ||
                    tableInfo.seat2.uid == anchorId ||
                    tableInfo.seat3.uid == anchorId ||
                    tableInfo.seat4.uid == anchorId)
                {
                    str = "无封顶";
                }
                else
                {
                    str = $"封顶 {GameCommon.ConvertLongNum2DisplayStrStore(tableInfo.fansMatchInfo.baseScore * _roomInfo.winRatesLimit)}";
                }

                txtTitle.text = $"{name} 底分 {GameCommon.ConvertLongNum2DisplayStrStore(tableInfo.fansMatchInfo.baseScore)} {str}";
            }
            else
            {
                txtTitle.text = $"{name} 底分 {GameCommon.ConvertLongNum2DisplayStrStore(roommulti)} 封顶 {GameCommon.ConvertLongNum2DisplayStrStore(_roomInfo.winCoinLimit)}金币";
            }


            txtContent.text = _roomInfo.specialRules;

            // Width follows the title: preferred width plus 40, height fixed at 160; the rebuild
            // applies it this frame.
            imgInfoRect.sizeDelta = new Vector2(txtTitle.preferredWidth + 40f, 160);


            LayoutRebuilder.ForceRebuildLayoutImmediate(imgInfoRect);

            // Past 345 wide, the box shifts left to keep its right edge at x = 170; for example a
            // width of 445 gives 170 - 222.5 = -52.5.
            float posX = imgInfoRect.sizeDelta.x > 345 ? (170 - (imgInfoRect.sizeDelta.x / 2)) : 0;
            imgInfoRect.anchoredPosition = new Vector2(posX, 80);
        }

        public void HideShowInfoTip()
        {
            imgInfoRect.gameObject.SetActiveEx(false);
            imgArrow.gameObject.SetActiveEx(false);
        }

        public void AutoShowRuleTip()
        {
            // The timestamp is recorded before showing, so TableManager can refuse the next call.
            if (TableManager.Instance.CanShowDarkCardRuleTip())
            {
                TableManager.Instance.SetDarkCardRuleTipTimestamp();

                if (ruleTipSeq != null)
                {
                    ruleTipSeq.Kill();
                    ruleTipSeq = null;
                }

                // Any earlier sequence is replaced, then the tip is shown, held 3s and hidden.
                ruleTipSeq = DOTween.Sequence();

                ruleTipSeq.AppendCallback(ShowInfoTip);
                ruleTipSeq.AppendInterval(3.0f);
                ruleTipSeq.AppendCallback(HideShowInfoTip);
            }
        }
    }
}
