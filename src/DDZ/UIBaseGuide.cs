/*
 * Base view for a paged guide in which each child of the scrolled content is one page, with pages
 * 826 units apart on x and one indicator dot per page in the bottom bar. The bottom button
 * advances one page, and releasing a drag snaps to a page chosen by distance thresholds. Either
 * way the content is tweened, and then the dots, the button look and NowPage are updated. On the
 * last page the button shows its end look and calls CloseClickEvent instead of advancing. Enabling
 * the view resets it to page 0.
 */
using Spine.Unity;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DDZ.UI;
using Spine;



namespace DDZ
{
    public class UIBaseGuide : UIAniBaseView
    {
        protected Transform contentRoot;
        protected Transform content;
        protected ScrollRect contentScroll;

        protected Button btn_down;
        protected Transform btn_down_next;
        protected Transform btn_down_end;



        /// <summary>
        /// Index of the page shown. During a snap tween it keeps the old value until the tween
        /// completes.
        /// </summary>
        protected int NowPage = 0;
        protected Transform pagesParent;
        protected GameObject page_example;

        /// <summary>
        /// Indicator dots, one per content child at init time. Index 0 is the template dot itself.
        /// </summary>
        protected List<Transform> pages;


        public override void initView()
        {
            contentRoot = transform.Find("ContentRoot");
            content = contentRoot.Find("content/Viewport/Content");
            contentScroll = contentRoot.Find("content").GetComponent<ScrollRect>();


            btn_down = contentRoot.Find("down/Button").GetComponent<Button>();
            btn_down_next = btn_down.transform.Find("next");
            btn_down_end = btn_down.transform.Find("end");

            pagesParent = contentRoot.Find("down/show");
            page_example = contentRoot.Find("down/show/page").gameObject;
            btn_down.onClick.AddListener(DownBtnFunc);
            EventTriggerListener.GetListener(contentScroll.gameObject).onPointerUp += onPointerUp;
            EventTriggerListener.GetListener(contentScroll.gameObject).onDrag += onDrag;


            // The template dot serves as the first indicator and one clone is made for each
            // further page. With no content children the list stays empty.
            pages = new List<Transform>();
            for (int i = 0; i < content.childCount; i++)
            {
                if (i == 0)
                {
                    pages.Add(page_example.transform);
                }
                else
                {
                    var item = Instantiate(page_example, pagesParent);
                    pages.Add(item.transform);
                }
            }

        }

        protected override void OnEnable()
        {
            base.OnEnable();
            InitFunc();
        }

        protected virtual void InitFunc()
        {
            SetSelectedShow(0);
            NowPage = 0;

            if (content != null)
            {
                // Jumps straight to page 0 without a tween. Since NowPage is 0 the multiplier has
                // no effect and x becomes 0.
                float posX = 0 - 832 * NowPage;
                content.localPosition = new Vector3(posX, content.localPosition.y, content.localPosition.z);

            }

        }



        /// <summary>
        /// True on every page but the last; decides whether the bottom button advances or closes.
        /// </summary>
        protected bool ToNext = true;

        /// <summary>
        /// Called when the bottom button is pressed on the last page; it does nothing in this
        /// class.
        /// </summary>
        protected virtual void CloseClickEvent(Button btn = null)
        {

        }

