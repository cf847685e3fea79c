/*
 * Displays one milestone reward on a progress track and handles clicks on it. SetView takes a
 * CoinGoProgressReward and shows the picture and amount of its first reward. It uses the
 * milestone's state to pick which marker node is visible and which outline color the amount gets.
 * The click handler reads that same stored state. In state 1 it sends a claim request for the
 * milestone's count and logs an analytics event; in any other state it opens a reward info popup
 * at the button. Awake binds the component fields before OnEnable attaches the click handler.
 */
using DG.Tweening;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class CoinGoProgressItem : MonoBehaviour
    {
        public UISoundButton m_item_UISoundButton;

        public URLRawImage m_pic_URLRawImage;

        public Text m_num_Text;

        public Outline m_num_Outline;

        public RectTransform m_canGet_RectTransform;

        public RectTransform m_geted_RectTransform;

        public Text m_chellangeCount_Text;

        /// <summary>
        /// The milestone last passed to SetView. The click handler reads its state and count at
        /// click time, so SetView must run before the first click.
        /// </summary>
        public CoinGoProgressReward curProgressReward;

        /// <summary>
        /// The first entry of curProgressReward.rewards; any further entries are not displayed.
        /// </summary>
        public CoinGoReward data;

        /// <summary>
        /// Reset is followed by a fixed sequence of CurrentObject calls, so this order has to match
        /// the order of objects held by UIRuntimeComponents. Swapping two lines would bind the
        /// wrong objects.
        /// </summary>
        public void InitUi()
        {
            var uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            uiRuntimeComponents.Reset();

            m_item_UISoundButton = uiRuntimeComponents.CurrentObject() as UISoundButton;
            m_pic_URLRawImage = uiRuntimeComponents.CurrentObject() as URLRawImage;
            m_num_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_num_Outline = uiRuntimeComponents.CurrentObject() as Outline;
            m_canGet_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_geted_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_chellangeCount_Text = uiRuntimeComponents.CurrentObject() as Text;
        }

        protected void Awake()
        {
            InitUi();
            InitView();
        }

        public void RegisterEventHandler()
        {

        }

        public void UnRegisterEventHandler()
        {

        }

        protected void OnEnable()
        {
            RegisterEventHandler();
            OnAddListener();
        }

        protected void OnDisable()
        {
            UnRegisterEventHandler();
        }

        protected void OnDestroy()
        {
        }

        public void OnAddListener()
        {
            // Clearing first stops repeated OnEnable calls from stacking extra click handlers on
            // the button.
            m_item_UISoundButton.RemoveAllListeners();
            m_item_UISoundButton.AddListener(() =>
            {
                if (curProgressReward.state == 1)
                {
                    Debug.LogError("领取奖励");
                    MonoSingleton<CoinGoMgr>.Instance.SendMsgGetReward(curProgressReward.count);

                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "coinrush_btn", new string[]
                    {
                        "card1", "reward", "card2", data.itemId
                    });
                }
                else
                {
                    MonoSingleton<RewardInfoMgr>.Instance.ShowRewardInfo(data.itemId, data.pic, data.desc, data.tip, data.count, m_item_UISoundButton.transform.position);
                }
                
            }, true, true);
        }

        public void OnRemoveListener()
        {

        }

        public void InitView()
        {

        }

        public void SetView(CoinGoProgressReward progressReward)
        {
            curProgressReward = progressReward;
            data = progressReward.rewards[0];
            m_pic_URLRawImage.ImgUrl = data.pic;
            m_num_Text.text = GameCommon.ConvertLongNum2DisplayStr(data.count) ?? "";
            // State 1 shows the claimable marker and state 2 the collected marker; state 0 shows
            // neither.
            m_canGet_RectTransform.gameObject.SetActiveEx(progressReward.state == 1);
            m_geted_RectTransform.gameObject.SetActiveEx(progressReward.state == 2);
            if (progressReward.state == 0)
            {
                m_num_Outline.effectColor = new Color32(62, 80, 189, 128);
            }
            else
            {
                m_num_Outline.effectColor = new Color32(198, 100, 37, 128); 
            }
            m_chellangeCount_Text.text = string.Format("{0}次", progressReward.count);
        }
    }
}
