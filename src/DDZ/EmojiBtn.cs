/*
 * Drives one emoji button in the chat panel: it shows tags for privilege-locked and described
 * entries, loads the emoji sprite and either forwards a click or shows why the emoji is locked.
 * Show calls the one-time Init and then refreshes everything from the given ChatInfo, so an
 * instance can be shown again with different data. The sprite path comes from the id, using the
 * part after '_' for ids containing "vip". Clicking invokes the panel's callback only for unlocked
 * or "normal" entries.
 */
using DDZ.UI;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    /// <summary>
    /// 表情聊天按钮
    /// </summary>
    public class EmojiBtn : MonoBehaviour, IChatBtn
    {
        public void Init()
        {
            // Show calls this every time, so the child lookups and the listener registration run
            // only once per instance.
            if (_isInit) return;
            _isInit = true;

            var transform = this.transform;
            _vipTagObj = transform.Find("vipTag").gameObject;
            _vipText = transform.Find("vipTag/Text").GetComponent<Text>();
            _actTag = transform.Find("actTag").gameObject;
            _actText = transform.Find("actTag/Text").GetComponent<Text>();
            _selfBtn = GetComponent<Button>();
            _selfBtn.onClick.AddListener(OnClickSelfBtn);
            _emojiImg = transform.Find("emoji").GetComponent<Image>();
        }

        public void Show(ChatInfo info, Action<ChatInfo> clickCall)
        {
            Init();

            _info = info;
            _clickCall = clickCall;

            //设置vip
            if (info.chatType == "vip")
            {
                // The privilege tag is shown only while the entry is locked. Its number is the
                // trailing integer of the id's part before the first '_'.
                _vipTagObj.SetActiveEx(!info.unlock);
                _vipText.text = "特权" + CommonTools.GetIntFromStringEnding(info.id.Split('_')[0]);
            }
            else
            {
                _vipTagObj.SetActiveEx(false);
            }

            //显示文案
            if (!string.IsNullOrEmpty(info.desc))
            {
                // A non-empty desc shows the activity tag with that text; otherwise the tag is
                // hidden.
                _actTag.SetActiveEx(true);
                _actText.text = info.desc;
            }
            else
            {
                _actTag.SetActiveEx(false);
            }

            LoadEmojiImage();
        }

        private void LoadEmojiImage()
        {
            var imgPath = _info.id;
            if (imgPath.Contains("vip"))
            {
                // For ids containing "vip", only the part after the first '_' names the image, so
                // the privilege prefix is not part of the file name.
                imgPath = imgPath.Split('_')[1];
            }
            var rPath = "Extend/ChatEmoji/Icon/" + imgPath + ".png";

            // The load is asynchronous. When it finishes, the sprite is applied and sized
            // natively, and a null result leaves the image as it was.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(rPath, typeof(Sprite), imgSp =>
            {
                if (imgSp != null)
                {
                    _emojiImg.gameObject.SetActiveEx(true);
                    _emojiImg.sprite = imgSp as Sprite;
                    _emojiImg.SetNativeSize();
                }
            });
        }

        public void OnClickSelfBtn()
        {
            //通用表情
            if (_info.unlock || _info.chatType == "normal")
            {
                // Unlocked entries and "normal" ones reach the click callback; every other type
                // only shows a tip.
                _clickCall?.Invoke(_info);
                return;
            }

            // vip用特权解锁
            if (_info.chatType == "vip")
            {
                // The same id parsing as Show, so the tip names the privilege level required.
                int level = CommonTools.GetIntFromStringEnding(_info.id.Split('_')[0]);
                GameCommon.ShowTips("特权" + level + "专属");
                return;
            }

            //其他表情类型用任务解锁
            var data = MonoSingleton<ChatMgr>.Instance.GetTabData(ChatType.Emoji, _info.chatType);
            // Other locked types show their tab's lockTips from ChatMgr.
            GameCommon.ShowTips(data.lockTips);
        }

        public void SetActive(bool isShow)
        {
            // Skips SetActive when the state already matches.
            if (gameObject.activeSelf != isShow)
                gameObject.SetActive(isShow);
        }

        /// <summary>
        /// Emoji buttons need no layout rebuild when ChangeClassify filters them.
        /// </summary>
        public void RefreshContentSize()
        {
        }

        GameObject _vipTagObj;
        Text _vipText;
        GameObject _actTag;
        Text _actText;
        Image _emojiImg;
        ChatInfo _info;
        bool _isInit;
        Button _selfBtn;
        Action<ChatInfo> _clickCall;
    }
}
