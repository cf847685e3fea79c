/*
 * Popup that lists candidate card groups and lets the player pick one. Init must run before
 * SetAllCandidateGroups: it finds the hidden row and card templates, makes a click on the root
 * button close the popup, and attaches a TableClock. SetAllCandidateGroups sizes the scroll view,
 * shows the popup and fills the rows, reusing pooled rows and card children, creating more from
 * the templates and hiding any extras. Clicking a row hides the popup and sends that row's index
 * through EventCenter; the index is read back from the row's name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Spine.Unity;
using DDZ.UI;

namespace DDZ
{
    /// <summary>
    /// 手选蛋的弹窗界面
    /// </summary>
    public class SuperGuanEggSelectDiverseOutCard:MonoBehaviour
    {
        public TableClock tableClock;
        public Button _closeBtn;
        Transform _scrollView;
        Transform _cardPrefab;
        Transform _groupParentPref;
        Transform _verticalGroup;

        /// <summary>
        /// Row pool. Entry i shows candidate i. Rows are never removed, only hidden, so the pool
        /// only grows.
        /// </summary>
        List<Transform> _listVerticalGroup = new List<Transform>();

        public void Init()
        {
            _scrollView = transform.Find("ScrollView");
            _cardPrefab = _scrollView.Find("GuanEggCardPrefab");
            _cardPrefab.SetTransActive(false);
            _groupParentPref = _scrollView.Find("GroupParent");
            _groupParentPref.SetTransActive(false);
            _closeBtn = GetComponent<Button>();
            _verticalGroup = _scrollView.Find("Viewport/VerticalLayoutGroup");
            // The popup root itself is the close button, so a click on it outside the rows hides
            // the popup.
            _closeBtn.onClick.AddListener(delegate
            {
                gameObject.SetActive(false);
            });
            tableClock = _scrollView.Find("ClockParent/Clock").gameObject.AddComponent<TableClock>();
            tableClock.Init();
            tableClock.SetDecoration(1001);
        }

        /// <summary>
        /// 设置蛋的所有组合
        /// </summary>
        public void SetAllCandidateGroups(List<EggCardGroup> allCardGroup)
        {
            ResizeView(allCardGroup);
            this.transform.gameObject.SetActive(true);
            // Covers both the candidates and the existing pool. For example, 3 groups with 5
            // pooled rows fills rows 0 to 2 and hides rows 3 and 4, while 7 groups with 5 pooled
            // rows creates rows 5 and 6.
            int count = CommonTools.MathMax(allCardGroup.Count, _listVerticalGroup.Count);
            for (int i = 0; i < count; i++)
            {
                Transform group;
                if (i >= _listVerticalGroup.Count)
                {
                    var newGroup = CreateOneGroup(i);
                    _listVerticalGroup.Add(newGroup);
                }

                group = _listVerticalGroup[i];
                if (i < allCardGroup.Count)
                {
                    group.gameObject.SetActive(true);
                    SetOneGroup(allCardGroup[i], group);
                }
                else
                {
                    group.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Needs at least one group, because allCardGroup[0] is read, and the width follows the
        /// first group only. Height is 218 for 2 groups, 290 for 3 and 300 for any other count,
        /// including 1. A first group of 12 cards gives a width of 377 + 3 × 30.5 = 468.5.
        /// </summary>
        void ResizeView(List<EggCardGroup> allCardGroup)
        {
            float viewHeight;
            if(allCardGroup.Count == 2)
            {
                viewHeight = 218;
            }
            else if(allCardGroup.Count == 3)
            {
                viewHeight = 290;
            }
            else
            {
                viewHeight = 300;
            }

            float viewWidth;
            if (allCardGroup[0].CardList.Count <= 9)
            {
                viewWidth = 377;
            }
            else
            {
                viewWidth = 377 + (allCardGroup[0].CardList.Count - 9) * 30.5f;
            }

            _scrollView.GetComponent<RectTransform>().sizeDelta = new Vector2(viewWidth, viewHeight);
        }

        Transform CreateOneGroup(int index)
        {
            var copyParent = GameObject.Instantiate(_groupParentPref, _verticalGroup);
            copyParent.LocalNormalize();
            // OnClick_Select parses this name back into the candidate index, so it must stay the
            // plain index.
            copyParent.name = index.ToString();
            GameCommon.RegisterButtonClickEvent(copyParent, OnClick_Select);
            copyParent.SetTransActive(true);
            return copyParent;
        }

        void SetOneGroup(EggCardGroup cardGroup, Transform parent)
        {
            // Treats every child of the row as a card slot. New cards are appended, so child i
            // matches card i, and surplus children are hidden rather than destroyed.
            int count = CommonTools.MathMax(cardGroup.CardList.Count, parent.childCount);
            for (int i = 0; i < count; i++)
            {
                Transform card;
                if ( i >= parent.childCount)
                {
                    var newCard = GameObject.Instantiate(_cardPrefab,parent);
                    newCard.LocalNormalize();
                    newCard.gameObject.SetActive(true);
                }

                card = parent.GetChild(i);
                if( i < cardGroup.CardList.Count)
                {
                    SetOneCard(card, cardGroup.CardList[i]);
                    card.gameObject.SetActive(true);
                }
                else
                {
                    card.gameObject.SetActive(false);
                }
            }
        }

        private void SetOneCard(Transform trans, EggCardInfo cardInfo)
        {
            var cardlog = trans.gameObject.GetOrAddComponent<SuperGuanEggCardEndgameClickable>();
            // For cards with IsFromFengRenPei set, 54 is subtracted from ServerNum before display:
            // a ServerNum of 60 is passed as 6. The flag is also forwarded so the card can show
            // its state.
            if(cardInfo.IsFromFengRenPei)
            {
                cardlog.SetCardInfoByNum(cardInfo.ServerNum - 54, MonoSingleton<DDZGuanEggManager>.Instance.fengRenPeiNum, true);
            }
            else
            {
                cardlog.SetCardInfoByNum(cardInfo.ServerNum, MonoSingleton<DDZGuanEggManager>.Instance.fengRenPeiNum, true);
            }
            cardlog.SetSelectGroupsCardState(cardInfo.IsFromFengRenPei);
        }

        void OnClick_Select(Button btn)
        {
            // The popup is hidden before the event is sent, and the index sent is the row's
            // position in the candidate list passed to SetAllCandidateGroups.
            transform.gameObject.SetActive(false);
            int chooseIndex = int.Parse(btn.name);
            EventCenter.Instance.SendEvent(DDZEvents.DividingSelfGuanEgg_ClickButton, chooseIndex);
        }
    }
}
