/*
 * A popup lists several candidate card groups so the player can pick which one to play. Init
 * caches the scroll view, layout container and two hidden templates; each group row is cloned from
 * the row template into the horizontal layout, and its card slots are reused or cloned from the
 * card template. Rows carry their index in their name, and clicking one hides the popup and sends
 * that index as an event.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DDZ.UI;

namespace DDZ
{
    public class TALVARIOSelectOutCard : MonoBehaviour
    {
        public Button _closeBtn;
        private Transform _scrollView;
        private Transform _cardPrefab;
        private Transform _groupParentPref;
        private Transform _horizonGroup;

        private List<Transform> _listHorizonGroup = new List<Transform>();

        public void Init()
        {
            _scrollView = transform.Find("ScrollView");
            _cardPrefab = transform.Find("GDYCardOutPrefab");
            _cardPrefab.SetTransActive(false);
            _groupParentPref = transform.Find("CardGroupPrefab");
            _groupParentPref.SetTransActive(false);

            // The close button is the popup root's own Button, so a click on the root hides the
            // popup.
            _closeBtn = transform.GetComponent<Button>();
            _horizonGroup = _scrollView.Find("Viewport/HorizontalLayoutGroup");

            _closeBtn.onClick.AddListener(() =>
            {
                gameObject.SetActive(false);
            });
        }

        /// <summary>
        /// Height follows the group count: 2 gives 218, 3 gives 290, any other count gives 300.
        /// Width grows with the first group's size past 9 cards, for example 12 cards gives 377 + 3
        /// * 30.5 = 468.5. An empty list throws at the index.
        /// </summary>
        void ResizeView(List<CardGroup> allCardGroup) {
            float height;
            if (allCardGroup.Count == 2)
            {
                height = 218f;
            }
            else if (allCardGroup.Count == 3)
            {
                height = 290f;
            }
            else {
                height = 300f;
            }

            float width;
            if (allCardGroup[0].CardList.Count <= 9)
            {
                width = 377f;
            }
            else {
                width = 377 + (allCardGroup[0].CardList.Count - 9) * 30.5f;
            }
            _scrollView.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
        }

        private Transform CreateOneGroup(int index) {
            Transform parent = GameObject.Instantiate(_groupParentPref, _horizonGroup);
            parent.LocalNormalize();
            // The name stores the index that OnClick_Select parses back.
            parent.name =index.ToString();

            GameCommon.RegisterButtonClickEvent(parent, OnClick_Select, true, true);

            parent.SetTransActive(true);
            return parent;
        }

        /// <summary>
        /// Existing children are reused and only missing ones are cloned. For example, 5 cards in a
        /// row with 7 children fill the first 5 and hide the last 2.
        /// </summary>
        private void SetOneGroup(List<(int , int)> cardGroup, Transform parent) {
            int maxCount = CommonTools.MathMax(cardGroup.Count, parent.childCount);
            for (int i = 0; i < maxCount; i++) {
                if (i >= parent.childCount) {
                    Transform tran = GameObject.Instantiate(_cardPrefab, parent);
                    tran.LocalNormalize();
                    tran.gameObject.SetActive(true);
                }

                Transform child = parent.GetChild(i);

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

        private void SetOneCard(Transform trans, (int, int) cardInfo) {
            TALVARIOCardEndComponent card = CommonTools.GetOrAddComponent<TALVARIOCardEndComponent>(trans.gameObject);
            // The fourth flag is true only when the two numbers in the pair differ.
            card.SetCardInfoByServerNum(cardInfo.Item1, cardInfo.Item2, false,!(cardInfo.Item1 == cardInfo.Item2), false);
            card.SetAnDizhuShow(false);
            card.SetDizhuShow(false);
            trans.localScale = new Vector3(0.7f, 0.7f, 0);
        }

        private void OnClick_Select(Button btn) {
            transform.gameObject.SetActive(false);
            // This parse depends on the numeric name given in CreateOneGroup.
            int index = int.Parse(btn.name);
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_SELECT_DIVERSE_OUT_CARD_RESULT, index);
        }
    }
}
