/*
 * Draws and animates the lucky turnplate window on top of UITurnplateMgr's state. It fills eight
 * reward slots from the cached list, picks the start-button look from the spin counts, and reacts
 * to manager events and ad-video results. A spin runs this way: the start click asks the server
 * for a result, and the reply event triggers either a free spin or a video. A finished video
 * starts the rotation coroutine, which turns the wheel so the picked slot ends in place, then
 * opens the reward popup with a base and a bonus option. After the grant, the done event starts
 * the cooldown timer counted in Update.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UITurnplateView : UIAniBaseView
    {
        /// <summary>
        /// Ad-type tags compared against the second part of the video-done event string, to tell a
        /// spin video from a bonus video.
        /// </summary>
        private const string AD_TYPE_TURNPLATE_TURN = "turnplate_turn";
        private const string AD_TYPE_TURNPLATE_BONUS_REWARD = "turnplate_bonus_reward";

        /// <summary>
        /// Eight slots make up the wheel, and 360 / 8 = 45 degrees per slot.
        /// </summary>
        private const float FLOAT_REWARD_ROTATION_ANGLE = 45.0f;

        private GameObject rewardListGo;
        private List<GameObject> rewardsGoList = null;
        TpRewardsListResult tpResult = null;
        /// <summary>
        /// The list object last drawn into the slots, kept so that a repeat list event does not
        /// reload every picture.
        /// </summary>
        TpRewardsListResult tpResultLast = null;

        private Button btn_start;
        private GameObject freeBtn;
        private GameObject videoBtn;
        private GameObject noBtn;
        private GameObject redpoint;
        private Button btn_close;
        private Button btn_mask;
        private Button btn_rate_description;
        private GameObject guanyingquanTipGo;

        private GameObject FinalSelect;
        private Animator Light;

        /// <summary>
        /// Elapsed cooldown seconds; inCd is raised by GetRewardHandler and cleared by Update once
        /// this reaches the manager's cdTime.
        /// </summary>
        private float cdTime = 0.0f;
        private bool inCd = false;

        /// <summary>
        /// Slot index the wheel stopped at last time; the next spin starts its rotation from this
        /// slot.
        /// </summary>
        private int preIndex = 0; //上次转动的位置

        public override void initView()
        {
            base.initView();

            InitVars();

            RegisterBtnClickEvent();
            
            winType = WinType.WithWrongTip;
            
            MonoSingleton<GAHelper>.Instance.TrackAdboxShow("luckytt", 1);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            MonoSingleton<GAManager>.Instance.track("UITurnPlateViewOpen");

            // A cached list is drawn at once on every enable; when nothing is cached, AniFinsh
            // requests the list after the opening animation.
            if (Singleton<UITurnplateMgr>.Instance.rewardsListResult != null)
            {
                SetTurnplateData();
            }

            // Spin state and the start and close buttons are reset here, since OnDisable stops the
            // coroutine that would otherwise re-enable them.
            ResetNormalData();

            RegisterEventHandler();
        }

        protected override void AniFinsh()
        {
            if (Singleton<UITurnplateMgr>.Instance.rewardsListResult == null)
            {
                // The reply raises UI_Main_ReceiveTurnPlateRewardList, and that event is handled
                // by SetTurnplateData, which was registered in OnEnable.
                Singleton<UITurnplateMgr>.Instance.SendMsgGetTurnplateRewardList();
            }
            
            base.AniFinsh();
            
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            MonoSingleton<GAManager>.Instance.track("UITurnPlateViewOpenClose");
            // Handlers are removed on disable to match the registration in OnEnable, so a hidden
            // view does not react to turnplate events.
            UnRegisterEventHandler();
            StopAllCoroutines();
        }

        protected override void OnDestroy()
        {
            // Clearing the last-drawn list lets a newly created view draw the slots from scratch.
            tpResultLast = null;
            base.OnDestroy();
        }

        protected override void RegisteWrongTipButtonOnClicked()
        {
            CloseTurnPlateWin(btn_close);
            base.RegisteWrongTipButtonOnClicked();
        }

        private void RegisterEventHandler()
        {
            EventCenter.Instance.Register(EventDefine.UI_GetTurnplateRewardId, GetRewardIdHandler);
            EventCenter.Instance.Register(EventDefine.UI_WatchVideoDone, WatchVedioHandler);
            EventCenter.Instance.Register(EventDefine.UI_GetRewardDone, GetRewardHandler);
            EventCenter.Instance.Register(EventDefine.UI_Main_ReceiveTurnPlateRewardList, SetTurnplateData);
            EventCenter.Instance.Register(EventDefine.UI_TurnplateTypeSet,SetTurnplateType);
            EventCenter.Instance.Register(EventDefine.UI_ResetTurnblateAdScene,ResetAdsScene);
        }

        private void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(EventDefine.UI_GetTurnplateRewardId, GetRewardIdHandler);
            EventCenter.Instance.Unregister(EventDefine.UI_WatchVideoDone, WatchVedioHandler);
            EventCenter.Instance.Unregister(EventDefine.UI_GetRewardDone, GetRewardHandler);
            EventCenter.Instance.Unregister(EventDefine.UI_Main_ReceiveTurnPlateRewardList, SetTurnplateData);
            EventCenter.Instance.Unregister(EventDefine.UI_TurnplateTypeSet,SetTurnplateType);
            EventCenter.Instance.Unregister(EventDefine.UI_ResetTurnblateAdScene,ResetAdsScene);
        }

        private void InitVars()
        {
            btn_close = transform.Find("ContentRoot/Contents/Buttons/btn_x").GetComponent<Button>();
            btn_mask = transform.Find("BgRoot/Image").GetComponent<Button>();
            btn_rate_description = transform.Find("ContentRoot/Contents/Buttons/btn_rate_info").GetComponent<Button>();
            btn_start = transform.Find("ContentRoot/Contents/Buttons/btn_start").GetComponent<Button>();
            redpoint = transform.Find("ContentRoot/Contents/Buttons/btn_start/redPoint").gameObject;
            freeBtn = transform.Find("ContentRoot/Contents/Buttons/btn_start/free").gameObject;
            videoBtn = transform.Find("ContentRoot/Contents/Buttons/btn_start/video").gameObject;
            noBtn = transform.Find("ContentRoot/Contents/Buttons/btn_start/no").gameObject;
            guanyingquanTipGo = transform.Find("ContentRoot/Contents/UIGuanYingQuanTip").gameObject;
            rewardListGo = transform.Find("ContentRoot/Contents/RewardList").gameObject;
            FinalSelect = transform.Find("ContentRoot/Contents/RewardList/EndSelectfx").gameObject;
            FinalSelect.SetActive(false);
            Light = transform.Find("ContentRoot/Contents/Lighting").GetComponent<Animator>();

            rewardsGoList = new List<GameObject>();
            // The wheel has exactly eight children named item0 to item7; the other slot code
            // indexes into this list.
            for (int i = 0; i < 8; i++)
            {
                rewardsGoList.Add(rewardListGo.transform.Find("item" + i).gameObject);
            }
        }

        private void ResetNormalData()
        {
            cdTime = 0.0f;
            inCd = false;

            btn_start.enabled = true;
            btn_close.enabled = true;
        }

        private void RegisterBtnClickEvent()
        {
            GameCommon.RegisterButtonClickEvent(btn_close, CloseTurnPlateWin);
            GameCommon.RegisterButtonClickEvent(btn_rate_description, OpenTurnplateRateWin, true);
            GameCommon.RegisterButtonClickEvent(btn_start, OnStartBtnClicked, true);
            GameCommon.RegisterButtonClickEvent(btn_mask, CloseTurnPlateWin);
        }

        private void CloseTurnPlateWin(Button button)
        {
            Singleton<UITurnplateMgr>.Instance.CloseWindow();

            if (Singleton<PushWindowMgr>.Instance.WindowInPushList("popwnd.luckyTurnplate"))
            {
                EventCenter.Instance.SendEvent(EventDefine.CloseSpecialPopwnd);
                MonoSingleton<GAManager>.Instance.track("OpenScreenPushTurntableClose");
            }
        }

        private void OpenTurnplateRateWin(Button button)
        {
            RateDescriptionMgr.Instance.OpenTurnplateRateDescription();
        }

        private void OnStartBtnClicked(Button button)
        {
            if (inCd)
            {
                // Shows the remaining whole seconds rounded up; for example, a cooldown of 10 with
                // 3.2 elapsed shows 7.
                GameCommon.ShowTips(string.Format("还需{0}秒才可继续转动", Mathf.Ceil(Singleton<UITurnplateMgr>.Instance.cdTime - cdTime)));
                return;
            }

            if (Singleton<UITurnplateMgr>.Instance.timesLeft > 0)
            {
                // This only asks for the result; the wheel starts turning in StartBtnCallback once
                // the reply event arrives.
                Singleton<UITurnplateMgr>.Instance.SendMsgGetTurnplateResultReward();
                if (Singleton<PushWindowMgr>.Instance.WindowInPushList("popwnd.luckyTurnplate"))
                {
                    MonoSingleton<GAManager>.Instance.track("OpenScreenPushTurntableStart");
                }
            }
            else
            {
                GameCommon.ShowTips("今日转盘次数已用完");
            }
        }

        private void SetTurnplateData()
        {
            RemoveWrongTipTimer();
            if (tpResultLast != null)
            {
                // The slots are redrawn only when the manager holds a different list object from
                // the last one drawn; the button state below is refreshed either way.
                if (tpResultLast != Singleton<UITurnplateMgr>.Instance.rewardsListResult)
                {
                    RewardListSet();
                }
            }
            else
            {
                RewardListSet();
            }

            SetTurnplateType();
        }

        private void RewardListSet()
        {
            tpResult = Singleton<UITurnplateMgr>.Instance.rewardsListResult;
            tpResultLast = tpResult;
            for (int i = 0; i < tpResult.rewardsList.Count; ++i)
            {
                // Only the first eight entries fit the wheel; any further entries are not drawn.
                if (i > 7)
                {
                    return;
                }
                SetRewardImageAndText(i);
            }
        }

        private void ResetAdsScene()
        {
            MonoSingleton<GAHelper>.Instance.ResetAdboScene("luckytt");
        }

        private void SetTurnplateType()
        {
            // Picks one of three start-button looks: no spins left, a free spin with the remaining
            // count, or a paid spin. A paid spin shows the free look plus a tip when
            // HasGuanYingQuan is true, and the video look otherwise. With spins left but no list
            // loaded, nothing changes.
            if (Singleton<UITurnplateMgr>.Instance.timesLeft <= 0)
            {
                guanyingquanTipGo.SetActive(false);
                redpoint.SetActive(false);
                freeBtn.SetActive(false);
                videoBtn.SetActive(false);
                noBtn.SetActive(true);
            }
            else
            {
                if (Singleton<UITurnplateMgr>.Instance.rewardsListResult != null)
                {
                    if (Singleton<UITurnplateMgr>.Instance.rewardsListResult.freeTimes > 0)
                    {
                        guanyingquanTipGo.SetActive(false);

                        redpoint.transform.Find("txt_redPoint").GetComponent<Text>().text =
                            Singleton<UITurnplateMgr>.Instance.timesLeft.ToString();

                        redpoint.SetActive(true);
                        freeBtn.SetActive(true);
                        videoBtn.SetActive(false);
                        noBtn.SetActive(false);
                    }
                    else
                    {
                        noBtn.SetActive(false);
                        
                        if (MonoSingleton<FreeAdMgr>.Instance.HasGuanYingQuan())
                        {
                            guanyingquanTipGo.SetActive(true);
                            freeBtn.SetActive(true);
                            videoBtn.SetActive(false);
                        }
                        else
                        {
                            guanyingquanTipGo.SetActive(false);
                            freeBtn.SetActive(false);
                            videoBtn.SetActive(true);
                        }
                        redpoint.transform.Find("txt_redPoint").GetComponent<Text>().text =
                            Singleton<UITurnplateMgr>.Instance.timesLeft.ToString();

                        redpoint.SetActive(true);
                    }
                }
            }
        }

        private void SetRewardImageAndText(int index)
        {
            TpRewardItem item = tpResult.rewardsList[index];
            LoadItemPicFromLocalOrWebForTurnplate(rewardsGoList[index], item);
            rewardsGoList[index].transform.Find("txt_reward").GetComponent<Text>().text = item.desc;
            // The slot text starts in the normal colour; showselect later turns the winning slot
            // white, and GetRewardHandler sets this colour back.
            rewardsGoList[index].transform.Find("txt_reward").GetComponent<Text>().color = new Color32(183, 68, 0, 255);
        }

        private void LoadItemPicFromLocalOrWebForTurnplate(GameObject rewardGO, TpRewardItem itemData)
        {
            // An empty path means no local picture exists for this item and count, so the picture
            // comes from the remote picShow address instead.
            string path = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(itemData.itemId, itemData.count);

            if (path != "")
            {
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof (Sprite), (imgSp) =>
                {
                    // Because the load is async, the slot may be gone by the time the callback
                    // runs, so it is checked before use; a local load that returns no sprite falls
                    // back to the remote picture as well.
                    if (rewardGO != null)
                    {
                        if (imgSp != null)
                        {
                            rewardGO.transform.Find("local_reward_pic").GetComponent<Image>().sprite =
                                imgSp as Sprite;
                        }
                        else
                        {
                            // 没找到本地图，用远程加载
                            Debug.LogWarning("There is no local pic for itemId=" + itemData.itemId + ", path=" + path);
                            var pic = rewardGO.transform.Find("pic").gameObject;
                            pic.GetComponent<URLRawImage>().ImgUrl = itemData.picShow;
                            pic.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSize;
                        }
                    }
                });
            }
            else
            {
                // 没找到本地图，用远程加载
                Debug.LogWarning("There is no local pic for itemId=" + itemData.itemId + ", path=" + path);
                var pic = rewardGO.transform.Find("pic").gameObject;
                pic.GetComponent<URLRawImage>().ImgUrl = itemData.picShow;
                pic.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSize;
            }
        }

        private void StartBtnCallback()
        {
            // Free spins are used up first and counted down only on this cached list; paid spins
            // go through a video, and the wheel starts turning in WatchVedioHandler once the video
            // is done.
            if (Singleton<UITurnplateMgr>.Instance.rewardsListResult.freeTimes > 0)
            {
                Singleton<UITurnplateMgr>.Instance.rewardsListResult.freeTimes--;
                RotateStart();
            }
            else
            {
                if (Singleton<UITurnplateMgr>.Instance.timesLeft > 0)
                {
                    PlayAdsForTurn();
                }
                else
                {
                    GameCommon.ShowTips("今日转盘次数已用完");
                    // The buttons are re-enabled here because no spin will run to do it.
                    btn_start.enabled = true;
                    btn_close.enabled = true;
                }
            }
        }

        private void GetRewardIdHandler()
        {
            StartBtnCallback();
        }

        private void GetRewardHandler()
        {
            // Starts the cooldown after a grant is done; Update clears it once the manager's
            // cdTime has passed.
            inCd = true;
            SetTurnplateType();

            // Every slot returns to the normal colour so the last winner's highlight is removed.
            foreach (var go in rewardsGoList)
            {
                go.transform.Find("txt_reward").GetComponent<Text>().color = new Color32(183, 68, 0, 255);
            }

            FinalSelect.SetActive(false);
        }

        private void RotateStart()
        {
            btn_start.enabled = false;
            btn_close.enabled = false;
            btn_mask.enabled = false;

            // Any running spin coroutine is stopped first, so two rotations never drive the wheel
            // together.
            StopAllCoroutines();
            StartCoroutine(StartShowTurnplateRotationProgress()); //指定时间内到达目标位置

            SoundMgr.Instance.PlayVoice("turnplate");
        }

        private void ShowResultReward()
        {
            if (Singleton<UITurnplateMgr>.Instance.resultReward != null)
            {
                var rewardList = new List<RewardItem>();
                var resultReward = Singleton<UITurnplateMgr>.Instance.resultReward;
                var desc = Singleton<UITurnplateMgr>.Instance.GetDescByItemId(resultReward.itemId);
                rewardList.Add(new RewardItem(resultReward.itemId, resultReward.pic, desc, resultReward.count));
                QDebug.Log("UITurnplateView.SetFixedTime resultRewardId show=" + resultReward.rewardId);
                // The bonus button is labelled from the list's multiplier; for example, a multiple
                // of 3 gives the text 3倍领取.
                int multiple = Singleton<UITurnplateMgr>.Instance.rewardsListResult.multiple;
                UIRewardPopupsMgr.Instance.SetBtnLabel("", "UI/Atlas/comment/button_word/icon_video.png");
                
                MonoSingleton<GAHelper>.Instance.TrackAdboxShow("luckytt3times", 1);
                // The confirm button grants the base reward directly, while the video button leads
                // to SendBonusReward once the ad has finished.
                UIRewardPopupsMgr.Instance.OpenWindowADS(rewardList, SendBaseReward, "确定", PlayAdsForBonus, multiple + "倍领取");
            }
        }

        private void PlayAdsForTurn()
        {            
            MonoSingleton<GAHelper>.Instance.TrackAdboxClick(1, GAHelper.AdSource.Adbox, GAHelper.AdType.IncentiveVideo);
        }

        private void PlayAdsForBonus()
        {
            if (Singleton<PushWindowMgr>.Instance.WindowInPushList("popwnd.luckyTurnplate"))
            {
                MonoSingleton<GAManager>.Instance.track("OpenScreenPushTurntableThreeTimesReward");
            }

            MonoSingleton<GAHelper>.Instance.TrackAdboxClick(2, GAHelper.AdSource.Adbox, GAHelper.AdType.IncentiveVideo);
        }

        private void WatchVedioHandler(string param)
        {
            // The event string is "status#adType"; a string with fewer than two parts is ignored,
            // and a status of 1 means the video played to the end.
            var splits = param.Split('#');
            if (splits.Length < 2)
            {
                return;
            }
            //播放结束!
            if (int.Parse(splits[0]) == 1)
            {
                if (AD_TYPE_TURNPLATE_TURN == splits[1])
                {
                    RotateStart();
                    MonoSingleton<GAManager>.Instance.track("TurntableWatchVideoOverForStart");
                }
                else if (AD_TYPE_TURNPLATE_BONUS_REWARD == splits[1])
                {
                    SendBonusReward();
                    MonoSingleton<GAManager>.Instance.track("TurntableWatchVideoOverForThreeTimesReward");
                }
            }
            else //还没播放
            {
                // Only a spin video that did not finish unlocks the buttons again; a bonus video
                // that did not finish leaves the popup as it is.
                if (AD_TYPE_TURNPLATE_TURN == splits[1])
                {
                    btn_start.enabled = true;
                    btn_close.enabled = true;
                    btn_mask.enabled = true;
                }
            }
        }

        private void SendBaseReward()
        {
            if (Singleton<PushWindowMgr>.Instance.WindowInPushList("popwnd.luckyTurnplate"))
            {
                MonoSingleton<GAManager>.Instance.track("OpenScreenPushTurntableSingleReward");
            }

            Singleton<UITurnplateMgr>.Instance.SendMsgSendTurnplateReward();
        }

        private void SendBonusReward()
        {
            MonoSingleton<GAHelper>.Instance.TrackAdboxClick(1, GAHelper.AdSource.Adbox, GAHelper.AdType.IncentiveVideo);
            // Asks for the grant using the list's multiplier.
            Singleton<UITurnplateMgr>.Instance.SendMsgSendTurnplateReward(true);
        }

        private int CheckRewardId(int rewardId)
        {
            for (int i = 0; i < tpResult.rewardsList.Count; ++i)
            {
                if (rewardId == tpResult.rewardsList[i].rewardId)
                {
                    return i;
                }
            }
            // If no slot matches the id, slot 0 is used.
            return 0;
        }

        //大转盘顺时针旋转8格为360度，每一格的度数=360/8=45

        //由于一开始图片位置放反了，现在换一种思路，按顺时针转，到指定位置
        //0-7转到0，需要转(8-0)=8格
        //1-7转到0，需要转(8-1)=7格....
        private void PlayRotatiion(int originGridIndex, int destGridIndex)
        {
            // Both indices become steps counted the other way round the wheel, with slot 0 mapping
            // to 0 by the modulo.
            originGridIndex = (8 - originGridIndex) % 8; //起始格子逆时针方向的转动次数
            destGridIndex = (8 - destGridIndex) % 8; //结束格子逆时针方向的转动次数
            int addCircleIndex = 8; //增加几圈
            float moveAngle = FLOAT_REWARD_ROTATION_ANGLE; //每个格子移动的角度

            float fromAngle = -originGridIndex * moveAngle; //从其实格子移动到0位置需要转动的角度
            // Adds eight full turns so the wheel always spins a long way. For example, going from
            // slot 2 to slot 5 gives origin 6 and dest 3, so fromAngle = -270 and toAngle = -(3 -
            // 6) * 45 - 2880 = -2745. The wheel ends at -3015 degrees, which equals 225 = 5 * 45
            // degrees: every target ends at its own index times 45.
            float toAngle = -(destGridIndex - originGridIndex) * moveAngle - addCircleIndex*360; //从0位置移动到目标位置还需要转动的角度

            // The wheel is first snapped to the start slot's angle, so any earlier drift in its
            // rotation does not add to this spin.
            rewardListGo.transform.localRotation = Quaternion.AngleAxis(fromAngle, Vector3.forward);
            var seq = DOTween.Sequence();
            // A quick back-swing of -135 degrees over 0.4 s comes first, and the second tween adds
            // 135 back, so the total turn is still toAngle. The two tweens take 4.5 s together,
            // which is the wait used in the coroutine.
            seq.Append(rewardListGo.transform.DORotate(new Vector3(0, 0, -135), 0.4f, RotateMode.LocalAxisAdd));
            seq.Append(rewardListGo.transform.DORotate(new Vector3(0, 0, toAngle + 135), 4.1f, RotateMode.LocalAxisAdd).SetEase(MyEaseFunction));
            seq.Play();
        }

        private float MyEaseFunction(float time, float duration, float overshootOrAmplitude, float period)
        {
            float value1 = 0.5f;

            // With t = 1 - progress this is 1 - (1.5t³ - 0.5t²): it gives 0 at the start, 0.9375
            // halfway, and 1 at the end. Near the end, around t = 2/9, it reaches about 1.008, so
            // the wheel goes slightly past the target and settles back onto it.
            float t = (1 - time / duration);
            return 1 - ((value1 + 1) * t * t * t - value1 * t * t);
        }

        IEnumerator StartShowTurnplateRotationProgress()
        {
            if (Singleton<UITurnplateMgr>.Instance.resultReward == null)
            {
                // Without a picked prize the coroutine waits one frame and then spins anyway,
                // toward reward id 1.
                yield return 0;
            }

            Light.Play("AnimL_Start", 0, 0);

            int resultRewardId = Singleton<UITurnplateMgr>.Instance.resultReward == null
                ? 1
                : Singleton<UITurnplateMgr>.Instance.resultReward.rewardId;
            int resultRewardIndex = CheckRewardId(resultRewardId);

            PlayRotatiion(preIndex, resultRewardIndex);

            // This wait matches the 0.4 s plus 4.1 s of the tween sequence, so the highlight
            // appears as the wheel stops.
            yield return new WaitForSeconds(4.5f);

            FinalSelect.transform.rotation = Quaternion.Euler(0f, 0f, rewardListGo.transform.rotation.z);
            FinalSelect.SetActive(true);
            showselect(resultRewardIndex);
            yield return new WaitForSeconds(1f);

            Light.StopPlayback();

            // Stored only after the spin completes, so the next spin starts from the slot the
            // wheel is now showing.
            preIndex = resultRewardIndex;
            ShowResultReward();

            // The buttons disabled in RotateStart are unlocked here, after the reward popup has
            // opened.
            btn_start.enabled = true;
            btn_close.enabled = true;
            btn_mask.enabled = true;
        }

        private void showselect(int index)
        {
            rewardsGoList[index].transform.Find("txt_reward").GetComponent<Text>().color = new Color32(255, 255, 255, 255);
        }

        private void Update()
        {
            if (inCd)
            {
                // Counts the cooldown in real frame time. When it reaches the manager's cdTime,
                // the counter resets and the start button accepts clicks again.
                cdTime += Time.deltaTime;
                if (cdTime >= Singleton<UITurnplateMgr>.Instance.cdTime)
                {
                    cdTime = 0.0f;
                    inCd = false;
                }
            }
        }
    }
}
