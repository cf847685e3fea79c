/*
 * Drives one lobby entry button whose look and behaviour come from the LobbyEnterData that
 * LobbyEnterMgr returns for the (_index, _index1) pair. Init caches child objects, then calls the
 * overridable InitUI, Show and RefreshUI in that order. Subclasses override these and OnClickBtn
 * to load art and open their own halls. A click goes through OnClickBtnPre, which blocks locked or
 * busy states. OnClickBtn then records analytics, marks the entry unlocked and advances the shared
 * guide-hand index in LobbyMgr. RefreshLock and RefreshGuide load lock and guide-hand prefabs
 * under the button, and the event listeners exist only while the button is enabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ.UI;
using HybridCLR;
using QFramework;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using YooAsset;

namespace DDZ
{
    public class LobbyEnterBtn : MonoBehaviour
    {
        /// <summary>
        /// Format string for sprite paths: LoadSprite fills {0} with clientPic, so a clientPic of
        /// "abc" gives UI/Atlas/LobbyEnterHall/abc.png.
        /// </summary>
        protected const string PicPathRoot= "UI/Atlas/LobbyEnterHall/{0}.png";
        protected Button _selfBtn;
        /// <summary>
        /// _index and _index1 together are the key passed to every LobbyEnterMgr lookup in this
        /// class and its subclasses.
        /// </summary>
        protected int _index;
        protected int _index1;
        protected Transform _selfTrans;
        protected RectTransform _tip;
        protected RectTransform _tip_l;
        protected RectTransform _tip_m;
        //解锁
        protected GameObject _bgObj;
        protected Image _bgImage;
        protected DDZ.UI.URLRawImage _showImage;
        protected string _selfPlayMode;
        protected string _selfSpineType;
        
        private bool _isShowUrlImage;
        
        private bool _isInit;
        private GameObject guideRoot;

        /// <summary>
        /// Must run before the button is used, because click, Show and lock logic all read the
        /// indices stored here, and OnEnable skips RefreshUI until _isInit is set at the end. Play
        /// mode and spine type are read once; a missing entry leaves both null.
        /// </summary>
        public void Init(int index, int index1 = 0)
        {
            _index = index;
            _index1 = index1;
            _selfTrans = transform;
            // 设置分类
            _selfPlayMode = MonoSingleton<LobbyEnterMgr>.Instance.GetLobbyEnterData(_index, _index1)?.playMode;
            _selfSpineType = MonoSingleton<LobbyEnterMgr>.Instance.GetLobbyEnterData(_index, _index1)?.spineType;
            
            _selfBtn = GetComponent<Button>();
            _selfBtn.onClick.AddListener(OnClickBtnPre);

            _bgObj = _selfTrans.Find("bg")?.gameObject;
            _showImage = _selfTrans.Find("show_image")?.GetComponent<URLRawImage>();
            _bgImage = _bgObj.GetComponent<Image>();
            _tip = _selfTrans.Find("tip")?.GetComponent<RectTransform>();
            _tip_l = _selfTrans.Find("tip/tip_l")?.GetComponent<RectTransform>();
            _tip_m = _selfTrans.Find("tip/tip_m")?.GetComponent<RectTransform>();
            
            transform.GetComponent<Animator>().enabled = false;
            InitUI();
            Show();
            RefreshUI();
            _isInit = true;
        }

        /// <summary>
        /// Listeners are registered on every enable, paired with RemoveListener in OnDisable.
        /// RefreshUI repeats only once Init has run, so an enable before Init does not refresh
        /// against unset indices.
        /// </summary>
        protected virtual void OnEnable()
        {
            AddListener();
            if (_isInit)
            {
                RefreshUI();
            }
        }
        
        /// <summary>
        /// Copies lockState and unlockLevel into the fields that OnClickBtnPre reads, then shows
        /// the matching indicator. State 1 loads the lock prefab with "{unlockLevel}级解锁" text.
        /// State 2 plays its opening animation and after 2 seconds swaps it for the unlock-tip
        /// prefab. State 3 shows the unlock tip directly, and any other value removes the
        /// indicator. Nothing changes when there is no data for this button.
        /// </summary>
        public void RefreshLock()
        {
            LobbyEnterData lobbyEnterData = MonoSingleton<LobbyEnterMgr>.Instance.GetLobbyEnterData(_index, _index1);
            if (lobbyEnterData != null)
            {
                lockState = lobbyEnterData.lockState;
                unlockLevel = lobbyEnterData.unlockLevel;
                if (lockState == 1)
                {
                    if (lockStateGameObject == null)
                    {
                        string com = "EffPref/DDZ_dating_UI_suo/DDZ_dating_UI_suo.prefab";
                        // An empty GameObject is stored before the asynchronous load so the null
                        // check above sees a value and no second load starts; the callback
                        // destroys it and stores the loaded instance.
                        lockStateGameObject = new GameObject();
                        GameCommon.LoadPrefab(this.transform, com, delegate(GameObject go)
                        {
                            Destroy(lockStateGameObject);
                            lockStateGameObject = go;
                            UIRuntimeComponents p = go.GetComponent<UIRuntimeComponents>();
                            p.Reset();
                            var text = p.CurrentObject() as Text;
                            text.text = $"{unlockLevel}级解锁";

                        });
                    }
                }
                else if (lockState == 2)
                {
                    // If no indicator exists yet, the lock prefab is loaded first and the open
                    // animation plays on the loaded instance.
                    if (lockStateGameObject == null)
                    {
                        string com = "EffPref/DDZ_dating_UI_suo/DDZ_dating_UI_suo.prefab";
                        lockStateGameObject = new GameObject();
                        GameCommon.LoadPrefab(this.transform, com, delegate(GameObject go)
                        {
                            Destroy(lockStateGameObject);
                            lockStateGameObject = go;
                            UIRuntimeComponents p = go.GetComponent<UIRuntimeComponents>();
                            p.Reset();
                            var text = p.CurrentObject() as Text;
                            text.text = $"{unlockLevel}级解锁";
                            var animation = go.GetComponent<Animator>();
                            animation?.Play("DDZ_dating_UI_suo_open");
                            // After 2 seconds the lock object is destroyed and the unlock-tip
                            // prefab is loaded in its place, using the same empty-object step.
                            GameCommon.DelayCallBack(2f, delegate
                            {
                                Destroy(lockStateGameObject);
                                lockStateGameObject = null;
                                string com1 = "EffPref/DDZ_dating_UI_suo/DDZ_dating_UI_jiesuo_tishikuang.prefab";
                                lockStateGameObject = new GameObject();
                                GameCommon.LoadPrefab(this.transform, com1, delegate(GameObject go1)
                                {
                                    Destroy(lockStateGameObject);
                                    lockStateGameObject = go1;
                                });
                            });
                        });
                    }
                    else
                    {
                        // With an existing indicator, the animation and the delayed swap happen
                        // only if it has an Animator; otherwise it is left as it is.
                        var animation = lockStateGameObject.GetComponent<Animator>();
                        if (animation != null)
                        {
                            animation.Play("DDZ_dating_UI_suo_open");
                            GameCommon.DelayCallBack(2f, delegate
                            {
                                Destroy(lockStateGameObject);
                                lockStateGameObject = null;
                                string com = "EffPref/DDZ_dating_UI_suo/DDZ_dating_UI_jiesuo_tishikuang.prefab";
                                lockStateGameObject = new GameObject();
                                GameCommon.LoadPrefab(this.transform, com, delegate(GameObject go)
                                {
                                    Destroy(lockStateGameObject);
                                    lockStateGameObject = go;
                                });
                            });
                        }
                    }
                }
                else if (lockState == 3)
                {
                    // State 3 rebuilds each time: any existing indicator is destroyed and the
                    // unlock tip is loaded again.
                    if(lockStateGameObject != null)
                    {
                        Destroy(lockStateGameObject);
                        lockStateGameObject = null;
                    }
                    string com = "EffPref/DDZ_dating_UI_suo/DDZ_dating_UI_jiesuo_tishikuang.prefab";
                    lockStateGameObject = new GameObject();
                    GameCommon.LoadPrefab(this.transform, com, delegate(GameObject go)
                    {
                        Destroy(lockStateGameObject);
                        lockStateGameObject = go;
                    });
                }
                else
                {
                    if (lockStateGameObject != null)
                    {
                        Destroy(lockStateGameObject);
                        lockStateGameObject = null;
                    }
                }
            }
        }

        /// <summary>
        /// Handler for MSG_CLEAR_LOCK_STATE. It resets only this button's lockState, so
        /// OnClickBtnPre no longer blocks, and removes the indicator; the LobbyEnterData's
        /// lockState is not touched.
        /// </summary>
        private void clearLockState()
        {
            lockState = 0;
            if (lockStateGameObject != null)
            {
                Destroy(lockStateGameObject);
                lockStateGameObject = null;
            }
        }

        protected virtual void RefreshUI()
        {
            
        }
        /// <summary>
        /// Besides removing listeners, this destroys the guide hand and clears guideLoading so the
        /// next enable can load the guide again.
        /// </summary>
        private void OnDisable()
        {
            RemoveListener();
            if (guideRoot != null)
            {
                Destroy(guideRoot);
                guideRoot = null;
            }
            guideLoading = false;
        }

        /// <summary>
        /// Copied from LobbyEnterData by RefreshLock and set to 3 by OnClickBtn; it stays 0 until
        /// then, which lets clicks through.
        /// </summary>
        private int lockState;
        private int unlockLevel;
        /// <summary>
        /// Holds the lock or unlock-tip object currently under the button, or an empty object while
        /// a prefab is loading.
        /// </summary>
        private GameObject lockStateGameObject;
        protected virtual void AddListener()
        {
            EventCenter.Instance.Register(EvtMsgID.GUIDE_NEED_CHANGE, RefreshGuide);
            EventCenter.Instance.Register(LobbyMsgID.MSG_CLEAR_LOCK_STATE, clearLockState);
        }

        protected virtual void RemoveListener()
        {
            EventCenter.Instance.Unregister(EvtMsgID.GUIDE_NEED_CHANGE, RefreshGuide);
            EventCenter.Instance.Unregister(LobbyMsgID.MSG_CLEAR_LOCK_STATE, clearLockState);
        }
        
        protected virtual void InitUI()
        {
            
        }

        /// <summary>
        /// Returns early if bg or show_image is missing. The tip is parked at (5000, 5000), out of
        /// view, until TipLayout moves it back to zero after one frame; with no description it is
        /// hidden instead. A showType of -1 or missing data leaves bg untouched.
        /// </summary>
        protected virtual void Show()
        {
            if (!_bgObj || !_showImage)
            {
                return;
            }
            var data = MonoSingleton<LobbyEnterMgr>.Instance.GetLobbyEnterData(_index, _index1);
            var showType = MonoSingleton<LobbyEnterMgr>.Instance.GetLobbyEnterShowType(_index, _index1);
            if (_tip)
            {
                _tip.anchoredPosition = new Vector2(5000, 5000);
                if (data != null && !string.IsNullOrEmpty(data.description))
                {
                    StartCoroutine(TipLayout(data.description));
                }
                else
                {
                    _tip.gameObject.SetActiveEx(false);
                }
            }

            if (showType == -1 || data == null)
            {
                return;
            }
            _bgObj.SetActive(true);
            if (_tip_l)
            {
                // tip_l sits at y 124 by default and drops to y 65 when showType is 0.
                _tip_l.localPosition = new Vector3(-108, 124);
            }
            if (showType == 0&&_tip_l)
            {
                _tip_l.localPosition = new Vector3(-108, 65);
            }
        }

        /// <summary>
        /// Gate run on every click before OnClickBtn. Level-locked entries (state 1) show the
        /// required level and stop, while state 2 only records an unlock analytics event and
        /// continues. The click is also dropped while hall info is missing, while
        /// defendingAnchorInfo has a location above -1, or while either defending-anchor window is
        /// opening.
        /// </summary>
        protected void OnClickBtnPre()
        {
            if (lockState == 1)
            {
                GameCommon.ShowTips($"玩法{unlockLevel}级解锁，快来对局升经验吧！");
                return;
            }
            if (lockState == 2)
            {
                LobbyEnterData lobbyEnterData = MonoSingleton<LobbyEnterMgr>.Instance.GetLobbyEnterData(this._index, this._index1);
                if (lobbyEnterData != null)
                {
                    string playMode = lobbyEnterData.playMode;
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "levelUnlockPlayMode", new string[] { "card1", playMode });
                }
            }
            var bol = MonoSingleton<DDZUIMgr>.Instance.IsWindowOpening<UIDefendingAnchorMainView>() ||
                      MonoSingleton<DDZUIMgr>.Instance.IsWindowOpening<UIDefendingAnchorSelectView>();
            //保卫萝卜界面打开 镜像游戏 功能未解锁提示 不发送进入相应游戏
            if ((DDZ.UI.LobbyMgr.Instance._hallInfo == null ||
                 (DDZ.UI.LobbyMgr.Instance.defendingAnchorInfo is { location: > -1 }) ||
                 bol))
            {
              return;
            }

            OnClickBtn();
        }

        /// <summary>
        /// Subclasses call this first and then open their own content. With data, it records the
        /// lobby click and plays the click sound. It also sets both the local and the shared
        /// lockState to 3, so a later RefreshLock shows the unlock tip instead of the lock.
        /// </summary>
        protected virtual void OnClickBtn()
        {
            var data = MonoSingleton<LobbyEnterMgr>.Instance.GetLobbyEnterData(_index, _index1);
            if (data != null)
            {
                string playMode = data.playMode;
                //打点
                MonoSingleton<LobbyEnterMgr>.Instance.GAData.LobbyClickType = playMode;
                MonoSingleton<GAHelper>.Instance.GALobbyClick(MonoSingleton<LobbyEnterMgr>.Instance.GAData);
                MonoSingleton<GAHelper>.Instance.GALobbyEnterBtnClick(_index, _index1, playMode);
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                lockState = data.lockState = 3;
            }
            if (guideRoot != null)
                guideRoot.SetActiveEx(false);
            // If this mode is in the guide list, the shared guide index moves on and is saved per
            // user. Example: with 3 modes and index 2, it becomes 3, which is not below 3, so
            // curGuidePlayMode becomes empty and no hand is shown.
            if (LobbyMgr.Instance.playGuideModeList != null && LobbyMgr.Instance.playGuideModeList.Contains(_selfPlayMode))
            {
                LobbyMgr.Instance.curLobbyGuideHandIndex++;
                PlayerPrefs.SetInt($"CUR_LOBBY_GUIDE_HAND_INDEX_{UserData.Instance.userId}", LobbyMgr.Instance.curLobbyGuideHandIndex);
                if (LobbyMgr.Instance.curLobbyGuideHandIndex < LobbyMgr.Instance.playGuideModeList.Count)
                {
                    LobbyMgr.Instance.curGuidePlayMode = LobbyMgr.Instance.playGuideModeList[LobbyMgr.Instance.curLobbyGuideHandIndex];
                }
                else
                {
                    LobbyMgr.Instance.curGuidePlayMode = "";
                }
            }
        }

        /// <summary>
        /// Loads the sprite named by clientPic asynchronously into img and resizes it to native
        /// size; a null load result leaves img unchanged. It needs an entry for this button's
        /// indices, since data is read without a null check. An empty clientPic only logs an error.
        /// </summary>
        protected void LoadSprite(Image img)
        {
            var data = MonoSingleton<LobbyEnterMgr>.Instance.GetLobbyEnterData(_index, _index1);
            if (!string.IsNullOrEmpty(data.clientPic))
            {
                string pat = string.Format(PicPathRoot, data.clientPic);
                StartCoroutine(MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(pat, typeof(Sprite), pref =>
                {
                    if (pref == null)
                    {
                        return;
                    }
                    img.sprite = pref as Sprite;
                    img.SetNativeSize();
                }));
            }
            else
            {
                QDebug.LogError(data.playMode + " 未配置clientPic");
            }
        }

        /// <summary>
        /// Maps _index to a size letter: 1 or below gives "l", 2 or 3 gives "m", and 4 and above
        /// give "s".
        /// </summary>
        private string GetSpriteSize()
        {
            if (_index <= 1)
            {
                return "l";
            }
            else if (_index <= 3)
            {
                return "m";
            }
            return "s";
        }

        public string PlayMode => _selfPlayMode;
        public string SpineType => _selfSpineType;
        
        private bool guideLoading = false;
        /// <summary>
        /// Handler for GUIDE_NEED_CHANGE, which does nothing while showLobbyBagGuideTag is 0. An
        /// index of 0 is read back from the per-user PlayerPrefs key (0 when absent), and
        /// curGuidePlayMode is then set from the list, or emptied past its end. The hand is shown
        /// only on the button whose play mode matches.
        /// </summary>
        private void RefreshGuide()
        {
            if (LobbyMgr.Instance.showLobbyBagGuideTag==0) return;
            if (LobbyMgr.Instance.curLobbyGuideHandIndex == 0)
            {
                LobbyMgr.Instance.curLobbyGuideHandIndex = PlayerPrefs.GetInt($"CUR_LOBBY_GUIDE_HAND_INDEX_{UserData.Instance.userId}");
                if (LobbyMgr.Instance.curLobbyGuideHandIndex < LobbyMgr.Instance.playGuideModeList.Count)
                {
                    LobbyMgr.Instance.curGuidePlayMode = LobbyMgr.Instance.playGuideModeList[LobbyMgr.Instance.curLobbyGuideHandIndex];
                }
                else
                {
                    LobbyMgr.Instance.curGuidePlayMode = "";
                }
            }
            if (guideRoot != null)
                guideRoot.SetActiveEx(false);
            if (!string.IsNullOrEmpty(LobbyMgr.Instance.curGuidePlayMode) && LobbyMgr.Instance.curGuidePlayMode.Equals(_selfPlayMode))
            {
                if (guideRoot != null)
                {
                    guideRoot.SetActiveEx(true);
                }
                else
                {
                    if (!guideLoading)
                    {
                        // Cleared only in OnDisable, so at most one guide load is started each
                        // time the button is enabled.
                        guideLoading = true;
                        string guidePath = "EffPref/Guide/GuideClickNew_2024_dating.prefab";
                        // The callback checks _selfTrans because the button may be destroyed
                        // before the load finishes. The guide gets its own Canvas with
                        // overrideSorting and sortingOrder 10 so it draws above the surrounding
                        // UI.
                        StartCoroutine(MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(guidePath, typeof(GameObject), pref =>
                        {
                            
                            if (pref == null || _selfTrans == null)
                            {
                                return;
                            }
                            GameObject gobj = pref as GameObject;
                            guideRoot = GameObject.Instantiate(gobj, _selfTrans);
                            guideRoot.AddComponent<Canvas>();
                            guideRoot.GetComponent<Canvas>().overrideSorting = true;
                            guideRoot.GetComponent<Canvas>().sortingOrder = 10;
                            guideRoot.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -25);
                            guideRoot.SetActiveEx(true);
                        }));
                    }
                }
            }
            else
            {
                // When this button has no guide, the tip is moved back to zero, undoing the
                // out-of-view position set in Show.
                if (guideRoot != null)
                {
                    guideRoot.SetActiveEx(false);
                }
                if (_tip)
                {
                    _tip.anchoredPosition = Vector2.zero;
                }
            }
        }

        /// <summary>
        /// Fills and styles the tip text while the tip is hidden, pinning the text's image to the
        /// right middle of tip_l. It then waits one frame so layout can update before showing the
        /// tip and tip_l, and only for a non-empty description. It moves the DDZ_XL_ShouPai_HuoYan
        /// child to x 150 when present, and finally returns the tip from its out-of-view position.
        /// </summary>
        IEnumerator TipLayout(string desc)
        {
            _tip.gameObject.SetActiveEx(false);
            Text tip_text = _selfTrans.Find("tip/tip_l/Image/Text").GetComponent<Text>();
            RectTransform imgrt = _selfTrans.Find("tip/tip_l/Image").GetComponent<RectTransform>();
            imgrt.anchorMax = new Vector2(1, 0.5f);
            imgrt.anchorMin = new Vector2(1, 0.5f);
            imgrt.pivot = new Vector2(1, 0.5f);
            imgrt.anchoredPosition = new Vector2(180, 1.7f);
            tip_text.gameObject.SetActiveEx(true);
            tip_text.text = desc;
            tip_text.color = new Color(165 / 255f, 89 / 255f, 31 / 255f);
            tip_text.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 100);
            yield return null;
            if (desc == "")
            {
                _tip.gameObject.SetActiveEx(false);
            }
            else
            {
                _tip.gameObject.SetActiveEx(true);
                _tip_l.gameObject.SetActiveEx(true);
                if (_selfTrans.Find("tip/tip_l/DDZ_XL_ShouPai_HuoYan") != null)
                {
                    RectTransform rtcom = _selfTrans.Find("tip/tip_l/DDZ_XL_ShouPai_HuoYan")
                        .GetComponent<RectTransform>();
                    rtcom.anchoredPosition = new Vector2(150, rtcom.anchoredPosition.y);
                }
            }
            _tip.anchoredPosition = Vector2.zero;
            yield break;

        }
    }
}
