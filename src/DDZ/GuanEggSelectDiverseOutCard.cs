/*
 * Shows a pop-up list of candidate card groups, one tappable row per group, and reports the tapped
 * row's index through EventCenter. SetAllCandidateGroups sizes the scroll view from the group
 * count and the first group's length. It then fills rows and cards by cloning hidden templates
 * found in Init, reusing earlier clones and hiding any extras. Each row is named by its index so
 * the click handler can read it back from the button name. Tapping the panel's own button hides it
 * without sending any event.
 */
using DDZ;
using DDZ.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class GuanEggSelectDiverseOutCard : MonoBehaviour
    {
        public UI.TableClock tableClock;
        public UnityEngine.UI.Button _closeBtn;
        private Transform _scrollView;
        private Transform _cardPrefab;
        private Transform _groupParentPref;
        private Transform _verticalGroup;
        /// <summary>
        /// Row pool indexed like the candidate list. Rows are created on demand and only ever
        /// hidden, never destroyed.
        /// </summary>
        private List<Transform> _listVerticalGroup = new List<Transform>();

        public void Init()
        {

            _scrollView = transform.Find("ScrollView");
            _cardPrefab = _scrollView.Find("GuanEggCardPrefab");
            // Templates are hidden so that only their clones show.
            _cardPrefab.SetTransActive(false);
            _groupParentPref = _scrollView.Find("GroupParent");
            _groupParentPref.SetTransActive(false);
            _closeBtn = transform.GetComponent<UnityEngine.UI.Button>();
            _verticalGroup = _scrollView.Find("Viewport/VerticalLayoutGroup");
            _closeBtn.onClick.AddListener(() =>
            {
                this.gameObject.SetActive(false);
            });
            tableClock = _scrollView.Find("ClockParent/Clock").gameObject.AddComponent<TableClock>();
            tableClock.Init();
            this.tableClock.SetDecoration(1001);
        }
        /// <summary>
        /// Expects at least one group, because ResizeView reads the first. With 2 pooled rows and 4
        /// groups, rows 2 and 3 are created. With 1 group, rows from index 1 onward are hidden.
        /// </summary>
        public void SetAllCandidateGroups(List<EggCardGroup> allCardGroup)
        {
            ResizeView(allCardGroup);
            this.transform.gameObject.SetActive(true);
            int maxGroupNum = CommonTools.MathMax(allCardGroup.Count, _listVerticalGroup.Count);
            for (int i = 0; i < maxGroupNum; ++i)
            {

                Transform verticalGroup;
                if (i >= _listVerticalGroup.Count)
                {

                    Transform group = CreateOneGroup(i);
                    _listVerticalGroup.Add(group);
                }
                verticalGroup = _listVerticalGroup[i];
                if (i < allCardGroup.Count)
                {

                    verticalGroup.gameObject.SetActive(true);
                    SetOneGroup(allCardGroup[i], verticalGroup);
                }
                else
                {

                    verticalGroup.gameObject.SetActive(false);
                }
            }
        }



        /// <summary>
        /// Height is 218 for 2 groups, 290 for 3, and 300 for any other count. Width depends only
        /// on the first group: up to 9 cards gives 377, and each extra card adds 30.5, so 12 cards
        /// give 377 + 3 × 30.5 = 468.5.
        /// </summary>
        private void ResizeView(List<EggCardGroup> allCardGroup)
        {
            int baseHeight = 218;
            if (allCardGroup.Count == 2)
            {

                baseHeight = 218;
            }
            else if (allCardGroup.Count == 3)
            {

                baseHeight = 290;
            }
            else
            {

                baseHeight = 300;
            }


            float sizeX = 0;
            if (allCardGroup[0].CardList.Count <= 9)
            {

                sizeX = 377;
            }
            else
            {

                sizeX = 377 + (allCardGroup[0].CardList.Count - 9) * 30.5f;
            }
            _scrollView.GetComponent<RectTransform>().sizeDelta = new Vector2(sizeX, baseHeight);
        }

        private Transform CreateOneGroup(int index)
        {
            Transform groupObj = Instantiate(_groupParentPref, _verticalGroup);
            groupObj.LocalNormalize();
            // OnClick_Select parses this name back into the chosen position.
            groupObj.name = index.ToString();
            GameCommon.RegisterButtonClickEvent(groupObj, OnClick_Select);
            groupObj.SetTransActive(true);
            return groupObj;

        }

        private void SetOneGroup(EggCardGroup cardGroup, Transform parent)
        {
            // Card slots are the row's children. New slots are appended at the end, so GetChild(i)
            // finds the one just created.
            int maxCardNum = CommonTools.MathMax(cardGroup.CardList.Count, parent.childCount);
            for (int i = 0; i < maxCardNum; ++i)
            {
                if (i >= parent.childCount)
                {
                    Transform cardPref = GameObject.Instantiate(_cardPrefab, parent);
                    cardPref.LocalNormalize();
                    cardPref.gameObject.SetActive(true);
                }
                Transform trans1 = parent.GetChild(i);
                if (i < cardGroup.CardList.Count)
                {
                    SetOneCard(trans1, cardGroup.CardList[i]);
                    trans1.gameObject.SetActive(true);
                }
                else
                {
                    trans1.gameObject.SetActive(false);
                }
            }
        }

        private void SetOneCard(Transform trans, EggCardInfo cardInfo)
        {
            GuanEggCardEndgameClickable cardClickComponent = trans.gameObject.GetOrAddComponent<DDZ.UI.GuanEggCardEndgameClickable>();
            if (cardInfo.IsFromFengRenPei)
            {
                // Cards flagged IsFromFengRenPei have 54 subtracted from ServerNum before display,
                // and are then marked by SetSelectGroupsCardState.
                cardClickComponent.SetCardInfoByNum(cardInfo.ServerNum - 54, DDZGuanEggManager.Instance.fengRenPeiNum, true);
            }
            else
            {
                cardClickComponent.SetCardInfoByNum(cardInfo.ServerNum, DDZGuanEggManager.Instance.fengRenPeiNum, true);
            }
            cardClickComponent.SetSelectGroupsCardState(cardInfo.IsFromFengRenPei);
        }

        /// <summary>
        /// Hides the panel, then sends the row index. That index matches the position in the list
        /// last passed to SetAllCandidateGroups.
        /// </summary>
        private void OnClick_Select(UnityEngine.UI.Button btn)
        {
            this.transform.gameObject.SetActive(false);

            int chosenIndex = int.Parse(btn.name);
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_SELECT_DIVERSE_OUT_CARD_RESULT, chosenIndex);
        }

    }
}
