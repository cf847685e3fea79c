/*
 * Drives a daily-box panel: a ring of reward slots, a key count, and buttons to open one or ten
 * boxes. SetView runs on UI_CARNIVAL_DAILYBOX_REFRESH; it fills the slots from
 * CarnivalMgr.dailyBoxResult and rebuilds two parallel effect lists, a flicker and a finish
 * Animator per slot. An open click checks the keys, sends SendDailyBoxOpenReq and raises a mask
 * that blocks further clicks. When UI_CARNIVAL_DAILYBOX_OPEN arrives, PlayAni circles a highlight
 * over the slots and stops on each won slot, then ShowReward pops the rewards and the mask drops.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UICarnivalDailyBox : DDZMonoBehaviour
    {
        public List<Animator> flickerAniList = new List<Animator>();
        public List<Animator> finishAniList = new List<Animator>();

        public URLRawImage m_bgImgURL;
        public RectTransform m_rewardsNode;
        public RectTransform m_rewardsContent;
        public UIRuntimeComponents m_rewardItem;
        public Text m_keyNum;
        public UISoundButton m_openBtn;
        public UISoundButton m_tenOpenBtn;
        public Animator m_idleAn;
        public UISoundButton m_helpBtn;
        public URLRawImage m_helpURL;
        public Text m_helpText;
        public UISoundButton m_getBtn;
        public GameObject m_maskObj;

        private bool _isSendReq = false;
        public CarnivalDailyBoxResult dailyBoxResult;

        private Tween m_rewardsNodeTween;

        public float aniSpeed = 1f;
        /// <summary>
        /// Slot indexes won in the latest open result. The field is null from an open click until
        /// PlayAni stores the result, and OnDisable uses that to tell whether a result has arrived.
        /// </summary>
        List<int> rewardIndexes;
        public bool oneAniStart = false;
        public bool oneAniFinish = false;
        public bool tenAniStart = false;
        public bool tenAniFinish = false;
        public Coroutine oneAniCoroutine;
        public Coroutine tenAniCoroutine;
        /// <summary>
        /// 0 before any open, 1 after a single-open click, 2 after a ten-open click; it chooses
        /// which flags OnDisable checks and whether ShowOneAni pops the rewards itself.
        /// </summary>
        public int clickType = 0;

        public void InitUi()
        {
            UIRuntimeComponents uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            uiRuntimeComponents.Reset();
            // CurrentObject is read in a fixed sequence after Reset, so the order of these
            // assignments must match the object order set up on UIRuntimeComponents, or fields get
            // the wrong object or null from a failed cast.
            m_bgImgURL = uiRuntimeComponents.CurrentObject() as URLRawImage;
            m_rewardsNode = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_rewardsContent = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_rewardItem = uiRuntimeComponents.CurrentObject() as UIRuntimeComponents;
            m_keyNum = uiRuntimeComponents.CurrentObject() as Text;
            m_openBtn = uiRuntimeComponents.CurrentObject() as UISoundButton;
            m_tenOpenBtn = uiRuntimeComponents.CurrentObject() as UISoundButton;
            m_idleAn = uiRuntimeComponents.CurrentObject() as Animator;
            m_helpBtn = uiRuntimeComponents.CurrentObject() as UISoundButton;
            m_helpURL = uiRuntimeComponents.CurrentObject() as URLRawImage;
            m_helpText = uiRuntimeComponents.CurrentObject() as Text;
            m_getBtn = uiRuntimeComponents.CurrentObject() as UISoundButton;
            m_maskObj = uiRuntimeComponents.CurrentObject() as GameObject;
        }

        void Awake()
        {
            InitUi();
            // InitUi must run first because InitView uses m_rewardItem and m_maskObj.
            InitView();
        }

        // Update is called once per frame
        void Update()
        {
        }

        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(UIEventType.UI_CARNIVAL_DAILYBOX_REFRESH, SetView);
            EventCenter.Instance.Register(UIEventType.UI_CARNIVAL_DAILYBOX_OPEN, PlayAni);
        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_CARNIVAL_DAILYBOX_REFRESH, SetView);
            EventCenter.Instance.Unregister(UIEventType.UI_CARNIVAL_DAILYBOX_OPEN, PlayAni);
        }

        public void OnEnable()
        {
            RegisterEventHandler();
            OnAddListener();

            if (m_rewardsNode)
            {
                DoMoveTween();
            }

            // Dropping the mask on every enable keeps the open buttons usable if the panel closed
            // while a request or an animation still held them.
            m_maskObj.gameObject.SetActiveEx(false);
        }

        public void OnDisable()
        {
            UnRegisterEventHandler();
            OnRemoveListener();

            // A result has arrived but the current click's animation has not reached its end, so
            // the rewards are shown right away rather than skipped.
            if (clickType == 1 && (oneAniStart && !oneAniFinish) && rewardIndexes != null)
            {
                MonoSingleton<CarnivalMgr>.Instance.ShowReward(MonoSingleton<CarnivalMgr>.Instance.dailyBoxOpenResult
                    .rewards);
            }
            else if (clickType == 2 && (tenAniStart && !tenAniFinish) && rewardIndexes != null)
            {
                MonoSingleton<CarnivalMgr>.Instance.ShowReward(MonoSingleton<CarnivalMgr>.Instance.dailyBoxOpenResult
                    .rewards);
            }

            // The flags are reset so that a later disable does not treat the old run as still in
            // progress.
            oneAniStart = false;
            oneAniFinish = true;
            tenAniFinish = true;
            tenAniStart = false;
        }

        public void OnAddListener()
        {
            m_helpBtn.RemoveAllListeners();
            m_helpBtn.AddListener(() =>
            {
                string ruleUrl = MonoSingleton<CarnivalMgr>.Instance.dailyBoxResult.ruleDetail;
                MonoSingleton<CarnivalMgr>.Instance.ShowRule(ruleUrl);
                //点击打点
                MonoSingleton<GAHelper>.Instance.GACarnivalRuleClick("daily_treasure");
            }, true, true);

            m_getBtn.RemoveAllListeners();
            m_getBtn.AddListener(() =>
            {
                    var commonActivityView = MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UICommonActivityView>();
                    // Switches the shared activity window to its special_package tab, then sets
                    // that tab's selected state and white label by hand.
                    commonActivityView.OnClickTab("special_package", commonActivityView.giftTab);
                    commonActivityView.giftTab._isSelect = true;
                    commonActivityView.giftTab._selectObj.SetActiveEx(true);
                    commonActivityView.giftTab._text.color = new UnityEngine.Color(1f, 1f, 1f, 1f);
            }, true, true);

            m_openBtn.RemoveAllListeners();
            m_openBtn.AddListener(() =>
            {
                // An active mask means an open request or its animation is still running, so the
                // click is ignored.
                if (m_maskObj.gameObject.activeSelf)
                {
                    return;
                }

                if (this.dailyBoxResult.haveCount >= 1)
                {
                    clickType = 1;

                    oneAniStart = true;
                    // Cleared until the new result comes in, so OnDisable will not pop rewards for
                    // a result that was never received.
                    rewardIndexes = null;
                    oneAniFinish = false;
                    tenAniFinish = false;
                    MonoSingleton<CarnivalMgr>.Instance.SendDailyBoxOpenReq(1);
                    m_maskObj.gameObject.SetActiveEx(true);
                }
                else
                {
                    GameCommon.ShowTips("神秘钥匙数量不足");
                }
            }, true, true);

            m_tenOpenBtn.RemoveAllListeners();
            m_tenOpenBtn.AddListener(() =>
            {
                if (m_maskObj.gameObject.activeSelf)
                {
                    return;
                }

                // Ten-open needs at least ten keys; with fewer it shows the same tip as
                // single-open and sends nothing.
                if (this.dailyBoxResult.haveCount >= 10)
                {
                    clickType = 2;

                    tenAniStart = true;
                    rewardIndexes = null;
                    oneAniFinish = false;
                    tenAniFinish = false;
                    MonoSingleton<CarnivalMgr>.Instance.SendDailyBoxOpenReq(10);
                    m_maskObj.gameObject.SetActiveEx(true);
                }
                else
                {
                    GameCommon.ShowTips("神秘钥匙数量不足");
                }
            }, true, true);
        }

        public void OnRemoveListener()
        {
        }

        public void InitView()
        {
            clickType = 0;
            // The panel stays invisible at scale zero until SetView has data and sets scale one.
            transform.localScale = Vector3.zero;
            m_rewardItem.gameObject.SetActiveEx(false);
            m_maskObj.gameObject.SetActiveEx(false);
        }

        public void SetView()
        {
            transform.localScale = Vector3.one;

            dailyBoxResult = MonoSingleton<CarnivalMgr>.Instance.dailyBoxResult;

            m_idleAn.Play("DDZ_UI_meiribaoxiang_changzhu_Ani");

            m_bgImgURL.ImgUrl = dailyBoxResult.bgUrl;
            m_helpURL.ImgUrl = dailyBoxResult.bannerUrl;
            m_helpText.text = dailyBoxResult.richDesc;
            // Counts above 999 show as 999+: 1000 shows "999+", 999 shows "999".
            m_keyNum.text = dailyBoxResult.haveCount > 999 ? "999+" : dailyBoxResult.haveCount.ToString();

            flickerAniList.Clear();
            finishAniList.Clear();
            for (int i = 0; i < dailyBoxResult.rewards.Count; i++)
            {
                Transform rewardItem;
                // Slot i is child i of m_rewardsContent, so the content needs at least as many
                // children as there are rewards, or GetChild throws.
                Transform content = m_rewardsContent.GetChild(i);
                content.gameObject.SetActiveEx(true);
                CarnivalReward data = dailyBoxResult.rewards[i];

                // An empty slot gets a copy of the hidden template, and a filled slot reuses its
                // first child, so refreshes do not stack duplicates.
                if (content.childCount <= 0)
                {
                    rewardItem = Instantiate(m_rewardItem.transform, content, false);
                    rewardItem.localPosition = Vector3.zero;
                    rewardItem.gameObject.SetActiveEx(true);
                }
                else
                {
                    rewardItem = content.GetChild(0);
                }

                // SetRewardItem appends to flickerAniList and finishAniList, so after this loop
                // index i of each list is slot i's effect, which PlayAni relies on.
                SetRewardItem(rewardItem, data);
                var itemBtn = rewardItem.GetComponent<UISoundButton>();
                itemBtn.RemoveAllListeners();
                // The lambda captures this iteration's data and rewardItem, so each slot shows its
                // own reward info at its own position.
                itemBtn.AddListener(() =>
                {
                    MonoSingleton<RewardInfoMgr>.Instance.ShowRewardInfo(data.itemId,data.pic,data.desc,data.tip,data.count,rewardItem.position);
                }, true, true);
            }

            // Slots past the reward count are hidden; for example, 6 rewards in 8 slots hides
            // slots 6 and 7.
            for (int i = dailyBoxResult.rewards.Count; i < m_rewardsContent.childCount; i++)
            {
                m_rewardsContent.GetChild(i).gameObject.SetActiveEx(false);
            }
        }

        public void SetRewardItem(Transform itemNode, CarnivalReward data)
        {
            UIRuntimeComponents uiRuntimeComponents = itemNode.GetComponent<UIRuntimeComponents>();
            // The third object goes to finishAniList and the fourth to flickerAniList; both
            // effects start hidden.
            uiRuntimeComponents.Reset();
            URLRawImage _pic_URLRawImage = uiRuntimeComponents.CurrentObject() as URLRawImage;
            Text _num_string_Text = uiRuntimeComponents.CurrentObject() as Text;
            Animator _layer4_effectAni = uiRuntimeComponents.CurrentObject() as Animator;
            Animator _layer3_effectNode = uiRuntimeComponents.CurrentObject() as Animator;
            flickerAniList.Add(_layer3_effectNode);
            finishAniList.Add(_layer4_effectAni);
            _pic_URLRawImage.ImgUrl = data.pic;
            _num_string_Text.text = GameCommon.ConvertLongNum2DisplayStr(data.count);
            _layer3_effectNode.gameObject.SetActiveEx(false);
            _layer4_effectAni.gameObject.SetActiveEx(false);
        }

        private void DoMoveTween()
        {
            // Any unfinished slide is killed so that two tweens never drive the node at once.
            if (m_rewardsNodeTween != null)
            {
                m_rewardsNodeTween.Kill();
                m_rewardsNodeTween = null;
            }

            // The node jumps to x 405 and eases to x -385 over 0.3 seconds, a 790-unit slide left
            // with y held at -90.
            m_rewardsNode.anchoredPosition = new Vector2(405f, -90f);
            Vector3 to = new Vector3(-385f, -90f, 0f);
            m_rewardsNodeTween = m_rewardsNode.DOAnchorPos(to, 0.3f).SetEase(Ease.OutCubic);
        }

        public void PlayAni()
        {
            for (int j = 0; j < flickerAniList.Count; j++)
            {
                flickerAniList[j].gameObject.SetActiveEx(false);
            }

            for (int i = 0; i < finishAniList.Count; i++)
            {
                finishAniList[i].gameObject.SetActiveEx(false);
            }

            m_keyNum.text = MonoSingleton<CarnivalMgr>.Instance.dailyBoxOpenResult.haveCount <= 999
                ? MonoSingleton<CarnivalMgr>.Instance.dailyBoxOpenResult.haveCount.ToString()
                : "999+";
            rewardIndexes = MonoSingleton<CarnivalMgr>.Instance.dailyBoxOpenResult.rewardIndexes;

            if (rewardIndexes.Count == 1)
            {
                int index = rewardIndexes[0];
                // A run is one full lap of all slots followed by slots 0 to index-1. With 8 slots
                // and index 3 it has 11 steps and ends on slot 2, and ShowOneAni then lights the
                // finish effect on slot 3. With index 0 it is the lap alone, ending on slot 7.
                List<Animator> oneAniList = new List<Animator>(flickerAniList);
                for (int i = 0; i < index; i++)
                {
                    oneAniList.Add(flickerAniList[i]);
                }

                if (oneAniCoroutine != null)
                {
                    StopCoroutine(oneAniCoroutine);
                }

                // aniSpeed divides every step delay in ShowOneAni: it is 1 here and 3 for
                // multi-opens, so each multi-open lap runs three times faster.
                aniSpeed = 1f;
                oneAniCoroutine = StartCoroutine(ShowOneAni(oneAniList, 0, index));

                m_idleAn.Play("DDZ_UI_meiribaoxiang_choujiang_Ani");
            }
            else
            {
                // Any count other than one plays as a chain of laps, one list per won index, in
                // the order of rewardIndexes.
                List<List<Animator>> tenAniList = new List<List<Animator>>();
                for (int j = 0; j < rewardIndexes.Count; j++)
                {
                    int index = rewardIndexes[j];
                    List<Animator> oneAniList = new List<Animator>(flickerAniList);
                    for (int i = 0; i < index; i++)
                    {
                        oneAniList.Add(flickerAniList[i]);
                    }

                    tenAniList.Add(oneAniList);
                }

                if (tenAniCoroutine != null)
                {
                    StopCoroutine(tenAniCoroutine);
                }

                aniSpeed = 3f;
                tenAniCoroutine = StartCoroutine(ShowTenAni(tenAniList, rewardIndexes, 0));
            }
        }

        public System.Collections.IEnumerator ShowOneAni(List<Animator> aniList, int playIndex, int rewardIndex)
        {
            float delay = 0.07f;
            // Each step waits 0.07 seconds, and the last three slow to 0.12, 0.2 and 0.35 seconds
            // so the highlight eases to a stop; at aniSpeed 3 the last step takes about 0.117
            // seconds.
            if (playIndex == aniList.Count - 3)
            {
                delay = 0.12f;
            }
            else if (playIndex == aniList.Count - 2)
            {
                delay = 0.2f;
            }
            else if (playIndex == aniList.Count - 1)
            {
                delay = 0.35f;
            }

            aniList[playIndex].gameObject.SetActiveEx(true);
            SoundMgr.Instance.PlayVoice("dailybox_turn");
            aniList[playIndex].Play("DDZ_UI_meiribaoxiang_Ani");
            yield return new WaitForSeconds(delay / aniSpeed);
            aniList[playIndex].gameObject.SetActiveEx(false);

            // The last step marks the won slot with its finish effect and sets oneAniFinish, which
            // is the signal ShowTenAni waits on.
            if (playIndex == aniList.Count - 1)
            {
                finishAniList[rewardIndex].gameObject.SetActiveEx(true);
                SoundMgr.Instance.PlayVoice("dailybox_turn");
                finishAniList[rewardIndex].Play("DDZ_UI_meiribaoxiang_tingzhi");
                m_idleAn.Play("DDZ_UI_meiribaoxiang_changzhu_Ani");
                oneAniStart = false;
                oneAniFinish = true;

                // Only a single-open pops rewards here; a ten-open leaves that to ShowTenAni,
                // once, after its last lap.
                if (clickType == 1)
                {
                    yield return new WaitForSeconds(0.5f);
                    finishAniList[rewardIndex].gameObject.SetActiveEx(false);
                    MonoSingleton<CarnivalMgr>.Instance.ShowReward(MonoSingleton<CarnivalMgr>.Instance
                        .dailyBoxOpenResult.rewards);
                    m_maskObj.gameObject.SetActiveEx(false);
                }
                
            }
            else
            {
                // The next step runs as a new coroutine started here rather than continuing inside
                // this one.
                StartCoroutine(ShowOneAni(aniList, ++playIndex, rewardIndex));
            }
        }

        public System.Collections.IEnumerator ShowTenAni(List<List<Animator>> aniList, List<int> rewardIndexes,
            int playIndex)
        {
            m_idleAn.Play("DDZ_UI_meiribaoxiang_choujiang_Ani");
            if (oneAniCoroutine != null)
            {
                StopCoroutine(oneAniCoroutine);
            }

            // Plays round playIndex's lap, which ends on that round's won slot.
            oneAniCoroutine = StartCoroutine(ShowOneAni(aniList[playIndex], 0, rewardIndexes[playIndex]));
            //等上一段动画播放完毕后播放下一段动画
            yield return new WaitUntil(() => oneAniFinish == true);

            yield return new WaitForSeconds(.5f);
            // Reset so that the next round's WaitUntil blocks until that round's own lap ends.
            oneAniFinish = false;
            if (playIndex == aniList.Count - 1)
            {
                //播完所有动画后，弹出奖励
                m_idleAn.Play("DDZ_UI_meiribaoxiang_changzhu_Ani");
                tenAniStart = false;
                tenAniFinish = true;
                yield return new WaitForSeconds(0.5f);
                finishAniList[rewardIndexes[playIndex]].gameObject.SetActiveEx(false);
                MonoSingleton<CarnivalMgr>.Instance.ShowReward(MonoSingleton<CarnivalMgr>.Instance
                    .dailyBoxOpenResult.rewards);
                m_maskObj.gameObject.SetActiveEx(false);
            }
            else
            {
                // Between rounds the finish effect is hidden before the next lap starts; the last
                // round's effect stays lit for 0.5 seconds before the rewards show.
                finishAniList[rewardIndexes[playIndex]].gameObject.SetActiveEx(false);
                if (tenAniCoroutine != null)
                {
                    StopCoroutine(tenAniCoroutine);
                }

                tenAniCoroutine = StartCoroutine(ShowTenAni(aniList, rewardIndexes, ++playIndex));
            }
        }
    }
}
