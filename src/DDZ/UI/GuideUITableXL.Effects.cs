/*
 * Shows pooled visual effects on the guide table and resets the table between rounds. LoadEffect
 * and LoadSpecialEffect load a prefab once through ResourceMgr, instantiate it hidden under
 * effectPoolTrans and cache it in effectDict by its path. They then start ShowEffect or
 * ShowSpecialEffect, which position the cached object, wait, activate it, start its Animator state
 * or Spine animations and hide it again after a duration that some names override.
 * playingEffectCount rises and falls around each shown period. ClearTable, AnotherGame and EndGame
 * clear per-round seat, button, window and GuideXLManager state, and Update feeds HandleMessage
 * only while isChuPai is false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using DDZ.Table;
using DG.Tweening;
using YooAsset;
using Newtonsoft.Json;

namespace DDZ.UI
{
    public partial class GuideUITableXL : UITableBaseView
    {
        /// <summary>
        /// If the object for this path is already cached, ShowEffect starts at once; otherwise the
        /// load callback builds and caches the object first and starts ShowEffect from there. The
        /// callback gives up if the pool, the prefab or the dictionary is null. It also gives up if
        /// the name was cached in the meantime, so a second call for the same path made while the
        /// first load is pending shows nothing. isQkdsEff is only passed through to LoadEff.
        /// </summary>
        public void LoadEffect(string name,float time = 3f,Transform parentTrans = null,float delay = 0f,Vector3 localPosition = default,bool isLast = false,bool isQkdsEff = false,string roleId ="")
        {
            if (effectDict == null)
            {
                // Created on first use, so callers need no setup before loading an effect.
                effectDict = new Dictionary<string, GameObject>();
            }
            if (effectDict.ContainsKey(name))
            {
                StartCoroutine(ShowEffect(name,time,parentTrans,delay,localPosition,isLast, roleId));
            }
            else
            {
                MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(name,(p) =>
                {
                    if(effectPoolTrans == null || p == null || effectDict == null)
                    {
                        return;
                    }
                    if(effectDict.ContainsKey(name))
                        return;
                    GameObject eff_node  =  UnityEngine.Object.Instantiate(p,effectPoolTrans);

                    // This pad offset is set once, at instantiation. ShowEffect overwrites
                    // localPosition whenever a parentTrans is given, so the offset only holds for
                    // plays without a parent.
                    if (name.Equals("DDZ_XL_YiJianShuangDiao/DDZ_XL_YiJianShuangDiao.prefab", StringComparison.OrdinalIgnoreCase))
                    {
                        if (GameCommon.IsPadScreen())
                        {
                            eff_node.transform.localPosition = new Vector3(130,0,0);
                        }
                    }
                    
                    // Kept inactive until ShowEffect turns it on after its delay.
                    eff_node.SetActive(false);
                    // Every child, inactive ones included, is moved to LayerUI so the whole effect
                    // renders with the table UI.
                    Set3DeffectLayer(eff_node.transform);
                    effectDict?.Add(name,eff_node);
                    StartCoroutine(ShowEffect(name,time,parentTrans,delay,localPosition,isLast, roleId));
                }, false, isQkdsEff);
            }
        }
        /// <summary>
        /// Coroutine that plays a cached effect once. The caller's time applies only to names not
        /// listed below; for example, BaBaoFuLu always stays visible for 7 seconds whatever time
        /// was passed. Any voice lines for the name play at once, before the delay, while
        /// activation waits for the delay. If the name is not cached, it only logs an error, so it
        /// relies on LoadEffect having filled effectDict.
        /// </summary>
        public IEnumerator ShowEffect(string name,float time = 3f,Transform parentTrans = null,float delay = 0f,Vector3 localPosition = default,bool isLast = false, string roleId = "")
        {
            if (effectDict != null && effectDict.ContainsKey(name))
            {
                GameObject obj = effectDict[name];

                // These first duration checks ignore case; the string.Equals checks further down
                // are case-sensitive, so those paths must match exactly.
                if (name.Equals("DDZ_XL_BaBaoFuLu/DDZ_XL_BaBaoFuLu.prefab", StringComparison.OrdinalIgnoreCase))
                {
                    time = 7f;
                }
                else if (name.Equals("DDZ_XL_BaWangZhiLuan/DDZ_XL_BaWangZhiLuan.prefab", StringComparison.OrdinalIgnoreCase) 
                         || name.Equals("DDZ_2023_newyear_FX_yutubaoxi/DDZ_2023_newyear_FX_yutubaoxi.prefab", StringComparison.OrdinalIgnoreCase))
                {
                    time = 5f;
                }
                else if(name.Equals("DDZ_XL_QiXingGaoZhao/DDZ_XL_QiXingGaoZhao.prefab", StringComparison.OrdinalIgnoreCase)
                        || name.Equals("DDZ_XL_DengFengZaoJi/DDZ_XL_DengFengZaoJi_normal.prefab", StringComparison.OrdinalIgnoreCase)
                        || name.Equals("DDZ_XL_DengFengZaoJi/DDZ_XL_DengFengZaoJi_pad.prefab", StringComparison.OrdinalIgnoreCase)
                        || name.Equals("DDZ_7_JiaoYangSiHuo/DDZ_7_JiaoYangSiHuo.prefab", StringComparison.OrdinalIgnoreCase)
                        || name.Equals("DDZ_XL_WuHuSiHai/DDZ_XL_WuHuSiHai.prefab", StringComparison.OrdinalIgnoreCase)
                        || name.Equals("DDZ_XL_LangCaiNvMao/DDZ_XL_LangCaiNvMao.prefab", StringComparison.OrdinalIgnoreCase)
                        || name.Equals("DDZ_XL_QueQiaoXiangHui/DDZ_XL_QueQiaoXiangHui_pad.prefab", StringComparison.OrdinalIgnoreCase)
                        || name.Equals("DDZ_XL_QueQiaoXiangHui/DDZ_XL_QueQiaoXiangHui_normal.prefab", StringComparison.OrdinalIgnoreCase)
                        || name.Equals("DDZ_PaiXing_TianShunTongHua/DDZ_PaiXing_TianShunTongHua_normal.prefab", StringComparison.OrdinalIgnoreCase)
                        || name.Equals("DDZ_PaiXing_TianShunTongHua/DDZ_PaiXing_TianShunTongHua_normal_pad.prefab", StringComparison.OrdinalIgnoreCase)
                        || name.Equals("DDZ_ShiQuanShiMei/DDZ_ShiQuanShiMei.prefab", StringComparison.OrdinalIgnoreCase)
                        || name.Equals("DDZ_XL_DouJiuShiBaiPian/DDZ_XL_DouJiuShiBaiPian.prefab", StringComparison.OrdinalIgnoreCase)
                        || name.Equals("DDZ_XL_dishunshuanglong/DDZ_XL_dishunshuanglong.prefab", StringComparison.OrdinalIgnoreCase)
                        || name.Equals("DDZ_XL_YiJianShuangDiao/DDZ_XL_YiJianShuangDiao.prefab", StringComparison.OrdinalIgnoreCase)
                        || name.Equals("DDZ_XL_LongFengChengXiang/DDZ_XL_LongFengChengXiang.prefab", StringComparison.OrdinalIgnoreCase)
                        || name.Equals("DDZ_XL_yiyanjiuding/DDZ_XL_yiyanjiuding.prefab", StringComparison.OrdinalIgnoreCase))
                {
                    time = 3f;
                }
                else if (string.Equals(name, "DDZ_7_10xing_02_wanjianqifa/DDZ_7_10xing_02_wanjianqifa.prefab"))
                {
                    time = 5f;
                    // The voice starts immediately, so with a nonzero delay it is heard before the
                    // effect appears.
                    SoundMgr.Instance.PlayVoice("table_voice_all_wanjianqifa");
                }
                else if (string.Equals(name, "DDZ_7_12xing_02_huoshaochibi/DDZ_7_12xing_02_huoshaochibi.prefab"))
                {
                    time = 6f;
                    SoundMgr.Instance.PlayVoice("table_voice_all_huoshaochibi");
                }
                else if (string.Equals(name, "DDZ_7_lingji_shuiyanqijun/DDZ_7_lingji_shuiyanqijun.prefab"))
                {
                    time = 6f;
                    SoundMgr.Instance.PlayVoice("table_voice_all_shuiyanqijun");
                }
                else if (string.Equals(name, "DDZ_PaiZuo_2024_jichu/DDZ_PaiZuo_2024_ZiMo.prefab") 
                         || string.Equals(name, "DDZ_PaiZuo_2024_jichu/DDZ_PaiZuo_2024_he.prefab")
                         || string.Equals(name, "DDZ_PaiZuo_2024_jichu/DDZ_PaiZuo_2024_ZiMo_self.prefab")
                         || string.Equals(name, "DDZ_PaiZuo_2024_jichu/DDZ_PaiZuo_2024_he_self.prefab"))
                {
                    // For the PaiZuo win prefabs, the role portrait is reset to no sprite and zero
                    // alpha. The portrait then stays blank until GameCommon.LoadImageByItemId
                    // fills it from roleId. With an empty roleId, the portrait from the previous
                    // play is left as it was.
                    if (!string.IsNullOrEmpty(roleId))
                    {
                        Transform roleTrans = obj.transform.Find("root/All/role/role");
                        if (roleTrans != null)
                        {
                            Image roleImg = roleTrans.GetComponent<Image>();
                            if (roleImg != null)
                            {
                                roleImg.sprite = null;
                                roleImg.color = new Color(1, 1, 1, 0);
                                GameCommon.LoadImageByItemId(roleImg, "role", roleId, "lihuiPic");
                            }
                        }
                    }
                }
                
                // An object that is still showing is switched off for one frame so the
                // SetActive(true) below is a fresh activation. The earlier coroutine is not
                // stopped. When its own wait ends, it still decrements playingEffectCount and
                // hides the object.
                if(obj.activeSelf){
                    obj.SetActive(false);
                    yield return 0;
                }
                Transform trans = obj.transform;
                // The object is parented to parentTrans only long enough to apply localPosition
                // relative to it. SetParent keeps world position by default, so after moving back
                // under effectPoolTrans the object stays where parentTrans placed it.
                if (parentTrans != null)
                {
                    trans.SetParent(parentTrans);
                    trans.localPosition = localPosition;
                    trans.SetParent(effectPoolTrans);
                }

                // The last sibling under effectPoolTrans is drawn after its siblings, so the
                // effect appears above any other pooled effect.
                if (isLast) {
                    trans.SetAsLastSibling();
                }

                yield return new WaitForSeconds(delay);
                // Counted only for the visible period, from activation to the final
                // SetActive(false).
                playingEffectCount++;
                obj.SetActive(true);
                //播放unity动画机动画
                string aniName = CheckIsUnityAni(name);
                if(aniName != ""){
                    Animator ani = obj.GetComponent<Animator>();
                    if(ani != null){
                        ani.Play(aniName);
                    }else{
                        Debug.LogError($"no ani");
                    }
                }

                // Restarts every Spine skeleton on the object and its children on track 0, picking
                // the pad or normal clip.
                DealSkeletonGraphicAndAnimation(obj);
            
                // Total time on screen is delay plus time after the call; for example, the gold
                // bell effect waits 0.1 s, then shows for 2 s.
                yield return new WaitForSeconds(time);
                playingEffectCount--;
                obj.SetActive(false);
            }  
            else
            {
                Debug.LogError("no effect!");
            }
        }
        /// <summary>
        /// Same load-then-show flow as LoadEffect, but without the effectPoolTrans check or the pad
        /// offset. The roleId argument is not forwarded: ShowSpecialEffect always receives
        /// "item:17999" as roleId and an empty clothesPatterId. typeStr is passed through for the
        /// label that some prefabs show.
        /// </summary>
        public void LoadSpecialEffect(string name,float time = 3f,Transform parentTrans = null,float delay = 0f,Vector3 localPosition = default,bool isLast = false,string typeStr = "", bool isQkdsEff = false, string roleId = "item:17999")
        {
            if (effectDict == null)
            {
                effectDict = new Dictionary<string, GameObject>();
            }
            if (effectDict.ContainsKey(name))
            {
                StartCoroutine(ShowSpecialEffect(name,time,parentTrans,delay,localPosition,isLast,typeStr,"","item:17999"));
            }
            else
            {
                MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(name,(p) =>
                {
                    if(p == null || effectDict == null)
                    {
                        return;
                    }
                    if(effectDict.ContainsKey(name))
                        return;
                    GameObject eff_node  =  UnityEngine.Object.Instantiate(p,effectPoolTrans);
                    // SetActiveEx is used here where LoadEffect uses SetActive; either way the
                    // object stays hidden until shown.
                    eff_node.SetActiveEx(false);
                    Set3DeffectLayer(eff_node.transform);

                    effectDict?.Add(name,eff_node);
                    StartCoroutine(ShowSpecialEffect(name,time,parentTrans,delay,localPosition,isLast,typeStr,"","item:17999"));
                }, false, isQkdsEff);
            }
        }
        /// <summary>
        /// Variant of ShowEffect that chooses duration and voices only after activation, so sounds
        /// line up with the effect's appearance rather than with the call. It can write typeStr
        /// into a label and load a role model. It does not restart Spine skeletons, so only the
        /// Animator state and activation drive these prefabs.
        /// </summary>
        public IEnumerator ShowSpecialEffect(string name,float time = 3f,Transform parentTrans = null,float delay = 0f,Vector3 localPosition = default,bool isLast = false,string typeStr = "", string clothesPatterId = "", string roleId = "item:17999")
        {
            if (effectDict != null && effectDict.ContainsKey(name))
            {
                GameObject obj = effectDict[name];

                if(obj.activeSelf){
                    obj.SetActive(false);
                    yield return 0;
                }
                Transform trans = obj.transform;
                if (parentTrans != null)
                {
                    trans.SetParent(parentTrans);
                    trans.localPosition = localPosition;
                    trans.SetParent(effectPoolTrans);
                }

                if (isLast) {
                    trans.SetAsLastSibling();
                }
                yield return new WaitForSeconds(delay);
                playingEffectCount++;
                obj.SetActive(true);

                // Only the wanjianqifa and huoshaochibi prefabs have a type label; their label
                // paths differ, so each is looked up separately.
                Text typeText = null;

                if (string.Equals(name, "DDZ_7_10xing_02_wanjianqifa/DDZ_7_10xing_02_wanjianqifa.prefab"))
                {
                    time = 5f;
                    typeText = obj.transform.Find("C/root/01_zi/fanxing_02/zi/type").GetComponent<Text>();
                    SoundMgr.Instance.PlayVoice("table_voice_all_wanjianqifa");
                }
                else if (string.Equals(name, "DDZ_7_12xing_02_huoshaochibi/DDZ_7_12xing_02_huoshaochibi.prefab"))
                {
                    time = 6f;
                    typeText = obj.transform.Find("root/C/01_zi/fanxing_02/zi/type").GetComponent<Text>();
                    SoundMgr.Instance.PlayVoice("table_voice_all_huoshaochibi");
                }
                else if (string.Equals(name, "DDZ_7_lingji_shuiyanqijun/DDZ_7_lingji_shuiyanqijun.prefab"))
                {
                    time = 6f;
                    SoundMgr.Instance.PlayVoice("table_voice_all_shuiyanqijun");
                }
                else if (string.Equals(name, "DDZ_HundredFlower/DDZ_QKDS_Qikaidesheng/DDZ_7_QKDS_Qikaidesheng.prefab"))
                {
                    // Two voices start together for this prefab; no duration override applies, so
                    // the caller's time is used.
                    SoundMgr.Instance.PlayVoice("table_voice_female_qikaidesheng");
                    SoundMgr.Instance.PlayVoice("table_voice_all_qikaidesheng_bg");
                }
                else if (string.Equals(name, "DDZ_HundredFlower/DDZ_XL_MaDaoChengGong/DDZ_MaDaoChengGong.prefab"))
                {
                    SoundMgr.Instance.PlayVoice("table_voice_female_madaochenggong");
                    SoundMgr.Instance.PlayVoice("table_voice_all_madaochenggong_bg");
                }
                else if (string.Equals(name, "DDZ_HundredFlower/DDZ_7Xing_qianyao/DDZ_7Xing_qianyao.prefab"))
                {
                    // The zhaodi node's children are destroyed first, so a repeat play does not
                    // stack a second role model. The model for roleId is then loaded into it, put
                    // on the "Effect" layer and given a RoleController initialised from roleId.
                    Transform ve = obj.transform.Find("root/Juese/Zhezhao/zhaodi");
                    GameCommon.DestroyAllChild(ve);
                    GameCommon.LoadRole2D(ve,roleId ,(go) =>
                    {
                        GameCommon.SetGameObjectLayer(go, "Effect", 2);
                        RoleController rec = go.TryAddComponent<RoleController>();
                        rec.InitConfigData(roleId, true);
                        // A role voice is picked from the role's "kaihuVoi" config entry.
                        // Random.Range with ints excludes the upper bound, so three entries give
                        // index 0, 1 or 2.
                        if (Singleton<ConfigFormMgr>.Instance.TryGetObject("role", out string[] arr, roleId, "kaihuVoi")) 
                        {
                            int index = UnityEngine.Random.Range(0, arr.Length);
                            string voiceid = arr[index];
                            SoundMgr.Instance.PlayRoleVoice(voiceid, null, true);
                        }
                    }, false, true, true);
                }

                // Stays null for every other prefab, so typeStr is ignored for them.
                if (typeText != null)
                {
                    typeText.text = typeStr;
                }
                //播放unity动画机动画
                string aniName = CheckIsUnityAni(name);
                if(aniName != ""){
                    Animator ani = obj.GetComponent<Animator>();
                    if(ani != null){
                        ani.Play(aniName);
                    }else{
                        Debug.LogError($"no ani");
                    }
                }
                // Same bookkeeping as ShowEffect: the count drops and the object hides after time,
                // unless a newer play has already reused it.
                yield return new WaitForSeconds(time);
                playingEffectCount--;
                obj.SetActive(false);
            }  
            else
            {
                Debug.LogError("no effect!");
            }
        }
        /// <summary>
        /// GetComponentsInChildren with true also returns components on obj itself and on inactive
        /// children. The root's own skeleton is therefore in the arrays as well, and SetAnimation
        /// simply restarts it on track 0.
        /// </summary>
        private void DealSkeletonGraphicAndAnimation(GameObject obj)
        {
            if(obj == null){
                return;
            }
            DealSkeletonGraphic(obj.GetComponent<SkeletonGraphic>());
            SkeletonGraphic[] skeletons = obj.GetComponentsInChildren<SkeletonGraphic>(true);
            for (int i = 0; i < skeletons.Length; i++)
            {
                DealSkeletonGraphic(skeletons[i]);
            }

            DealSkeletonAnimation(obj.GetComponent<SkeletonAnimation>());
            SkeletonAnimation[] skeList = obj.GetComponentsInChildren<SkeletonAnimation>(true);
            for (int i = 0; i < skeList.Length; i++)
            {
                DealSkeletonAnimation(skeList[i]);
            }
        }

        /// <summary>
        /// Picks one Spine clip and plays it once on track 0. With a single clip, that clip plays.
        /// Otherwise only the first two clips are checked: a name containing "pad" counts as the
        /// pad clip, and anything else as the normal clip. For example, clips ["x_normal", "x_pad"]
        /// on a pad screen play "x_pad". If neither of the first two suits the screen, the current
        /// animation is left untouched.
        /// </summary>
        private void DealSkeletonGraphic(SkeletonGraphic skeleton)
        {
            if(skeleton == null){
                return;
            }
            string isPadScreen = GameCommon.IsPadScreen() ? "pad_ani" : "normal_ani";
            if (skeleton != null)
            {
                Spine.Animation[] spineAnimator = skeleton.SkeletonData.Animations.Items;
                if (spineAnimator.Length == 1)
                {
                    // loop is false, so the clip plays once and holds on its last frame.
                    skeleton.AnimationState.SetAnimation(0, spineAnimator[0], false);
                }
                else
                {
                    for (int i = 0; i < 2; i++)
                    {
                        string aniNodeType;
                        // Contains is case-sensitive, so a clip named with "Pad" counts as a
                        // normal clip.
                        if (spineAnimator[i].Name.Contains("pad"))
                        {
                            aniNodeType = "pad_ani";
                        }
                        else
                        {
                            aniNodeType = "normal_ani";
                        }

                        if (aniNodeType.Equals(isPadScreen))
                        {
                            skeleton.AnimationState.SetAnimation(0, spineAnimator[i], false);
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same choice as DealSkeletonGraphic for SkeletonAnimation components, except that every
        /// clip is scanned instead of only the first two. The first clip that suits the screen
        /// wins.
        /// </summary>
        private void DealSkeletonAnimation(SkeletonAnimation skeAni)
        {
            if(skeAni == null){
                return;
            }
            if (skeAni != null)
            {
                string isPadScreen = GameCommon.IsPadScreen() ? "pad_ani" : "normal_ani";
                var spineAnimator = skeAni.skeleton.Data.Animations;
                if (spineAnimator.Count == 1)
                {
                    // The animation collection is iterated to read its one entry's name.
                    string name = "";
                    foreach (var item in spineAnimator)
                    {
                        name = item.Name;
                    }
                    skeAni.AnimationState.SetAnimation(0, name, false);
                }
                else
                {
                    foreach (var item in spineAnimator)
                    {
                        string aniNodeType;
                        if (item.Name.Contains("pad"))
                        {
                            aniNodeType = "pad_ani";
                        }
                        else
                        {
                            aniNodeType = "normal_ani";
                        }
                        if (aniNodeType.Equals(isPadScreen))
                        {
                            skeAni.AnimationState.SetAnimation(0, item.Name, false);
                            return;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Maps an effect prefab path to the Animator state to play, choosing the pad or normal
        /// state by screen. For example, QiXingGaoZhao on a pad screen gives
        /// "DDZ_XL_QiXingGaoZhao_ipad". Bagongbake uses one state on both screens. Unlisted paths
        /// give an empty string, which callers take as "no Animator".
        /// </summary>
        public string CheckIsUnityAni(string name)
        {
            string aniName = "";
            if(name.Equals("DDZ_XL_QiXingGaoZhao/DDZ_XL_QiXingGaoZhao.prefab", StringComparison.OrdinalIgnoreCase)){
                aniName  = GameCommon.IsPadScreen() ? "DDZ_XL_QiXingGaoZhao_ipad" : "DDZ_XL_QiXingGaoZhao";
            }
            else if(name.Equals("DDZ_XL_BaWangZhiLuan/DDZ_XL_BaWangZhiLuan.prefab", StringComparison.OrdinalIgnoreCase)){
                aniName  = GameCommon.IsPadScreen() ? "DDZ_XL_BaWangZhiLuan_ipan" : "DDZ_XL_BaWangZhiLuan";
            }
            else if(name.Equals("DDZ_ShiQuanShiMei/DDZ_ShiQuanShiMei.prefab", StringComparison.OrdinalIgnoreCase)){
                aniName  = GameCommon.IsPadScreen() ? "DDZ_ShiQuanShiMei_Ani1_Pad" : "DDZ_ShiQuanShiMei_Ani1";
            }
            else if(name.Equals("DDZ_7_JiaoYangSiHuo/DDZ_7_JiaoYangSiHuo.prefab", StringComparison.OrdinalIgnoreCase)){
                aniName  = GameCommon.IsPadScreen() ? "DDZ_XL_JiaoYangSiHuo_ipad" : "DDZ_XL_JiaoYangSiHuo";
            }
            else if(name.Equals("DDZ_XL_WuHuSiHai/DDZ_XL_WuHuSiHai.prefab", StringComparison.OrdinalIgnoreCase)){
                aniName  = GameCommon.IsPadScreen() ? "DDZ_7_WuHuSiHai_An_PAD" : "DDZ_7_WuHuSiHai_An";
            }
            else if(name.Equals("DDZ_XL_dishunshuanglong/DDZ_XL_dishunshuanglong.prefab", StringComparison.OrdinalIgnoreCase)){
                aniName  = GameCommon.IsPadScreen() ? "DDZ_XL_dishunshuanglong_ipad" : "DDZ_XL_dishunshuanglong";
            }
            else if(name.Equals("DDZ_7_wuguangshise/DDZ_7_wuguangshise.prefab", StringComparison.OrdinalIgnoreCase)){
                aniName  = GameCommon.IsPadScreen() ? "DDZ_7_wuguangshise_ipad" : "DDZ_7_wuguangshise_normal";
            }
            else if(name.Equals("DDZ_PaiXing_WeiZhenSiFang/DDZ_PaiXing_WeiZhenSiFang.prefab", StringComparison.OrdinalIgnoreCase)){
                aniName  = GameCommon.IsPadScreen() ? "DDZ_PaiXing_WeiZhenSiFang_pad" : "DDZ_PaiXing_WeiZhenSiFang_normal";
            }
            else if(name.Equals("DDZ_2023_newyear_FX_yutubaoxi/DDZ_2023_newyear_FX_yutubaoxi.prefab", StringComparison.OrdinalIgnoreCase)){
                aniName  = GameCommon.IsPadScreen() ? "DDZ_2023_newyear_FX_yutubaoxi_ipad" : "DDZ_2023_newyear_FX_yutubaoxi_normal";
            }
            else if (name.Equals("DDZ_7_10xing_02_wanjianqifa/DDZ_7_10xing_02_wanjianqifa.prefab"))
            {
                aniName = GameCommon.IsPadScreen() ? "DDZ_7_10xing_02_wanjianqifa_ipad" : "DDZ_7_10xing_02_wanjianqifa";
            } 
            else if (name.Equals("DDZ_7_12xing_02_huoshaochibi/DDZ_7_12xing_02_huoshaochibi.prefab"))
            {
                aniName = GameCommon.IsPadScreen() ? "DDZ_7_12xing_02_huoshaochibi_ipad" : "DDZ_7_12xing_02_huoshaochibi";
            } 
            else if (name.Equals("DDZ_xiyou_qibaochanguang/DDZ_xiyou_qibaochanguang.prefab", StringComparison.OrdinalIgnoreCase))
            {
                aniName = GameCommon.IsPadScreen() ? "DDZ_xiyou_qibaochanguang_ipad" : "DDZ_xiyou_qibaochanguang";
            }
            else if (name.Equals("DDZ_HundredFlower/DDZ_QKDS_Qikaidesheng/DDZ_7_QKDS_Qikaidesheng.prefab", StringComparison.OrdinalIgnoreCase))
            {
                aniName = GameCommon.IsPadScreen() ? "DDZ_QKDS_Qikaidesheng_ipad" : "DDZ_QKDS_Qikaidesheng";
            }
            else if (name.Equals("DDZ_HundredFlower/DDZ_XL_MaDaoChengGong/DDZ_MaDaoChengGong.prefab", StringComparison.OrdinalIgnoreCase))
            {
                aniName = GameCommon.IsPadScreen() ? "DDZ_MaDaoChengGong_anii_ipad" : "DDZ_MaDaoChengGong_ani";
            }
            else if (name.Equals("DDZ_HundredFlower/DDZ_Bagongbake/DDZ_Bagongbake.prefab", StringComparison.OrdinalIgnoreCase))
            {
                aniName = "eff_weimianzhizi";
            }

            return aniName;
        }

        /// <summary>
        /// Coroutine that waits 2.6 s, then plays the gold bell head animation and score fly-out
        /// for the seat in info. A per-item score list is built only when qualetraAmount has more
        /// than one entry. The win effect is queued last for every seatId, even one that matches no
        /// seat.
        /// </summary>
        public IEnumerator PlayGoldBellFullScreenAni(XLUseGoldBellInfo info)
        {
            yield return new WaitForSeconds(2.6f);
            List<List<long>> goldBellScoreList = null;
            if (info.qualetraAmount != null && info.qualetraAmount.Count > 1)
            {
                // Each amount becomes a pair with 0 as its second value; for example, [100, 200]
                // becomes [[100, 0], [200, 0]]. With zero or one entry the list stays null and
                // FlyScore gets only info.amount.
                goldBellScoreList = new List<List<long>>();
                for (int tempI = 0; tempI < info.qualetraAmount.Count; tempI++)
                {
                    List<long> list = new List<long>();
                    list.Add(info.qualetraAmount[tempI]);
                    list.Add(0);
                    goldBellScoreList.Add(list);
                }
            }
            // The seat is matched against GuideXLManager's four seat ids in turn; a seatId
            // matching none of them skips the head and score animations.
            if (info.seatId == MonoSingleton<GuideXLManager>.Instance.mySeatId)
            {
                myPlayerHead.ShowJinZhongAni(info.bellCount);
                myOperator.FlyScore(info.amount, 0, 0, goldBellScoreList);
            }
            else if (info.seatId == MonoSingleton<GuideXLManager>.Instance.rightSeatId)
            {
                rightPlayerHead.ShowJinZhongAni(info.bellCount);
                rightOperator.FlyScore(info.amount, 0, 0, goldBellScoreList);
            }
            else if (info.seatId == MonoSingleton<GuideXLManager>.Instance.upSeatId)
            {
                upPlayerHead.ShowJinZhongAni(info.bellCount);
                upOperator.FlyScore(info.amount, 0, 0, goldBellScoreList);
            }
            else if (info.seatId == MonoSingleton<GuideXLManager>.Instance.leftSeatId)
            {
                leftPlayerHead.ShowJinZhongAni(info.bellCount);
                leftOperator.FlyScore(info.amount, 0, 0, goldBellScoreList);
            }
            // Shows win effect 30 after 0.1 s for 2 s, drawn above the other pooled effects.
            LoadEffect(FxName.WinEffectNames[30], 2f, null, 0.1f, default, true);
        }




        /// <summary>
        /// Returns the combined length of the two rows, for example [[1, 2, 3], [4]] gives 4. It
        /// returns 0 when the array or either row is null, which covers the freshly reset histories
        /// from EndGame, whose rows are null.
        /// </summary>
        public int GetAllBurstCount(int[][] _history)
        {
            int[][] history = new int[2][];
            history = _history;
            if (history == null || history[0] == null || history[1] == null)
            {
                return 0;
            }
            return history[0].Length + history[1].Length;
        }
        /// <summary>
        /// Clearing isChuPai lets Update resume calling HandleMessage. GuideXLManager.ResetInfo
        /// clears the manager's own round data.
        /// </summary>
        public void ResetState()
        {
            isInsertOneCard = false;
            isChuPai = false;
            MonoSingleton<GuideXLManager>.Instance.ResetInfo();
        }
    
        /// <summary>
        /// Prepares the table for another round: ClearTable wipes the previous round, and the supei
        /// display is set for normal play. The zhulu formation is reset in GuideXLManager, and each
        /// head then re-reads its formation text. Finally, the start, tablecloth and shuffle
        /// buttons and the waiting animation are hidden.
        /// </summary>
        public void AnotherGame()
        {
            ClearTable();
            DealSupeiForNormal(true);
            MonoSingleton<GuideXLManager>.Instance.XLZhuLuFormationReset();
            
            myPlayerHead.SetZhuLuZhenFaString();
            leftPlayerHead.SetZhuLuZhenFaString();
            rightPlayerHead.SetZhuLuZhenFaString();
            upPlayerHead.SetZhuLuZhenFaString();
            
            startBtn.gameObject.SetActive(false);
            btnChangeTablecloth.gameObject.SetActive(false);
            btnShuffleCards.gameObject.SetActive(false);
            
            // The waiting animation is found by child name on each call, so the "dengdaizhong"
            // node must exist under myOperator's transform.
            myOperator.SelfTrans.Find("dengdaizhong").GetComponent<SkeletonGraphic>().gameObject.SetActive(false);
        }

        /// <summary>
        /// Ends the session's round data: the manager's mirror, burst, start-card and seat-to-user
        /// state is dropped or replaced with empty containers. Chat, recommend, auto-play and the
        /// clock are switched off, and all per-seat sniper and defending markers are hidden. Any
        /// open zhulu formation window is closed and the sniper anchor object is destroyed.
        /// </summary>
        public void EndGame()
        {
            MonoSingleton<GuideXLManager>.Instance.mirrorInfo = null;
            // Each history becomes a two-row array with null rows, which GetAllBurstCount counts
            // as 0.
            MonoSingleton<GuideXLManager>.Instance.myMirrorHistory = new int[2][];
            MonoSingleton<GuideXLManager>.Instance.rightMirrorHistory = new int[2][];
            MonoSingleton<GuideXLManager>.Instance.upMirrorHistory = new int[2][];
            MonoSingleton<GuideXLManager>.Instance.leftMirrorHistory = new int[2][];

            MonoSingleton<GuideXLManager>.Instance.burstInfo = null;
            myOperator.CloseWinHint();
            MonoSingleton<GuideXLManager>.Instance.MyStartCards = null;

            xLBottomComponent.SetChatButton(false);
            xLBottomComponent.SetRecommendButton(false);
            SetTuoGuan(false);
            HideClock();
            EventCenter.Instance.SendEvent(UIEventType.XL_ShowHePaiHint, false);
            MonoSingleton<GuideXLManager>.Instance.seatIdUserIdDict = new Dictionary<int, int>();

            myPlayerHead.sniperAnchorHunter.gameObject.SetActive(false);
            rightPlayerHead.sniperAnchorHunter.gameObject.SetActive(false);
            upPlayerHead.sniperAnchorHunter.gameObject.SetActive(false);
            leftPlayerHead.sniperAnchorHunter.gameObject.SetActive(false);
            myPlayerHead.defending_attackerIcon.enabled = false;
            rightPlayerHead.defending_attackerIcon.enabled = false;
            upPlayerHead.defending_attackerIcon.enabled = false;
            leftPlayerHead.defending_attackerIcon.enabled = false;
            myPlayerHead.defending_defendIcon.enabled = false;
            rightPlayerHead.defending_defendIcon.enabled = false;
            upPlayerHead.defending_defendIcon.enabled = false;
            leftPlayerHead.defending_defendIcon.enabled = false;

            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIZhuLuZhenfaView>())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIZhuLuZhenfaView>();
            }

            // Unity's object truth test is false once the object has been destroyed, so a later
            // EndGame does not destroy it again even though the field is kept.
            if (sniperAnchorObj)
            {
                Destroy(sniperAnchorObj);
            }
            
            myOperator.SelfTrans.Find("dengdaizhong").GetComponent<SkeletonGraphic>().gameObject.SetActive(false);
        }
        /// <summary>
        /// Returns every seat and control to an empty table: mirror cards and supei states off,
        /// flags reset, cards cleared, status texts stopped, buttons, clock and auto-play hidden,
        /// and hint and store windows closed. In the duobao lingji play mode, it also reports zero
        /// lingqi, and in the "xueliubabao_zhulu" mode it hides the zhulu marks on all four heads.
        /// </summary>
        public void ClearTable()
        {
            SetMirrorCardNodeState(false, new List<int>());

            DealSupeiForNormal(false);
            DealSupeiLoadingForOb(false);
            
            // Resetting here means every table clear also re-enables message handling in Update.
            ResetState();
            myOperator.ClearCards();

            myOperator.renshuTextGo.SetActive(false);
            xLBottomComponent.SetAutoPassStatus(false, false);
            myOperator.HideBreakMultiple();

            // The three opponent seats also stop their recharge, payment and lingji progress
            // texts, which the local seat does not have.
            rightOperator.ClearCards();
            rightOperator.renshuTextGo.SetActive(false);
            rightOperator.chongZhiZhongText.Stop();
            rightOperator.zhifuZhongText.Stop();
            rightOperator.lingjiZhongText.Stop();
            rightOperator.HideBreakMultiple();

            upOperator.ClearCards();
            upOperator.renshuTextGo.SetActive(false);
            upOperator.chongZhiZhongText.Stop();
            upOperator.zhifuZhongText.Stop();
            upOperator.lingjiZhongText.Stop();
            upOperator.HideBreakMultiple();

            leftOperator.ClearCards();
            leftOperator.renshuTextGo.SetActive(false);
            leftOperator.chongZhiZhongText.Stop();
            leftOperator.zhifuZhongText.Stop();
            leftOperator.lingjiZhongText.Stop();
            leftOperator.HideBreakMultiple();
            SetButtonState(false,false,false,false,0,0,false);
            HideClock();
            SetTuoGuan(false);

            startBtn.gameObject.SetActive(false);
            btnChangeTablecloth.gameObject.SetActive(false);
            btnShuffleCards.gameObject.SetActive(false);
            ClearHeadState();
            CloseCardNum();
            HideTopDuoBao();
            HideCuoPai();

            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideXLHintPanel>())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<GuideXLHintPanel>();
            }
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIStoreViewInGame>())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStoreViewInGame>();
            }
            // Sent without arguments so any open card hint closes, whoever owns it.
            EventCenter.Instance.SendEvent(UIEventType.XL_CloseCardHint);
            if (MonoSingleton<GuideXLManager>.Instance.isDuoBaoLingjiPlayMode)
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_LINGJI_SHOW_LINGQI, 0);
                if (MonoSingleton<GuideManager>.Instance.curModeStr == "xueliubabao_zhulu")
                {
                    myPlayerHead.ShowZhulu(false);
                    rightPlayerHead.ShowZhulu(false);
                    upPlayerHead.ShowZhulu(false);
                    leftPlayerHead.ShowZhulu(false);
                }
            }
        }
        /// <summary>
        /// Puts parent and all its descendants, inactive ones included, on LayerUI, so a pooled
        /// effect renders in the same layer as the table UI.
        /// </summary>
        public void Set3DeffectLayer(Transform parent)
        {
            Transform[] transforms = parent.GetComponentsInChildren<Transform>(true);
            for (int i = 0, count = transforms.Length; i < count; i++)
            {
                transforms[i].gameObject.layer = LayerUI;
            }
        }
        
        /// <summary>
        /// An observer table has no local player, so the head is hidden. Otherwise it is filled
        /// from UserData, with the shown gold being chip plus tableChip; for example, 500 and 200
        /// show 700.
        /// </summary>
        void ShowMyHead()
        {
            if(MonoSingleton<GuideXLManager>.Instance.isOBTable)
            { 
                myPlayerHead.SetActive(false);
            } 
            else 
            {
                long temp_chip = UserData.Instance.chip + UserData.Instance.tableChip;
                myPlayerHead.UpdateUserAvatar(UserData.Instance.purl,UserData.Instance.headKindId,1);
                myPlayerHead.NewUpdatePlayerNormalGold(temp_chip, true);
                myPlayerHead.UpdateTitle(UserData.Instance.userTitleInfo.title, 0.85f, UserData.Instance.userName);
                myPlayerHead.UpdateHeadFrame(1001);
                myPlayerHead.SetActive(true);
            }
        }
        /// <summary>
        /// Queued messages are handled each frame only after init has finished and while isChuPai
        /// is false. ResetState clears isChuPai, which lets held messages through.
        /// </summary>
        private void Update()
        {
            if(isinitfinsh && !isChuPai){
                HandleMessage();
            }
        }
    }
}
