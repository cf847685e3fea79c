/*
 * Runs the attack screen for the monster event, reading all of its data from the YearMonsterMgr
 * singleton. Init resolves child widgets by fixed hierarchy paths and wires the buttons. OnEnable
 * subscribes to three events: UpdateInfo restarts the SetData coroutine, which refreshes the
 * count, the health slider and both reward lists. An attack click sends a request and locks both
 * buttons through _isAttackBtnCanClick. A fail event, closing the reward popup, or the end of
 * HandleRevive unlocks them again. On success, SetAttackSuccessUI times the throw, bomb and damage
 * animations with fixed durations and tweens the slider; when the manager reports revive info, it
 * also runs the die, reward and revive sequence.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DDZ.UI;
using EvmeTia;

namespace DDZ
{
    public class UIYearMonsterAttackView : MonoBehaviour
    {
        #region UI组件
        /// <summary>
        /// Asset paths passed to ResourceMgr.CoLoadAsync. Every throw, bomb and damage number loads
        /// one of these, instantiates it, and lets DestroyByTime remove it after a fixed time.
        /// </summary>
        private const string BombPrefab = "UI/Prefabs/View/YearMonster/year_monster_bomb.prefab";
        private const string ThrowPrefab = "UI/Prefabs/View/YearMonster/year_monster_throw.prefab";
        private const string DamagePrefab = "UI/Prefabs/View/YearMonster/year_monster_damage_node.prefab";

        private Text _baozhuCount;
        
        private Button _buyBtn;
        
        /// <summary>
        /// One slot per child of reward/specialNode, collected in Init. The slot count comes from
        /// the scene, so rewards past the last slot are never shown.
        /// </summary>
        private List<URLRawImage> _specialRewardArr;
        

       

        private Transform _normalRewardPanel;
        private GameObject _normalRewardGo;
        

        private Slider _slider;
        private Text _sliderText;

        private Button _attackBtn1;
        private Button _attackBtn2;
        /// <summary>
        /// Shared gate for both attack buttons. It is set true in OnEnable, HandleAttackFail,
        /// OnCloseNotDieRewardsWindow and the ending branches of HandleRevive. It is set false on a
        /// click and in OnDisable.
        /// </summary>
        private bool _isAttackBtnCanClick;

        private SkeletonGraphic _monsterSkeleton;
        
        private SkeletonGraphic _smokeSkeleton;

        private UISoundButton btn_record;
        
        private Transform _bombNode;
        private Transform _throwNode;
        
        /// <summary>
        /// Waypoints for DOPath: throw start, middle node, bomb node. The world positions are
        /// captured once in Init, so moving those nodes afterwards does not change the path.
        /// </summary>
        private Vector3[] _throwPosArr;

        private Transform _damageBorn;
        #endregion

        /// <summary>
        /// Handle of the running SetData so UpdateInfo can stop it before starting a new one.
        /// Without this, two runs could clear and refill the normal reward panel at the same time.
        /// </summary>
        private Coroutine _setDataCoroutine;

        /// <summary>
        /// Index into the manager's attack list for the next damage number. Each ShowBombAni that
        /// finds an entry shows it and advances the index. It resets to 0 on enable, fail and
        /// success, but not in HandleRevive, so hits played after a revive continue from where the
        /// killing sequence stopped.
        /// </summary>
        private int _damageIndex;

        /// <summary>
        /// Chooses both the duration returned by GetMonsterAniTime and the playback in
        /// ShowMonsterAni. Idle has no case of its own and falls to the default branch in both.
        /// </summary>
        private enum MonsterAniType
        {
            MonsterAniIdle = 0,
            MonsterAniHit = 1,
            MonsterAniDie = 2,
            MonsterAniGold = 3,
            MonsterAniSmoke = 4,
            MonsterAniRevive = 5
        }
        

        /// <summary>
        /// Must run before any handler touches the cached fields. A Find that misses returns null,
        /// and the chained GetComponent then throws. Button listeners are removed before being
        /// added, so calling Init again does not double the button handlers.
        /// </summary>
        public void Init()
        {
            // Starting empty means the first click on any reward item counts as a new item: the
            // tip is hidden, and the toggle that follows shows it.
            _curClickReward = "";
            
            _baozhuCount = transform.Find("box/countbg/count").GetComponent<Text>();
            
            _buyBtn = transform.Find("box/add").GetComponent<Button>();
            _buyBtn.onClick.RemoveAllListeners();
            _buyBtn.onClick.AddListener(OnClickBuyBtn);

            _specialRewardArr = new List<URLRawImage>();
            var specialRewardTrans = transform.Find("reward/specialNode");
            var specialRewardCount = specialRewardTrans.childCount;
            for (var i = 0; i < specialRewardCount; i++)
            {
                _specialRewardArr.Add(specialRewardTrans.GetChild(i).GetComponent<URLRawImage>());
            }

            _rewardParent = transform.Find("reward");
            _rewardTip = transform.Find("reward/tipBg");
            _rewardTipContent = transform.Find("reward/tipBg/txt_tipContent").GetComponent<Text>();

            _normalRewardPanel = transform.Find("reward/ScrollView/Viewport/Content");
            _normalRewardGo = transform.Find("reward/itembg").gameObject;

            _leftHitGo = transform.Find("reward/left_hit_tip").gameObject;
            _leftHitText = transform.Find("reward/left_hit_tip/count").GetComponent<Text>();

            _sliderTipGo = transform.Find("canAttack/tip").gameObject;
            _slider = transform.Find("canAttack/Slider").GetComponent<Slider>();
            _sliderText = _slider.transform.Find("sliderText").GetComponent<Text>();
            _btnsRootGo = transform.Find("canAttack/btns").gameObject;
            _attackBtn1 = transform.Find("canAttack/btns/Button1").GetComponent<Button>();
            _attackBtn1.onClick.RemoveAllListeners();
            _attackBtn1.onClick.AddListener(OnClickAttackBtn1);
            
            _attackBtn2 = transform.Find("canAttack/btns/Button2").GetComponent<Button>();
            _attackBtn2.onClick.RemoveAllListeners();
            _attackBtn2.onClick.AddListener(OnClickAttackBtn2);
            
            btn_record = transform.Find("reward/btn_record").GetComponent<UISoundButton>();
            btn_record.AddListener(OnClickBtnRecord, true, true);

            _monsterSkeleton = transform.Find("canAttack/monster").GetComponent<SkeletonGraphic>();
            _smokeSkeleton = transform.Find("canAttack/smoke").GetComponent<SkeletonGraphic>();

            _bombNode = transform.Find("canAttack/bombNode");
            _throwNode = transform.Find("canAttack/throwNode");
            // The three waypoints run from the throw node, through this middle node, to the bomb
            // node where the bomb prefab appears.
            var mid = transform.Find("canAttack/throwNodeMiddle");
            _throwPosArr = new Vector3[3];
            _throwPosArr[0] = _throwNode.position;
            _throwPosArr[1] = mid.position;
            _throwPosArr[2] = _bombNode.position;
            
            _damageBorn = transform.Find("canAttack/damageBorn");
            
            // Dragging the reward list hides the detail tip, which would otherwise stay where it
            // was while the items scroll under it.
            EventTriggerListener.GetListener(transform.Find("reward/ScrollView").gameObject).onBeginDrag += onBeginDragHandle;
        }

        private void onBeginDragHandle(GameObject go, PointerEventData eventdata)
        {
            if (_rewardTip != null)
            {
                _rewardTip.gameObject.SetActiveEx(false);
            }
        }

        public void SetVisibile(bool isVisible)
        {
            gameObject.SetActiveEx(isVisible);
        }

        private void OnClickBuyBtn()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive", null);
            // Asks the containing view, through EventCenter, to switch to tab 2. This class only
            // sends the event.
            EventCenter.Instance.SendEvent(UIEventType.UI_YEAR_MONSTER_MAIN_CHANGETAB, 2);
        }

        /// <summary>
        /// The count, left-hit tip and slider update at once. The special rewards then yield a
        /// frame per filled slot, and the normal rewards a frame per item. The init-over flag is
        /// set only after both lists finish, so a run stopped by a newer UpdateInfo never sets it.
        /// </summary>
        private IEnumerator SetData()
        {
            SetBaozhuCount();
            // Passes false here, while HandleAttackSuccess passes true to the same manager call.
            SetLeftHitTip(false);
            SetSlider(MonoSingleton<YearMonsterMgr>.Instance.TotalBlood, MonoSingleton<YearMonsterMgr>.Instance.AttackBlood);
            yield return SetSpecialReward();
            yield return SetNormalReward();

            MonoSingleton<YearMonsterMgr>.Instance.IsViewAttackInitOver = true;
        }

        private void SetBaozhuCount()
        {
            if (_baozhuCount != null)
            {
                _baozhuCount.text = GameCommon.ConvertLongNum2DisplayStrStore(MonoSingleton<YearMonsterMgr>.Instance.BaozhuCount);
            }
        }

        /// <summary>
        /// A dead monster hides the tip above the slider, the slider and the attack buttons.
        /// HandleRevive shows them again after the revive animation.
        /// </summary>
        private void SetDieAndReviveUI(bool isDie)
        {
            _sliderTipGo.SetActiveEx(!isDie);
            _slider.gameObject.SetActiveEx(!isDie);
            _btnsRootGo.SetActiveEx(!isDie);
        }
        
        /// <summary>
        /// Shows remaining health over total. Example: total 1000 with 250 attacked gives 750 left,
        /// a value of 0.75 and a label of 750 over 1000. A total of zero or less sets the value to
        /// 0 instead of dividing.
        /// </summary>
        private void SetSlider(long totalBlood, long attackBlood)
        {
            var leftBlood = totalBlood - attackBlood;

            if (totalBlood > 0)
            {
                _slider.value = (float)leftBlood / totalBlood;
            }
            else
            {
                _slider.value = 0f;
            }
            
            _sliderText.text = $"{GameCommon.ConvertLongNum2DisplayStrStore(leftBlood)}/{GameCommon.ConvertLongNum2DisplayStrStore(totalBlood)}";
        }

        /// <summary>
        /// The tip shows only for a positive count; zero or negative hides it.
        /// </summary>
        private void SetLeftHitTip(bool isAttack)
        {
            var leftHitCount = MonoSingleton<YearMonsterMgr>.Instance.GetLeftHitCount(isAttack);
            
            if (leftHitCount > 0)
            {
                _leftHitGo.SetActiveEx(true);
                _leftHitText.text = $"{leftHitCount}次攻击内必得特殊奖励";
            }
            else
            {
                _leftHitGo.SetActiveEx(false);
            }
        }

        /// <summary>
        /// Null or empty rewards hide every slot. Otherwise slot i shows reward i, and slots past
        /// the reward count are hidden. HandleAttackSuccess also starts this while the attack
        /// animation runs, without stopping any SetData run.
        /// </summary>
        private IEnumerator SetSpecialReward()
        {
            var rewards = MonoSingleton<YearMonsterMgr>.Instance.GetSpecialRewards();
            
            if (rewards == null || rewards.Count == 0)
            {
                foreach (var item in _specialRewardArr)
                {
                    item.gameObject.SetActiveEx(false);
                }
                yield break;
            }
            
            var itemCount = _specialRewardArr.Count;
            for (var i = 0; i < itemCount; i++)
            {
                if (i < rewards.Count)
                {
                    _specialRewardArr[i].gameObject.SetActiveEx(true);

                    var info = rewards[i];
                    var itemImage = _specialRewardArr[i];
                    var itemObj = itemImage.gameObject;
                    // The name is the key kept in _curClickReward. The "spItem" prefix keeps these
                    // keys apart from the "item" names in the normal list.
                    itemObj.name = string.Format("spItem{0}", i);
                    
                    //按钮监听
                    itemObj.GetComponent<UISoundButton>().RemoveAllListeners();
                    itemObj.GetComponent<UISoundButton>().AddListener(() =>
                    {
                        {
                            // Clicking another item first hides the tip, so the toggle below
                            // reopens it at the new item. Clicking the same item again just
                            // toggles it. Example: tip open on spItem0, click spItem1: hidden,
                            // then shown beside spItem1.
                            if (_curClickReward != itemObj.name)
                            {
                                _rewardTip.gameObject.SetActiveEx(false);
                            } 
                            if (_rewardTip.gameObject.activeSelf)
                            {
                                _rewardTip.gameObject.SetActiveEx(false);
                            }
                            else
                            {
                                _rewardTip.gameObject.SetActiveEx(true);
                                // The tip is a child of the reward node, so the item's world
                                // position is converted into that node's space before the offset
                                // of 30 left and 30 up is applied.
                                var localPos = _rewardParent.InverseTransformPoint(itemObj.transform.position);
                                _rewardTip.localPosition = new Vector3(localPos.x - 30, localPos.y + 30, localPos.z);
                                _rewardTipContent.text = info.desc;
                                // Width is the text's preferred width plus 30 of padding; height
                                // stays fixed at 35.
                                _rewardTip.GetComponent<RectTransform>().sizeDelta = new Vector2(_rewardTipContent.preferredWidth + 30, 35);  
                            }
                                
                            _curClickReward = itemObj.name;
                        }
                    }, true, true);
                    
                    _specialRewardArr[i].ImgUrl = info.pic;
                    // The "get" marker shows only when hasGot equals 1.
                    _specialRewardArr[i].transform.Find("get").gameObject.SetActiveEx(info.hasGot == 1);
                    yield return null;
                }
                else
                {
                    _specialRewardArr[i].gameObject.SetActiveEx(false);
                }
            }
        }

        /// <summary>
        /// Clears old items from the last index down, then clones the _normalRewardGo template once
        /// per reward under the content panel. Destroy is deferred to the end of the frame, so the
        /// old children still exist while the first new clone is added.
        /// </summary>
        private IEnumerator SetNormalReward()
        {
            var rewards = MonoSingleton<YearMonsterMgr>.Instance.GetNormalRewards();

            for (var c = _normalRewardPanel.childCount - 1; c >= 0; c--)
            {
                Destroy(_normalRewardPanel.GetChild(c).gameObject);
            }

            if (rewards == null || rewards.Count == 0)
            {
                yield break;
            }
            
            for (var i = 0; i < rewards.Count; i++)
            {
                // Existing children of the panel are removed above, and new items are added each
                // time this runs.
                var item = Instantiate(_normalRewardGo, _normalRewardPanel);
                item.name = string.Format("item{0}", i);
                // The clone exists a frame before its listener, picture and count are set. It is
                // activated only at the end of its pass.
                yield return null;
                
                var info = rewards[i];
                
                //按钮监听
                item.GetComponent<UISoundButton>().RemoveAllListeners();
                item.GetComponent<UISoundButton>().AddListener(() =>
                {
                    {
                        if (_curClickReward != item.name)
                        {
                            _rewardTip.gameObject.SetActiveEx(false);
                        } 
                        
                        //显示或隐藏奖品详情窗口
                        if (_rewardTip.gameObject.activeSelf)
                        {
                            _rewardTip.gameObject.SetActiveEx(false);
                        }
                        else
                        {
                            _rewardTip.gameObject.SetActiveEx(true);
                            var localPos = _rewardParent.InverseTransformPoint(item.transform.position);
                            // Normal items place the tip only 20 above the item, with no
                            // horizontal shift, unlike the special slots.
                            _rewardTip.localPosition = new Vector3(localPos.x, localPos.y+20, localPos.z);
                            _rewardTipContent.text = info.desc;
                            _rewardTip.GetComponent<RectTransform>().sizeDelta = new Vector2(_rewardTipContent.preferredWidth + 30, 35);  
                        }
                            
                        _curClickReward = item.name;
                    }
                }, true, true);
                
                item.transform.Find("pic").GetComponent<URLRawImage>().ImgUrl = info.pic;
                // The count uses ConvertLongNum2DisplayStrNew behind an "x" prefix, a different
                // formatter from the health label.
                item.transform.Find("txt_count").GetComponent<Text>().text = "x"+ GameCommon.ConvertLongNum2DisplayStrNew(info.count);
                item.gameObject.SetActiveEx(true);
            }
        }

        /// <summary>
        /// Sends attack type 0 and locks both buttons. They stay locked until a fail event or the
        /// end of the reward and revive flow unlocks them.
        /// </summary>
        private void OnClickAttackBtn1()
        {
            if (!_isAttackBtnCanClick)
            {
                return;
            }

            SoundMgr.Instance.PlayVoice("btn_click_positive", null);
            MonoSingleton<YearMonsterMgr>.Instance.SendAttackToServer(0);
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "ns_btn", "card1", "attack_1");
            _isAttackBtnCanClick = false;
        }

        /// <summary>
        /// Same as button 1 but sends attack type 1, with a different analytics tag.
        /// </summary>
        private void OnClickAttackBtn2()
        {
            if (!_isAttackBtnCanClick)
            {
                return;
            }

            SoundMgr.Instance.PlayVoice("btn_click_positive", null);
            MonoSingleton<YearMonsterMgr>.Instance.SendAttackToServer(1);
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "ns_btn", "card1", "attack_10");
            _isAttackBtnCanClick = false;
        }

        private void OnClickBtnRecord()
        {
            MonoSingleton<YearMonsterMgr>.Instance.RequestRecordInfo();
        }

        /// <summary>
        /// Subscribes while visible and resets the click gate and damage index. Data is not
        /// refreshed here; SetData waits for the update event.
        /// </summary>
        private void OnEnable()
        {
            EventCenter.Instance.Register(UIEventType.UI_YEAR_MONSTER_ATTACK_FAIL, new EventCenter.EventStringHandler(HandleAttackFail));
            EventCenter.Instance.Register(UIEventType.UI_YEAR_MONSTER_ATTACK_SUCCESS, new EventCenter.EventNoneHandler(HandleAttackSuccess));
            
            EventCenter.Instance.Register(UIEventType.UI_YEAR_MONSTER_UPDATE_INFO, new EventCenter.EventNoneHandler(UpdateInfo));
            
            SetBaozhuCount();
            _isAttackBtnCanClick = true;

            _damageIndex = 0;
        }

        /// <summary>
        /// Locks the buttons while hidden, so a click cannot arrive between disable and the next
        /// enable.
        /// </summary>
        private void OnDisable()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_YEAR_MONSTER_ATTACK_FAIL, new EventCenter.EventStringHandler(HandleAttackFail));
            EventCenter.Instance.Unregister(UIEventType.UI_YEAR_MONSTER_ATTACK_SUCCESS, new EventCenter.EventNoneHandler(HandleAttackSuccess));
            EventCenter.Instance.Unregister(UIEventType.UI_YEAR_MONSTER_UPDATE_INFO, new EventCenter.EventNoneHandler(UpdateInfo));

            _isAttackBtnCanClick = false;
        }

        /// <summary>
        /// Refreshes only when the manager reports the event enabled and not expired. Any earlier
        /// SetData run is stopped first.
        /// </summary>
        private void UpdateInfo()
        {
            if (MonoSingleton<YearMonsterMgr>.Instance.IsEnable() && !MonoSingleton<YearMonsterMgr>.Instance.IsExpire())
            {
                if (_setDataCoroutine != null)
                {
                    StopCoroutine(_setDataCoroutine);
                }
                _setDataCoroutine = StartCoroutine(SetData());
            }
        }

        /// <summary>
        /// Shows the returned text as a tip and unlocks the buttons, so the player can try again.
        /// </summary>
        private void HandleAttackFail(string strTip)
        {
            _damageIndex = 0;
            GameCommon.ShowTips(strTip);
            _isAttackBtnCanClick = true;
        }

        /// <summary>
        /// Resets the damage index before any throw coroutine reads it. The left-hit tip and
        /// special rewards refresh at once, in parallel with the animation coroutine.
        /// </summary>
        private void HandleAttackSuccess()
        {
            _damageIndex = 0;
            SetLeftHitTip(true);
            StartCoroutine(SetAttackSuccessUI());
            StartCoroutine(SetSpecialReward());
        }

        /// <summary>
        /// Picks the number of throws: one for a single attack, ten when the monster survives, or
        /// the attack index the manager reports as killing it. Example timings: one hit waits 0.3 +
        /// 0.233 + 0.2 = 0.733 s, and ten hits wait 0.3 + 0.1 × 9 + 0.9 = 2.1 s.
        /// </summary>
        private IEnumerator SetAttackSuccessUI()
        {
            SetBaozhuCount();
            var showRewardDelayTime = 0.1f;
            var count = MonoSingleton<YearMonsterMgr>.Instance.GetAttackListCount();
            float playAniTime;
            var reviveInfo = MonoSingleton<YearMonsterMgr>.Instance.GetReviveInfo();
            // Death is detected only by the manager returning non-null revive info.
            var isDeath = reviveInfo != null;
            if (count == 1)
            {
                playAniTime = GetMonsterAniTime(MonsterAniType.MonsterAniHit, 1);
                StartCoroutine(ShowMonsterAni(MonsterAniType.MonsterAniHit, 1));
            }
            else if (!isDeath)
            {
                playAniTime = GetMonsterAniTime(MonsterAniType.MonsterAniHit, 10);
                StartCoroutine(ShowMonsterAni(MonsterAniType.MonsterAniHit, 10));
            }
            else
            {
                var whichAttack = MonoSingleton<YearMonsterMgr>.Instance.GetWhichAttactDie();
                playAniTime = GetMonsterAniTime(MonsterAniType.MonsterAniHit, whichAttack);
                StartCoroutine(ShowMonsterAni(MonsterAniType.MonsterAniHit, whichAttack));
            }

            var totalBlood = MonoSingleton<YearMonsterMgr>.Instance.TotalBlood;
            // Despite its name, this is the remaining health: total minus AttackBlood, the same
            // quantity SetSlider shows. Example: total 1000 and AttackBlood 400 tween the slider
            // to 0.6.
            var usedBlood = MonoSingleton<YearMonsterMgr>.Instance.TotalBlood - MonoSingleton<YearMonsterMgr>.Instance.AttackBlood;
            if (isDeath)
            {
                // On death the slider and label run down to zero from OldLeftBlood. The manager's
                // blood is then reset from the revive info right away, while the tweens are still
                // playing.
                _slider.DOValue(0, playAniTime);
                ShowSliderTextAni(MonoSingleton<YearMonsterMgr>.Instance.OldLeftBlood, 0, totalBlood, playAniTime);
                MonoSingleton<YearMonsterMgr>.Instance.ResetBloodByReviveInfo(reviveInfo);
            }
            else
            {
                var targetValue = (float)usedBlood / totalBlood;
                _slider.DOValue(targetValue, playAniTime);
                ShowSliderTextAni(MonoSingleton<YearMonsterMgr>.Instance.OldLeftBlood, usedBlood, totalBlood, playAniTime);
                
            }
            
            // Waits as long as the hit sequence chosen above.
            yield return new WaitForSeconds(playAniTime);
            
            if (isDeath)
            {
                SetDieAndReviveUI(true);
                StartCoroutine(ShowMonsterAni(MonsterAniType.MonsterAniDie, 1));

                // Waits 1.4 + 1.1 + 0.7 = 3.2 s, plus the 0.1 s delay, before the popup opens.
                // Within that time the die coroutine itself runs smoke and gold side by side after
                // 1.4 s.
                var waitAniTime = GetMonsterAniTime(MonsterAniType.MonsterAniDie, 1)
                                  + GetMonsterAniTime(MonsterAniType.MonsterAniSmoke, 1)
                                  + GetMonsterAniTime(MonsterAniType.MonsterAniGold, 1);
                yield return new WaitForSeconds(waitAniTime);
                
                yield return new WaitForSeconds(showRewardDelayTime);
                // Closing this popup leads through OnCloseDieRewardsWindow to HandleRevive.
                ShowAttackRewards(false ,OnCloseDieRewardsWindow); 
            }
            else
            {
                // A surviving monster returns to idle. The buttons stay locked until the reward
                // popup is closed.
                StartCoroutine(ShowMonsterAni(MonsterAniType.MonsterAniIdle));
                yield return new WaitForSeconds(showRewardDelayTime);
                ShowAttackRewards(false ,OnCloseNotDieRewardsWindow);
            }
        }

        private void OnCloseDieRewardsWindow()
        {
            StartCoroutine(HandleRevive());
        }

        private void OnCloseNotDieRewardsWindow()
        {
            UIRewardPopupsMgr.Instance.CloseWindowNormal();
            _isAttackBtnCanClick = true;
        }

        /// <summary>
        /// Closes the popup, plays the revive animation for 1.1 s, restores the hidden widgets and
        /// shows full health from the revive info. A positive attackBlood in that info means hits
        /// landed after the revive. They are shown either as the remaining throws of a ten-attack
        /// or applied directly.
        /// </summary>
        private IEnumerator HandleRevive()
        {
            UIRewardPopupsMgr.Instance.CloseWindowNormal();
            
            StartCoroutine(ShowMonsterAni(MonsterAniType.MonsterAniRevive));
            yield return new WaitForSeconds(GetMonsterAniTime(MonsterAniType.MonsterAniRevive));
            
            SetDieAndReviveUI(false);
            var reviveInfo = MonoSingleton<YearMonsterMgr>.Instance.GetReviveInfo();
            var totalBlood = reviveInfo.totalBlood;
            
            _slider.value = 1f;
            _sliderText.text = $"{GameCommon.ConvertLongNum2DisplayStrStore(totalBlood)}/{GameCommon.ConvertLongNum2DisplayStrStore(totalBlood)}";

            if (reviveInfo.attackBlood > 0)
            {
                // Branches handle attack counts of exactly 10 and 1.
                var attackCount = MonoSingleton<YearMonsterMgr>.Instance.GetAttackListCount();
                var usedBlood = totalBlood - reviveInfo.attackBlood;
                var targetValue = (float)usedBlood / totalBlood;
                if (attackCount == 10)
                {
                    var whichAttack = MonoSingleton<YearMonsterMgr>.Instance.GetWhichAttactDie();
                    if (whichAttack < 10)
                    {
                        // Plays only the throws left after the killing one. Example: death on
                        // attack 4 leaves 6 throws lasting 0.3 + 0.1 × 5 + 0.9 = 1.7 s.
                        var playAniTime = GetMonsterAniTime(MonsterAniType.MonsterAniHit, 10 - whichAttack);
                        StartCoroutine(ShowMonsterAni(MonsterAniType.MonsterAniHit, 10 - whichAttack));
                        
                        _slider.DOValue(targetValue, playAniTime);
                        ShowSliderTextAni(totalBlood, usedBlood, totalBlood, playAniTime);
                        
                        yield return new WaitForSeconds(playAniTime);
                        
                        StartCoroutine(ShowMonsterAni(MonsterAniType.MonsterAniIdle, 1));
                        
                        var showRewardDelayTime = 0.1f;
                        yield return new WaitForSeconds(showRewardDelayTime);
                        // Passes true so the popup lists the manager's revive rewards instead of
                        // the attack rewards.
                        ShowAttackRewards(true ,OnCloseNotDieRewardsWindow);
                    }
                    else
                    {
                        // The killing hit was the tenth, so no throws remain. The slider and label
                        // jump straight to the post-revive value.
                        _slider.value = targetValue;
                        _sliderText.text = $"{GameCommon.ConvertLongNum2DisplayStrStore(usedBlood)}/{GameCommon.ConvertLongNum2DisplayStrStore(totalBlood)}";
                        StartCoroutine(ShowMonsterAni(MonsterAniType.MonsterAniIdle));

                        _isAttackBtnCanClick = true;
                    }
                }
                else if (attackCount == 1)
                {
                    // A single attack has no further throws, so the post-revive damage is applied
                    // without animation.
                    _slider.value = targetValue;
                    _sliderText.text = $"{GameCommon.ConvertLongNum2DisplayStrStore(usedBlood)}/{GameCommon.ConvertLongNum2DisplayStrStore(totalBlood)}";
                    StartCoroutine(ShowMonsterAni(MonsterAniType.MonsterAniIdle, 1));
                    _isAttackBtnCanClick = true;
                }
            }
            else
            {
                // No damage after the revive: return to idle and unlock.
                StartCoroutine(ShowMonsterAni(MonsterAniType.MonsterAniIdle, 1));
                _isAttackBtnCanClick = true;
            }
        }

        /// <summary>
        /// The callback decides what happens when the popup closes, either unlocking the buttons or
        /// starting the revive.
        /// </summary>
        private void ShowAttackRewards(bool isRevive, RewardPopupsCallback callback)
        {
            List<RewardItem> rewards;
            if (isRevive)
            {
                rewards = MonoSingleton<YearMonsterMgr>.Instance.GetAttackReviveRewards();
            }
            else
            {
                rewards = MonoSingleton<YearMonsterMgr>.Instance.GetAttackRewards();
            }
            
            UIRewardPopupsMgr.Instance.OpenWindowYearMonster(rewards ,callback, "确定", null, "");
        }

        /// <summary>
        /// Tweens a float from preNum to finalNum over time and floors each step for display.
        /// Example: 750 to 600 over 2.1 s passes through values such as 712. SetAutoKill(false)
        /// keeps the sequence after it completes. The null check covers a label destroyed
        /// mid-tween, which Unity's overloaded equality reports as null.
        /// </summary>
        private void ShowSliderTextAni(long preNum, long finalNum, long totalNum, float time)
        {
            var tween = DOTween.Sequence();
            tween.SetAutoKill(false);
            tween.Append(DOTween.To((value) =>
            {
                if (_sliderText == null)
                {
                    return;
                }
                
                var displayNum = (long) Math.Floor(value);
                _sliderText.text = $"{GameCommon.ConvertLongNum2DisplayStrStore(displayNum)}/{GameCommon.ConvertLongNum2DisplayStrStore(totalNum)}";
            }, preNum, finalNum, time));
        }
        
        /// <summary>
        /// The durations are constants here rather than read from the skeleton data. Every wait in
        /// this class comes from this method and the interval, throw and bomb helpers. Idle, the
        /// default, reports 1.33 s.
        /// </summary>
        private float GetMonsterAniTime(MonsterAniType aniType, int times = 1)
        {
            switch (aniType)
            {
                case MonsterAniType.MonsterAniHit:
                    if (times > 1)
                    {
                        // The last throw starts 0.1 × (times − 1) s in, lands 0.3 s later, and
                        // gets 0.9 s extra so its bomb and damage number can finish.
                        return GetThrowAniTime() + GetHitInterval() * (times - 1) + 0.9f;
                    }
                    else
                    {
                        return GetThrowAniTime() + GetBombAniTime() + 0.2f;
                    }
                case MonsterAniType.MonsterAniDie:
                    return 1.4f;
                case MonsterAniType.MonsterAniGold:
                    return 0.7f;
                case MonsterAniType.MonsterAniSmoke:
                    return 1.1f;
                case MonsterAniType.MonsterAniRevive:
                    return 1.1f;
                default:
                    return 1.33f;
            }
        }

        private float GetHitInterval()
        {
            return 0.1f;
        }
        
        /// <summary>
        /// For a hit, it starts throws spaced 0.1 s apart; each throw later triggers its own bomb
        /// and "hit" animation. Die plays "die", waits 1.4 s, then starts smoke and gold together.
        /// Revive plays only smoke and the revive voice, with the monster set straight to looping
        /// idle.
        /// </summary>
        private IEnumerator ShowMonsterAni(MonsterAniType aniType, int times = 1)
        {
            switch (aniType)
            {
                case MonsterAniType.MonsterAniHit:
                    StartCoroutine(ShowThrowAni());
                    if (times > 1)
                    {
                        for (var i = 0; i < times - 1; i++)
                        {
                            yield return new WaitForSeconds(GetHitInterval());
                            StartCoroutine(ShowThrowAni());
                        }
                    }
                    break;
                
                case MonsterAniType.MonsterAniDie:
                    _monsterSkeleton.AnimationState.SetAnimation(0, "die", false);
                    SoundMgr.Instance.PlayVoice(GetAniVoice(MonsterAniType.MonsterAniDie), null);
                    yield return new WaitForSeconds(GetMonsterAniTime(MonsterAniType.MonsterAniDie));

                    StartCoroutine(ShowMonsterAni(MonsterAniType.MonsterAniSmoke));
                    StartCoroutine(ShowMonsterAni(MonsterAniType.MonsterAniGold));
                    break;
                
                case MonsterAniType.MonsterAniGold:
                    _monsterSkeleton.AnimationState.SetAnimation(0, "gold", false);
                    SoundMgr.Instance.PlayVoice(GetAniVoice(MonsterAniType.MonsterAniGold), null);
                    break;
                
                case MonsterAniType.MonsterAniSmoke:
                    // The smoke skeleton is shown only while it plays and is hidden again after
                    // 1.1 s.
                    _smokeSkeleton.gameObject.SetActiveEx(true);
                    _smokeSkeleton.AnimationState.SetAnimation(0, "smoke", false);
                    yield return new WaitForSeconds(GetMonsterAniTime(MonsterAniType.MonsterAniSmoke));
                    _smokeSkeleton.gameObject.SetActiveEx(false);
                    break;
                
                case MonsterAniType.MonsterAniRevive:
                    StartCoroutine(ShowMonsterAni(MonsterAniType.MonsterAniSmoke));
                    SoundMgr.Instance.PlayVoice(GetAniVoice(MonsterAniType.MonsterAniRevive), null);
                    StartCoroutine(ShowMonsterAni(MonsterAniType.MonsterAniIdle));
                    break;
                
                default:
                    _monsterSkeleton.AnimationState.SetAnimation(0, "idle", true);
                    break;
            }
        }

        private float GetBombAniTime()
        {
            return 0.233f;
        }
        
        private float GetThrowAniTime()
        {
            return 0.3f;
        }
        
        /// <summary>
        /// The bomb instance lives 0.233 s and plays the hit voice. A damage number is shown for
        /// the current index only when the manager returns an entry there; a null entry leaves the
        /// index unchanged.
        /// </summary>
        private IEnumerator ShowBombAni()
        {
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(BombPrefab, typeof(GameObject), (pref) =>
            {
                var bombAni = Instantiate(pref as GameObject, _bombNode);
                bombAni.AddComponent<DestroyByTime>().destroyTime = GetBombAniTime();

                SoundMgr.Instance.PlayVoice(GetAniVoice(MonsterAniType.MonsterAniHit), null);
            }, true, false);
            
            var attackOne = MonoSingleton<YearMonsterMgr>.Instance.GetOneAttack(_damageIndex);
            if (attackOne != null)
            {
                StartCoroutine(ShowDamageTextAni(attackOne.damage, attackOne.bombHit == 1));
                _damageIndex += 1;
            }
        }
        
        /// <summary>
        /// The 0.3 s wait starts after the load completes, matching the path tween and the instance
        /// lifetime. The bomb and the monster's "hit" animation then start together at the landing
        /// point.
        /// </summary>
        private IEnumerator ShowThrowAni()
        {
            var throwTime = GetThrowAniTime();
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(ThrowPrefab, typeof(GameObject), (pref) =>
            {
                var throwAni = Instantiate(pref as GameObject, _throwNode);
                throwAni.transform.DOPath(_throwPosArr, throwTime);
                throwAni.AddComponent<DestroyByTime>().destroyTime = throwTime;
            }, true, false);

            yield return new WaitForSeconds(throwTime);
            
            StartCoroutine(ShowBombAni());
            
            _monsterSkeleton.AnimationState.SetAnimation(0, "hit", false);
        }
        
        /// <summary>
        /// The damage number shows as a minus sign followed by the damage. A bombHit of 1 selects
        /// the "bao" child and 50 of width padding; otherwise "normal" with 100. The number floats
        /// up 100 units over 0.433 s and is destroyed at the same moment.
        /// </summary>
        private IEnumerator ShowDamageTextAni(long damage, bool isBao)
        {
            var damageText = $"-{damage}";
            
            var time = GetBombAniTime() + 0.2f;

            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(DamagePrefab, typeof(GameObject), (pref) =>
            {
                var damageAni = Instantiate(pref as GameObject, _damageBorn);
                if (isBao)
                {
                    var bao = damageAni.transform.Find("bao");
                    bao.gameObject.SetActiveEx(true);
                    var numberText = bao.Find("Text").GetComponent<Text>();
                    numberText.text = damageText;
                    var preHeight = bao.GetComponent<RectTransform>().sizeDelta.y;
                    bao.GetComponent<RectTransform>().sizeDelta = new Vector2(numberText.preferredWidth + 50, preHeight);
                }
                else
                {
                    var normal = damageAni.transform.Find("normal");
                    normal.gameObject.SetActiveEx(true);
                    var numberText = normal.Find("Text").GetComponent<Text>();
                    numberText.text = damageText;
                    var preHeight = normal.GetComponent<RectTransform>().sizeDelta.y;
                    normal.GetComponent<RectTransform>().sizeDelta = new Vector2(numberText.preferredWidth + 100, preHeight);
                }
                damageAni.transform.DOLocalMoveY(damageAni.transform.localPosition.y + 100, time);

                damageAni.AddComponent<DestroyByTime>().destroyTime = time;
            }, true, false);
        }
        
        /// <summary>
        /// Smoke and Idle map to the empty string, but only Hit, Die, Gold and Revive are passed to
        /// PlayVoice.
        /// </summary>
        private string GetAniVoice(MonsterAniType aniNameType)
        {
            switch (aniNameType)
            {
                case MonsterAniType.MonsterAniHit:
                    return "year_monster_bomb";
                case MonsterAniType.MonsterAniDie:
                    return "year_monster_die";
                case MonsterAniType.MonsterAniGold:
                    return "year_monster_gold";
                case MonsterAniType.MonsterAniRevive:
                    return "year_monster_revive";
                default:
                    return "";
            }
        }

        //奖励详情窗口
        private Transform _rewardParent;
        /// <summary>
        /// One tip shared by the special and normal reward lists; only one item's details show at a
        /// time.
        /// </summary>
        private Transform _rewardTip;
        private Text _rewardTipContent;
        /// <summary>
        /// Name of the item last clicked, compared in both click handlers to decide whether a click
        /// reopens the tip or toggles it.
        /// </summary>
        private string _curClickReward;
        
        /// <summary>
        /// Widgets for the left-hit tip, updated by SetLeftHitTip.
        /// </summary>
        private GameObject _leftHitGo;
        private Text _leftHitText;

        /// <summary>
        /// Both are hidden while the monster is dead, together with the slider.
        /// </summary>
        private GameObject _sliderTipGo;
        private GameObject _btnsRootGo;
    }
}