        protected virtual void DownBtnFunc()
        {
            if (ToNext)
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                // Advances from NowPage, which still holds the old page while a snap tween runs.
                SetCurrSelectItemPos(NowPage + 1);
            }
            else
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                CloseClickEvent();
            }
        }

        protected virtual void onDrag(GameObject go, PointerEventData eventData)
        {
            SetItemChange();
        }

        protected virtual void onPointerUp(GameObject go, PointerEventData eventData)
        {
            SetEndPosData();
        }

        void SetItemChange()
        {
            for (int i = 0; i < content.childCount; i++)
            {
            }
        }

        void SetEndPosData()
        {
            float posX = content.transform.localPosition.x;

            for (int i = 0; i < content.childCount; i++)
            {
                if (i == NowPage)
                {
                    // pos is the page whose left edge the content has passed, floor(-x/826); for
                    // example, x -950 gives pos 1. Only the iteration matching NowPage does any
                    // work.
                    var pos = Mathf.FloorToInt(-posX / 826f);

                    // Content dragged right of page 0 (any x above 0 gives pos -1) or past the
                    // last page snaps back to the current page.
                    if (pos < 0 || pos > content.childCount - 1)
                    {
                        SetCurrSelectItemPos(NowPage);
                        return;
                    }



                    // On the first page a drag left of more than 100 units moves to the next page,
                    // and a shorter one returns. Example: x -150 gives page 1, x -50 stays on page
                    // 0. At x exactly 0 no move is requested.
                    if (NowPage == 0)
                    {
                        if (posX < 0)
                        {
                            if (posX < -(pos * 826) - 100)
                            {
                                SetCurrSelectItemPos(pos + 1);
                            }
                            else
                            {
                                SetCurrSelectItemPos(pos);
                            }
                        }
                    }
                    else if (NowPage == content.childCount - 1 && NowPage != 0)
                    {
                        // On the last page, dragging back more than 100 units moves to the
                        // previous page. Example with three pages, page 2 at -1652: x -1500 gives
                        // pos 1 and exceeds -1552, so page 1; x -1600 gives pos + 1, so page 2.
                        if (posX > -(pos * 826) - 726)
                        {
                            SetCurrSelectItemPos(pos);

                        }
                        else
                        {
                            SetCurrSelectItemPos(pos + 1);
                        }
                    }
                    else
                    {

                        // Middle pages use the same 100-unit threshold in either direction, and a
                        // smaller move stays. Example on page 1 at -826: x -950 goes to page 2,
                        // -900 stays, -700 goes to page 0.
                        if (posX > -(pos * 826) - 726 && pos < NowPage)
                        {
                            SetCurrSelectItemPos(pos);

                        }
                        else if (posX < -(pos * 826) - 100 && pos >= NowPage)
                        {
                            SetCurrSelectItemPos(pos + 1);
                        }
                        else
                        {
                            SetCurrSelectItemPos(NowPage);
                        }

                    }
                }
            }

        }

        protected virtual void SetCurrSelectItemPos(int index)
        {
            // An index past the last page, such as pos + 1 from a drag on the last page, is
            // clamped to the last page.
            index = index > content.childCount - 1 ? content.childCount - 1 : index;
            if (content != null)
            {
                float posX = 0 - 826 * index;
                // The dots, the button look and NowPage change only when the 0.3 second tween
                // completes.
                content.DOLocalMoveX(posX, 0.3f).OnComplete(() =>
                {
                    SetSelectedShow(index);
                    NowPage = index;
                });
            }


        }

        protected virtual void SetSelectedShow(int pageIndex)
        {

            // The last page hides the next graphic and shows the end graphic by scale; every other
            // page does the reverse.
            if (pageIndex != content.childCount - 1)
            {
                btn_down_next.localScale = Vector3.one;
                btn_down_end.localScale = Vector3.zero;

                ToNext = true;
            }
            else
            {
                btn_down_next.localScale = Vector3.zero;
                btn_down_end.localScale = Vector3.one;
                ToNext = false;
            }
            PageDownPointSelect(pageIndex);
            NowPage = pageIndex;
        }

        protected virtual void PageDownPointSelect(int selectIndex)
        {
            // Scales the selected mark to one on the chosen dot and to zero on all others.
            for (int i = 0; i < pages.Count; i++)
            {
                if (i == selectIndex)
                {
                    pages[i].Find("selected").localScale = Vector3.one;

                }
                else
                {
                    pages[i].Find("selected").localScale = Vector3.zero;
                }
            }
        }




    }

}
