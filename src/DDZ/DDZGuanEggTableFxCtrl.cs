/*
 * Plays the table's bomb, rocket and special-bomb effects and the end-of-round gold coin flight,
 * each with its sound. Awake publishes the singleton and starts async loads of three label sprites
 * and a hidden gold-fly template. Later calls read these, so effects played before a load finishes
 * may show the inspector sprite or pass a null template. Seat transforms must be registered
 * through SetDicFlyParent and SetDicFlyDest before PlayFxGoldFly, which indexes seats 1001–1003
 * directly. Card bombs and rockets also shake the table window and, after a delay, may raise a
 * rewards event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ;
using DDZ.UI;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ {
    public class DDZGuanEggTableFxCtrl : MonoBehaviour {
        
        /// <summary>
        /// Set in Awake, so it refers to the most recently awakened controller.
        /// </summary>
        public static DDZGuanEggTableFxCtrl Instance;
        /// <summary>
        /// Inspector values for these three sprites are replaced when the async loads in
        /// InitBombTextImage complete.
        /// </summary>
        public Sprite sizha;
        public Sprite wuzha;
        public Sprite shuangwangzha;
        
        /// <summary>
        /// Every pooled effect method calls into this view without a null check, so it must be
        /// assigned before any PlayFx_* pooled call.
        /// </summary>
        public UITableGuanEgg _uiTable;
        
        /// <summary>
        /// An inactive instance parented under this controller that serves as the template for coin
        /// flights; it stays null until the async load in InitResultGoldFly finishes.
        /// </summary>
        private Transform _fxFlyPrefab;
        /// <summary>
        /// Keyed by seat position, this holds both flight sources and, in EachPlayerGoldFly, flight
        /// targets. _dicFlyDest is only read to move these transforms at the start of
        /// PlayFxGoldFly.
        /// </summary>
        private Dictionary<int, Transform> _dicFlyParent = new Dictionary<int, Transform>(); // 收集的主体(用于飞), 或者 最终(飞的目的地)
        private Dictionary<int, Transform> _dicFlyDest = new Dictionary<int, Transform>();

        private const string RESULT_GOLD_FLY_PREFAB = "EffPref/DDZ_gandengyan20_jinbidui5/DDZ_jinbi_fly_particle.prefab"; // 特效飞的金币预设, 摆好的样子
        private Vector3 GOLD_FLY_SCALE = new Vector3(0.4f, 0.4f, 0.4f);

        private const float EXPLODE_DURATION = 0.3f;
        private const float FLY_DURATION = 0.8f;
        private const float RANDOM_RANGE = 80f;

        private const string PATH_SIZHA_PATH = "UI/Atlas/table_base/effects/BombFxImg/BigBangBomb_4.png";
        private const string PATH_WUZHA_PATH = "UI/Atlas/table_base/effects/BombFxImg/BigBangBomb_5.png";
        private const string PATH_SHUANGWANG_PATH = "UI/Atlas/table_base/effects/BombFxImg/BigBangShuangwang.png";
        
        
        /// <summary>
        /// The singleton is assigned before the loads start. The loads are asynchronous, so the
        /// sprites and the fly template arrive later.
        /// </summary>
        private void Awake() {
            Instance = this;

            InitBombTextImage();

            InitResultGoldFly();
        }

        // 杠板特效
        public void PlayFx_PlayGangBan(int seatPosition, Transform posTran) {
            StartCoroutine(_uiTable.LoadEffectFromPool("DDZ_Guan_Egg/gang_ban/TableGangBanEffect.prefab", 1, posTran));
        }

        // 光蛋炸弹
        public void PlayFx_PlayNXingZha(string bombEffName, Transform posTran, int count) {
            // Only counts 4 to 10 play anything. Counts 4 and 5 have their own prefabs with 1.5,
            // while 6 to 10 use a per-count prefab from the same folder with 2.5 and the same
            // voice. Any other count plays neither effect nor sound.
            if (count == 4) { // 绿鸡
                StartCoroutine(_uiTable.LoadEffectFromPool("DDZ_superguandan_lvji_01/DDZ_superguandan_lvji_4X.prefab", 1.5f, posTran, 0f, Vector3.zero, false, false, count));
                SoundMgr.Instance.PlayVoice("super_guanegg_lvji");
            }
            else if (count == 5) { // 蓝莺
                StartCoroutine(_uiTable.LoadEffectFromPool("DDZ_superguandan_lanying_01/DDZ_superguandan_lanyiny_5X.prefab", 1.5f, posTran, 0f, Vector3.zero, false, false, count));
                SoundMgr.Instance.PlayVoice("super_guanegg_laoying");
            }
            else if (count == 6) { // 凤凰 6炸
                StartCoroutine(_uiTable.LoadEffectFromPool("DDZ_superguandan_fenghuang_01/DDZ_superguandan_fenghuang_6X.prefab", 2.5f, posTran, 0f, Vector3.zero, false, false, count));
                SoundMgr.Instance.PlayVoice("super_guanegg_fenghuang");
            }
            else if (count == 7) { // 凤凰 7炸
                StartCoroutine(_uiTable.LoadEffectFromPool("DDZ_superguandan_fenghuang_01/DDZ_superguandan_fenghuang_7X.prefab", 2.5f, posTran, 0f, Vector3.zero, false, false, count));
                SoundMgr.Instance.PlayVoice("super_guanegg_fenghuang");
            }
            else if (count == 8) { // 凤凰 8炸
                StartCoroutine(_uiTable.LoadEffectFromPool("DDZ_superguandan_fenghuang_01/DDZ_superguandan_fenghuang_8X.prefab", 2.5f, posTran, 0f, Vector3.zero, false, false, count));
                SoundMgr.Instance.PlayVoice("super_guanegg_fenghuang");
            }
            else if (count == 9) { // 凤凰 9炸
                StartCoroutine(_uiTable.LoadEffectFromPool("DDZ_superguandan_fenghuang_01/DDZ_superguandan_fenghuang_9X.prefab", 2.5f, posTran, 0f, Vector3.zero, false, false, count));
                SoundMgr.Instance.PlayVoice("super_guanegg_fenghuang");
            }
            else if (count == 10) { // 凤凰 10炸
                StartCoroutine(_uiTable.LoadEffectFromPool("DDZ_superguandan_fenghuang_01/DDZ_superguandan_fenghuang_10X.prefab", 2.5f, posTran, 0f, Vector3.zero, false, false, count));
                SoundMgr.Instance.PlayVoice("super_guanegg_fenghuang");
            }
        }

        // 天王炸
        public void PlayFx_PlayTianWangZha(int seatPosition, Transform posTran) {
            StartCoroutine(_uiTable.LoadEffectFromPool("DDZ_superguandan_tianwangzha/DDZ_superguandan_tianwangzha.prefab", 1.5f, posTran));
        }

        // 仙鹤同花顺
        public void PlayFx_PlayTongHuaShun(int seatPosition, Transform posTran) {
            StartCoroutine(_uiTable.LoadEffectFromPool("DDZ_superguandan_xianhe_01/DDZ_superguandan_xianhe_tonghuashun.prefab", 2.5f, posTran));
            SoundMgr.Instance.PlayVoice("super_guanegg_xianhe");
        }
        
        // 跟随中心
        // 炸弹 正常 -> 特殊炸弹
        public void PlayFx_PlayBomb2D(int seatPosition, Transform posTran, List<int> cards, int bombType) {
            Debug.Log("<color=#3E3D9A>PlayFx_PlayBomb2D bombTyp:</color>" + bombType);
            // Normal bombs pass cards.Count on as cardNum, so a 4-card bomb gets the sizha label
            // and a 5-card bomb gets wuzha. Other counts keep the prefab's own label, because
            // PlayFx only handles 0, 4 and 5. cards must be non-null on this branch.
            if (TableManager.BOMB_NORMAL.Contains(bombType)) { // 炸弹
                PlayFx_PlayCardBomb2D(seatPosition, posTran, cards.Count);
                SoundMgr.Instance.PlayVoice("bomb");
            }
            else { // 特殊炸弹
                PlayFx_PlaySpecialBomb(posTran, bombType);
            }
        }

        // 跟随中心, 通过牌型, 4-10炸    
        public void PlayFx_PlaySpecialBomb(Transform posTran, int bombType) {
            // Stays null when bombType has no entry in DDZBBEffectZitiDict, and PlayFx then
            // returns early, so the text overlay is optional per bomb type.
            string fromThemeType;
            // The sets are tested in order and the first match wins. A type in none of them skips
            // the animal effect and sound but can still get the text overlay below.
            if (TableManager.BOMB_SPECIAL_1.Contains(bombType)) { // 绝对炸弹1 狐狸
                // Shifts the fox effect 156 units below posTran; the other animals play at posTran
                // with no offset.
                var offset = new Vector3(0, -156, 0);
                StartCoroutine(_uiTable.LoadEffectFromPool("DDZ_bigbang_HuLi/DDZ_bigbang_HuLi.prefab", 3, posTran, 0, offset));
                SoundMgr.Instance.PlayVoice("ddz_bigbang_effect_huli");
            }
            else if (TableManager.BOMB_SPECIAL_2.Contains(bombType)) { // 绝对炸弹2 狼
                StartCoroutine(_uiTable.LoadEffectFromPool("DDZ_PaiXing_Lang/DDZ_PaiXing_Lang.prefab", 3, posTran));
                SoundMgr.Instance.PlayVoice("ddz_bigbang_effect_lang");
            }
            else if (TableManager.BOMB_SPECIAL_3.Contains(bombType)) { // 绝对炸弹3 虎
                StartCoroutine(_uiTable.LoadEffectFromPool("DDZ_bigbang_BaiHu/DDZ_bigbang_BaiHu.prefab", 3, posTran));
                SoundMgr.Instance.PlayVoice("ddz_bigbang_effect_baihu");
            }
            else if (TableManager.BOMB_SPECIAL_4.Contains(bombType)) { // 绝对炸弹4 凤凰
                StartCoroutine(_uiTable.LoadEffectFromPool("DDZ_bigbang_FengHuang/DDZ_bigbang_FengHuang.prefab", 3, posTran));
                SoundMgr.Instance.PlayVoice("ddz_bigbang_effect_fenghuang");
            }
            else if (TableManager.BOMB_SPECIAL_5.Contains(bombType)) { // 绝对炸弹5 龙
                StartCoroutine(_uiTable.LoadEffectFromPool("DDZ_bigbang_Long/DDZ_bigbang_Long.prefab", 3, posTran));
                SoundMgr.Instance.PlayVoice("ddz_bigbang_effect_long");
            }
           
            FxName.DDZBBEffectZitiDict.TryGetValue(bombType, out fromThemeType);
            PlayFx(fromThemeType, posTran);
        }

        // 火箭
        public void PlayFx_PlayRocket2D(Transform startTran, Transform endTran, int bombType) {
            Debug.Log("<color=#3E3D9A>PlayFx_PlayRocket2D bombTyp:</color>" + bombType);
            // Type 2 is a plain rocket flying from startTran to endTran. Types 7 and 11 play at
            // endTran through PlayFx_PlaySpecialBomb, where they show an animal only if a
            // BOMB_SPECIAL set contains them. Any other value does nothing.
            if (bombType == 2) { // 火箭
                PlayFx_PlayCardRocket2D(startTran, endTran);
            }
            else if (bombType == 7 || bombType == 11) { // 神火箭
                PlayFx_PlaySpecialBomb(endTran, bombType);
            }
        }

        // 卡牌炸弹特效
        public void PlayFx_PlayCardBomb2D(int seatPosition, Transform pos, int cardNum) {
            // The seat's position relative to the local player picks the fly-off variant, and each
            // branch adds the same blast carrying cardNum. If no seat test matches, no effect
            // plays, but the shake and the delayed reward check below still run.
            if (GameCommon.IsMySeatPosition(seatPosition)) {
                PlayFx("ZhadanEff/BombFlyOff_B.prefab", pos, 3, false, 0);
                PlayFx("ZhadanEff/BombBlast.prefab", pos, 1.2f, false, cardNum);
            }
            else if (GameCommon.IsLeftSeatPosition(seatPosition)) {
                PlayFx("ZhadanEff/BombFlyOff_L.prefab", pos, 3, false, 0);
                PlayFx("ZhadanEff/BombBlast.prefab", pos, 1.2f, false, cardNum);
            }
            else if (GameCommon.IsRightSeatPosition(seatPosition)) {
                PlayFx("ZhadanEff/BombFlyOff_R.prefab", pos, 3, false, 0);
                PlayFx("ZhadanEff/BombBlast.prefab", pos, 1.2f, false, cardNum);
            }
            else if (GameCommon.IsOppositeSeatPosition(seatPosition)) {
                PlayFx("ZhadanEff/BombFlyOff_T.prefab", pos, 3, false, 0);
                PlayFx("ZhadanEff/BombBlast.prefab", pos, 1.2f, false, cardNum);
            }

            ShakeForCardBomb();
            // Waits 1.2 seconds, the same lifetime given to BombBlast, before checking for
            // rewards.
            StartCoroutine(GetBombShowEnd(1.2f));
        }

        /// <summary>
        /// Shakes only when the table window is active and its view exists. The clip is set before
        /// the argument-free Play() so that Play runs "Shake". The view must carry an Animation
        /// component.
        /// </summary>
        void ShakeForCardBomb() {
            if (DDZUIMgr.Instance.GetWindowActive<UITableGuanEgg>()) {
                UITableGuanEgg uiTableGuanEgg = DDZUIMgr.Instance.GetWindowView<UITableGuanEgg>();
                if (uiTableGuanEgg != null) {
                    uiTableGuanEgg.GetComponent<Animation>().clip = uiTableGuanEgg.GetComponent<Animation>().GetClip("Shake");
                    uiTableGuanEgg.GetComponent<Animation>().Play();
                }
            }
        }

        // 卡牌火箭特效
        public void PlayFx_PlayCardRocket2D(Transform pathPos, Transform bombPos) {
            // The take-off plays at the path transform and the blast at the target, both with a
            // 3-second lifetime. The reward check waits 1.5 seconds.
            PlayFx("RocketEff/RocketEffectTakeOff.prefab", pathPos, 3, false, 0);
            PlayFx("RocketEff/RocketEffectBlast.prefab", bombPos, 3, false, 0);
            ShakeForCardRocket();
            StartCoroutine(GetBombShowEnd(1.5f));
        }

        void ShakeForCardRocket() {
            if (DDZUIMgr.Instance.GetWindowActive<UITableGuanEgg>()) {
                UITableGuanEgg uiTableGuanEgg = DDZUIMgr.Instance.GetWindowView<UITableGuanEgg>();
                if (uiTableGuanEgg != null) {
                    uiTableGuanEgg.GetComponent<Animation>().clip = uiTableGuanEgg.GetComponent<Animation>().GetClip("ShakeForRocket");
                    uiTableGuanEgg.GetComponent<Animation>().Play();
                }
            }
        }


        //坐标在父空间
        public void PlayFx(string path, Transform tran, float destroyTime = 3, bool isfanzhuan = false, int cardNum = 0) {
            // The early return lets PlayFx_PlaySpecialBomb pass a missing text entry without
            // loading anything.
            if (string.IsNullOrEmpty(path)) {
                return;
            }
            ResourceMgr.Instance.LoadEff<GameObject>(path, (go) => {
                Transform fx_trans = GameObject.Instantiate(go, tran).transform;
                // cardNum 0 plays the "zhadanBlast1" flash and leaves the label alone. For 4 and 5
                // the "Text" child gets the sizha or wuzha sprite, sized 293x150 or 424x150, and
                // plays "zhadanBlast". For example, a 5-card bomb shows wuzha at 424 wide. Any
                // other count leaves the prefab as loaded and starts no clip here.
                if (path == "ZhadanEff/BombBlast.prefab") {
                    Animation aniclip = fx_trans.GetComponent<Animation>();
                    var txt = fx_trans.Find("Text").GetComponent<Image>();
                    RectTransform rect = fx_trans.Find("Text").GetComponent<RectTransform>();
                    switch (cardNum) {
                        case 0://出现闪光动画
                            aniclip.clip = aniclip.GetClip("zhadanBlast1");
                            aniclip.Play("zhadanBlast1");
                            break;
                        case 4: //四个炸
                            txt.sprite = sizha;
                            rect.sizeDelta = new Vector2(293, 150);
                            aniclip.clip = aniclip.GetClip("zhadanBlast");
                            aniclip.Play("zhadanBlast");
                            break;
                        case 5://五个炸
                            txt.sprite = wuzha;
                            rect.sizeDelta = new Vector2(424, 150);
                            aniclip.clip = aniclip.GetClip("zhadanBlast");
                            aniclip.Play("zhadanBlast");
                            break;
                    }
                }
                
                // The rocket label sits under Boom/Text and is always set to shuangwangzha at
                // 179x68.
                if (path == "RocketEff/RocketEffectBlast.prefab") {
                    var Text = fx_trans.Find("Boom").Find("Text");
                    var txt = Text.GetComponent<Image>();
                    RectTransform rect = Text.GetComponent<RectTransform>();
                    txt.sprite = shuangwangzha;
                    rect.sizeDelta = new Vector2(179, 68);
                    
                }
                fx_trans.gameObject.SetActive(true);
                // destroyTime carries the caller's lifetime: 3 by default, 1.2 for BombBlast.
                fx_trans.gameObject.AddComponent<DestroyByTime>().destroyTime = destroyTime;
                fx_trans.gameObject.transform.parent = tran;
                // Mirrors the effect horizontally by forcing X scale to -1, which replaces
                // whatever scale the prefab had.
                if (isfanzhuan) {
                    fx_trans.localScale = new Vector3(-1, 1, 1);
                }
            }, false, false, false);
        }

        //炸弹播完的回调
        IEnumerator GetBombShowEnd(float effEndTime) {
            // showBulletRewardGetEff is read after the wait, not when the bomb started, so a flag
            // set during the effect still triggers UI_TABLE_SHOW_BF_REWARDS.
            yield return new WaitForSeconds(effEndTime);
            if (BFGetBulletMgr.Instance.showBulletRewardGetEff) {
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_SHOW_BF_REWARDS);
            }
        }

        //坐标在父空间
        public void PlayFx_HML(string path, Transform tran, float destroyTime = 3, bool isfanzhuan = false) {
            // Same instantiate, activate and timed-lifetime steps as PlayFx, but without the
            // empty-path check or the label handling, and with a different first load flag.
            ResourceMgr.Instance.LoadEff<GameObject>(path, (go) => {
                Transform fx_trans = GameObject.Instantiate(go, tran).transform;
                fx_trans.gameObject.SetActive(true);
                fx_trans.gameObject.AddComponent<DestroyByTime>().destroyTime = destroyTime;

                if (isfanzhuan) {
                    fx_trans.localScale = new Vector3(-1, 1, 1);
                }
            }, true, false, false);
        }

        public void SetDicFlyParent(int seatPosition, Transform parent) {    // 设置收集点
            // Indexer assignment replaces any earlier transform for the seat instead of failing on
            // a duplicate.
            _dicFlyParent[seatPosition] = parent;
        }

        public void SetDicFlyDest(int seatPosition, Transform parent) {     // 设置最终点
            _dicFlyDest[seatPosition] = parent;
        }

        // 加载特效预设
        private void InitResultGoldFly() {
            // Loads only while no template exists. preRoot is captured so the callback returns if
            // this controller's transform was destroyed before the load finished.
            if (null == _fxFlyPrefab) {
                var preRoot = transform;
                ResourceMgr.Instance.LoadAsync(RESULT_GOLD_FLY_PREFAB, typeof(GameObject), (pref) => {
                    if (pref == null || preRoot == null) {
                        return;
                    }

                    GameObject go = Instantiate(pref as GameObject);
                    if (go == null) {
                        return;
                    }

                    // The copy is kept inactive under this controller as a template, and
                    // TableGoldFly.InitUi runs once on it before it is used.
                    go.transform.SetParent(preRoot);
                    go.SetActiveEx(false);
                    _fxFlyPrefab = go.transform;
                    _fxFlyPrefab.gameObject.AddComponent<TableGoldFly>().InitUi();
                }, true, false);
            }
        }

        // 加载字体特效
        void InitBombTextImage() {
            // Each callback assigns obj as Sprite, so a load that yields no Sprite leaves the
            // field null.
            ResourceMgr.Instance.LoadAsync(PATH_SIZHA_PATH, typeof(Sprite), (obj) => {
                sizha = obj as Sprite;
            }, false, false);
            ResourceMgr.Instance.LoadAsync(PATH_WUZHA_PATH, typeof(Sprite), (obj) => {
                wuzha = obj as Sprite;
            }, false, false);
            ResourceMgr.Instance.LoadAsync(PATH_SHUANGWANG_PATH, typeof(Sprite), (obj) => {
                shuangwangzha = obj as Sprite;
            }, false, false);
        }
        
        /**************************************** 通用特效 *******************************************/
        /******************* 金币飞 *****************/
        // 金币飞入口
        public void PlayFxGoldFly(Dictionary<int, bool> dicWin, Dictionary<int, long> dicChangeChip) {
            // Before every flight, the source transforms of seats 1001 to 1003 are moved to their
            // registered destination positions, so coins start from there. A missing entry for any
            // of these six lookups throws KeyNotFoundException.
            _dicFlyParent[1001].position = _dicFlyDest[1001].position;
            _dicFlyParent[1002].position = _dicFlyDest[1002].position;
            _dicFlyParent[1003].position = _dicFlyDest[1003].position;

            List<int> listFail = new List<int>(); // 输的人
            List<int> listWin = new List<int>(); // 赢的人
            // Splits the seats by their win flag. Every seat in dicWin counts, not just 1001 to
            // 1003.
            foreach (var key in dicWin.Keys) {
                if (dicWin[key]) {
                    listWin.Add(key);
                }
                else {
                    listFail.Add(key);
                }
            }
            
            // 播放金币飞特效
            for (int i=0; i<listFail.Count; i++) {
                int failSeatPosition = listFail[i];
                for (int j=0; j<listWin.Count; j++) {
                    int winSeatPositon = listWin[j];
                    long changeChip = dicChangeChip[failSeatPosition];
                    EachPlayerGoldFly(failSeatPosition, winSeatPositon, changeChip);
                    Debug.LogWarning("fromSeatPosition---------->>"+failSeatPosition + "---------->>toSeatPosition" + winSeatPositon);
                }
            }
            // The sound and the winners' shine start even when there are no losers or no winners.
            SoundMgr.Instance.PlayVoice("win_coin");
            StartCoroutine(CoPlayFx_GoldSwipeLight(listWin));
        }
        
        // 金币飞 -> from --- fly ---> to
        private void EachPlayerGoldFly(int fromSeatPosition, int toSeatPosition, long changeChip) {
            // A source seat that is not registered is skipped. The target comes from _dicFlyParent
            // rather than _dicFlyDest, and stays null when the seat is unregistered. The table's
            // winCoinLimit is passed through unchanged.
            if (!_dicFlyParent.ContainsKey(fromSeatPosition)) {
                return;
            }

            var _parent = _dicFlyParent[fromSeatPosition];
            Transform _dest = null;
            if(_dicFlyParent.ContainsKey(toSeatPosition))
                _dest = _dicFlyParent[toSeatPosition];
            
            TableManager.Instance.TableGoldFly(_fxFlyPrefab, _parent, _dest, changeChip,DDZGuanEggManager.Instance.tableInfo.config.winCoinLimit);
        }

        // 金币动画飞完之后, 需要闪动动画
        private IEnumerator CoPlayFx_GoldSwipeLight(List<int> listWin) {
            // This fixed 1.6-second wait must stay longer than the coin flight, or the shine will
            // show before the coins land.
            float flyTime = 1.6f; // 保证飞完之后才显示特效
            yield return new WaitForSeconds(flyTime);

            for (int i=0; i<listWin.Count; i++) {       
                int winSeatPosition = listWin[i];
                // Plays a one-second shine at each registered winner's position; unregistered
                // winners are skipped.
                if (_dicFlyParent.ContainsKey(winSeatPosition)) {
                    Transform pos = _dicFlyParent[winSeatPosition];
                    PlayUiFx("juesepaiwei/jinbixijie_01.prefab", 1f, pos.position);
                }
            }
        }
        
        private FxLoader PlayUiFx(string fxName, float duration, Vector3 pos) {
            // Re-parents the effect root under the scene layer and normalizes its local transform
            // first, then sets the world position so pos survives the re-parent. The loader is
            // returned to the caller.
            return FxMgr.Instance.CreateFx(fxName, duration, true, (fxLoader, o) => {
                Transform fxTran = fxLoader.transRoot;
                fxTran.SetParent(DDZUIMgr.Instance.layers[UILayers.SceneLayer.Name].transform);
                fxTran.LocalNormalize();
                fxTran.position = pos;
            });
        }
    }
}
