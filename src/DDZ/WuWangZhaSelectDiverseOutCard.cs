/*
 * Shows a popup of alternative groupings for one play, one row per candidate, and reports which
 * row the user picks. Init must run first: it finds and hides the row and card templates, makes a
 * click on the popup's own Button hide it, and adds a clock. SetAllCandidateGroups sizes the
 * scroll view and fills pooled rows and card slots, creating missing ones and hiding extras.
 * Clicking a row hides the popup and sends WUWANGZHAECLICKSELECTDIVERSE with the row's index,
 * taken from its name.
 */
using DDZ.UI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class WuWangZhaSelectDiverseOutCard : MonoBehaviour
    {
        /// <summary>
        /// 缓存变体牌形控件对象列表
        /// </summary>
        List<Transform> _listVerticalGroup = new List<Transform>();

        public TableClock tableClock;
        public Button _closeBtn;
        Transform _scrollView;
        Transform _cardPrefab;
        Transform _groupParentPref;
        Transform _verticalGroup;
        public void Init()
        {
            _scrollView = transform.Find("ScrollView");
            _cardPrefab = _scrollView.Find("TDLZCardPrefab");
            _cardPrefab.SetTransActive(false);
            _groupParentPref = _scrollView.Find("GroupParent");
            _groupParentPref.SetTransActive(false);

            _closeBtn = transform.GetComponent<Button>();
            _verticalGroup = _scrollView.Find("Viewport/VerticalLayoutGroup");

            _closeBtn.onClick.AddListener(() =>
            {
                gameObject.SetActive(false);
            });

            tableClock = _scrollView.Find("ClockParent/Clock").gameObject.AddComponent<TableClock>();
            tableClock.Init();
            tableClock.SetDecoration(1001);
        }

        /// <summary>
        /// 设置所有候选组合
        /// </summary>
        /// <param name="allCardGroup"></param>
        public void SetAllCandidateGroups(List<CardGroupGo> allCardGroup)
        {
            //底板调节
            ResizeView(allCardGroup);
            transform.gameObject.SetActive(true);
            // Loops over the larger of the candidate count and the pooled row count, so missing
            // rows are created and leftovers are hidden. For example, 2 candidates with 4 pooled
            // rows fills rows 0 and 1 and hides rows 2 and 3.
            int count = CommonTools.MathMax(allCardGroup.Count, _listVerticalGroup.Count);
            for (int i = 0; i < count; i++)
            {
                if (i >= _listVerticalGroup.Count)
                {
                    //如果没有初始化UI，则初始化一组UI
                    Transform newGroup = CreateOneGroup(i);
                    _listVerticalGroup.Add(newGroup);
                }
                Transform group = _listVerticalGroup[i];

                if (i < allCardGroup.Count)
                {
                    group.gameObject.SetActive(true);
                    SetOneGroup(allCardGroup[i], group);
                }
                else
                {
                    //多余的UI组隐藏起来
                    group.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// 调整滑动容器大小
        /// </summary>
        /// <param name="allCardGroup"></param>
        private void ResizeView(List<CardGroupGo> allCardGroup)
        {
            //设置垂直方向大小
            float height = 0;
            // Height is 218 for two candidates, 290 for three, and 300 for any other count,
            // including one.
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

            //设置水平方向大小
            float width = 0;
            // Width follows the first candidate's card count, so at least one candidate is
            // expected. Up to 9 cards gives 377; 12 cards gives 377 + 3 * 30.5 = 468.5.
            if (allCardGroup[0].CardList.Count <= 9)
            {
                width = 377;
            }
            else
            {
                width = 377 + (allCardGroup[0].CardList.Count-9)*30.5f;
            }
            _scrollView.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
        }

        /// <summary>
        /// 创建新的UI组
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private Transform CreateOneGroup(int index)
        {
            Transform newPrefab = Instantiate<Transform>(_groupParentPref, _verticalGroup);
            newPrefab.LocalNormalize();
            // The row's name carries its index, which OnClick_Select parses back. It matches the
            // list position because rows are only ever appended.
            newPrefab.name = index.ToString();
            GameCommon.RegisterButtonClickEvent(newPrefab, OnClick_Select, true, true);
            newPrefab.SetTransActive(true);
            return newPrefab;
        }

        /// <summary>
        /// 设置一个UI组
        /// </summary>
        /// <param name="cardGroup"></param>
        /// <param name="parent"></param>
        private void SetOneGroup(CardGroupGo cardGroup, Transform parent)
        {
            // Card slots inside a row are pooled the same way as rows: made on demand and hidden
            // when the candidate has fewer cards.
            int count = CommonTools.MathMax(cardGroup.CardList.Count, parent.childCount);
            for (int i = 0; i < count; i++)
            {
                if (i >= parent.childCount)
                {
                    //不够牌数量 则生成新的预制体
                    Transform newPrefab = Instantiate<Transform>(_cardPrefab, parent);
                    newPrefab.LocalNormalize();
                    newPrefab.gameObject.SetActive(true);
                }
                Transform cardTrans = parent.GetChild(i);

                if (i < cardGroup.CardList.Count)
                {
                    SetOneCard(cardTrans,cardGroup.CardList[i]);
                    cardTrans.gameObject.SetActive(true);
                }
                else
                {
                    //多余牌隐藏
                    cardTrans.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// 设置单张牌
        /// </summary>
        /// <param name="trans"></param>
        /// <param name="cardInfo"></param>
        private void SetOneCard(Transform trans,CardInfoGo cardInfo)
        {
            // An existing clickable is reused on pooled slots, so reused cards carry no extra
            // components.
            JDCardEndgameClickable clickable = CommonTools.GetOrAddComponent<JDCardEndgameClickable>(trans.gameObject);
            clickable.SetCardInfoByNum(cardInfo.ServerNum, true);
            clickable.SetZhaShow(false);
            clickable.SetDizhuShow(false);
        }

        /// <summary>
        /// 选择变体牌形
        /// </summary>
        /// <param name="btn"></param>
        private void OnClick_Select(Button btn)
        {
            transform.gameObject.SetActive(false);
            // The index comes from the row name set in CreateOneGroup, which is why rows must keep
            // that name.
            int index = int.Parse(btn.name);
            EventCenter.Instance.SendEvent(EventCenter.GameEvent.WUWANGZHAECLICKSELECTDIVERSE, index);
        }
    }
}
