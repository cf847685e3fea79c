/*
 * Shows one seat's chat bubble at the card table: a text line or a Spine emoji that pops in, holds
 * for about three seconds and hides itself. PlayerChat is the entry point. It records the message,
 * cancels the running pop tween and the pending toggle timer, may show a one-shot block toggle,
 * then hands off to PlayVoice or PlayEmoji. BlockChat, PlayerChat and the toggle-hiding callbacks
 * share one `_timeEvent` slot, so a new timer always replaces the old one. The bubble skin comes
 * from SetDecorationInTable_Bubble, and PlayEmoji and PlayVoice resize it through `curBubble` once
 * it exists.
 */
using DG.Tweening;
using GameCore;
using Spine.Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIChatCom : MonoBehaviour
    {

        /// <summary>
        /// Horizontal padding added around the measured text width when the background and block
        /// toggle are sized.
        /// </summary>
        const float ExtendWidth = 100f;
        /// <summary>
        /// Text wider than this is clamped to it and switched from centred to left-aligned.
        /// </summary>
        const float MaxWidth = 1000f;
        float MinWidth;
        protected Transform _chatInfo;
        private Tween _chatTween;
        protected Image _chatBg;


        protected Transform _emojiParent;

        protected Text _chatText;

        protected Toggle _tog_closeVoice;
        protected RectTransform _rect_closeVoice;

        /// <summary>
        /// The one pending hide timer for the block toggle, shared by PlayerChat and BlockChat;
        /// each cancels it before scheduling its own.
        /// </summary>
        private protected TimeEvent _timeEvent;

        /// <summary>
        /// Listener for the block toggle's onValueChanged; a value of false does nothing. It blocks
        /// the sender of the message last passed to PlayerChat.
        /// </summary>
        public void BlockChat(bool isOn)
        {
            if (isOn)
            {
                // Cancel PlayerChat's 3-second hide so it cannot fire after the shorter 1.5-second
                // hide set below.
                if (_timeEvent != null)
                {
                    Timer.DestroyTimer(_timeEvent, false);
                    _timeEvent = null;
                }

                // 屏蔽对方聊天
                Singleton<PersonalInfoMgr>.Instance.chatBlockPlayers.Add(cueChatData.userId);
                if(!Singleton<PersonalInfoMgr>.Instance.chatBlockPlayers.Contains(cueChatData.userId))
                {
                    Singleton<PersonalInfoMgr>.Instance.chatBlockPlayers.Add(cueChatData.userId);
                }

                // Locks the toggle so the block cannot be undone while it stays visible for its
                // last 1.5 seconds.
                _tog_closeVoice.interactable = false;

                _timeEvent = Timer.DelayCallBack(1.5f, (object[] obj) => 
                {
                    GameObjectEx.SetActiveEx(_tog_closeVoice.gameObject, false);
                    _timeEvent = null;
                });
            }
        }

        /// <summary>
        /// Looks up the fixed child layout under "ChatInfo" and creates the Spine caches.
        /// `_tog_closeVoice` and `_rect_closeVoice` are set only inside the load callback below,
        /// and PlayerChat, PlayEmoji and PlayVoice use the toggle without a null check.
        /// </summary>
        private void Awake()
        {
            _chatInfo = transform.Find("ChatInfo");
            _chatBg = _chatInfo.Find("ChatBg").GetComponent<Image>();
            _chatText = _chatInfo.Find("Text").GetComponent<Text>();
            _emojiParent = _chatInfo.Find("EmojiParent");

            spineDic = new Dictionary<string, SkeletonGraphic>();
            spineIsLoading = new Dictionary<string, bool>();

            // 预加载聊天等功能
            MonoSingleton<ResourceMgr>.Instance.LoadItem<GameObject>(string.Format("UI/Prefabs/View/chat/tog_closeVoice"), (go) =>
            {
                // The toggle is cloned hidden under the text node and rewired to BlockChat.
                // RemoveAllListeners keeps BlockChat from being attached twice.
                if (go != null)
                {
                    GameObject cloneObj = GameObject.Instantiate(go, _chatText.transform);
                    GameObjectEx.SetActiveEx(cloneObj, false);
                    _tog_closeVoice = cloneObj.transform.GetComponent<Toggle>();
                    _rect_closeVoice = cloneObj.transform.GetComponent<RectTransform>();
                    _tog_closeVoice.onValueChanged.RemoveAllListeners();
                    _tog_closeVoice.onValueChanged.AddListener(BlockChat);
                }
            }, false, false);
        }

        /// <summary>
        /// 重置状态
        /// </summary>
        public void ResetShow()
        {
            _chatInfo.SetTransActive(false);
        }

        /// <summary>
        /// Spine instances keyed by prefab name from SpineNameDic, so animations that share a
        /// prefab reuse one instance.
        /// </summary>
        private Dictionary<string, SkeletonGraphic> spineDic;
        /// <summary>
        /// Load-in-progress flags keyed by animation name; PlayEmoji returns while a flag is true
        /// so the same prefab is not loaded twice at once.
        /// </summary>
        private Dictionary<string, bool> spineIsLoading;
        /// <summary>
        /// Decoration bubble effect created by LoadItemPicFromLocalOrWebForBubble; null until its
        /// async callback runs.
        /// </summary>
        private GameObject curBubble;
        /// <summary>
        /// Last message passed to PlayerChat; BlockChat reads its userId.
        /// </summary>
        private PlayChatData cueChatData;

        //加载完皮肤后，因为牌桌会被关闭会导致异步加载没有办法赋值，所以存一个当前的spine.目前只支持PlayerChat界面显示
        private SkeletonGraphic curSpine;

        /// <summary>
        /// Starts showing a chat message. Killing `_chatTween` stops whichever pop stage is
        /// running, which also cancels its hide-on-complete callback, and the toggle is reset to
        /// off, usable and hidden before anything else is decided.
        /// </summary>
        public void PlayerChat(PlayChatData chatData)
        {
            cueChatData = chatData;

            if (_chatTween != null)
            {
                _chatTween.Kill(false);
            }

            if(_timeEvent != null)
            {
                Timer.DestroyTimer(_timeEvent, false);
                _timeEvent = null;
            }

            _tog_closeVoice.isOn = false;
            _tog_closeVoice.interactable = true;
            GameObjectEx.SetActiveEx(_tog_closeVoice.gameObject, false);

            // The block toggle appears only for another player's message, and only when that
            // message's count exactly equals the block limit, so it is offered once per sender
            // rather than for every later message.
            if (chatData.chatCount == Singleton<PersonalInfoMgr>.Instance.chatBlockLimit && chatData.userId != UserData.Instance.userId)
            {
                GameObjectEx.SetActiveEx(_tog_closeVoice.gameObject, true);

                float time = 3f;

                // 定时销毁
                _timeEvent = Timer.DelayCallBack(time, (object[] obj) =>
                {
                    GameObjectEx.SetActiveEx(_tog_closeVoice.gameObject, false);
                    _timeEvent = null;
                });

                RectTransform rectParent;

                // On wide screens the seat's RectTransform sits one level higher, so its
                // anchoredPosition is read from the grandparent; its x sign chooses the side the
                // toggle appears on.
                if (GameCommon.IsWideScreen())
                {
                    rectParent = transform.parent.parent.GetComponent<RectTransform>();
                }
                else
                {
                    rectParent = transform.parent.GetComponent<RectTransform>();
                }

                // For a magic chat the toggle moves to the seat's parent and the method returns,
                // so no emoji or text is shown for it.
                if (chatData.isMagicChat)
                {
                    _tog_closeVoice.transform.SetParent(transform.parent);
                    // A seat with positive x gets the toggle at x 50; any other seat gets it at x
                    // -250.
                    if (rectParent.anchoredPosition.x > 0)
                    {
                        _rect_closeVoice.anchoredPosition = new Vector2(50f, -20f);
                    }
                    else
                    {
                        _rect_closeVoice.anchoredPosition = new Vector2(-250f, -20f);
                    }
                    _rect_closeVoice.localScale = Vector3.one;
                    return;
                }
                else if (chatData.isEmoji)
                {
                    _tog_closeVoice.transform.SetParent(transform);
                    if(rectParent.anchoredPosition.x > 0)
                    {
                        _rect_closeVoice.anchoredPosition = new Vector2(50f, -20f);
                    }
                    else
                    {
                        _rect_closeVoice.anchoredPosition = new Vector2(-250f, -20f);
                    }
                    _rect_closeVoice.localScale = Vector3.one;
                }
                else
                {
                    // For text the toggle rides on the text node at a fixed offset below it.
                    _tog_closeVoice.transform.SetParent(_chatText.transform);

                    _rect_closeVoice.anchoredPosition = new Vector2(-60f, -80f);
                    _rect_closeVoice.localScale = Vector3.one;
                }
            }

            // Old-version messages still get the toggle handling above but are not displayed.
            if (!chatData.isOldVersion)
            {
                if (chatData.isEmoji)
                {                    
                    PlayEmoji(chatData);
                }
                else
                {
                    PlayVoice(chatData);
                }
            }
        }

        /// <summary>
        /// Plays a voice clip when the "VoiceSetting" preference is 1, which is its default. Other
        /// sound is lowered to half of the saved volume while it plays, e.g. a saved 0.8 becomes
        /// 0.4, and the completion callback sets the volume back to GetSoundVolume().
        /// </summary>
        public void PlayChatVoice(string chatVoice)
        {
            if (PlayerPrefs.GetInt("VoiceSetting", 1) == 1)
            {
                SoundMgr.Instance.UpdateSoundVolume(0.5f * PlayerPrefs.GetFloat(SoundMgr.Instance.SOUND_VOLUME, 1f), true);
                SoundMgr.Instance.PlayVoice(chatVoice, () =>
                {
                    SoundMgr.Instance.UpdateSoundVolume(SoundMgr.Instance.GetSoundVolume(), false);
                });
            }
        }

        /// <summary>
        /// Maps an emoji animation name to the Spine prefab that holds it. Several names share one
        /// prefab, e.g. "liekai" and "yiwen" both play from "vipSpine1", so one instance serves
        /// both by switching animation.
        /// </summary>
        private static Dictionary<string, string> SpineNameDic = new Dictionary<string, string>() {
            { "liekai","vipSpine1"},
            { "yiwen","vipSpine1"},
            { "huachi","vipSpine2"},
            { "kafei","vipSpine2"},
            { "jinlianzi","vipSpine3"},
            { "facai","vipSpine3"},
            { "nishanglaia","vipSpineShanglai"},
            { "bishi","normalSpine"},
            { "daku","normalSpine"},
            { "fanu","normalSpine"},
            { "haixiu","normalSpine"},
            { "maohan","normalSpine"},
            { "zan","normalSpine"},
            { "FHlang","langSpine"},
            { "FHhu","huSpine"},
            { "FHlong","longSpine"},
            { "FHfeng","fengSpine"},
            { "qingnichiyu","chiyuSpine"},
            { "zhenxindianzan","givelike" },
            { "ruobaole","biyibuxie" },
            { "leiliuchenghe","leiliuchenghe" },
        };

        /// <summary>
        /// 播放表情
        /// </summary>
        /// <param name="chatData"></param>
        private void PlayEmoji(PlayChatData chatData)
        {
            // Shows an emoji. Names listed in SpineNameDic go through the spineDic cache, and any
            // other name falls back to the item config's prefabPath for the chat kind. The bubble
            // pops only when a load starts or a cached instance plays. If a load is already under
            // way it returns with nothing shown, and if no resource is configured it logs and
            // hides the bubble.
            curSpine = null;
            var emojiKey = string.Format("item:{0}", chatData.chatKindId);
            // 刷新显示
            _chatText.gameObject.SetActive(false);
            _emojiParent.gameObject.SetActive(true);

            // Emoji bubbles use a fixed 200 width for the background and toggle instead of the
            // measured width PlayVoice uses.
            _chatBg.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 200);
            _tog_closeVoice.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 200);

            if (curBubble != null)
            {
                var curBubbleRT = curBubble.GetComponent<RectTransform>();
                // Pins the decoration bubble to the left edge, pivots it at its left middle and
                // shifts it 50 in, then sets its width.
                curBubbleRT.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 0, 0);
                curBubbleRT.pivot = new Vector2(0, 0.5f);
                curBubbleRT.anchoredPosition = new Vector3(50, 0, 0);
                curBubbleRT.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 100);
            }

            //隐藏所有child
            foreach (Transform item in _emojiParent)
            {
                item.transform.SetTransActive(false);
            }


            string curSpineName;
            string prefabPath = "";
            string spineAni = chatData.chatId;
            // Names containing "vip" keep only the part after the first underscore; for example a
            // chatId of "vip_liekai" becomes "liekai", which maps to "vipSpine1".
            if (spineAni.Contains("vip"))
            {
                spineAni = spineAni.Split('_')[1];
            }

            if (SpineNameDic.TryGetValue(spineAni, out curSpineName))
            {
                if(spineDic.ContainsKey(curSpineName))
                {
                    curSpine = spineDic[curSpineName];
                }

                // playSpine schedules the instance for destruction after 10 seconds, and a
                // destroyed Unity object compares equal to null, so a cached entry that has timed
                // out is loaded again here.
                if(curSpine == null)
                {
                    if (spineIsLoading.TryGetValue(spineAni, out bool isLoading))
                    {
                        if (isLoading)
                        {
                            return;
                        }
                    }

                    prefabPath = "Extend/ChatEmoji/Prefab/" + curSpineName + ".prefab";
                    loadSpine(prefabPath, curSpineName, spineAni);
                }
                else
                {
                    playSpine(spineAni);
                }
            }
            else
            {
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out prefabPath, new string[] { emojiKey, "prefabPath" }))
                {
                    if (spineIsLoading.TryGetValue(spineAni, out bool isLoading))
                    {
                        if (isLoading)
                        {
                            return;
                        }
                    }
                    loadSpine(prefabPath, curSpineName, spineAni);
                }
                else
                {
                    QDebug.LogError("播放聊天表情失败，未配置spine资源名字：" + spineAni);
                    _chatInfo.SetTransActive(false);
                    return;
                }
            }

            //显示父节点
            _chatInfo.SetTransActive(true);
            // Pop animation, each stage stored in `_chatTween` so PlayerChat can kill it. Scale
            // goes 0 to 1.2 in 0.33 s, then to 1 in 0.12 s after 0.05 s. A scale from 1 to 1 after
            // a 3 s delay then acts as a timer, and its completion hides the bubble, about 3.62 s
            // in all.
            _chatInfo.localScale = Vector3.zero;
            _chatTween = _chatInfo.DOScale(1.2f, 0.33f);
            _chatTween.onComplete += () =>
            {
                _chatTween = _chatInfo.DOScale(1f, 0.12f);
                _chatTween.SetDelay(0.05f);
                _chatTween.onComplete += () =>
                {
                    _chatTween = _chatInfo.DOScale(1f, 0.12f);
                    _chatTween.SetDelay(3f);
                    _chatTween.onComplete += () =>
                    {
                        _chatInfo.SetTransActive(false);
                    };
                };
            };
        }

        /// <summary>
        /// Marks the animation as loading, then loads the prefab asynchronously. The callback
        /// clones it under `_emojiParent`, makes it current, clears the flag, plays it and caches
        /// it under spineName. An empty name or an existing key is not cached.
        /// </summary>
        private void loadSpine(string path, string spineName, string spineAni)
        {
            spineIsLoading[spineAni] = true;
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(GameObject), (obj) =>
            {
                if (obj == null || _emojiParent == null)
                {
                    return;
                }
                GameObject cloneObj = GameObject.Instantiate(obj as GameObject, _emojiParent);
                GameObjectEx.SetActiveEx(cloneObj, true);
                curSpine = cloneObj.GetComponent<SkeletonGraphic>();
                spineIsLoading[spineAni] = false;
                playSpine(spineAni);
                if (!string.IsNullOrEmpty(spineName) && !spineDic.ContainsKey(spineName))
                {
                    spineDic.Add(spineName, curSpine);
                }
            }, true, false);
        }

        /// <summary>
        /// Loops the animation on track 0 of the current instance. An unknown animation name is
        /// caught and logged, and the instance is destroyed 10 seconds later whether or not the
        /// animation was found.
        /// </summary>
        private void playSpine(string spineAni)
        {
            if (curSpine != null)
            {
                curSpine.transform.SetTransActive(true);
                try
                {
                    curSpine.AnimationState.SetAnimation(0, spineAni, true);
                }
                catch (Exception)
                {
                    QDebug.LogError("未找到" + spineAni + "动画");
                }
                //播完销毁
                GameObject.Destroy(curSpine.gameObject, 10);
            }
        }

        /// <summary>
        /// 播放聊天语音
        /// </summary>
        /// <param name="chatData"></param>
        private void PlayVoice(PlayChatData chatData)
        {
            // Empty text returns before anything is shown, leaving the bubble as ResetShow or the
            // previous tween left it.
            if (string.IsNullOrEmpty(chatData.text))
                return;

            // 刷新显示
            _chatText.gameObject.SetActive(true);
            _emojiParent.gameObject.SetActive(false);
            _chatText.text = chatData.text;
            //显示父节点
            _chatInfo.SetTransActive(true);

            // The text's preferred width drives the layout. For example 300 stays centred and
            // sizes the background and toggle to 400, while 1200 becomes left-aligned, is clamped
            // to 1000 and gives 1100.
            float preferWidth = _chatText.preferredWidth;

            if (preferWidth < MaxWidth)
            {
                _chatText.alignment = TextAnchor.MiddleCenter;
            }
            else
            {
                _chatText.alignment = TextAnchor.MiddleLeft;
            }

            preferWidth = Mathf.Clamp(preferWidth, MinWidth, MaxWidth);
            _chatBg.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, preferWidth + ExtendWidth);
            _tog_closeVoice.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, preferWidth + ExtendWidth );

            // Same left-pinned placement as in PlayEmoji, but the decoration bubble takes the
            // clamped text width without the padding.
            if (curBubble != null)
            {
                var curBubbleRT = curBubble.GetComponent<RectTransform>();
                curBubbleRT.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 0, 0);
                curBubbleRT.pivot = new Vector2(0, 0.5f);
                curBubbleRT.anchoredPosition = new Vector3(50, 0, 0);
                curBubbleRT.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, preferWidth);
            }

            // Same three-stage pop and 3-second hold as in PlayEmoji, ending with the bubble
            // hidden.
            _chatInfo.localScale = Vector3.zero;
            _chatTween = _chatInfo.DOScale(1.2f, 0.33f);
            _chatTween.onComplete += () =>
            {
                _chatTween = _chatInfo.DOScale(1f, 0.12f);
                _chatTween.SetDelay(0.05f);
                _chatTween.onComplete += () =>
                {
                    _chatTween = _chatInfo.DOScale(1f, 0.12f);
                    _chatTween.SetDelay(3f);
                    _chatTween.onComplete += () =>
                    {
                        _chatInfo.SetTransActive(false);
                    };
                };
            };
        }

        /// <summary>
        /// 设置牌桌装饰
        /// </summary>
        /// <param name="seatPosition"></param>
        public void SetDecorationInTable_Bubble(int seatPosition)
        {
            // Falls back to kind 13637 with black text when the seat wears no bubble decoration;
            // the chosen kind picks the background and the text styling.
            var kindId = 13637;
            var textColor = "#000000";
            var data = Singleton<DecorationMgr>.Instance.GetWoreItemData(seatPosition, DecorationType.Bubble);
            if (data != null)
            {
                kindId = data.kindId;
                textColor = data.textColor;
            }
            LoadItemPicFromLocalOrWebForBubble(kindId);

            Singleton<DecorationMgr>.Instance.DealWithSpecifyBubbleAndClockText(_chatText, textColor, kindId);
        }

        /// <summary>
        /// Picks the bubble background in order. A configured prefabPath shows an effect, then an
        /// imagePath loads a sprite, then the imagePath of item 13637 is used. Any previous effect
        /// is cleared and `curBubble` reset first, so later layout calls never resize a stale
        /// bubble.
        /// </summary>
        private void LoadItemPicFromLocalOrWebForBubble(int kindId)
        {
            var parentTrans = _chatBg.transform;
            MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(parentTrans);
            curBubble = null;
            var itemKey = string.Format("item:{0}", kindId);
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string filePath, new string[] { itemKey, "prefabPath" }))
            {
                GameObjectEx.SetActiveEx(_chatBg.gameObject, true);
                // The background image is made fully transparent so only the effect is seen, and
                // the effect is sorted using the Canvas on the nearest UICanvasLayer parent.
                _chatBg.GetComponent<Graphic>().color = new UnityEngine.Color(1, 1, 1, 0);
                var sortingOrder = this.gameObject.GetComponentInParent(typeof(UICanvasLayer)).GetComponent<Canvas>().sortingOrder;
                MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(sortingOrder, parentTrans, kindId, filePath, false, (go) =>
                {
                    // `curBubble` is filled only when the effect finishes loading; until then,
                    // layout calls skip resizing it.
                    curBubble = go;
                });
                return;
            }

            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string imageFilePath, new string[] { itemKey, "imagePath" }))
            {
                // A plain image at native size replaces the background sprite; `curBubble` stays
                // null in this case.
                GameCommon.LoadImage(_chatBg, imageFilePath, ImageSizeType.NativeSize, null, false);
                _chatBg.gameObject.SetActive(true);
                return;
            }

            var imagePath2 = "item:13637";
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var filePath2, new string[] { imagePath2, "imagePath" }))
            {
                GameCommon.LoadImage(_chatBg, filePath2, ImageSizeType.NativeSize, null, false);
                _chatBg.gameObject.SetActive(true);
            }
        }
    }
}
