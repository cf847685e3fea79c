/*
 * A rules window for fans matches, built from FansMatchManager310.rulesResult each time the view
 * is enabled. The SetData coroutine walks the rule entries. An entry with rewards gives one
 * ItemNode row per reward, showing the rank as an icon or as text. An entry without rewards gives
 * one PartNode holding a title and a body text. Rows are clones of hidden template objects placed
 * under the template's parent and then activated. After two frames the layout of lisContent is
 * rebuilt. PartNode and ItemNode only wrap a cloned GameObject and the components read from its
 * UIRuntimeComponents.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace DDZ.UI
{
    public class UIFansMatchRuleView310 : UIBaseView
    {
        // - define
        private UISoundButton btnClose;
        private Text rewardTitle;
        private GameObject itemNode;
        private GameObject partNode;
        private GameObject lisContent;

        public override void initView()
        {
            base.initView();
            InitUi();
        }
        public void InitUi()
        {
            var uiRuntime = gameObject.GetComponent<UIRuntimeComponents>();
            uiRuntime.Reset();
            // These five references come in the sequence UIRuntimeComponents gives after Reset.
            // itemNode and partNode serve as templates for cloning.
            this.btnClose = uiRuntime.CurrentObject() as UISoundButton;
            this.rewardTitle = uiRuntime.CurrentObject() as Text;
            this.itemNode = uiRuntime.CurrentObject() as GameObject;
            this.partNode = uiRuntime.CurrentObject() as GameObject;
            this.lisContent = uiRuntime.CurrentObject() as GameObject;
        }

        protected override void Awake()
        {
            base.Awake();
            btnClose.AddListener(OnbtnCloseClicked, true, false);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Rows are built in a coroutine because the layout rebuild at the end has to wait for
            // later frames.
            StartCoroutine(SetData());
        }
        private void Start()
        {
            this.rectTransform.anchoredPosition3D = new Vector3(0f, 0f, -500);
        }
        protected override void OnDisable()
        {
            base.OnDisable();
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        //绑定事件监听
        public override void OnAddListener()
        {
        }
        //移除事件监听
        public override void OnRemoveListener()
        {
        }

        private void OnbtnCloseClicked()
        {
              MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIFansMatchRuleView310>();
        }

        private IEnumerator SetData()
        {
            var rawData = MonoSingleton<FansMatchManager310>.Instance.rulesResult;
            // A null rules list produces no rows, but the layout rebuild still runs.
            if (rawData.rules != null)
            {
                for (int i = 0; i < rawData.rules.Count; i++)
                {
                    var item = rawData.rules[i];
                    // A non-null rewards list, even an empty one, means the entry is a reward
                    // table, so it produces no PartNode.
                    if (item.rewards != null)
                    {
                        for (int j = 0; j < item.rewards.Count; j++)
                        {
                            // Each clone is a sibling of the template under the same parent. The
                            // template itself is left as it is.
                            var node = new ItemNode(Instantiate(this.itemNode, itemNode.transform.parent));
                            node.SetData(item.rewards[j].rank, item.rewards[j].desc);
                            node.SetActive(true);
                        }
                    }
                    else
                    {
                        var node = new PartNode(Instantiate(this.partNode, partNode.transform.parent));
                        node.SetData(item.title, item.text);
                        node.SetActive(true);
                    }
                }
            }
            // Waits two frames so the new clones have been active for at least a frame before the
            // forced rebuild of lisContent.
            yield return null;
            yield return null;
            LayoutRebuilder.ForceRebuildLayoutImmediate(lisContent.transform as RectTransform);
        }

        public class PartNode
        {
            private GameObject resGo;
            private Text title;
            private Text content;

            public PartNode(GameObject go)
            {
                this.resGo = go;
                // The title text is read first and then the body text, in the order
                // UIRuntimeComponents gives them.
                var uiRun = go.GetComponent<UIRuntimeComponents>();
                this.title = uiRun.CurrentObject() as Text;
                this.content = uiRun.CurrentObject() as Text;
            }

            public void SetData(string title, string content)
            {
                this.title.text = title;
                this.content.text = content;
            }

            public void SetActive(bool active)
            {
                this.resGo.SetActiveEx(active);
            }
        }

        public class ItemNode
        {
            /// <summary>
            /// The rank string goes into the {0} slot. Example: rank "2" gives
            /// "UI/Atlas/comment/other/rank_02.png".
            /// </summary>
            private const string imgRankPath = "UI/Atlas/comment/other/rank_0{0}.png";
            private GameObject resGo;
            private Image rankIcon;
            private Text rankNum;
            private Text desc;

            public ItemNode(GameObject go)
            {
                this.resGo = go;
                var uiRun = go.GetComponent<UIRuntimeComponents>();
                this.rankIcon = uiRun.CurrentObject() as Image;
                this.rankNum = uiRun.CurrentObject() as Text;
                this.desc = uiRun.CurrentObject() as Text;
            }

            public void SetData(string rank, string reward)
            {
                // A rank that parses as an integer shows an icon loaded by path. Any other string,
                // such as a range, is shown as plain text instead. The path uses the original
                // string, not the parsed number.
                if (int.TryParse(rank, out var num))
                {
                    this.rankIcon.gameObject.SetActiveEx(true);
                    this.rankNum.gameObject.SetActiveEx(false);

                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(string.Format(imgRankPath, rank), typeof(Sprite), obj =>
                    {
                        // A Unity object's bool check is false when it is null or destroyed, so a
                        // failed load leaves the icon's current sprite in place.
                        if (obj)
                        {
                            var sprite = obj as Sprite;
                            this.rankIcon.sprite = sprite;
                        }
                    }, true, false);
                }
                else
                {
                    this.rankIcon.gameObject.SetActiveEx(false);
                    this.rankNum.gameObject.SetActiveEx(true);
                    this.rankNum.text = rank;
                }
                // The description is set in both branches. The icon sprite arrives later, when the
                // async load finishes.
                this.desc.text = reward;
            }

            public void SetActive(bool active)
            {
                this.resGo.SetActiveEx(active);
            }
        }
    }
}
