/*
 * Shows one row of reward slots. SetView takes a reward list and the row's index, writes the
 * 1-based index into the time text, and walks the children of the reward node: it fills one slot
 * per list entry with an icon and a formatted count, and blanks the slots left over. Awake binds
 * the two fields from the UIRuntimeComponents entries, runs the empty InitView, then attaches
 * OnButtonClick to the component's buttons. OnDestroy detaches them again.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

namespace DDZ.UI
{
    public class IceFishRewardItem : DDZMonoBehaviour
    {
        // 生成的面板属性，不要改动下面的代码
        #region Panel_Auto_Code

        public RectTransform m_RewardNode_RectTransform;
        public Text m_timeTxt_Text;

        /// <summary>
        /// 初始化面板属性Ui组件以替代近期代码中的 [SerializeField] 字段声明
        /// </summary>
        public void InitUi()
        {
            // Reset followed by CurrentObject calls reads the component's stored entries in
            // sequence, so these assignments must keep the order of the entries on the component;
            // an entry of another type leaves the field null through the as-cast.
            UIRuntimeComponents data = gameObject.GetComponent<UIRuntimeComponents>();
            data.Reset();
            this.m_RewardNode_RectTransform = data.CurrentObject() as RectTransform;
            this.m_timeTxt_Text = data.CurrentObject() as Text;

        }

        /// <summary>
        /// 迭代面板按钮组件并完成绑定，自动注册按钮监听
        /// </summary>
        private void RegisterButton()
        {
            //按钮生成代码
            UIRuntimeComponents data = gameObject.GetComponent<UIRuntimeComponents>();
            this.ButtonList = data.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }
        /// <summary>
        /// 记得必须在panel被destroy前将按钮事件反注册
        /// </summary>
        private void UnRegisterButton()
        {
            // RemoveButtonListener takes the button out of ButtonList inside this loop, and
            // walking from the end keeps the indices still to be visited valid.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }
            // Whatever the loop left behind, including null entries that RemoveButtonListener
            // skips, is cleared here and the capacity trimmed.
            this.ButtonList.Clear();
            this.ButtonList.TrimExcess();
        }
        /// <summary>
        /// 添加按钮监听接口
        /// </summary>
        /// <param name="mButton"></param>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                // The Contains check keeps duplicates out of the list. Listeners are removed
                // before OnButtonClick is attached, so repeated calls for one button do not stack
                // the handler.
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        /// <summary>
        /// 移除按钮监听接口
        /// </summary>
        /// <param name="mButton"></param>
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }
        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null) return;
            if (mButton.HasBeenClicked()) return;
        }
        #endregion
        protected void Awake()
        {
            // InitUi runs first so that SetView, which dereferences both bound fields, finds them
            // set.
            InitUi();
            InitView();
            RegisterButton();
        }

       
        /// <summary>
        /// 监听列表
        /// </summary>
        List<MButton> ButtonList = new List<MButton>();

        protected void OnDestroy()
        {
            UnRegisterButton();
        }
        public void InitView()
        {
            
        }

        private List<LuckyIceFishRewardsInfo> _rewardList;
        private int index;
        public int GetIndex()
        {
            return index;
        }
        /// <summary>
        /// list must not be null, since list.Count is read for every image slot; children without
        /// an Image are skipped. Example: with three entries and five image children, slots 0 to 2
        /// get icons and counts, and slots 3 and 4 turn transparent with empty text.
        /// </summary>
        public void SetView(List<LuckyIceFishRewardsInfo> list,int idx)
        {
            _rewardList = list;
            index = idx;
            // idx is zero-based, so row 0 displays "1".
            m_timeTxt_Text.text = $"{idx+1}";
            for (int i = 0; i < m_RewardNode_RectTransform.childCount; i++)
            {
                var go = m_RewardNode_RectTransform.GetChild(i).gameObject;
                if (go.TryGetComponent<Image>(out var image))
                {
                    // Full opacity is restored because an earlier SetView on this item may have
                    // cleared the slot to transparent.
                    if (i < list.Count)
                    {
                        image.color= new Color(1f, 1f, 1f, 1f);
                        //图片
                        go.GetComponentInChildren<Text>().text = GameCommon.ConvertLongNum2DisplayStrNew(list[i].count);
                        // The icon is chosen by itemId, tested in this order: "word:" ids by
                        // number, the id equal to the manager's shellfish item id, ids starting
                        // with "fish" through the item config, then two exact ids. An id matching
                        // none of these keeps the slot's current sprite.
                        var itemStr = list[i].itemId;
                        if (itemStr.StartsWith("word"))
                        {
                            // Stripping "word:" and parsing leaves the number, so "word:2" selects
                            // case 2. Numbers outside 0 to 3 load nothing, and text that is not an
                            // integer makes int.Parse throw.
                            switch (int.Parse(itemStr.Replace("word:","")))
                            {
                                //红
                                case 0:
                                    GameCommon.LoadImage(image, "UI/Atlas/DualDan/LuckyIceFish/LuckyIceFishMain/zgbc_icon_prop_grandprize_hong.png");
                                    break;
                                //云
                                case 1:
                                    GameCommon.LoadImage(image, "UI/Atlas/DualDan/LuckyIceFish/LuckyIceFishMain/zgbc_icon_prop_grandprize_yun.png");
                                    break;
                                //当
                                case 2:
                                    GameCommon.LoadImage(image, "UI/Atlas/DualDan/LuckyIceFish/LuckyIceFishMain/zgbc_icon_prop_grandprize_dang.png");
                                    break;
                                //斗
                                case 3:
                                    GameCommon.LoadImage(image, "UI/Atlas/DualDan/LuckyIceFish/LuckyIceFishMain/zgbc_icon_prop_grandprize_tou.png");
                                    break;
                                default:
                                    break;
                            }
                        }
                        else if (string.CompareOrdinal(itemStr, MonoSingleton<LuckyIceFishMgr>.Instance.luckyIceFishPackageResult.shellfishInfo.itemId)==0)
                        {
                            // This test comes before the "fish" prefix test, so an id equal to the
                            // shellfish item id gets this image even if it starts with "fish".
                            GameCommon.LoadImage(image, "UI/Atlas/DualDan/LuckyIceFish/LuckyIceFishMain/dragonCoin.png");
                        }
                        else if(itemStr.StartsWith("fish"))
                        {
                            GameCommon.LoadImageByItemId(image, "item", itemStr, "imagePath", null, ImageSizeType.NativeSizeScale);
                        }
                        else if (itemStr == "user:chip")
                        {
                            GameCommon.LoadImage(image, "UI/Atlas/DualDan/LuckyIceFish/LuckyIceFishMain/zgbc_icon_prop_level_coin.png");
                        }
                        else if (itemStr == "item:6666")
                        {
                            GameCommon.LoadImage(image, "UI/Atlas/DualDan/LuckyIceFish/LuckyIceFishMain/zgbc_icon_prop_level_xingdou.png");
                        }
                        // continue skips the blanking below, which runs only for image slots that
                        // have no list entry.
                        continue;
                    }
                    // Leftover slots are made transparent rather than inactive, so the child
                    // object stays active.
                    image.color = Color.clear;
                    go.GetComponentInChildren<Text>().text = "";
                }
            }
        }
    }
}
