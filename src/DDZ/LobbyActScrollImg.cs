/*
 * A horizontal carousel of up to three activity pages, with three indicator images and automatic
 * advance. SetData runs InitView once, then fills the pages and starts the advance timer when
 * there is more than one page. InitSwichImgList reuses pooled page copies or clones the hidden
 * actImg template, and places page i at i * 220 on x. ExchangeScorllImg slides the current page
 * out and the next one in over 0.5 s, guarded by isExchanging, which LobbyActImg also checks. When
 * the slide ends it updates the indicators and restarts the timer, which calls ExchangeScorllImg
 * again, so pages keep cycling.
 */
using System.Collections;
using System.Collections.Generic;
using DDZ.UI;
using DG.Tweening;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class LobbyActScrollImg : MonoBehaviour
    {
        /// <summary>
        /// Page transforms are pooled across SetData calls; pages beyond the new count are hidden,
        /// not destroyed.
        /// </summary>
        private List<Transform> _imgExchangeList = new List<Transform>();

        /// <summary>
        /// This is true while a slide tween runs. It blocks new slides and page pointer input until
        /// the tween callback clears it.
        /// </summary>
        public bool isExchanging;

        /// <summary>
        /// Index into _imgExchangeList of the page now centred. It is reset to 0 on each SetData.
        /// </summary>
        private int curShowHaiBaoIdx = 0;

        private Transform actImg;

        private List<Image> _haiBaoSwichImgList = new List<Image>();

        /// <summary>
        /// Seconds before the first automatic advance. Example: moveOffset 5 gives 3 + 0.5 = 3.5 s.
        /// After that first wait it becomes 3 s.
        /// </summary>
        private float _moveOffset = 0;

        private int scrollImgCount = 0;
        public int GetScrollImgCount() => scrollImgCount;
        private Coroutine curIE;
        /// <summary>
        /// Page width (220). It is both the spacing between pages and the slide distance.
        /// </summary>
        private float x_offset;
        // Use this for initialization
        void Start()
        {
        }

        void OnDisable()
        {
            Debug.Log("disAble");
        }


        void InitView()
        {
            // A filled indicator list means the view was already built, so repeated SetData calls
            // skip the lookups.
            if (_haiBaoSwichImgList.Count != 0)
            {
                return;
            }
            actImg = transform.Find("showPos/actImg");
            GameObjectEx.SetActiveEx(actImg.gameObject, false);
            _haiBaoSwichImgList.Add(transform.Find("exchangeGroup/exchange1").GetComponent<Image>());
            _haiBaoSwichImgList.Add(transform.Find("exchangeGroup/exchange2").GetComponent<Image>());
            _haiBaoSwichImgList.Add(transform.Find("exchangeGroup/exchange3").GetComponent<Image>());

            // The root, the template and the showPos mask all get the same 220 × 98 size, so
            // exactly one page is visible.
            var imgSize = new Vector2(220, 98f );
            transform.GetComponent<RectTransform>().sizeDelta = imgSize;
            actImg.GetComponent<RectTransform>().sizeDelta = imgSize;
            transform.Find("showPos").GetComponent<RectTransform>().sizeDelta = imgSize;
            x_offset = imgSize.x;
        }
        public void SetData(List<IconLayoutSingleInfo> imgTypeList, float moveOffset)
        {
            InitView();

            curShowHaiBaoIdx = 0;
            InitSwichImgList(imgTypeList);

            // scrollImgCount is capped at the three pages that are built.
            scrollImgCount = Mathf.Min(imgTypeList.Count, 3);
            _moveOffset = 3 + 0.1f * moveOffset;
            // Moving exchangeGroup last draws the indicators above the pages cloned into showPos.
            transform.Find("exchangeGroup").SetAsLastSibling();
            if (scrollImgCount > 1)
            {
                // Only one timer chain may run, so the previous one is stopped before a new one
                // starts.
                if (curIE != null)
                {
                    StopCoroutine(curIE);
                }
                curIE = StartCoroutine(IEStartExchangeScrollDelay());
            }
        }
        void InitSwichImgList(List<IconLayoutSingleInfo> imgTypeList)
        {
            // Indicators are hidden first. A single page then shows none; two pages show
            // indicators 0 and 1; three pages show all three.
            GameObjectEx.SetActiveEx(_haiBaoSwichImgList[0].gameObject, false);
            GameObjectEx.SetActiveEx(_haiBaoSwichImgList[1].gameObject, false);
            GameObjectEx.SetActiveEx(_haiBaoSwichImgList[2].gameObject, false);

            activityIconList.Clear();
            if (_imgExchangeList.Count > 0)
            {
                for (int i = 0; i < _imgExchangeList.Count; i++)
                {
                    GameObjectEx.SetActiveEx(_imgExchangeList[i].gameObject, false);
                }
            }
            for (int i = 0; i < 3; i++)
            {
                if (i >= imgTypeList.Count) break;
                if (i > 0)
                {
                    GameObjectEx.SetActiveEx(_haiBaoSwichImgList[0].gameObject, true);
                    GameObjectEx.SetActiveEx(_haiBaoSwichImgList[i].gameObject, true);
                }

                // The pool only grows. New clones are added when the data has more pages than have
                // ever been built.
                if (i >= _imgExchangeList.Count)
                {
                    Transform imgTrans = Instantiate(actImg, transform.Find("showPos"));
                    imgTrans.GetComponent<LobbyActImg>().SetData(this, imgTypeList[i]);
                    GameObjectEx.SetActiveEx(imgTrans.gameObject, true);
                    _imgExchangeList.Add(imgTrans);
                    // Every page sits at y = -49 and x = i * x_offset, so page 0 is centred and
                    // the rest wait off to the right.
                    imgTrans.GetComponent<RectTransform>().anchoredPosition = new Vector2(i * x_offset, -49f);
                }
                else
                {
                    _imgExchangeList[i].GetComponent<LobbyActImg>().SetData(this, imgTypeList[i]);
                    GameObjectEx.SetActiveEx(_imgExchangeList[i].gameObject, true);
                    _imgExchangeList[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(i * x_offset, -49f);
                }
                // Icons shown now are kept so TryUpdateActImgRed can skip unrelated red-point
                // updates.
                activityIconList.Add(imgTypeList[i].icon);
            }

            // The indicator matching curShowHaiBaoIdx is fully opaque and the others are at half
            // alpha.
            for (int i = 0; i < _haiBaoSwichImgList.Count; i++)
            {
                if (i == curShowHaiBaoIdx)
                {
                    _haiBaoSwichImgList[i].color = new Color(1, 1, 1, 1);
                }
                else
                {
                    _haiBaoSwichImgList[i].color = new Color(1, 1, 1, 0.5f);
                }
            }
        }

        List<string> activityIconList = new List<string>();
        /// <summary>
        /// Only acts when actIcon is one of the shown pages. It then refreshes the red dot of every
        /// active LobbyActImg below this object; GetComponentsInChildren skips inactive pooled
        /// pages by default.
        /// </summary>
        public void TryUpdateActImgRed(string actIcon)
        {
            if (activityIconList.Count == 0)
            {
                return;
            }
            if (activityIconList.Contains(actIcon))
            {
                var _list = transform.GetComponentsInChildren<LobbyActImg>();
                foreach (var item in _list)
                {
                    item.RefreshRed();
                }
            }
        }
        /// <summary>
        /// flag 1 moves to the next page and flag 0 to the previous one, wrapping via
        /// GetNextShowHaiBaoIdx.
        /// </summary>
        public void ExchangeScorllImg(int flag = 0)
        {

            if (isExchanging) return;
            if (scrollImgCount <= 1) return;
            isExchanging = true;

            // A manual swipe stops the pending timer, so the automatic wait starts again from zero
            // after this slide.
            if (curIE != null)
            {
                StopCoroutine(curIE);
            }
            var nextIdx = GetNextShowHaiBaoIdx(flag);
            // With flag 1, the next page is first placed at +220 and the current page moves to
            // -220, so content moves left. With flag 0 the directions reverse.
            int tween_offset = -1;
            if (flag == 1)
                tween_offset = 1;
            _imgExchangeList[nextIdx].GetComponent<RectTransform>().anchoredPosition = new Vector2(tween_offset * x_offset, -49f);

            var sequence = DOTween.Sequence();
            sequence.Append(_imgExchangeList[curShowHaiBaoIdx].transform.DOLocalMoveX(tween_offset * -x_offset, 0.5f));
            sequence.Join(_imgExchangeList[nextIdx].transform.DOLocalMoveX(0, 0.5f));
            // The callback fires when both 0.5 s tweens end. It then commits the new index,
            // recolours the indicators, releases the guard and restarts the timer.
            sequence.InsertCallback(0.5f, () =>
            {

                curShowHaiBaoIdx = nextIdx;
                for (int i = 0; i < _haiBaoSwichImgList.Count; i++)
                {
                    if (i == curShowHaiBaoIdx)
                    {
                        _haiBaoSwichImgList[i].color = new Color(1, 1, 1, 1);
                    }
                    else
                    {
                        _haiBaoSwichImgList[i].color = new Color(1, 1, 1, 0.5f);
                    }
                }
                isExchanging = false;
                curIE = StartCoroutine(IEStartExchangeScrollDelay());
            });

        }
        /// <summary>
        /// Wraps around the page count. With 3 pages, flag 0 from 0 gives 2, and flag 1 from 2
        /// gives 0.
        /// </summary>
        int GetNextShowHaiBaoIdx(int flag)
        {
            switch (flag)
            {
                case 0:
                    if (curShowHaiBaoIdx == 0) return scrollImgCount - 1;
                    if (curShowHaiBaoIdx > 0) return curShowHaiBaoIdx - 1;
                    return 0;
                default:
                    if (curShowHaiBaoIdx < scrollImgCount - 1) return curShowHaiBaoIdx + 1;
                    return 0;
            }
        }

        IEnumerator IEStartExchangeScrollDelay()
        {
            // After this first wait, later waits use 3 s; it always advances with flag 1.
            yield return new WaitForSeconds(_moveOffset);
            _moveOffset = 3f;
            ExchangeScorllImg(1);
        }
        public void OnClickScrollImg(IconLayoutSingleInfo info)
        {
            // The click sound plays for every icon. Icons not listed below do nothing more.
            SoundMgr.Instance.PlayVoice("btn_click_positive", null);
            switch (info.icon)
            {
                case "activityCarnival":
                    // activityCarnival sends no request until hall info exists, or while
                    // defendingAnchorInfo has a location of 0 or more.
                    if (MonoSingleton<LobbyMgr>.Instance._hallInfo == null)
                    {
                        return;
                    }

                    if (MonoSingleton<LobbyMgr>.Instance.defendingAnchorInfo != null && MonoSingleton<LobbyMgr>.Instance.defendingAnchorInfo.location > -1)
                    {
                        return;
                    }
                    MonoSingleton<LobbyMgr>.Instance.SendReqLobbyActivityIconLock("activityCarnival");
                    break;
                case "jumpToRoom":
                    {
                        // The room mode index comes from the info's sessionIndex and is set before
                        // the request goes out.
                        HallInfo.Instance.roomList.selectModeInit = info.sessionIndex;
                        MonoSingleton<LobbyMgr>.Instance.SendReqLobbyActivityIconLock("jumpToRoom");
                        break;
                    }
                case "accumulatePay":
                    {
                        MonoSingleton<LobbyMgr>.Instance.SendReqLobbyActivityIconLock("accumulatePay");
                        break;
                    }
                case "activityCollection":
                    {
                        MonoSingleton<LobbyMgr>.Instance.SendReqLobbyActivityIconLock("activityCollection");
                        break;
                    }
                case "blindBox":
                    {
                        // The store tab is taken from the info's defaultChildTabId before the lock
                        // request, and legendWish does the same.
                        Singleton<DecorationMgr>.Instance.willShowTabInDecorationStore = info.defaultChildTabId;
                        MonoSingleton<LobbyMgr>.Instance.SendReqLobbyActivityIconLock("blindBox");
                        break;
                    }
                case "sxzp":
                    MonoSingleton<LobbyMgr>.Instance.SendReqLobbyActivityIconLock("sxzp");
                    break;
                case "baJieZP":
                    MonoSingleton<LobbyMgr>.Instance.SendReqLobbyActivityIconLock("baJieZP");
                    break;
                case "bjrsg":
                    Singleton<ActivityCollectionMgr>.Instance.OpenView(ActivityType.FeedMonkey);
                    break;
                case "playModeChallenge":
                    MonoSingleton<PlayModeChallengeMgr>.Instance.SendBaseReq();
                    GAManager.Instance.track(GAManager.EventType.game, "game_challenge_click", "card1", "banner_click");
                    break;
                case "goldenTower":
                    Singleton<ActivityCollectionMgr>.Instance.OpenView(ActivityType.GoldenTower);
                    break;
                case "amusementParkEntrance":
                    {
                        Singleton<AmusementParkMgr>.Instance.OpenView();
                        GAManager.Instance.track(GAManager.EventType.game, "Garden_party_main", "card1", "hall_youyuanhui");
                        break;
                    }
                case "newcomerGuideAct":
                    {
                        Singleton<NewcomerGuideActMgr>.Instance.OpenView();
                        break;
                    }
                case "advancedGuideAct":
                    {
                        Singleton<NewcomerGuideActMgr>.Instance.OpenAdvancedView();
                        break;
                    }
                case "excellentGuideAct":
                    {
                        Singleton<NewcomerGuideActMgr>.Instance.OpenExcellentView();
                        break;
                    }
                case "rolePieceInfo":
                    {
                        Singleton<DecorationMgr>.Instance.willShowTabInDecorationStore = 22;
                        Singleton<DecorationMgr>.Instance.OpenDecorationStore(false);
                        GAManager.Instance.track(GAManager.EventType.game, "jijia_mibao", "card1", "enter", "card2", "banner");
                        break;
                    }
                case "legendWish":
                    {
                        Singleton<DecorationMgr>.Instance.willShowTabInDecorationStore = info.defaultChildTabId;
                        MonoSingleton<LobbyMgr>.Instance.SendReqLobbyActivityIconLock("legendWish");
                        break;
                    }
            }
        }
    }
}
