/*
 * One seat in the arena waiting room, switching between an empty placeholder and a filled view
 * with the player's avatar, name and team. Children are looked up in Awake, so SetShow and SetHide
 * rely on Awake having already run.
 */
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DDZArenaOBReadyNode : MonoBehaviour
    {
        private Transform _readyTrans;
        private Transform _emptyTrans;
        private GameObject _otherBgObj;
        private GameObject _selfBgObj;

        private GameObject _readyObj;
        private URLRawImage _headImage;
        private Text _nameText;
        private Text _teamText;

        private bool _isInit;
        private bool _isSelf;

        private void InitSelf()
        {
            if (_isInit)
            {
                return;
            }
        }

        private void Awake()
        {
            _isInit = true;
            _emptyTrans = transform.Find("empty");
            _readyTrans = transform.Find("ready");

            _otherBgObj = _readyTrans.Find("bg_other").gameObject;
            _selfBgObj = _readyTrans.Find("bg_self").gameObject;

            _readyObj = _readyTrans.Find("btn_ready").gameObject;

            _headImage = _readyTrans.Find("head").GetComponent<URLRawImage>();
            _nameText = _readyTrans.Find("name").GetComponent<Text>();
            _teamText = _readyTrans.Find("team").GetComponent<Text>();
        }

        public void SetShow(SignInUserInfo userInfo, int roomId)
        {
            // A userId of 0 marks an unfilled seat. Only the empty placeholder is shown, and the
            // player fields keep their previous values.
            var isEmpty = userInfo.userId == 0;
            _emptyTrans.gameObject.SetActiveEx(isEmpty);
            _readyTrans.gameObject.SetActiveEx(!isEmpty);
            if (isEmpty)
            {
                return;
            }

            // The self background is shown only when the seat's user is the local player; other
            // seats turn it off.
            _isSelf = userInfo.userId == UserData.Instance.userId;
            _selfBgObj.SetActive(_isSelf);

            string headIcon = userInfo.avatar;
            // The avatar address is handed to URLRawImage to load.
            _headImage.ImgUrl = headIcon;

            _nameText.text = userInfo.name;

            _teamText.text = userInfo.teamName;
        }

        /// <summary>
        /// Gives the same visible result as SetShow with userId 0.
        /// </summary>
        public void SetHide()
        {
            _emptyTrans.gameObject.SetActiveEx(true);
            _readyTrans.gameObject.SetActiveEx(false);
        }
    }
}
