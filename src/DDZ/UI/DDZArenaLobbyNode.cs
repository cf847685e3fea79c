/*
 * Shows one arena room as an entry in the lobby list and, when the entry is clicked, makes that
 * room the arena manager's current room and asks the server for its details. SetShow is the entry
 * point. It first runs InitSelf, which finds the child widgets and hooks the click once per
 * instance, and then writes the room record into them. A click must come after the first SetShow,
 * because the click handler reads the stored record.
 */
using DG.Tweening;
using DG.Tweening.Plugins.Core.PathCore;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using QFramework;
using Spine.Unity;
using UnityEngine.Rendering;
using UnityEngine.EventSystems;

namespace DDZ.UI
{
    public class DDZArenaLobbyNode : MonoBehaviour
    {
        private Button _btn;
        private Text _nameText;
        private Text _desc;
        private Text _peopleNumText;
        private Text _minNumText;
        private URLRawImage _urlImage;
        private URLRawImage _rewardImg;
        private Transform _saveNode;

        /// <summary>
        /// Guards InitSelf so that repeated SetShow calls on a reused entry do not add the click
        /// listener again, which would send the detail request more than once per click.
        /// </summary>
        private bool _isInit;

        /// <summary>
        /// Set by SetShow and read by OnClickEnterBtn for the room id and mix id.
        /// </summary>
        private DDZArenaRoomInfo _lobbyNodeInfo;
        private int _curStatus;

        private void InitSelf()
        {
            if (_isInit) return;
            _isInit = true;

            _btn = transform.GetComponent<Button>();
            _btn.onClick.AddListener(OnClickEnterBtn);

            // The child names must match the prefab. Transform.Find returns null for a missing
            // child, and GetComponent on that null then throws.
            _nameText = transform.Find("name").GetComponent<Text>();
            _desc = transform.Find("desc").GetComponent<Text>();
            _peopleNumText = transform.Find("peopleNum").GetComponent<Text>();
            _minNumText = transform.Find("minNum").GetComponent<Text>();
            _urlImage = transform.Find("bg").GetComponent<URLRawImage>();
            _rewardImg = transform.Find("rewardImg").GetComponent<URLRawImage>();
            _saveNode = transform.Find("saveNode");
        }

        public void SetShow(DDZArenaRoomInfo lobbyNodeInfo)
        {
            InitSelf();

            _lobbyNodeInfo = lobbyNodeInfo;

            _desc.text = _lobbyNodeInfo.reward;
            _peopleNumText.text = _lobbyNodeInfo.playerCount.ToString();
            _minNumText.text = _lobbyNodeInfo.minCoin;
            // The save marker is shown only when isSave is exactly 1, and any other value hides
            // it.
            _saveNode.gameObject.SetActiveEx(_lobbyNodeInfo.isSave == 1);
            // A null or empty URL leaves the image's previous URL in place, so a reused entry
            // keeps its last background.
            if (!string.IsNullOrEmpty(_lobbyNodeInfo.bgUrl))
            {
                _urlImage.ImgUrl = _lobbyNodeInfo.bgUrl;
            }
            
            if (!string.IsNullOrEmpty(_lobbyNodeInfo.rewardUrl))
            {
                _rewardImg.ImgUrl = _lobbyNodeInfo.rewardUrl;
            }
        }

        private void OnClickEnterBtn()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            // The room id, mix id and return view are stored on the manager before the request
            // goes out, so the arena_room reply and the views it opens see this room.
            MonoSingleton<DDZArenaMgr>.Instance.curRoomId = _lobbyNodeInfo.roomId;
            MonoSingleton<DDZArenaMgr>.Instance.curMixId = _lobbyNodeInfo.mixId;
            MonoSingleton<DDZArenaMgr>.Instance.returnView = DDZArenaMgr.ArenaLobbyReturnView.ArenaLobby;
            MonoSingleton<DDZArenaMgr>.Instance.SendLobbyDetailMsg(_lobbyNodeInfo.roomId);
        }
    }
}
