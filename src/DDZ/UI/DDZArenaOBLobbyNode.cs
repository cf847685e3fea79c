/*
 * One match card in the arena lobby list. It is cloned from a template and filled by SetShow with
 * the match description and picture.
 */
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DDZArenaOBLobbyNode : MonoBehaviour
    {
        private GameObject _finishObj;
        private GameObject _notStartObj;

        private GameObject _maskObj;

        private Button _btn;
        private Text _timeText;
        private Text _nameText;
        private URLRawImage _urlImage;

        private bool _isInit;
        private DDZEgmRoomMatchInfo _matchInfo;
        private int _curStatus;

        /// <summary>
        /// Looks up children and adds the click listener once. The _isInit guard stops repeated
        /// SetShow calls from adding the listener twice.
        /// </summary>
        private void InitSelf()
        {
            if (_isInit)
            {
                return;
            }

            _isInit = true;
            _finishObj = transform.Find("finish").gameObject;
            _notStartObj = transform.Find("notstart").gameObject;
            _btn = transform.GetComponent<Button>();
            _btn.onClick.AddListener(OnClickEnterBtn);
            _nameText = transform.Find("name").GetComponent<Text>();
            _maskObj = transform.Find("bg_mask").gameObject;
            _urlImage = transform.Find("bg").GetComponent<URLRawImage>();
        }

        public void SetShow(DDZEgmRoomMatchInfo matchInfo)
        {
            InitSelf();
            _matchInfo = matchInfo;

            _nameText.text = _matchInfo.desc;

            // A null or empty pic leaves the image the card already shows, which for a fresh clone
            // is the template's.
            if (!string.IsNullOrEmpty(_matchInfo.pic))
            {
                _urlImage.ImgUrl = _matchInfo.pic;

            }
        }

        /// <summary>
        /// A click only plays a sound.
        /// </summary>
        private void OnClickEnterBtn()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
        }
    }
}
