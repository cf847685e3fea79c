/*
 * Lets the player pick one of up to four rewards for one gift slot. Show receives the gift and
 * slot indexes and loads that slot's reward list from ZhouyiGiftShopInfoManager. It fills one
 * toggle per reward, turns the first toggle on and activates the panel. Confirm turns the chosen
 * toggle into an index and passes it to the parent ZhouYiGiftShopView through SetSelectItem. Close
 * only hides the panel.
 */
using EvmeTia;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class ZhouYiGiftSelectPanel : MonoBehaviour
    {
        private int _flagIdx = -1;
        private int _itemIdx = -1;
        private List<Toggle> _toggles = new List<Toggle>(4);
        private List<ZhouyiGiftRewardSingle> _rewardInfo;
        private ZhouYiGiftShopView _panel;
        
        private GameObject mask;
        private Button btn_close, btn_ok;
        private Toggle itemToggle1, itemToggle2, itemToggle3, itemToggle4;
        private  bool _isSendGa = false;


        public void Init(ZhouYiGiftShopView panel)
        {
            _panel = panel;
            btn_close = transform.Find("BgParent/btn_x").GetComponent<Button>();
            btn_ok = transform.Find("confirm").GetComponent<Button>();
            itemToggle1 = transform.Find("selectBg/userBackReward1").GetComponent<Toggle>();
            itemToggle2 = transform.Find("selectBg/userBackReward2").GetComponent<Toggle>();
            itemToggle3 = transform.Find("selectBg/userBackReward3").GetComponent<Toggle>();
            itemToggle4 = transform.Find("selectBg/userBackReward4").GetComponent<Toggle>();
            _toggles.Add(itemToggle1);
            _toggles.Add(itemToggle2);
            _toggles.Add(itemToggle3);
            _toggles.Add(itemToggle4);

            btn_close.onClick.AddListener(OnClickClose);
            btn_ok.onClick.AddListener(OnClickConfirm);
        }

        void Update()
        {



        }

        /// <summary>
        /// Runs whenever the panel is deactivated, on both the close and confirm paths. It turns
        /// toggles 2 to 4 off and plays the click sound.
        /// </summary>
        private void OnDisable()
        {
            itemToggle2.isOn = false;
            itemToggle3.isOn = false;
            itemToggle4.isOn = false;
            SoundMgr.Instance.PlayVoice("btn_click_positive");
        }
        public void Show(int flagIdx, int itemIdx)
        {
            _flagIdx = flagIdx;
            _itemIdx = itemIdx;
            itemToggle1.isOn = true;
            // Rewards come from gift flagIdx, slot itemIdx. Toggle i shows reward i, and toggles
            // beyond the list's length are hidden.
            _rewardInfo = MonoSingleton<ZhouyiGiftShopInfoManager>.Instance.zhouyiGiftInfo.gifts[_flagIdx].rewardsInfo[itemIdx].rewards;
            for (int i = 0; i < 4; ++i)
            {
                if (i < _rewardInfo.Count) {
                    URLRawImage img = _toggles[i].transform.Find("RawImage").GetComponent<URLRawImage>();
                    Text desc = _toggles[i].transform.Find("Text").GetComponent<Text>();
                    img.ImgUrl = _rewardInfo[i].pic;
                    GameCommon.SetItemCountByItemId(desc, _rewardInfo[i].itemId, _rewardInfo[i].count);
                    GameCommon.LoadItemQualityBgByItemId(_toggles[i].transform.Find("bg").GetComponent<Image>(), _rewardInfo[i].itemId, _rewardInfo[i].count);
                    _toggles[i].gameObject.SetActiveEx(true);
                }
                else {
                    _toggles[i].gameObject.SetActiveEx(false);
                }
            }
            gameObject.SetActiveEx(true);
        }
        /// <summary>
        /// Hides the panel without calling SetSelectItem, so the slot cleared by the add button
        /// stays empty.
        /// </summary>
        public void OnClickClose()
        {
            gameObject.SetActiveEx(false);
        }
        public void OnClickConfirm()
        {
            // The first toggle from 2 to 4 that is on decides the index. With none of them on, the
            // index stays 0. For example, toggle 3 on gives 2.
            int selectIdx = 0;
            if (itemToggle2.isOn) {
                selectIdx = 1;
            }
            else if (itemToggle3.isOn) {
                selectIdx = 2;
            }
            else if (itemToggle4.isOn) {
                selectIdx = 3;
            }
            _panel.SetSelectItem(_flagIdx, _itemIdx, selectIdx);
            gameObject.SetActiveEx(false);
        }
    }
}
