/*
 * Drives one voice-line button: it sets the line text, its colour and width according to type and
 * lock state, and decides whether a click sends the line or only shows a tip. Show runs the
 * one-time Init and then recomputes isUnLock, which ChatPanelView reads to hide locked voices
 * under the "all" filter. "normal" and "dark_cards" entries count as unlocked whatever their
 * unlock flag. RefreshContentSize forces a layout rebuild after filtering.
 */
using DDZ.UI;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    /// <summary>
    /// 聊天按钮
    /// </summary>
    public class VoiceBtn : MonoBehaviour, IChatBtn
    {
        public void Init()
        {
            // Show calls this on every call, so lookups and the listener registration happen once
            // per instance.
            if (_isInit) return;
            _isInit = true;

            var transform = this.transform;
            _vipTagObj = transform.Find("vipTag").gameObject;
            _vipText = transform.Find("vipTag/Text").GetComponent<Text>();
            _partTagObj = transform.Find("partTag").gameObject;
            _partText = transform.Find("partTag/Text").GetComponent<Text>();
            _boxTagObj = transform.Find("boxTag").gameObject;
            _boxText = transform.Find("boxTag/Text").GetComponent<Text>();
            _actTag = transform.Find("actTag").gameObject;
            _voiceText = transform.Find("Text").GetComponent<Text>();
            _selfBtn = transform.Find("chatBtn").GetComponent<Button>();
            _selfBtn.onClick.AddListener(OnClickSelfBtn);
        }

        public void Show(ChatInfo info, Action<ChatInfo> clickCall)
        {
            Init();
            // Same rule as the send branch of OnClickSelfBtn, so a button visible under "all" can
            // also send.
            isUnLock = info.chatType == "normal" || info.chatType == "dark_cards" || info.unlock;
            _info = info;
            _clickCall = clickCall;

            // All tags are reset first, so a reused button does not keep tags from its previous
            // entry.
            _vipTagObj.SetActiveEx(false);
            _partTagObj.SetActiveEx(false);
            _boxTagObj.SetActiveEx(false);

            //设置vip
            if (info.chatType == "vip")
            {
                // The privilege tag and the red text colour appear only while a "vip" entry is
                // locked. The text width stays 300 either way.
                _vipTagObj.SetActiveEx(!info.unlock);
                _vipText.text = "特权" + CommonTools.GetIntFromStringEnding(info.id.Split('_')[0]);
                _voiceText.color = info.unlock ? _normalTextColor : _vipTextColor;

                var _tempRect = (_voiceText.transform as RectTransform);
                _tempRect.sizeDelta = new Vector2(300, _tempRect.sizeDelta.y);
            }
            else if (info.chatType == "partner")
            {
                _boxTagObj.SetActiveEx(false);

                _voiceText.color = info.unlock ? _normalTextColor : _vipTextColor;

                var _tempRect = (_voiceText.transform as RectTransform);
                // An unlocked partner line gets the full 380 width; a locked one is narrowed to
                // 300, like privilege lines.
                if (info.unlock)
                {
                    _tempRect.sizeDelta = new Vector2(380, _tempRect.sizeDelta.y);
                }
                else
                {
                    _tempRect.sizeDelta = new Vector2(300, _tempRect.sizeDelta.y);
                }
            }
            else
            {
                // All other types get the normal colour and the full 380 width.
                _vipTagObj.SetActiveEx(false);
                _voiceText.color = _normalTextColor;
                var _tempRect = (_voiceText.transform as RectTransform);
                _tempRect.sizeDelta = new Vector2(380, _tempRect.sizeDelta.y);
            }

            _voiceText.text = info.text;
        }

        /// <summary>
        /// Locked privilege and partner lines use this colour; everything else uses
        /// _normalTextColor.
        /// </summary>
        static Color _vipTextColor = new Color(1, 0.23137255f, 0.32156864f);
        static Color _normalTextColor = new Color(0.8509804f, 0.8666667f, 0.9254902f);

        public void OnClickSelfBtn()
        {
            // These cases match the isUnLock rule in Show and forward the entry to the panel's
            // send callback.
            if (_info.unlock || _info.chatType == "normal"
                || _info.chatType == "dark_cards")
            {
                _clickCall?.Invoke(_info);
                return;
            }

            // vip用特权解锁
            if (_info.chatType == "vip")
            {
                // The required level is the trailing integer of the id's part before the first
                // '_'.
                int level = CommonTools.GetIntFromStringEnding(_info.id.Split('_')[0]);
                GameCommon.ShowTips("特权" + level + "专属");
                return;
            }

            //私聊没有解锁直接弹窗提示
            if (_info.chatType == "partner")
            {
                // A locked partner line shows a fixed tip instead of looking up tab data.
                GameCommon.ShowTips("暂未解锁");
                return;
            }

            //其他语音类型用任务解锁
            var data = MonoSingleton<ChatMgr>.Instance.GetTabData(ChatType.Voice, _info.chatType);
            // Other locked types fall back to their tab's lockTips from ChatMgr.
            GameCommon.ShowTips(data.lockTips);
        }

        public void SetActive(bool isShow)
        {
            // Avoids a redundant SetActive when the state already matches.
            if (gameObject.activeSelf != isShow)
                gameObject.SetActive(isShow);
        }

        public void RefreshContentSize()
        {
            // Rebuilds the layout at once, so size changes from filtering apply before the next
            // layout pass. The check skips the rebuild on a destroyed object.
            if (transform)
                LayoutRebuilder.ForceRebuildLayoutImmediate(transform.GetComponent<RectTransform>());
        }

        GameObject _vipTagObj;
        Text _vipText;
        GameObject _actTag;
        GameObject _partTagObj;
        Text _partText;
        GameObject _boxTagObj;
        Text _boxText;
        Text _voiceText;
        ChatInfo _info;
        bool _isInit;
        Button _selfBtn;
        /// <summary>
        /// Set by Show; ChatPanelView reads it for the "all" filter.
        /// </summary>
        public bool isUnLock;
        Action<ChatInfo> _clickCall;
    }
}
