/*
 * Shows the exchange panel: a background, a help banner, a key count and a scrolling list of
 * offers drawn by EnhancedScroller, with this class as the list's delegate. SetView runs on
 * UI_CARNIVAL_EXCHANGE_REFRESH; it takes CarnivalMgr.exchangeResult, fills the header, and then
 * either reloads or refreshes the list. The scroller calls GetNumberOfCells, GetCellViewSize and
 * GetCellView. Each cell is a UICarnivalExchangeItem filled by index from the same exchangeResult.
 */
using DDZ.EnhancedUI.EnhancedScroller;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UICarnivalExchange : DDZMonoBehaviour, IEnhancedScrollerDelegate
    {
        public URLRawImage m_bgImgURL;
        public RectTransform m_content;
        public Text m_keyNum;
        public EnhancedScroller m_list_EnhancedScroller;
        public RectTransform m_itemNode;
        public UISoundButton m_helpBtn;
        public URLRawImage m_helpURL;
        public Text m_helpText;

        private bool _isSendReq = false;
        public CarnivalExchangeResult exchangeResult;


        private Tween m_contentTween = null;

        int listCount = 0;
        private EnhancedScroller scrollList;
        private EnhancedScrollerCellView itemScrollerCellView;

        public void InitUi()
        {
            UIRuntimeComponents uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            // Objects are read in a fixed sequence after Reset, so this assignment order must
            // match the UIRuntimeComponents setup.
            uiRuntimeComponents.Reset();
            m_bgImgURL = uiRuntimeComponents.CurrentObject() as URLRawImage;
            m_content = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_keyNum = uiRuntimeComponents.CurrentObject() as Text;
            m_list_EnhancedScroller = uiRuntimeComponents.CurrentObject() as EnhancedScroller;
            m_itemNode = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_helpBtn = uiRuntimeComponents.CurrentObject() as UISoundButton;
            m_helpURL = uiRuntimeComponents.CurrentObject() as URLRawImage;
            m_helpText = uiRuntimeComponents.CurrentObject() as Text;
        }

        public void Awake()
        {
            InitUi();
            InitView();
        }

        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(UIEventType.UI_CARNIVAL_EXCHANGE_REFRESH, SetView);
        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_CARNIVAL_EXCHANGE_REFRESH, SetView);
        }

        public void OnEnable()
        {
            RegisterEventHandler();
            OnAddListener();

            if (m_content)
            {
                DoMoveTween();
            }
        }

        public void OnDisable()
        {
            UnRegisterEventHandler();
            OnRemoveListener();
        }

        public void OnAddListener()
        {
            m_helpBtn.RemoveAllListeners();
            m_helpBtn.AddListener(() =>
            {
                string ruleUrl = MonoSingleton<CarnivalMgr>.Instance.exchangeResult.ruleDetail;
                MonoSingleton<CarnivalMgr>.Instance.ShowRule(ruleUrl);
                //点击打点
                MonoSingleton<GAHelper>.Instance.GACarnivalRuleClick("exchange");
            }, true, true);
        }

        public void OnRemoveListener()
        {
        }

        public void InitView()
        {
            // The panel stays invisible at scale zero until SetView has data. The template row is
            // hidden because the scroller hands out copies of it for visible cells.
            transform.localScale = Vector3.zero;
            m_itemNode.gameObject.SetActiveEx(false);
            scrollList = m_list_EnhancedScroller;
            itemScrollerCellView = m_itemNode.GetComponent<EnhancedScrollerCellView>();
            // Setting the delegate makes the scroller call the three IEnhancedScrollerDelegate
            // methods below for counts, sizes and cells.
            scrollList.Delegate = this;
        }

        public void SetView()
        {
            exchangeResult = MonoSingleton<CarnivalMgr>.Instance.exchangeResult;
            transform.localScale = Vector3.one;
            m_bgImgURL.ImgUrl = exchangeResult.bgUrl;
            m_helpURL.ImgUrl = exchangeResult.bannerUrl;
            m_helpText.text = exchangeResult.richDesc;
            // Counts above 999 show as 999+, so 1200 keys display as "999+".
            m_keyNum.text = exchangeResult.haveCount > 999 ? "999+" : exchangeResult.haveCount.ToString();

            // A listCount of zero means the list has not been built, or was last built empty, so
            // ReloadData rebuilds it from position 0. Otherwise RefreshActiveCellViews only
            // re-fills the visible cells without a full reload.
            if (listCount <= 0)
            {
                listCount = exchangeResult.exchangeList.Count;
                ReloadList();
            }
            else
            {
                listCount = exchangeResult.exchangeList.Count;
                RefreshList();
            }
        }

        private void DoMoveTween()
        {
            if (m_contentTween != null)
            {
                m_contentTween.Kill();
                m_contentTween = null;
            }

            // The content jumps to x 300 and eases to x -300 over 0.3 seconds, a 600-unit slide
            // left with y held at -95.
            m_content.anchoredPosition = new Vector2(300f, -95f);
            Vector3 to = new Vector3(-300f, -95f, 0f);
            m_contentTween = m_content.DOAnchorPos(to, 0.3f).SetEase(Ease.OutCubic);
        }

        public void ReloadList()
        {
            scrollList.ReloadData(0f);
        }

        public void RefreshList()
        {
            scrollList.RefreshActiveCellViews();
        }

        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            // Returns the count stored by SetView, not a live read of exchangeList, so the
            // scroller sees changes only after SetView runs.
            return listCount;
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            // Every row is 148 units tall, whatever its data.
            return 148f;
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // The scroller returns a recycled or newly copied cell of the template's type, so
            // SetDate has to overwrite everything the cell shows.
            UICarnivalExchangeItem cell = scroller.GetCellView(itemScrollerCellView) as UICarnivalExchangeItem;
            // Names the cell after its data index, which changes as cells are recycled.
            cell.transform.name = string.Format("cellView_{0}", dataIndex);
            cell.SetDate(dataIndex);
            cell.gameObject.SetActiveEx(true);
            return cell;
        }
    }
}
