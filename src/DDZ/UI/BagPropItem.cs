/*
 * Drives one bag item cell. Awake wires the UI references from a UIRuntimeComponents list by
 * position. SetDate fills the cell from a DecorationItem each time the cell is bound: it sets the
 * red point, the quality background, the name, the count, the in-use state and an expiry countdown
 * coroutine, and it replaces the click and use-button handlers so they act on the current item.
 * The use button sends the player to a manager or window chosen by kindId, and falls back to role
 * handling by roleItemId. The picture is reloaded by LoadItemPicFromLocalOrWeb only when the kind
 * differs from lastKindId, which carries state between SetDate calls on the same cell.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System.Collections.Generic;
using EvmeTia;

namespace DDZ.UI
{
    public class BagPropItem : MonoBehaviour
    {
        private Text txt_name, txt_touse, txt_desc, txt_time;
        /// <summary>
        /// Holds the running countdown so a later SetDate can stop it before starting another. It
        /// stays null for items whose units are not days or minutes.
        /// </summary>
        private Coroutine remainTimeCo;

        private URLRawImage headImage, pic, pic_www;

        //去使用按钮
        private Button btn_use;
        //红点
        private GameObject redpoint;
        
        //播放道具声音
        private Button btn_voice;

        private GameObject m_prefab;

        //左、右按钮的Image
        private GameObject _toUseObj;
        private GameObject _usingImage;

        //展示道具声音
        public string lastVoiceName = null;
        private MButton btn_click;
        
        //展示图片
        private GameObject picGo;


        //根据品质显示不同背景
        private GameObject _bgS;
        private GameObject _bgA;
        private GameObject _bgB;
        private GameObject _bgC;
        /// <summary>
        /// Kind id of the item last bound to this cell. It starts at 0, so the first SetDate loads
        /// a picture unless the kind id is itself 0.
        /// </summary>
        public int lastKindId = 0;

        //展示一张图片
        private GameObject showImg;

        public void Awake()
        {
            var item = gameObject.GetComponent<UIRuntimeComponents>();
            // Reset comes before the CurrentObject calls below, which hand out references by
            // position. The assignment order must stay in step with the component's list, or
            // fields get the wrong objects, or null from the as casts.
            item.Reset();
            _bgS = item.CurrentObject() as GameObject;
            _bgA = item.CurrentObject() as GameObject;
            _bgB = item.CurrentObject() as GameObject;
            _bgC = item.CurrentObject() as GameObject;
            pic_www = item.CurrentObject() as URLRawImage;
            txt_name = item.CurrentObject() as Text;
            txt_desc = item.CurrentObject() as Text;
            btn_use = item.CurrentObject() as Button;
            _toUseObj = item.CurrentObject() as GameObject;
            txt_touse = item.CurrentObject() as Text;
            redpoint = item.CurrentObject() as GameObject;
            btn_voice = item.CurrentObject() as Button;
            btn_click = item.CurrentObject() as MButton;
            //道具到期时间
            txt_time = item.CurrentObject() as Text;
            showImg = item.CurrentObject() as GameObject;
            // The cell's own GameObject, which SetDate renames to the item id; for example, id
            // 5021 gives the name "5021".
            m_prefab = this.gameObject;
        }

        public void SetDate(DecorationItem item)
        {
            // Red info is found by the item's tab, and the red point shows only when that tab's
            // entry lists this kindId. Both click handlers below capture this lookup, so they see
            // the red state from bind time.
            var redInfo = MonoSingleton<RedPointMgr>.Instance.decorationRedInfo.Find(x => x.tabId == item.tabId);
            m_prefab.name = item.id.ToString();
            redpoint.SetActive(redInfo != null && redInfo.kindIds.Contains(item.kindId));
            // Config key built from the kind id; for example, kindId 6666 gives "item:6666". The
            // quality background and the name lookup both use it.
            string cfgId = string.Format("item:{0}", item.kindId);

            // Only the C background is used. S, A and B are switched off, and C's Image gets the
            // quality background chosen from the config id and the count.
            _bgS.SetActiveEx(false);
            _bgA.SetActiveEx(false);
            _bgB.SetActiveEx(false);

            GameCommon.LoadItemQualityBgByItemId(_bgC.GetComponent<Image>(), cfgId, item.count);
            _bgC.SetActiveEx(true);

            string displayName;

            // The configured noUnitName wins; the item's own displayName is the fallback when the
            // config has none.
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out displayName, cfgId, "noUnitName"))
            {
                txt_name.text = displayName;
            }
            else
            {
                txt_name.text = item.displayName;
            }

            // The cell can be bound again while a countdown runs, so the old coroutine is stopped
            // first. Otherwise two loops would write to txt_time.
            if (remainTimeCo != null)
            {
                StopCoroutine(remainTimeCo);
                remainTimeCo = null;
            }
            // Only items counted in days or minutes ("天" or "分钟") get a live countdown. For other
            // items txt_time is not touched here.
            if (item.units == "天" || item.units == "分钟")
            {
                remainTimeCo = StartCoroutine(getRemainTime(txt_time, item.expires));
            }

            //更改item描述为item个性化数量
            txt_desc.text = GameCommon.ConvertLongNum2DisplayStrNew(item.count);

            // isWore == 1 marks an item in use: the use button is disabled and labelled as in use,
            // and a SetFrame event carries the item id.
            showButtonState(item.isWore == 1, item.showDesButton);
            if (item.isWore == 1)
            {
                EventCenter.Instance.SendEvent(EventDefineEnum.SetFrame, item.id);
            }

            // Listeners are cleared before adding, so rebinding a reused cell does not stack
            // handlers from earlier items.
            btn_click.onClick.RemoveAllListeners();

            // Clears the red point, reports the view to DecorationMgr if the item was flagged red,
            // then copies the item's fields into a new BagListTabItem for the detail view.
            btn_click.onClick.AddListener(() =>
            {
                //去掉红点
                redpoint.SetActiveEx(false);
                if (redInfo != null && redInfo.kindIds.Contains(item.kindId))
                {
                    Singleton<DecorationMgr>.Instance.DecorationItemViewNew(item.tabId, item.kindId);
                }

                BagListTabItem nuitem = new BagListTabItem();
                nuitem.desc = item.desc;
                nuitem.pic = item.pic;
                nuitem.name = item.displayName;
                nuitem.units = item.units;
                nuitem.kindId = item.kindId;
                nuitem.count = item.count;
                nuitem.expires = item.expires;
                Singleton<DetailInfoMgr>.Instance.ShowDetailInfoView(nuitem);
            });

            //一张图片展示的道具按钮展示效果相反
            showImg.gameObject.SetActiveEx(item.showDesButton == 1);
            btn_use.gameObject.SetActiveEx(item.showDesButton == 0 || item.showDesButton == 2);


            btn_use.onClick.RemoveAllListeners();
            //去使用按钮
            btn_use.onClick.AddListener(() =>
            {
                //赏金赛
                if (item.kindId == 14227)
                {
                    Singleton<UIBulletinActivityMgr>.Instance.defaultTabId = "activity_exchange";
                    Singleton<UIBulletinActivityMgr>.Instance.OpenWindow();
                }
                //排位赛
                else if (item.kindId == 13656)
                {
                    // Locked mode shows a tip with the required count. When unlocked, the bag
                    // closes only outside a table game; during a game a tip is shown instead.
                    if (UserData.Instance.unLockMode.paiWeiUnlock)
                    {
                        // 当前是否对局
                        if (MonoSingleton<TableManager>.Instance.IsInTableGame())
                        {
                            GameCommon.ShowTips("您正在对局中，无法跳转，等对局结束即可跳转");
                        }
                        else
                        {
                            DDZUIMgr.Instance.CloseWindow<UIBagView>();
                        }
                    }
                    else
                    {
                        GameCommon.ShowTips(LobbyMgr.Instance.count_dajiang + "局后即可解锁排位赛");
                    }
                }
                //幸运宝箱
                else if (13652 == item.kindId || 13698 == item.kindId || 13699 == item.kindId)
                {
                    // This branch sends an open request and returns at once. Unlike the other
                    // branches, it leaves the red point and its DecorationMgr notice untouched.
                    BagMgr.Instance.SendItemOpenReqMsg(item.id);
                    return;
                }
                //倍率卡
                else if (item.kindId == 14288 || item.kindId == 14289 || item.kindId == 14290 || item.kindId == 14291 ||
                         item.kindId == 14292 || item.kindId == 16003 ||
                         item.kindId == 14293)
                {
                    QuickStartLogicCtrl.Instance.QuickStartBtnFunction("");
                }
                //钻石商城
                else if (item.kindId == 6666)
                {
                    Singleton<DecorationMgr>.Instance.OpenStoreDecorationView();
                }
                //幸运猎手
                else if (item.kindId == 18100 || item.kindId == 18101 || item.kindId == 18102 || item.kindId == 18103 ||
                         item.kindId == 18104 ||
                         item.kindId == 18105)
                {
                    if (MonoSingleton<UILuckyHuntMgr>.Instance.isUnlockLuckyHunt())
                    {
                        string[] param = new[]
                        {"card1", "prop"};
                        MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "lucky_hunt_enter", param);
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UILuckyHuntView>();
                    }
                    else
                    {
                        string[] param = new[]
                        {"card1", "level_limnit", "card2", "bag"};
                        MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "lucky_hunt_enter", param);
                        GameCommon.ShowTips("用户等级6级解锁！");
                    }
                }
                //多财多福
                else if (item.kindId == 18106 || item.kindId == 18107 || item.kindId == 18108 || item.kindId == 18109 ||
                         item.kindId == 18110)
                {
                    MonoSingleton<UIMoreFortuneMgr>.Instance.SendRequestMoreFortuneInfo();
                }
                //水晶球
                else if (item.kindId == 18111)
                {
                    MonoSingleton<LuckyIceFishMgr>.Instance.SendBaseReqInfo();
                }
                else if (item.kindId == 18154)
                {
                    // The tab is stored before OpenDecorationStore is called, so the store can
                    // read it when it opens; the same order holds in the other store branches.
                    Singleton<DecorationMgr>.Instance.willShowTabInDecorationStore =
                        15;
                    Singleton<DecorationMgr>.Instance.OpenDecorationStore(false);
                }
                else if (item.kindId == 18155)
                {
                    Singleton<DecorationMgr>.Instance.willShowTabInDecorationStore =
                        16;
                    Singleton<DecorationMgr>.Instance.OpenDecorationStore(false);
                }
                else if (item.kindId == 20033 || item.kindId == 20034)
                {
                    Singleton<AnchorCompetitionMgr>.Instance.SendReqUseProp();
                }
                else if (item.kindId == 1487 || item.kindId == 8887 || item.kindId == 1490 || item.kindId == 2003)
                {
                    MonoSingleton<SecondaryHallMgr>.Instance.OpenSecondaryHall("combo_bomb");
                }
                else if (Singleton<LingZuanGouMgr>.Instance.BoxIdList.Contains(item.kindId))
                {
                    // The item's box contents and kind id are passed to the selection window as
                    // its open data.
                    SelectRewardsData data = new SelectRewardsData();
                    data.rewards = item.boxItems;
                    data.productId = item.kindId;
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UILingZuanGouSelectView>(null, data);
                }
                else if(item.kindId == 18205 || item.kindId == 19428)
                {
                    Singleton<ActivityCollectionMgr>.Instance.OpenView(ActivityType.Stl);
                }
                else if (item.kindId == 19445)
                {
                    Singleton<ActivityCollectionMgr>.Instance.OpenView(ActivityType.WestRoad);
                }
                else if (item.kindId == 19434)
                {
                    Singleton<YueKaMgr>.Instance.SendYueKaMsg();
                }
                else if (item.kindId == 18200)
                {
                    Singleton<DecorationMgr>.Instance.willShowTabInDecorationStore =
                        (int) DecorationType.Voice;
                    Singleton<DecorationMgr>.Instance.OpenDecorationStore(false);
                }
                else if (string.IsNullOrEmpty(item.roleItemId))
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIModeView>();
                    Singleton<DDZ3DMgr>.Instance.ChangeRole(UserData.Instance.roleId);
                    Singleton<DDZ3DMgr>.Instance.SetLobbyStage();
                }
                else
                {
                    GameCommon.ShowRoleDetailView(item.roleItemId);
                    string[] param = new[]
                    {"card1", "enter", "card2", "beibao_suipian", "card3", item.roleItemId};
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "jijia_xiangqing", param);
                }
                
                //去掉红点
                redpoint.SetActiveEx(false);
                if (redInfo != null && redInfo.kindIds.Contains(item.kindId))
                {
                    Singleton<DecorationMgr>.Instance.DecorationItemViewNew(item.tabId, item.kindId);
                }
            });

            // Picture work (effects, loads, downloads) is skipped when the same kind is rebound;
            // for example, a new count for the same kind keeps the current picture.
            if (lastKindId != item.kindId)
            {
                LoadItemPicFromLocalOrWeb(item);
            }

            lastKindId = item.kindId;
        }


        //设置左右按钮的展示效果
        private void showButtonState(bool state, int desState)
        {
            // state true means in use. The Button component is disabled, not hidden, so clicks do
            // nothing, and the to-use object is hidden.
            btn_use.enabled = !state;
            _toUseObj.SetActive(!state);
            if (state)
            {
                //已使用
                txt_touse.text = "使用中";
                txt_touse.color = Color.white;
            }
            else
            {
                // A DescUserage.Open state gives the "打开" label; anything else gives "去使用".
                if (desState == (int)DescUserage.Open)
                {
                    txt_touse.text = "打开";
                }
                else
                {
                    txt_touse.text = "去使用";
                }

                // The label colour is RGB (172, 74, 22), each divided by 255 into Unity's 0–1
                // range.
                txt_touse.color = new Color(172f / 255f, 74f / 255f, 22f / 255f);
            }
        }
        //到期时间
        System.Collections.IEnumerator getRemainTime(Text txt,int _expires)
        {
            while (true)
            {
                if (_expires < (int)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds)
                {
                    break;
                }
                if (txt != null)
                {
                    txt.text = Singleton<UIBalloonMgr>.Instance.BalloonPartyTimeLimitGet(_expires) ;
                }
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1);
            }
            txt.text = "过期";
        }
        /// <summary>
        /// Picks one picture source in this order: a configured effect prefab (not for user-head
        /// tabs), a configured imagePath, a local picture from PlayerConfigDataMgr, then the item's
        /// web URL. The picture is scaled to zero while it switches and gets its final scale at the
        /// end: 0.75 for an effect, 1 otherwise.
        /// </summary>
        private void LoadItemPicFromLocalOrWeb(DecorationItem item)
        {
            pic_www.transform.localScale = Vector3.zero;
            var picScale = Vector3.one;
            // Each load starts from a 108×108 box with no size mode, so native sizing from an
            // earlier kind does not carry over.
            pic_www.GetComponent<RectTransform>().sizeDelta = new Vector2(108, 108);
            picScale = Vector3.one;
            pic_www.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.None;
            var picParent = pic_www.transform;
            //先清理子节点
            for (int i = picParent.childCount - 1; i >= 0; i--)
            {
                Object.Destroy(picParent.GetChild(i).gameObject);
            }
            
            // Clears any earlier URL so a previous web image does not stay in place.
            pic_www.ClearImgUrl();
            string cfgItemName = string.Format("item:{0}", item.kindId);
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string effectPath, cfgItemName,
                    "prefabPath") && item.tabId != (int) DecorationType.UserHead)
            {
                //先隐藏图片
                pic_www.gameObject.SetActiveEx(false);

                //显示特效
                var sorting = gameObject.GetComponentInParent(typeof(UICanvasLayer))
                    .GetComponent<Canvas>().sortingOrder;
                //特效 0.75倍大小
                picScale = new Vector2(0.75f, 0.75f);
                 MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(
                    sorting, picParent, System.Convert.ToInt32(item.kindId), effectPath
                    , true
                    , null);
            }
            else
            {
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string pic, cfgItemName, "imagePath"))
                {
                    //家园道具使用本地图片
                    if (item.tabId == (int) DecorationType.DT_RoomBackground ||
                        item.tabId == (int) DecorationType.DT_RoomDoll)
                    {
                        GameCommon.LoadRawImage(pic_www.GetComponent<RawImage>(), pic, ImageSizeType.NativeSize);
                    }
                    else
                    {
                        GameCommon.LoadRawImage(pic_www.GetComponent<RawImage>(), pic);
                    }

                    pic_www.gameObject.SetActive(true);
                }
                else
                {
                    // An empty path means no local picture exists for this kind.
                    var imgPath = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(item.kindId.ToString());

                    //家园道具 本地有图使用本地图，否则使用web图
                    if (imgPath != "")
                    {
                        if (item.tabId == (int) DecorationType.DT_RoomBackground ||
                            item.tabId == (int) DecorationType.DT_RoomDoll)
                        {
                            GameCommon.LoadRawImage(pic_www.GetComponent<RawImage>(), imgPath,
                                ImageSizeType.NativeSize);
                        }
                        else
                        {
                            GameCommon.LoadRawImage(pic_www.GetComponent<RawImage>(), imgPath);
                        }

                        pic_www.gameObject.SetActive(true);
                    }
                    else
                    {
                        Debug.LogWarning($"There is no local pic for itemId={item.kindId}, path={imgPath}");
                        // A web URL is set only when tabId is a defined DecorationType. Tab 3
                        // takes pic_yuan and other tabs take pic.
                        if (System.Enum.IsDefined(typeof(DecorationType), item.tabId))
                        {
                            if (item.tabId == 3)
                            {
                                pic_www.GetComponent<URLRawImage>().ImgUrl = item.pic_yuan;
                            }
                            else
                            {
                                pic_www.GetComponent<URLRawImage>().ImgUrl = item.pic;
                            }
                        }

                        pic_www.gameObject.SetActive(true);
                    }
                }
            }

            pic_www.transform.localScale = picScale;
        }
    }
}
