/*
 * Pop-up that lists every candidate card group of a StreakPattern as a clickable row and sends the
 * clicked row's number through EventCenter. Init must run first: it caches the prefabs and
 * containers and makes a click on the panel's own Button hide it. SetAllCandidateGroups reuses the
 * rows and card slots made by earlier calls, creates more only when they run short and hides the
 * extras, so rows persist between showings. OnClick_Select sends int.Parse of the clicked button's
 * name.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using System.Collections.Generic;
using System;
using DDZ.UI;

namespace DDZ
{
    public class GDYSelectOutCard : MonoBehaviour
    {
        /// <summary>
        /// Init replaces any assigned value with the Button on this object itself.
        /// </summary>
        public Button _closeBtn;

        Transform _scrollView;
        Transform _cardPrefab;
        Transform _groupParentPref;
        Transform _horizonGroup;

        /// <summary>
        /// Rows created so far, in display order. The list only grows; rows that are not needed are
        /// hidden, not removed.
        /// </summary>
        List<Transform> _listHorizonGroup = new List<Transform>();
        public void Init()
        {
            _scrollView = transform.Find("ScrollView");
            _cardPrefab = transform.Find("GDYCardOutPrefab");
            _cardPrefab.SetTransActive(false);
            _groupParentPref = transform.Find("CardGroupPrefab");
            _groupParentPref.SetTransActive(false);
            _closeBtn = transform.GetComponent<Button>();
            _horizonGroup = _scrollView.Find("Viewport/HorizontalLayoutGroup");
            _closeBtn.onClick.AddListener(() =>
            {
                this.gameObject.SetActive(false);
            });
        }

        public void SetAllCandidateGroups(StreakPattern pattern)
        {
            gameObject.SetActive(true);
            // groupNum is the larger of the candidate count and the existing row count, so one
            // loop both fills rows and hides the leftovers. For example, 2 rows and 3 candidates
            // creates one row, and 5 rows with 3 candidates hides rows 3 and 4.
            int NO_LIMIT = 100;
            var candiadteCardGroup = pattern.GetCandidates(NO_LIMIT);
            int actualGroupNum = candiadteCardGroup.Count;

            int groupNum = CommonTools.MathMax(actualGroupNum, _listHorizonGroup.Count);
            for (int index = 0; index < groupNum; index++)
            {
                if (index >= _listHorizonGroup.Count)
                { //不够用创建新的水平的
                    var groupech = CreateOneGroup(index);
                    _listHorizonGroup.Add(groupech);
                }
                var group_horizon = _listHorizonGroup[index];
                if (index < actualGroupNum)
                {
                    // Renames the row with the point of its first card's second value, replacing
                    // the index name given at creation.
                    group_horizon.name = GDYCardAnalyser.GetPointOfCard(candiadteCardGroup[index][0].Item2).ToString();
                    group_horizon.gameObject.SetActive(true);
                    var subGroup = group_horizon.Find("Cards");
                    SetOneGroup(candiadteCardGroup[index], subGroup);
                }
                else
                {
                    group_horizon.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Height depends on the number of groups: 2 gives 218, 3 gives 290, and any other count
        /// gives 300. Width is 377 for up to 9 cards in the first group plus 30.5 per extra card,
        /// so 12 cards give 468.5. The list must not be empty.
        /// </summary>
        void ResizeView(List<CardGroup> allCardGroup)
        {
            float height;
            if (allCardGroup.Count == 2)
            {
                height = 218;
            }
            else if (allCardGroup.Count == 3)
            {
                height = 290;
            }
            else
            {
                height = 300;
            }
            float width;
            if (allCardGroup[0].CardList.Count <= 9)
            {
                width = 377;
            }
            else
            {
                width = 377 + (allCardGroup[0].CardList.Count - 9) * 30.5f;
            }
            _scrollView.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
        }

        /// <summary>
        /// Registers OnClick_Select on the new row and names it after its index.
        /// </summary>
        Transform CreateOneGroup(int index)
        {
            var g = Instantiate(_groupParentPref, _horizonGroup);
            g.LocalNormalize();
            g.name = index.ToString();
            GameCommon.RegisterButtonClickEvent(g, OnClick_Select, true, true);
            g.SetTransActive(true);

            return g;
        }

        /// <summary>
        /// Uses the same reuse pattern for the card slots. A newly created slot is the parent's
        /// last child, so GetChild(i) returns it.
        /// </summary>
        void SetOneGroup(List<(int, int)> cardGroup, Transform parent)
        {
            int maxShow = CommonTools.MathMax(cardGroup.Count, parent.childCount);
            for (int i = 0; i < maxShow; i++)
            {
                if (i >= parent.childCount)
                {// 不够用创建新的
                    var cardTran = Instantiate(_cardPrefab, parent);
                    cardTran.LocalNormalize();
                    cardTran.gameObject.SetActive(true);
                }
                var child = parent.GetChild(i);
                if (i < cardGroup.Count)
                {
                    SetOneCard(child, cardGroup[i]);
                    child.gameObject.SetActive(true);
                }
                else
                {
                    child.gameObject.SetActive(false);
                }
            }
        }

        void SetOneCard(Transform trans, (int, int) cardInfo)
        {
            var comp = CommonTools.GetOrAddComponent<GDYCardEndComponent>(trans.gameObject);
            // The tuple's two values go to SetCardInfoByServerNum, and a card whose two values
            // differ is drawn as wild.
            comp.SetCardInfoByServerNum(cardInfo.Item1, cardInfo.Item2, false, cardInfo.Item1 != cardInfo.Item2);
            comp.SetAnDizhuShow(false);
            comp.SetDizhuShow(false);

            trans.localScale = new Vector3(0.7f, 0.7f, 0);
        }

        void OnClick_Select(Button btn)
        {
            // Hides the panel before sending the event. int.Parse throws if the button's name is
            // not an integer.
            this.gameObject.SetActive(false);
            int index = int.Parse(btn.name);
            EventCenter.Instance.SendEvent(LocalEventType.ReceiveClickSelectOutCardIndex, index);
        }
    }

}
