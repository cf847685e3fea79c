/*
 * Renders one village entry in the scroller. Awake caches child widgets by name, and SetDate fills
 * them from a VillageOfAnchorListInfo and rebinds the click. A click stores the village id in
 * VillageOfAnchorMgr, opens the main village window and sends an analytics event.
 */
using UnityEngine;
using UnityEngine.UI;
using DDZ.EnhancedUI.EnhancedScroller;

namespace DDZ.UI
{
    public class VillageOfAnchorItem : EnhancedScrollerCellView
    {
        public URLRawImage m_picBg;
        public URLRawImage m_pic;
        public Text m_villageName;
        public Transform m_tipNode;
        public Transform m_villageNode;
        public Text m_name;
        public Text m_value1;
        public Text m_value2;
        public Button m_itemBtn;
        public Transform m_red;

        /// <summary>
        /// Lookups run when the cell wakes, so these fields are ready before the scroller's first
        /// SetDate.
        /// </summary>
        public void Awake() {
            m_itemBtn = transform.GetComponent<Button>();
            m_picBg = gameObject.GetComponent<URLRawImage>();
            m_pic = transform.Find("pic").GetComponent<URLRawImage>();
            m_villageName = transform.Find("villageName").GetComponent<Text>();
            m_tipNode = transform.Find("tipNode");
            m_villageNode = transform.Find("villageNode");
            m_name = transform.Find("name").GetComponent<Text>();
            m_value1 = transform.Find("value1").GetComponent<Text>();
            m_value2 = transform.Find("value2").GetComponent<Text>();
            m_red = transform.Find("red");
        }

        private void OnEnable()
        {
        }

        private void OnDisable()
        {
        }


        private void RegisterButtonsEvent()
        {
        }

        private void UnRegisterButtonsEvent()
        {
        }


        public void SetDate(VillageOfAnchorListInfo data)
        {

            // A configured background loads from its URL and tints the name with fontColor as rich
            // text. For example, fontColor "#FFFFFF" and name "A" give "<color=#FFFFFF>A</color>".
            // Otherwise the name stays plain and a bundled image is loaded.
            if (!string.IsNullOrEmpty(data.uiConfig.bgUrl))
            {
                m_picBg.ImgUrl = data.uiConfig.bgUrl;
                m_name.text = string.Format("<color={0}>{1}</color>", data.uiConfig.fontColor, data.name);
            }
            else
            {
                m_name.text = data.name;
                GameCommon.LoadRawImage(m_picBg.GetComponent<RawImage>(), "UI/Atlas/villageOfAnchor/db_pyc.png");
            }
            m_pic.ImgUrl = data.icon;
            m_villageName.text = data.anchorName;
            // The tip node marks villages whose id appears in the manager's joinedIds.
            m_tipNode.gameObject.SetActiveEx(Singleton<VillageOfAnchorMgr>.Instance.listData.joinedIds.Contains(data.id));
            m_value1.text = GameCommon.ConvertLongNum2DisplayStr(data.fans);
            m_value2.text = GameCommon.ConvertLongNum2DisplayStr(data.prosperity);
            // The red dot shows if either flag is set.
            m_red.gameObject.SetActiveEx(data.redPoint || data.luckyBagRedPoint);

            // Recycled cells get a fresh handler each fill, so a click always carries the id of
            // the data shown now.
            m_itemBtn.onClick.RemoveAllListeners();
            m_itemBtn.onClick.AddListener(() => { OnItemBtnClick(data.id); });
        }

        public void UpdateView(VillageOfAnchorListInfo data)
        {
            SetDate(data);
        }
        private void OnItemBtnClick(int id) {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            // The id must be stored before the window opens, because views such as
            // VillageOfAnchorHonor read currSelectVillageId to build their requests.
            Singleton<VillageOfAnchorMgr>.Instance.currSelectVillageId = id;
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIVillageOfAnchorMainView>();
            // The tracked event carries parameter pairs, with the clicked village id as param03.
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "unionEvent",
                new string[] { "param01", "click", "param02", "jincun", "param03", id.ToString() });
        }
    }
}
