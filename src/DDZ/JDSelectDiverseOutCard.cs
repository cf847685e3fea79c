/*
 * Popup that lists different combinations of the same card type for the player to pick. Init must
 * run first: it finds the templates and container, wires closing and adds the clock.
 * SetAllCandidateGroups sizes the view, shows it and fills rows kept in _listVerticalGroup,
 * creating rows only when more are needed and hiding surplus ones; cards inside a row are reused
 * the same way. Clicking a row hides the popup and sends that row's index, read back from the
 * row's name, through EventCenter.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DDZ.UI;

namespace DDZ
{
    /// <summary>
    /// t同牌型可选组合选取界面
    /// </summary>
    public class JDSelectDiverseOutCard : MonoBehaviour
    {
        List<Transform> _listVerticalGroup = new List<Transform>();
        public DDZ.UI.TableClock tableClock;

        public Button _closeBtn;// 关闭
        Transform _scrollView;
        Transform _cardPrefab;
        Transform _groupParentPref;
        Transform _verticalGroup;

        public void Init()
        {
            _scrollView = transform.Find("ScrollView");
            _cardPrefab = _scrollView.Find("TDLZCardPrefab");
            // The card and row templates are hidden so they never show as entries themselves.
            UnityExtension.SetTransActive(_cardPrefab, false);
            _groupParentPref = _scrollView.Find("GroupParent");
            UnityExtension.SetTransActive(_groupParentPref, false);
            // The Button sits on the popup's own root, so clicking it hides the popup without
            // sending a selection.
            _closeBtn = transform.GetComponent<Button>();
            _verticalGroup = _scrollView.Find("Viewport/VerticalLayoutGroup");
            
            _closeBtn.onClick.AddListener
            (
                () =>
                {
                    gameObject.SetActive(false);
                }
            );

            tableClock = _scrollView.Find("ClockParent/Clock").gameObject.AddComponent<DDZ.UI.TableClock>();
            tableClock.Init();
            tableClock.SetDecoration(DDZCommon.TableDecorationType.TDT_SelectOutCard);
        }



        public void SetAllCandidateGroups(List<CardGroupGo> allCardGroup)
        {
            // Resizing reads allCardGroup[0], so the list must hold at least one group.
            ResizeView(allCardGroup);

            transform.gameObject.SetActive(true);
            int count = allCardGroup.Count;
            //遍历长度取 existCount 和 count 中的较大值
            for (int i = 0, len = CommonTools.MathMax(count, _listVerticalGroup.Count); i < len; i++)
            {
                //如果计数大于现有的牌列，创建新牌列
                Transform group;
                // Rows are created in index order, so a row's position in _listVerticalGroup
                // matches its candidate index.
                if (i >= _listVerticalGroup.Count)
                {
                    Transform newGroup = CreateOneGroup(i);
                    _listVerticalGroup.Add(newGroup);
                }
                group = _listVerticalGroup[i];

                if (i < count)
                {
                    group.gameObject.SetActive(true);
                    SetOneGroup(allCardGroup[i], group);
                }
                else//当前只是创建 实际遍历计数内没有数据可显示
                {
                    group.gameObject.SetActive(false);
                }
            }

        }

        // 调整界面大小
        private void ResizeView(List<CardGroupGo> allCardGroup)
        {
            float deepSizeY;
            // Height: 2 groups give 218, 3 give 290, and any other count, including 1, gives 300.
            if (allCardGroup.Count == 2)
            {
                deepSizeY = 218;
            }
            else if (allCardGroup.Count == 3)
            {
                deepSizeY = 290;
            }
            else
            {
                deepSizeY = 300;
            }
            float deepSizeX;
            // Width follows the first group only: up to 9 cards is 377, and each extra card adds
            // 30.5. Example: 12 cards → 377 + 3 × 30.5 = 468.5.
            if (allCardGroup[0].CardList.Count <= 9)
            {
                deepSizeX = 377;
            }
            else
            {
                deepSizeX = 377 + (allCardGroup[0].CardList.Count - 9) * 30.5F;
            }
            _scrollView.GetComponent<RectTransform>().sizeDelta = new Vector2(deepSizeX, deepSizeY);
        }

        //创建一条可选牌组
        private Transform CreateOneGroup(int index)
        {
            var parent = Instantiate(_groupParentPref, _verticalGroup);
            parent.LocalNormalize();
            // The name stores the row index, and OnClick_Select parses it back.
            parent.name = index.ToString();
            GameCommon.RegisterButtonClickEvent(parent, OnClick_Select);
            UnityExtension.SetTransActive(parent, true);
            return parent;
        }

        //设置一条可选牌组
        private void SetOneGroup(CardGroupGo cardGroup, Transform parent)
        {
            int count = cardGroup.CardList.Count;
            int existCount = parent.childCount;
            //遍历长度取 existCount 和 count 中的较大值
            for (int i = 0, len = CommonTools.MathMax(count, existCount); i < len; i++)
            {
                //如果计数大于现有的牌列，创建新牌
                if (i >= existCount)
                {
                    var newCard = Instantiate(_cardPrefab, parent);
                    newCard.LocalNormalize();
                    newCard.gameObject.SetActive(true);
                }
                Transform card = parent.GetChild(i);
                if (i < count)
                {
                    SetOneCard(card, cardGroup.CardList[i]);
                    card.gameObject.SetActive(true);
                }
                else//当前只是创建 实际遍历计数内没有数据可显示
                {
                    card.gameObject.SetActive(false);
                }
            }
        }

        //设置一张可选牌
        private void SetOneCard(Transform trans, CardInfoGo cardInfo)
        {
            // Reuses the clickable component on a recycled card rather than adding a second one.
            var _drag = CommonTools.GetOrAddComponent<JDCardEndgameClickable>(trans.gameObject);
            _drag.SetCardInfoByNum(cardInfo.ServerNum, true);
            _drag.SetZhaShow(false);
            _drag.SetDizhuShow(false);
        }

        private void OnClick_Select(Button btn)
        {
            transform.gameObject.SetActive(false);
            // Hides the popup before sending, and sends the index that SetAllCandidateGroups
            // matched to allCardGroup.
            int index = int.Parse(btn.name);
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_SELECT_DIVERSE_OUT_CARD_RESULT, index);// 根据牌型选择出牌
        }
    }
}
