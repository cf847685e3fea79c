/*
 * One selectable cell in a head-avatar grid. Awake finds the child widgets and wires the select
 * button. One of SetDate, SetDateProduct or SetCustomAvatar then fills the cell and stores its
 * index. A click broadcasts that index on HEAD_ITEM_SELECT. Every enabled cell listens from
 * OnEnable to OnDisable and highlights itself only when the broadcast index equals its own, so the
 * cells act as a single-choice group without referencing each other.
 */
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class HeadItem : DDZMonoBehaviour
    {
        private URLRawImage cell_head_Img;
        private GameObject select_Img;
        private Button click; // 选择 按钮

        private Text stateText;
        private GameObject lockImg;
        private GameObject m_prefab;

        private int index;
        private Image defaultPic;
        private GameObject checkIn;

        public void Awake()
        {
            cell_head_Img = transform.Find("head_pic").GetComponent<URLRawImage>();
            select_Img = transform.Find("selectImg").gameObject;
            checkIn = transform.Find("checkIn").gameObject;
            stateText = transform.Find("stateText").GetComponent<Text>();
            lockImg = transform.Find("lock").gameObject;
            click = transform.Find("btn_select_small").GetComponent<Button>();
            defaultPic = transform.Find("defaultPic").GetComponent<Image>();
            // Clearing first keeps OnClickCell from being attached twice to the same button.
            click.onClick.RemoveAllListeners();
            click.onClick.AddListener(OnClickCell);
            m_prefab = gameObject;
        }

        protected void OnEnable()
        {
            EventCenter.Instance.Register(EventID.HEAD_ITEM_SELECT, RefreshSelect);
            
        }

        protected void OnDisable()
        {
            EventCenter.Instance.Unregister(EventID.HEAD_ITEM_SELECT, RefreshSelect);
        }

        /// <summary>
        /// Cells whose index differs are un-highlighted and get the second text color, so selecting
        /// one cell clears the rest.
        /// </summary>
        private void RefreshSelect(int _index)
        {
            select_Img.SetActive(index == _index);
            stateText.color = index == _index ? new Color32(143, 17, 0, 255) : new Color32(65, 123, 218, 255);
        }

        /// <summary>
        /// The in-use label appears only when no custom avatar is worn (wearIndex is -1) and the
        /// item has isWore set to 1; otherwise the item shows as owned.
        /// </summary>
        public void SetDate(DecorationItem item, int _index)
        {
            int wearIndex = PersonalInfoMgr.Instance.customAvatarInfo.wearIndex;
            index = _index;

            // The filter key is built from the item's kind, e.g. kindId 7 gives "item:7".
            string filterKey = string.Format("item:{0}", item.kindId);
            GameCommon.SetHeadAvatar(cell_head_Img, item.pic, filterKey);

            lockImg.SetActive(item.unlock);

            // 判断是否在穿在身上
            string wearState = "已获得";
            if (wearIndex == -1)
            {
                if (item.isWore == 1)
                    wearState = "使用中";
            }
            else
            {
                wearState = "已获得";
            }

            stateText.text = wearState;
            // Owned items end with the lock icon hidden.
            lockImg.SetActive(false);
        }

        public void SetDateProduct(DecorationProduct item, int _index)
        {
            index = _index;
            cell_head_Img.ImgUrl = item.pic;
            lockImg.SetActive(item.unlock);
            var wearState = "未获得";
            stateText.text = wearState;
            // Products not yet owned end with the lock icon visible.
            lockImg.SetActive(true);
        }

        /// <summary>
        /// A null list shows the default picture with the custom label. Otherwise _index is 1-based
        /// into the list, so _index 1 shows avatarUrlList[0] and is marked in use when wearIndex is
        /// 0.
        /// </summary>
        public void SetCustomAvatar(string[] avatarUrlList, int _index)
        {
            if (avatarUrlList == null)
            {
                stateText.text = "自定义";
                defaultPic.gameObject.SetActive(true);
            }
            else
            {
                defaultPic.gameObject.SetActive(false);
                cell_head_Img.ImgUrl = avatarUrlList[_index - 1];
                if (PersonalInfoMgr.Instance.customAvatarInfo.wearIndex == _index - 1)
                {
                    stateText.text = "使用中";
                }
                else
                {
                    stateText.text = "已获得";
                }
            }
            index = _index;
            lockImg.SetActive(false);
        }

        private void OnClickCell()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            EventCenter.Instance.SendEvent(EventID.HEAD_ITEM_SELECT, index);
        }
    }
}
