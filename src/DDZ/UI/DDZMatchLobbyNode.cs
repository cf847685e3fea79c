/*
 * Represents one match entry card in the hub. SetShow runs InitSelf, which finds the children and
 * attaches the click listener once. It then shows the match description and loads the picture URL
 * when one is given. A click plays a sound and routes by matchType to the endgame-match lobby, the
 * arena lobby, the cup competition list request or the new-year competition window.
 */
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DDZMatchLobbyNode:MonoBehaviour//主页关卡之间的通道
    {
        private GameObject _finishObj;//结束游戏的物体
        private GameObject _notStartObj;//没有开始游戏的物体
        private GameObject _maskObj;//遮罩物体
        private Button _btn;//按钮
        private Text _timeText;//时间文本物体
        private Text _nameText;//名字文本物体
        private URLRawImage _urlImage;//链接图片
        private bool _isInit = false;

        private DDZEgmRoomMatchInfo _matchInfo;//具体信息
        private int _curStatus = 0;//当前的状态

        private void InitSelf()
        {
            // The flag stops repeated SetShow calls from adding the click listener again.
            if (_isInit) {  return; }//如果已经初始化了就不重新初始化了
            _isInit = true;
            _finishObj = transform.Find("finish").gameObject;
            _notStartObj = transform.Find("notstart").gameObject;
            _btn = transform.GetComponent<UnityEngine.UI.Button>();
            _btn.onClick.AddListener(OnClickEnterBtn);
            _nameText = transform.Find("name").GetComponent<Text>();
            _maskObj = transform.Find("bg_mask").gameObject;
            _urlImage = transform.Find("bg").GetComponent<URLRawImage>();
        }

        public void SetShow(DDZEgmRoomMatchInfo matchInfo)//公开方法 设置现实
        {
            InitSelf();
            _matchInfo = matchInfo;
            _nameText.text = _matchInfo.desc;
            // An empty pic leaves the image as it was.
            if (!string.IsNullOrEmpty(_matchInfo.pic))
            {
                _urlImage.ImgUrl = _matchInfo.pic;
            }
        }

        private void OnClickEnterBtn()//点击进入
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            // Unknown match types fall through, and only the click sound is played.
            switch (_matchInfo.matchType)
            {
                case "egm":
                    MonoSingleton<DDZCanjuMatchMgr>.Instance.OpenMatchLobbyView(DDZCanjuMatchMgr.CanjuLobbyReturnView.Match);
                    break;
                case "arena":
                    MonoSingleton<DDZArenaMgr>.Instance.OpenLobbyView(DDZArenaMgr.ArenaLobbyReturnView.Match);
                    break;
                case "cupMatch":
                    // The cup entry only sends a request; no window is opened here.
                    Singleton<SystemCompetitionMgr>.Instance.SendReqGetComList();
                    break;
                case "newYearMatch":
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UINewYearCompetitionMain>();
                    break;
            }
        }
    }
}
