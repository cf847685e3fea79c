/*
 * Shows a list of candidate card groups, one clickable row each, and reports which row the player
 * picked. Init must run first: it finds the template row and card objects, makes the panel's own
 * button close it, and sets up a clock. SetAllCandidateGroups sizes the view, then reuses or
 * creates one row per group and fills it with card views. Rows and cards beyond the current counts
 * are hidden rather than destroyed, so later calls reuse them. A row click closes the panel and
 * sends that row's index as an event argument.
 */
using System;
using System.Collections.Generic;
using DDZ.UI;
using QFramework;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DDZ
{
    public class SelectDiverseOutCard : MonoBehaviour
    {
        public TableClock tableClock;

        public Button _closeBtn;

        private Transform _scrollView;

        private Transform _cardPrefab;

        private Transform _groupParentPref;

        private Transform _verticalGroup;

        /// <summary>
        /// Pooled rows in display order; entry i is always named i, which OnClick_Select relies on.
        /// </summary>
        private List<Transform> _listVerticalGroup = new List<Transform>();

        public void Init()
        {
            _scrollView = transform.Find("ScrollView");
            _cardPrefab = _scrollView.Find("TDLZCardPrefab");
            _cardPrefab.SetTransActive(false);
            _groupParentPref = _scrollView.Find("GroupParent");
            _groupParentPref.SetTransActive(false);
            _closeBtn = GetComponent<Button>();
            _verticalGroup = _scrollView.Find("Viewport/VerticalLayoutGroup");
            _closeBtn.onClick.AddListener(delegate
            {
                gameObject.SetActive(false);
            });
            tableClock = _scrollView.Find("ClockParent/Clock").gameObject.AddComponent<TableClock>();
            tableClock.Init();
            tableClock.SetDecoration(1001);
        }

        public void SetAllCandidateGroups(List<CardGroup> allCardGroup)
        {
            // Sizing runs before rows are built and reads allCardGroup[0], so the list must not be
            // empty.
            ResizeView(allCardGroup);
            transform.gameObject.SetActive(value: true);
            // Loops to the larger count so every pooled row is visited: with 2 groups and 4 pooled
            // rows, rows 0 and 1 are filled and rows 2 and 3 are hidden.
            int maxCount = CommonTools.MathMax(allCardGroup.Count, _listVerticalGroup.Count);
            for (int i = 0; i < maxCount; i++)
            {
                if (i >= _listVerticalGroup.Count)
                {
                    Transform item = CreateOneGroup(i);
                    _listVerticalGroup.Add(item);
                }
                Transform transform = _listVerticalGroup[i];
                if (i < allCardGroup.Count)
                {
                    transform.gameObject.SetActive(value: true);
                    SetOneGroup(allCardGroup[i], transform);
                }
                else
                {
                    transform.gameObject.SetActive(value: false);
                }
            }
        }

        private void ResizeView(List<CardGroup> allCardGroup)
        {
            float y = 0f;
            // Height depends only on the group count: 2 gives 218, 3 gives 290, and any other
            // count, including 1, gives 300.
            if (allCardGroup.Count == 2)
            {
                y = 218f;
            }
            else if (allCardGroup.Count == 3)
            {
                y = 290f;
            }
            else
            {
                y = 300f;
            }
            // Width fits 9 cards in 377 and adds 30.5 per extra card of the first group; 12 cards
            // give 377 + 3 * 30.5 = 468.5.
            float x = ((allCardGroup[0].CardList.Count <= 9) ? 377f : (377f + (allCardGroup[0].CardList.Count - 9) * 30.5f));
            _scrollView.GetComponent<RectTransform>().sizeDelta = new Vector2(x, y);
        }

        private Transform CreateOneGroup(int index)
        {
            Transform transform = UnityEngine.Object.Instantiate(_groupParentPref, _verticalGroup);
            transform.LocalNormalize();
            // The row's name holds its index as text, which OnClick_Select parses back.
            transform.name = index.ToString();
            GameCommon.RegisterButtonClickEvent(transform, OnClick_Select, true, true);
            transform.SetTransActive(active: true);
            return transform;
        }

        private void SetOneGroup(CardGroup cardGroup, Transform parent)
        {
            // Same reuse pattern as the rows: card objects are instantiated only past the existing
            // child count, and surplus children are hidden.
            int maxCount = CommonTools.MathMax(cardGroup.CardList.Count, parent.childCount);
            for (int i = 0; i < maxCount; i++)
            {
                if (i >= parent.childCount)
                {
                    Transform transform = UnityEngine.Object.Instantiate(_cardPrefab, parent);
                    transform.LocalNormalize();
                    transform.gameObject.SetActive(value: true);
                }
                Transform child = parent.GetChild(i);
                if (i < cardGroup.CardList.Count)
                {
                    SetOneCard(child, cardGroup.CardList[i]);
                    child.gameObject.SetActive(value: true);
                }
                else
                {
                    child.gameObject.SetActive(value: false);
                }
            }
        }

        private void SetOneCard(Transform trans, CardInfo cardInfo)
        {
            TDLZCardEndgameClickable orAddComponent = CommonTools.GetOrAddComponent<TDLZCardEndgameClickable>(trans.gameObject);
            // Only ServerNum is passed on, and both extra markers are turned off for every card
            // here.
            orAddComponent.SetCardInfoByNum(cardInfo.ServerNum);
            orAddComponent.SetZhaShow(isShow: false);
            orAddComponent.SetDizhuShow(isShow: false);
        }

        private void OnClick_Select(Button btn)
        {
            transform.gameObject.SetActive(value: false);
            // The parsed name is the index into the list last passed to SetAllCandidateGroups.
            int arg = int.Parse(btn.name);
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_SELECT_DIVERSE_OUT_CARD_RESULT, arg);
        }
    }
}
