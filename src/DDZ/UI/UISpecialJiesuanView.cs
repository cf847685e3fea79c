/*
 * Shows a settlement panel for a special win, filling it on each enable from the shared
 * SpecialJiesuanMgr state: multiplier type and count, reward, diamond cost, cards, wild numbers
 * and the dizhu flag. The double-reward button either sends a reward request when the player has
 * enough diamonds or offers a purchase. The server's answer comes back through the EventCenter
 * events registered in OnAddListener, which set getReward and animate the reward number or release
 * the click guard. The detail, back and background buttons all go through GoAheadJS, which passes
 * control to the settlement of the active table window and closes this view. OnDisable resets the
 * wild numbers and the click guard before the next showing.
 */
using DG.Tweening;
using System;
using System.Collections;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{

    /// <summary>
    /// OnEnable uses every field looked up in initView, so initView must have run before the first
    /// enable.
    /// </summary>
    public class UISpecialJiesuanView : UIBaseView
    {
        //Common
        private GameObject go_cardpre;
        private Transform trans_pokerani;

        private Text txt_rewardnum;
        private GameObject rewardNumEff;
        private Text txt_multi;
        private Button btn_xiangqing;
        private Button btn_shuangbei;
        private GameObject shuangbeiEff;
        private Button btn_back;
        private Button btn_background;
        private GameObject chuntian;
        private GameObject shengli;
        private GameObject quanguan;
        private Text txt_diamondcost;
        /// <summary>
        /// Holds the tween built in GetRewardNumChange; SetAutoKill(false) keeps the sequence after
        /// it finishes playing.
        /// </summary>
        private Sequence mRewardSequence;
        /// <summary>
        /// Blocks a second reward request while one is pending. It is cleared on failure and on
        /// disable but not on success, where getReward blocks further requests instead.
        /// </summary>
        private bool rewardBtnClicked = false;
        private Button _sharkChargeBtn;
        /// <summary>
        /// Set as soon as the async button load is requested, so a later enable starts no second
        /// load even if the first has not returned.
        /// </summary>
        private bool _isCallSharkBtnInit;

        public override void initView()
        {
            // Find returns null for a path missing from the prefab, and the chained call on it
            // then throws, so these paths must match the layout.
            var content = transform.Find("ContentRoot/Panel");
            go_cardpre = content.Find("Pokers/CardPrefab").gameObject;
            trans_pokerani = content.Find("Pokers/AnimPoker");

            txt_rewardnum = content.Find("Reward/rewardNum").GetComponent<Text>();
            rewardNumEff = txt_rewardnum.transform.Find("J_S_DRNumFX").gameObject;
            txt_multi = content.Find("Player/Bubble/multi").GetComponent<Text>();
            btn_xiangqing = content.Find("btn_xiangqing").GetComponent<Button>();
            btn_shuangbei = content.Find("btn_shuangbei").GetComponent<Button>();
            shuangbeiEff = btn_shuangbei.transform.Find("J_S_DoubleRewardButtonFX").gameObject;
            btn_back = transform.Find("ContentRoot/Back").GetComponent<Button>();
            btn_background = transform.Find("BgRoot/mask").GetComponent<Button>();
            chuntian = content.Find("Player/Bubble/type/chuntian").gameObject;
            shengli = content.Find("Player/Bubble/type/shengli").gameObject;
            quanguan = content.Find("Player/Bubble/type/quanguan").gameObject;
            txt_diamondcost = content.Find("Tip/diamondCount").GetComponent<Text>();

            // The card row stays hidden until OnEnable has filled it and turned it back on.
            trans_pokerani.gameObject.SetActive(false);
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            // Cleared on every showing, so the double button is usable again for a new settlement
            // until a success reply sets it.
            SpecialJiesuanMgr.Instance.getReward = false;
            rewardNumEff.gameObject.SetActive(false);
            shuangbeiEff.gameObject.SetActive(false);

            SwitchMultiTypeShow(SpecialJiesuanMgr.Instance.multiType);

            // Type 2 shows no multiplier text, so the bubble is widened by 90 instead of 238.
            if (SpecialJiesuanMgr.Instance.multiType == 2)
            {
                txt_multi.text = "";
                transform.Find("ContentRoot/Panel/Player/Bubble").GetComponent<ResizeWidthByText>().ExtendWidth = 90;
            }
            else
            {
                // For example, multiCount 4 gives "4倍".
                txt_multi.text = string.Format("{0}倍", SpecialJiesuanMgr.Instance.multiCount);
                transform.Find("ContentRoot/Panel/Player/Bubble").GetComponent<ResizeWidthByText>().ExtendWidth = 238;
            }

            txt_rewardnum.text = string.Format("+ {0}", SpecialJiesuanMgr.Instance.rewardCount);
            txt_diamondcost.text = SpecialJiesuanMgr.Instance.diamondCount.ToString();

            SpecialJiesuanCard card;
            // Hands of up to 17 cards are tilted 0.5 degrees about z and named from Poker3; longer
            // hands lie flat and are named from Poker1. For example, 17 cards give Poker3 to
            // Poker19, and 20 cards give Poker1 to Poker20.
            if (SpecialJiesuanMgr.Instance.cards.Count <= 17)
            {
                trans_pokerani.transform.localRotation = Quaternion.Euler(0, 0, 0.5f);
                for (int i = 0; i < SpecialJiesuanMgr.Instance.cards.Count; i++)
                {
                    // Existing children are reused and new ones are created only past the current
                    // child count. Extra children left from a longer earlier hand are hidden
                    // after the loops.
                    if (i > trans_pokerani.childCount - 1)
                    {
                        GameObject go = GameObject.Instantiate(go_cardpre, trans_pokerani);
                        go.name = string.Format("Poker{0}", i + 3);
                        go.SetActive(true);
                        // New clones get the card component here. The reused children in the else
                        // branch are read with GetComponent, so they have to carry the component
                        // added on an earlier enable.
                        card = go.AddComponent<SpecialJiesuanCard>();
                        card.Init();
                        card.SetCardInfoByServerNum(SpecialJiesuanMgr.Instance.cards[i].ServerNum, SpecialJiesuanMgr.Instance.tianWildNum, SpecialJiesuanMgr.Instance.diWildNum);
                    }
                    else
                    {
                        GameObject go = trans_pokerani.GetChild(i).gameObject;
                        go.SetActive(true);
                        go.name = string.Format("Poker{0}", i + 3);
                        card = go.GetComponent<SpecialJiesuanCard>();
                        card.Init();
                        card.SetCardInfoByServerNum(SpecialJiesuanMgr.Instance.cards[i].ServerNum, SpecialJiesuanMgr.Instance.tianWildNum, SpecialJiesuanMgr.Instance.diWildNum);
                    }
                    // Only the last card shows the dizhu mark, and only when isDizhu is set; with
                    // 20 cards that is index 19.
                    card.SetDizhuShow(SpecialJiesuanMgr.Instance.isDizhu && i == SpecialJiesuanMgr.Instance.cards.Count - 1);
                }
            }
            else
            {
                trans_pokerani.transform.localRotation = Quaternion.Euler(0, 0, 0);
                for (int i = 0; i < SpecialJiesuanMgr.Instance.cards.Count; i++)
                {
                    if (i > trans_pokerani.childCount - 1)
                    {
                        GameObject go = GameObject.Instantiate(go_cardpre, trans_pokerani);
                        go.name = string.Format("Poker{0}", i + 1);
                        go.SetActive(true);
                        card = go.AddComponent<SpecialJiesuanCard>();
                        card.Init();
                        card.SetCardInfoByServerNum(SpecialJiesuanMgr.Instance.cards[i].ServerNum, SpecialJiesuanMgr.Instance.tianWildNum, SpecialJiesuanMgr.Instance.diWildNum);
                    }
                    else
                    {
                        GameObject go = trans_pokerani.GetChild(i).gameObject;
                        go.name = string.Format("Poker{0}", i + 1);
                        go.SetActive(true);
                        card = go.GetComponent<SpecialJiesuanCard>();
                        card.Init();
                        card.SetCardInfoByServerNum(SpecialJiesuanMgr.Instance.cards[i].ServerNum, SpecialJiesuanMgr.Instance.tianWildNum, SpecialJiesuanMgr.Instance.diWildNum);
                    }
                    card.SetDizhuShow(SpecialJiesuanMgr.Instance.isDizhu && i == SpecialJiesuanMgr.Instance.cards.Count - 1);
                }
            }

            // Hides slots left over from a longer hand: after 20 cards, a 17-card hand hides
            // children 17 to 19.
            for (int i = SpecialJiesuanMgr.Instance.cards.Count; i < trans_pokerani.childCount; i++)
            {
                trans_pokerani.GetChild(i).gameObject.SetActive(false);
            }

            trans_pokerani.gameObject.SetActive(true);

            // AddListener runs on every enable, so the previous listeners are removed first and
            // each button keeps a single handler.
            btn_xiangqing.onClick.RemoveAllListeners();
            btn_back.onClick.RemoveAllListeners();
            btn_background.onClick.RemoveAllListeners();
            btn_shuangbei.onClick.RemoveAllListeners();
            btn_xiangqing.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                GoAheadJS();
                GAHelper.Instance.TrackClickIntegrationClick(GAHelper.GAEventName.specialwin, 0);
            });

            btn_back.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                GoAheadJS();
            });

            btn_background.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                GoAheadJS();
            });

            btn_shuangbei.onClick.AddListener(() =>
            {
                // Three outcomes: already rewarded shows a tip; enough diamonds sends one request,
                // guarded by rewardBtnClicked; too few diamonds sets payForSettlementReward and
                // offers a purchase.
                if (!SpecialJiesuanMgr.Instance.getReward)
                {
                    //判断钻石是否足够
                    if (UserData.Instance.diamond >= SpecialJiesuanMgr.Instance.diamondCount)
                    {
                        if (!rewardBtnClicked)
                        {
                            rewardBtnClicked = true;
                            SendGetSettlementRewardMsg();
                        }
                    }
                    else
                    {
                        GameCommon.ShowTips("您的钻石不足");
                        // Marks a purchase as pending for this reward. Every path that abandons it
                        // clears the flag, and SendGetSettlementRewardMsg clears it before
                        // sending.
                        SpecialJiesuanMgr.Instance.payForSettlementReward = true;
                        if (SpecialJiesuanMgr.Instance.product != null)
                        {
                            var product = SpecialJiesuanMgr.Instance.product;
                            var str = "钻石不足，是否使用【¥" + product.price + "】购买【" + product.name + "】？充值成功后将为您自动使用【" + SpecialJiesuanMgr.Instance.diamondCount.ToString() + "钻石】";
                            // The first and third callbacks clear the pending flag. The second
                            // starts BuyProduct and leaves the flag set.
                            MonoSingleton<UINoticeTip>.Instance.ShowTwoButtonTip("提 示", str, "取消", "确定", () =>
                            {
                                CloseMarkPayForReward();
                            }, () =>
                            {
                                MonoSingleton<StoreMgr>.Instance.BuyProduct(product.buy_type, product.id, product.price, product.name, "1", "", SKProductType.XYNormal);
                            }, () =>
                            {
                                CloseMarkPayForReward();
                            },true);
                        }
                        else
                        {
                            // With no product to offer, nothing can be bought, so the flag is
                            // cleared at once.
                            CloseMarkPayForReward();
                            MonoSingleton<UINoticeTip>.Instance.ShowOneButtonTip("提 示", "钻石不足, 请充值", "确定", null, null,true);
                        }

                    }
                }
                else
                {
                    GameCommon.ShowTips("您已领取过双倍奖励");
                }
                // The click sound and tracking run on every click, whatever branch was taken.
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                GAHelper.Instance.TrackClickIntegrationClick(GAHelper.GAEventName.specialwin, 1);
            });

            StartCoroutine(HuapaiSound());
            GAHelper.Instance.TrackClickIntegrationShow(GAHelper.GAEventName.specialwin);
            ShowSharkChargeIcon();
        }

        IEnumerator HuapaiSound()
        {
            // Delays the sound 0.25 s after the panel opens. Unity stops the coroutine if the
            // object is deactivated before then.
            yield return new WaitForSeconds(0.25f);
            SoundMgr.Instance.PlayVoice("special_jiesuan_huapai");
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            // -1 is written so that the next hand does not show these wild numbers unless the
            // manager sets them again.
            SpecialJiesuanMgr.Instance.tianWildNum = -1;
            SpecialJiesuanMgr.Instance.diWildNum = -1;
            rewardBtnClicked = false;
        }

        private void GoAheadJS()
        {
            // Table windows are checked in this order, and the first active one gets its
            // settlement played. If none is active, the view is only closed.
            if (DDZUIMgr.Instance.GetWindowActive<UITableJD>())
            {
                JDJiesuanMgr.Instance.PlayShowJiesuan();
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableWuWangZha>())
            {
                WuWangZhaJiesuanMgr.Instance.PlayShowJiesuan();
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableTDLZ>())
            {
                TDLZJiesuanMgr.Instance.PlayShowJiesuan();
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableErdou>())
            {
                ErDouJiesuanMgr.Instance.PlayShowJiesuan();
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableRun>())
            {
                PaodekuaiJiesuanManager.Instance.PlayShowJiesuan();
            }

            DDZUIMgr.Instance.CloseWindow<UISpecialJiesuanView>();
        }

        /// <summary>
        /// Type 0 shows shengli, 1 chuntian and 2 quanguan; any other value hides all three badges.
        /// </summary>
        private void SwitchMultiTypeShow(int type)
        {
            shengli.gameObject.SetActive(type == 0);
            chuntian.gameObject.SetActive(type == 1);
            quanguan.gameObject.SetActive(type == 2);
        }


        private void CloseMarkPayForReward()
        {
            SpecialJiesuanMgr.Instance.payForSettlementReward = false;
        }






        public override void OnAddListener()
        {
            // The same method groups are passed to Unregister; delegates for the same method and
            // instance compare equal, so the removal matches these registrations.
            EventCenter.Instance.Register(EventTypes.SpecialSettlementRewardResultSuccess, SpecialSettlementRewardResultSuccess);
            EventCenter.Instance.Register(EventTypes.SpecialSettlementRewardResultFailed, SpecialSettlementRewardResultFailed);
            EventCenter.Instance.Register(EventTypes.SendGetSettlementRewardMsg, SendGetSettlementRewardMsg);
        }
        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(EventTypes.SpecialSettlementRewardResultSuccess, SpecialSettlementRewardResultSuccess);
            EventCenter.Instance.Unregister(EventTypes.SpecialSettlementRewardResultFailed, SpecialSettlementRewardResultFailed);
            EventCenter.Instance.Unregister(EventTypes.SendGetSettlementRewardMsg, SendGetSettlementRewardMsg);

        }
        /// <summary>
        /// Reached both from the double button and through the registered event, so a request can
        /// be started from outside the button.
        /// </summary>
        public void SendGetSettlementRewardMsg()
        {
            CloseMarkPayForReward();
            SpecialJiesuanMgr.Instance.SendMsgSpecialSettlementReward(SpecialJiesuanMgr.Instance.roomId);
        }
        /// <summary>
        /// addChip is the added amount as text. GetRewardNumChange parses it with long.Parse, which
        /// throws on text that is not an integer.
        /// </summary>
        void SpecialSettlementRewardResultSuccess(string addChip)
        {
            SpecialJiesuanMgr.Instance.getReward = true;
            rewardNumEff.gameObject.SetActive(true);
            shuangbeiEff.gameObject.SetActive(true);
            StartCoroutine(GetRewardNumChange(addChip));


        }

        private IEnumerator GetRewardNumChange(string addChip)
        {
            // The effects are switched on first, and the count starts 0.6 s later.
            yield return new WaitForSeconds(0.6f);
            mRewardSequence = DOTween.Sequence();
            mRewardSequence.SetAutoKill(false);
            // Counts from rewardCount to rewardCount plus the added amount over 0.4 s, showing the
            // floor at each step. For example, 1000 with "1000" added runs from + 1000 to + 2000.
            // SpecialJiesuanMgr.rewardCount itself is left unchanged.
            mRewardSequence.Append(DOTween.To((value) =>
            {
                double floor = Math.Floor(value);
                txt_rewardnum.text = string.Format("+ {0}", floor);
            }, SpecialJiesuanMgr.Instance.rewardCount, SpecialJiesuanMgr.Instance.rewardCount + long.Parse(addChip), 0.4f));
            SoundMgr.Instance.PlayVoice("special_jiesuan_roundnum");
        }



        private void SpecialSettlementRewardResultFailed()
        {
            // Clearing both flags lets the double button send a new request.
            rewardBtnClicked = false;
            SpecialJiesuanMgr.Instance.getReward = false;
        }

        // dyd Charge
        private void ShowSharkChargeIcon()
        {
            bool isShowIcon = MonoSingleton<SharkChargeMgr>.Instance.ShowSharkChargeIcon;
            QDebug.Log("[dyd charge] show icon " + isShowIcon);

            if (isShowIcon)
            {
                // The icon info request is sent on every enable while the icon is shown, even when
                // the button already exists.
                MonoSingleton<SharkChargeMgr>.Instance.SendMsgForHallIconInfo();
            }

            // The button is created at most once, on the first enable with the icon on. Later
            // enables only toggle the existing button, and a load that returned nothing is not
            // retried because the flag stays set.
            if (isShowIcon && _sharkChargeBtn == null && !_isCallSharkBtnInit)
            {
                string btnPrefabPath = "UI/Prefabs/View/sharkChargeCommon/btn_sharkChargeCommon.prefab";
                // Channels matched here get a different prefab from the common one.
                if (AppInfoManager.Instance.isNeededChannel(new string[] { "DOUYINZB" }))
                {
                    btnPrefabPath = "UI/Prefabs/View/sharkChargeDy/btn_sharkChargeDy.prefab";
                }

                var sharkBtnParent = transform.Find("ContentRoot/upRightNode/sharkBtnPos");
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(btnPrefabPath, typeof(GameObject), (obj) =>
                {
                    // The callback runs when loading completes, so it gives up if nothing was
                    // loaded or the parent node is missing.
                    if (obj == null || sharkBtnParent == null)
                    {
                        return;
                    }
                    Button tmpBtn = (obj as GameObject).GetComponent<Button>();
                    if (tmpBtn == null)
                    {
                        return;
                    }
                    _sharkChargeBtn = GameObject.Instantiate(tmpBtn, sharkBtnParent);
                    if (_sharkChargeBtn != null)
                    {
                         _sharkChargeBtn.onClick.RemoveAllListeners();
                        _sharkChargeBtn.onClick.AddListener(SharkChargeBtnFunc);
                        // desc shows without privilege and desc2 with it. This is set only when
                        // the button is created.
                        _sharkChargeBtn.transform.Find("yao/desc").gameObject.SetActive(!MonoSingleton<SharkChargeMgr>.Instance.IsPrivilege);
                        _sharkChargeBtn.transform.Find("yao/desc2").gameObject.SetActive(MonoSingleton<SharkChargeMgr>.Instance.IsPrivilege);
                        
                    }
                });

                _isCallSharkBtnInit = true;
            }
            else if (_sharkChargeBtn != null)
            {
                // Reached only after the button exists; visibility follows the current icon flag.
                _sharkChargeBtn.gameObject.SetActive(MonoSingleton<SharkChargeMgr>.Instance.ShowSharkChargeIcon);
            }
        }

        private void SharkChargeBtnFunc()
        {
            // Passes 3 as the argument to the click handler on the manager.
            MonoSingleton<SharkChargeMgr>.Instance.OnClickShakeBtn(3);
        }
    }
}
