/*
 * Displays one seat of the waiting table. SetShow resolves the child objects on first use, then
 * shows either the empty placeholder or the ready panel with the player's avatar and name. The
 * self background is turned on when the seat belongs to the local user.
 */
using UnityEngine;
using UnityEngine.UI;


namespace DDZ.UI
{
    /// <summary>
    /// EGM选手节点组件
    /// </summary>
    public class DDZCanjuMatchReadyNode : MonoBehaviour
    {
        private Transform _readyTrans;
        private Transform _emptyTrans;
        private GameObject _otherBgObj;
        private GameObject _selfBgObj;
        private GameObject _readyObj;
        private URLRawImage _headImage;
        private Text _nameText;

        private bool _isInit;
        private bool _isSelf;

        private void InitSelf()
        {
            // Guards against repeated lookups, because SetShow calls this on every refresh.
            if (_isInit)
            {
                return;
            }
            _isInit = true;
            _emptyTrans = transform.Find("empty");
            _readyTrans = transform.Find("ready");
            _otherBgObj = _readyTrans.Find("bg_other").gameObject;
            _selfBgObj = _readyTrans.Find("bg_self").gameObject;
            _readyObj = _readyTrans.Find("btn_ready").gameObject;
            _headImage = _readyTrans.Find("head").GetComponent<URLRawImage>();
            _nameText = _readyTrans.Find("des").GetComponent<Text>();
        }

        public void SetShow(DDZEgmEnterUserInfo userInfo, bool isTwoPeople, int roomId)
        {
            InitSelf();
            // A userId of 0 marks an empty seat; the hidden ready panel keeps its old avatar and
            // name.
            bool isActive = userInfo.userId != 0;
            _emptyTrans.SetTransActive(!isActive);
            _readyTrans.SetTransActive(isActive);

            if (!isActive)
            {
                return;
            }

            _isSelf = userInfo.userId == UserData.Instance.userId;
            _selfBgObj.SetActive(_isSelf);
            string avatar = userInfo.avatar;
            // E.g. headKindId 3 gives "item:3", passed to SetHeadAvatar as the default icon
            // alongside the avatar.
            string defaultIcon = string.Format("item:{0}", userInfo.headKindId);
            GameCommon.SetHeadAvatar(_headImage, avatar, defaultIcon, 1.4f, true, null, false);
            _nameText.text = userInfo.name;
        }
    }
}
