/*
 * Loads, pools and plays the table's visual effects, and resets table state between and after
 * games. Each effect prefab is instantiated once, hidden, under effectPoolTrans and cached by
 * asset path in effectDict, or in effectHuDict for a seat's worn decoration effect. Each Load
 * method checks the cache first; on a miss it loads asynchronously and starts the matching Show
 * coroutine from the load callback, so a Show coroutine only finds its object once the cache entry
 * exists. The Show coroutines turn the object off, position it, wait, turn it on, wait its
 * duration and turn it off again, bracketing the visible time with playingEffectCount increments
 * and decrements. The last methods route a gold bell reward to the right seat and clear per-game
 * data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using DDZ.Table;

namespace DDZ.UI
{
    public partial class UITableXL : UITableBaseView
    {
        /// <summary>
        /// Coroutine that finds the effect decoration worn at a seat, loads its prefab once into
        /// effectHuDict and shows it at tran's position for 1.2 seconds. The prefab path comes from
        /// the "item" config under "item:&lt;kindId&gt;"; when the seat wears nothing, kindId 8004
        /// is used, and when the kind has no prefabPath the 8004 row is tried instead. For example,
        /// a worn kindId 9001 with no prefabPath row plays the prefab configured for item:8004.
        /// </summary>
        public IEnumerator LoadHeEffectFromPool(Transform tran, int seatId)
        {
            // The dictionary is created even when tran is null, because this check runs before the
            // tran check.
            if (effectHuDict == null)
            {
                effectHuDict = new Dictionary<string, GameObject>();
            }
            if (tran == null)
            {
                yield break;
            }

            var arraySeatId = XLManager.Instance.GetArraySeatId(seatId);
            var item = DecorationMgr.Instance.GetWoreItemData(arraySeatId, DecorationType.Effect);
            string path = string.Empty;
            if (item == null)
            {
                item = new WoreItemData();
                item.kindId = 8004;
            }
            string id = string.Format("item:{0}", item.kindId);
            if (!ConfigFormMgr.Instance.TryGetString("item", out path, id, "prefabPath"))
            {
                id = string.Format("item:{0}", 8004);
                ConfigFormMgr.Instance.TryGetString("item", out path, id, "prefabPath");
            }
            // When neither lookup yields a path, nothing is loaded or shown.
            if (string.IsNullOrEmpty(path))
            {
                yield break;
            }

            // A load is requested only on a cache miss. The callback always adds a key, holding
            // either the instance or null, so the wait below ends even when loading fails.
            if (!effectHuDict.ContainsKey(path))
            {
                ResourceMgr.Instance.LoadItem<GameObject>(path, (GameObject go) =>
                {
                    if (go != null && effectPoolTrans != null)
                    {
                        huObj = UnityEngine.Object.Instantiate(go, effectPoolTrans);
                        huObj.SetActive(false);
                        Set3DeffectLayer(huObj.transform);
                        // If two coroutines request the same path before either load returns, the
                        // later callback finds the key already present and skips the Add, which
                        // would otherwise throw on a duplicate key.
                        if (effectHuDict != null && huObj != null && !effectHuDict.ContainsKey(path))
                        {
                            effectHuDict.Add(path, huObj);
                        }
                    }
                    else if (effectHuDict != null && !effectHuDict.ContainsKey(path))
                    {
                        // A failed load is cached as null, so every later call for this path stops
                        // at the null check below instead of loading again.
                        effectHuDict.Add(path, null);
                    }
                });
            }

            // Polls each frame until the load callback, from this call or an earlier one, has
            // registered the path.
            yield return new WaitWhile(() =>
            {
                return !effectHuDict.ContainsKey(path);
            });

            // The huObj field is overwritten with the cached instance, which may be null.
            var heObj = effectHuDict[path];
            huObj = heObj;
            if (heObj == null)
            {
                yield break;
            }

            // The font texture is swapped before the object is shown, so it appears with the new
            // texture.
            yield return StartCoroutine(UpdateFontTexture(heObj));
            // An instance that is already showing is left alone, so overlapping requests do not
            // restart it or change the count.
            if (heObj.activeSelf)
            {
                yield break;
            }

            if (tran != null)
            {
                heObj.transform.position = tran.position;
            }
            heObj.SetActiveEx(true);
            playingEffectCount++;
            yield return new WaitForSeconds(1.2f);
            // Unity's null check also catches an object destroyed during the wait. The count is
            // decremented either way, matching the increment above.
            if (heObj != null)
            {
                heObj.SetActiveEx(false);
            }
            playingEffectCount--;

        }

        /// <summary>
        /// Picks rdIndex as 1 or 2, because Random.Next excludes its upper bound. Only for effect
        /// objects whose name contains the marker does it set _MainTex on a child mesh's shared
        /// material. Because the material is shared, every renderer using it changes too. On a
        /// cache hit the texture is set at once. On a miss it is set whenever the async load
        /// returns, which may be after this coroutine has ended.
        /// </summary>
        public IEnumerator UpdateFontTexture(GameObject effect)
        {
            rdIndex = rd.Next(1, 3);
            if (effect.transform.name.Contains("2023_newyear"))
            {
                // The material is found once and kept in a field, so later effects reuse it
                // without searching the hierarchy again.
                if (fontSharedMaterial == null)
                {
                    fontSharedMaterial = effect.transform.Find("juanzhou_Ani/juanzhou_zi/zi").GetComponent<MeshRenderer>().sharedMaterial;
                }
                if (fontTextureDict == null)
                {
                    fontTextureDict = new Dictionary<int, Texture>();
                }
                // The property id is resolved here and captured by the load callback below.
                int texturePropId = Shader.PropertyToID("_MainTex");
                if (fontTextureDict.ContainsKey(rdIndex))
                {
                    fontSharedMaterial.SetTexture(texturePropId, fontTextureDict[rdIndex]);
                }
                else
                {
                    ResourceMgr.Instance.LoadAsync(fontImgs[rdIndex], typeof(Texture), (loadImage) =>
                    {
                        if (loadImage != null)
                        {
                            fontSharedMaterial.SetTexture(texturePropId, loadImage as Texture);
                        }
                    });
                }
            }
            // Yields a single frame so callers can chain this with yield return StartCoroutine.
            yield return null;
        }

        /// <summary>
        /// Plays a cached effect at once; otherwise it loads the prefab, instantiates it hidden
        /// under the pool, sets its layer, registers it by name and then plays it. Nothing plays if
        /// the load returns null or the pool transform is missing. isQkdsEff is only passed through
        /// to the loader.
        /// </summary>
        public void LoadEffect(string name, float time = 3f, Transform parentTrans = null, float delay = 0f, Vector3 localPosition = new Vector3(), bool isLast = false, bool isQkdsEff = false, string roleId = "")
        {
            if (effectDict == null)
            {
                effectDict = new Dictionary<string, GameObject>();
            }
            if (effectDict.ContainsKey(name))
            {
                StartCoroutine(ShowEffect(name, time, parentTrans, delay, localPosition, isLast, roleId));
                return;
            }
            ResourceMgr.Instance.LoadEff<GameObject>(name, (GameObject go) =>
            {
                // The key is checked again because two loads of the same name can be in flight.
                // The later callback neither instantiates nor shows, so that second request plays
                // nothing.
                if (effectPoolTrans != null && go != null && effectDict != null && !effectDict.ContainsKey(name))
                {
                    var obj = GameObject.Instantiate(go, effectPoolTrans);
                    obj.SetActive(false);
                    Set3DeffectLayer(obj.transform);
                    if (effectDict != null)
                    {
                        effectDict.Add(name, obj);
                    }
                    StartCoroutine(ShowEffect(name, time, parentTrans, delay, localPosition, isLast, roleId));
                }
            }, isQkdsEff:isQkdsEff);
        }
        /// <summary>
        /// Plays a cached effect. The listed names override the time argument: for example, a call
        /// with time 2 for the BaBaoFuLu prefab stays visible for 7 seconds. Logs an error if the
        /// name was never cached.
        /// </summary>
        public IEnumerator ShowEffect(string name, float time = 3f, Transform parentTrans = null, float delay = 0f, Vector3 localPosition = new Vector3(), bool isLast = false, string roleId = "")
        {
            if (effectDict != null && effectDict.ContainsKey(name))
            {
                var obj = effectDict[name];

                if (name.Equals("DDZ_XL_BaBaoFuLu/DDZ_XL_BaBaoFuLu.prefab"))
                {
                    time = 7f;
                }
                else if (name.Equals("DDZ_XL_BaWangZhiLuan/DDZ_XL_BaWangZhiLuan.prefab") || name.Equals("DDZ_2023_newyear_FX_yutubaoxi/DDZ_2023_newyear_FX_yutubaoxi.prefab"))
                {
                    time = 5f;
                }
                else if (name.Equals("DDZ_XL_QiXingGaoZhao/DDZ_XL_QiXingGaoZhao.prefab") || name.Equals("DDZ_XL_DengFengZaoJi/DDZ_XL_DengFengZaoJi_normal.prefab") || name.Equals("DDZ_7_JiaoYangSiHuo/DDZ_7_JiaoYangSiHuo.prefab") || name.Equals("DDZ_XL_WuHuSiHai/DDZ_XL_WuHuSiHai.prefab") || name.Equals("DDZ_XL_LangCaiNvMao/DDZ_XL_LangCaiNvMao.prefab") || name.Equals("DDZ_XL_QueQiaoXiangHui/DDZ_XL_QueQiaoXiangHui_normal.prefab") || name.Equals("DDZ_PaiXing_TianShunTongHua/DDZ_PaiXing_TianShunTongHua_normal.prefab") || name.Equals("DDZ_ShiQuanShiMei/DDZ_ShiQuanShiMei.prefab") || name.Equals("DDZ_XL_DouJiuShiBaiPian/DDZ_XL_DouJiuShiBaiPian.prefab") || name.Equals("DDZ_XL_dishunshuanglong/DDZ_XL_dishunshuanglong.prefab") || name.Equals("DDZ_XL_YiJianShuangDiao/DDZ_XL_YiJianShuangDiao.prefab") || name.Equals("DDZ_XL_LongFengChengXiang/DDZ_XL_LongFengChengXiang.prefab") || name.Equals("DDZ_XL_yiyanjiuding/DDZ_XL_yiyanjiuding.prefab"))
                {
                    time = 3f;
                }

                // This chain is checked separately from the one above, so it sets the final
                // duration and also plays each effect's voice line.
                if (string.Equals(name, "DDZ_7_10xing_02_wanjianqifa/DDZ_7_10xing_02_wanjianqifa.prefab"))
                {
                    time = 5f;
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
                else if (string.Equals(name, "DDZ_PaiZuo_2024_jichu/DDZ_PaiZuo_2024_ZiMo.prefab") || string.Equals(name, "DDZ_PaiZuo_2024_jichu/DDZ_PaiZuo_2024_he.prefab") || string.Equals(name, "DDZ_PaiZuo_2024_jichu/DDZ_PaiZuo_2024_ZiMo_self.prefab") || string.Equals(name, "DDZ_PaiZuo_2024_jichu/DDZ_PaiZuo_2024_he_self.prefab"))
                {
                    // For the four listed prefabs, a given roleId replaces the portrait image. The
                    // old sprite is cleared and alpha set to 0 before the new image loads, so the
                    // previous portrait does not show in the meantime.
                    if (!string.IsNullOrEmpty(roleId))
                    {
                        var roleObj = obj.transform.Find("root/All/role/role");
                        if (roleObj != null)
                        {
                            var image = roleObj.GetComponent<Image>();
                            if (image != null)
                            {
                                image.sprite = null;
                                image.color = new Color(1f, 1f, 1f, 0f);
                                GameCommon.LoadImageByItemId(image, "role", roleId, "lihuiPic", null, ImageSizeType.NativeSizeScale);
                            }
                        }
                    }
                }

                // An instance still showing from an earlier call is turned off, and one frame
                // passes before it is shown again, so the replay starts from a fresh enable.
                if (obj.activeSelf)
                {
                    obj.SetActive(false);
                    yield return 0;
                }
                var rootTrans = obj.transform;
                // SetParent keeps world position by default, so the object is placed at
                // localPosition relative to parentTrans and then moved back under the pool without
                // moving. For example, a parent at world (100,0,0) with localPosition (0,50,0)
                // leaves the effect at world (100,50,0), ignoring rotation and scale.
                if (parentTrans != null)
                {
                    rootTrans.SetParent(parentTrans);
                    rootTrans.localPosition = localPosition;
                    rootTrans.SetParent(effectPoolTrans);
                }

                // The last sibling is drawn after its siblings, which puts UI effects on top.
                if (isLast)
                {
                    rootTrans.SetAsLastSibling();
                }
                yield return new WaitForSeconds(delay);
                // The count rises only after the delay, so effects that are still waiting are not
                // counted as playing.
                playingEffectCount++;
                obj.SetActive(true);
                // CheckIsUnityAni returns the name unchanged, so the Animator is asked to play a
                // state named after the asset path whenever the name is non-empty.
                string res = CheckIsUnityAni(name);
                if (res != "")
                {
                    var anim = obj.GetComponent<Animator>();
                    if (anim != null)
                    {
                        anim.Play(res);
                    }
                    else
                    {
                        Debug.LogError("no ani");
                    }
                }
                
                // Restarts the first Spine animation on the object and all of its descendants,
                // because reactivation alone does not reset them.
                DealSkeletonGraphicAndAnimation(obj);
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
        /// 特殊特效  fanxing_02/zi/type 局部范型文字替换
        /// </summary>
        /// <param name="name"></param>
        /// <param name="time"></param>
        /// <param name="parentTrans"></param>
        /// <param name="delay"></param>
        /// <param name="localPosition"></param>
        /// <param name="isLast"></param>
        public void LoadSpecialEffect(string name, float time = 3f, Transform parentTrans = null, float delay = 0f, Vector3 localPosition = new Vector3(), bool isLast = false, string typeStr = "", bool isQkdsEff = false, string roleId = "item:17999")
        {
            // Follows the same cache-or-load pattern as LoadEffect, but also carries typeStr and
            // roleId to ShowSpecialEffect. Its load callback does not check effectPoolTrans.
            if (effectDict == null)
            {
                effectDict = new Dictionary<string, GameObject>();
            }
            if (effectDict.ContainsKey(name))
            {
                StartCoroutine(ShowSpecialEffect(name, time, parentTrans, delay, localPosition, isLast, typeStr, roleId));
                return;
            }
            ResourceMgr.Instance.LoadEff<GameObject>(name, (GameObject go) =>
            {
                if (go != null && effectDict != null && !effectDict.ContainsKey(name))
                {
                    var obj = GameObject.Instantiate(go, effectPoolTrans);
                    obj.SetActiveEx(false);
                    Set3DeffectLayer(obj.transform);
                    if (effectDict != null)
                    {
                        effectDict.Add(name, obj);
                    }
                    StartCoroutine(ShowSpecialEffect(name, time, parentTrans, delay, localPosition, isLast, typeStr, roleId));
                }
            }, isQkdsEff:isQkdsEff);
        }
        /// <summary>
        /// Unlike ShowEffect, this turns the object on before choosing per-name behaviour. It
        /// writes typeStr into the text slot that some prefabs have, plays voices and, for one
        /// prefab, builds a 2D role model inside it. The duration overrides are applied after the
        /// delay, and Spine animations are not restarted.
        /// </summary>
        public IEnumerator ShowSpecialEffect(string name, float time = 3f, Transform parentTrans = null, float delay = 0f, Vector3 localPosition = new Vector3(), bool isLast = false, string typeStr = "", string roleId = "item:17999")
        {
            if (effectDict != null && effectDict.ContainsKey(name))
            {
                var obj = effectDict[name];

                if (obj.activeSelf)
                {
                    obj.SetActive(false);
                    yield return 0;
                }
                var rootTrans = obj.transform;
                if (parentTrans != null)
                {
                    rootTrans.SetParent(parentTrans);
                    rootTrans.localPosition = localPosition;
                    rootTrans.SetParent(effectPoolTrans);
                }
                if (isLast)
                {
                    rootTrans.SetAsLastSibling();
                }
                yield return new WaitForSeconds(delay);
                playingEffectCount++;
                obj.SetActive(true);

                // Stays null for prefabs without a text slot, so typeStr is ignored for them.
                Text typeTxt = null;

                if (string.Equals(name, "DDZ_7_10xing_02_wanjianqifa/DDZ_7_10xing_02_wanjianqifa.prefab"))
                {
                    time = 5f;
                    typeTxt = obj.transform.Find("C/root/01_zi/fanxing_02/zi/type").GetComponent<Text>();
                    SoundMgr.Instance.PlayVoice("table_voice_all_wanjianqifa");
                }
                else if (string.Equals(name, "DDZ_7_12xing_02_huoshaochibi/DDZ_7_12xing_02_huoshaochibi.prefab"))
                {
                    time = 6f;
                    typeTxt = obj.transform.Find("root/C/01_zi/fanxing_02/zi/type").GetComponent<Text>();
                    SoundMgr.Instance.PlayVoice("table_voice_all_huoshaochibi");
                }
                else if (string.Equals(name, "DDZ_7_lingji_shuiyanqijun/DDZ_7_lingji_shuiyanqijun.prefab"))
                {
                    time = 6f;
                    SoundMgr.Instance.PlayVoice("table_voice_all_shuiyanqijun");
                }
                else if (string.Equals(name, "DDZ_HundredFlower/DDZ_QKDS_Qikaidesheng/DDZ_7_QKDS_Qikaidesheng.prefab"))
                {
                    typeTxt = obj.transform.Find("Fanxing/fanxing_02/zi/type").GetComponent<Text>();
                    SoundMgr.Instance.PlayVoice("table_voice_female_qikaidesheng");
                    SoundMgr.Instance.PlayVoice("table_voice_all_qikaidesheng_bg");
                }
                else if (string.Equals(name, "DDZ_HundredFlower/DDZ_XL_MaDaoChengGong/DDZ_MaDaoChengGong.prefab"))
                {
                    typeTxt = obj.transform.Find("Zong/Fanxing/fanxing_02/zi/type").GetComponent<Text>();
                    SoundMgr.Instance.PlayVoice("table_voice_female_madaochenggong");
                    SoundMgr.Instance.PlayVoice("table_voice_all_madaochenggong_bg");
                }
                else if (string.Equals(name, "DDZ_HundredFlower/DDZ_7Xing_qianyao/DDZ_7Xing_qianyao.prefab"))
                {
                    // The holder's children are destroyed first, so repeated plays do not stack
                    // role models. The load callback puts the model on the Effect layer, sets up
                    // its controller for roleId and plays one of the role's configured voices,
                    // chosen at random.
                    var zhaodi = obj.transform.Find("root/Juese/Zhezhao/zhaodi");
                    GameCommon.DestroyAllChild(zhaodi);
                    GameCommon.LoadRole2D(zhaodi, roleId, go =>
                    {
                        GameCommon.SetGameObjectLayer(go, "Effect", 2);
                        go.TryAddComponent<RoleController>().InitConfigData(roleId, true);
                        if (ConfigFormMgr.Instance.TryGetObject<string[]>("role", out string[] kaihuVoi, roleId, "kaihuVoi"))
                        {
                            // Random.Range with int arguments excludes the maximum, so any index
                            // of kaihuVoi can be picked.
                            int n = UnityEngine.Random.Range(0, kaihuVoi.Length);
                            string audioId = kaihuVoi[n];
                            SoundMgr.Instance.PlayRoleVoice(audioId);
                        }
                    });
                }

                if (typeTxt != null)
                {
                    typeTxt.text = typeStr;
                }
                string res = CheckIsUnityAni(name);
                if (res != "")
                {
                    var anim = obj.GetComponent<Animator>();
                    if (anim != null)
                    {
                        anim.Play(res);
                    }
                    else
                    {
                        Debug.LogError("no ani");
                    }
                }
                // The object stays visible for the final time, default or overridden, and is then
                // hidden.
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
        /// Uses the same cache-or-load pattern for the single prefab in fanxingEffect. Here type
        /// names the Animator state to play. The load callback registers the instance before
        /// starting the show.
        /// </summary>
        public void LoadFanxingEffect(string type)
        {
            if (effectDict == null)
            {
                effectDict = new Dictionary<string, GameObject>();
            }
            if (effectDict.ContainsKey(fanxingEffect))
            {
                StartCoroutine(ShowFanxingEffect(type));
                return;
            }
            ResourceMgr.Instance.LoadEff<GameObject>(fanxingEffect, (GameObject go) =>
            {
                var obj = GameObject.Instantiate(go, effectPoolTrans);
                obj.SetActiveEx(false);
                Set3DeffectLayer(obj.transform);
                if (effectDict != null)
                {
                    effectDict.Add(fanxingEffect, obj);
                }
                StartCoroutine(ShowFanxingEffect(type));
            });
        }

        /// <summary>
        /// Needs an Animator on the cached object's root. Shows the object, plays the state named
        /// type and hides it after 1.5 seconds.
        /// </summary>
        private IEnumerator ShowFanxingEffect(string type)
        {
            if (effectDict != null && effectDict.ContainsKey(fanxingEffect))
            {
                var effect = effectDict[fanxingEffect];
                var animator = effect.GetComponent<Animator>();
                if (effect.activeSelf)
                {
                    effect.SetActiveEx(false);
                    yield return 0;
                }
                effect.SetActiveEx(true);
                // One frame passes after activation before Play is called on the Animator.
                yield return null;
                animator.Play(type);
                yield return new WaitForSeconds(1.5f);
                effect.SetActiveEx(false);
            }
        }

        /// <summary>
        /// When cached, turns the effect on and hides it 1.8 seconds later through Timer. On the
        /// first call the fresh instance keeps the prefab's own active state and is hidden 1.8
        /// seconds later. Nothing marks a load in progress, so a call made while loading starts
        /// another load.
        /// </summary>
        private void ShowJueshengshikeEffect()
        {
            if (effectDict == null)
            {
                effectDict = new Dictionary<string, GameObject>();
            }
            if (effectDict.ContainsKey(jueshengshikeEffect))
            {
                effectDict[jueshengshikeEffect].SetActiveEx(true);
                // The lambda reads the dictionary when the timer fires, not when it is scheduled.
                Timer.DelayCallBack(1.8f, _ => { effectDict[jueshengshikeEffect].SetActiveEx(false); });
                return;
            }
            ResourceMgr.Instance.LoadEff<GameObject>(jueshengshikeEffect, (go) =>
            {
                var obj = GameObject.Instantiate(go, effectPoolTrans);
                effectDict.Add(jueshengshikeEffect, obj);
                Timer.DelayCallBack(1.8f, _ => { obj.SetActiveEx(false); });
            });
        }

        /// <summary>
        /// Shows a persistent effect that stays on until HideFirebiankuangEffect is called.
        /// isFirebiankuangEffectLoading allows only one load at a time. The first call only loads
        /// and registers the instance, which keeps its prefab's active state; calls after that turn
        /// it on.
        /// </summary>
        private void ShowFirebiankuangEffect()
        {
            if (effectDict == null)
            {
                effectDict = new Dictionary<string, GameObject>();
            }
            if (effectDict.ContainsKey(firebiankuangEffect))
            {
                effectDict[firebiankuangEffect].SetActiveEx(true);
                return;
            }
            if (!isFirebiankuangEffectLoading)
            {
                isFirebiankuangEffectLoading = true;
                ResourceMgr.Instance.LoadEff<GameObject>(firebiankuangEffect, (go) =>
                {
                    // The key is checked again so the callback never adds a second instance under
                    // the same name.
                    if (!effectDict.ContainsKey(firebiankuangEffect))
                    {
                        var obj = GameObject.Instantiate(go, effectPoolTrans);
                        effectDict.Add(firebiankuangEffect, obj);
                    }
                    isFirebiankuangEffectLoading = false;
                });
            }
        }

        /// <summary>
        /// Only acts on an instance that is already cached; a hide issued while the first load is
        /// still in flight does not affect the instance registered later.
        /// </summary>
        private void HideFirebiankuangEffect()
        {
            if (effectDict != null && effectDict.ContainsKey(firebiankuangEffect))
            {
                effectDict[firebiankuangEffect].SetActiveEx(false);
            }
        }

        /// <summary>
        /// Restarts Spine animations on the object and every descendant, inactive ones included.
        /// GetComponentsInChildren also returns the root's own component, so the root is set twice
        /// with the same result.
        /// </summary>
        void DealSkeletonGraphicAndAnimation(GameObject obj)
        {
            if (obj == null)
            {
                return;
            }

            var skeGraphic = obj.GetComponent<SkeletonGraphic>();
            DealSkeletonGraphic(skeGraphic);
            var skeGraphics = obj.GetComponentsInChildren<SkeletonGraphic>(true);
            for (int i = 0; i < skeGraphics.Length; i++)
            {
                DealSkeletonGraphic(skeGraphics[i]);
            }
            var skeAni = obj.GetComponent<SkeletonAnimation>();
            DealSkeletonAnimation(skeAni);
            var skeAnis = obj.GetComponentsInChildren<SkeletonAnimation>(true);
            for (int i = 0; i < skeAnis.Length; i++)
            {
                DealSkeletonAnimation(skeAnis[i]);
            }
        }

        /// <summary>
        /// Sets track 0 to the first animation in the skeleton data, not looping. This needs the
        /// data to hold at least one animation.
        /// </summary>
        void DealSkeletonGraphic(SkeletonGraphic skeleton)
        {
            if (skeleton == null)
            {
                return;
            }
            if (skeleton != null)
            {
                var aniArr = skeleton.SkeletonData.Animations.Items;
                skeleton.AnimationState.SetAnimation(0, aniArr[0], false);
            }
        }
        /// <summary>
        /// Does the same as DealSkeletonGraphic, for world-space SkeletonAnimation components.
        /// </summary>
        void DealSkeletonAnimation(SkeletonAnimation skeAni)
        {
            if (skeAni == null)
            {
                return;
            }
            if (skeAni != null)
            {
                var aniArr = skeAni.skeleton.Data.Animations.Items;
                skeAni.AnimationState.SetAnimation(0, aniArr[0], false);
            }
        }

        /// <summary>
        /// Returns its argument unchanged, so callers treat every non-empty effect name as an
        /// Animator state name.
        /// </summary>
        public string CheckIsUnityAni(string name)
        {
            return name;
        }

        /// <summary>
        /// Waits 2.6 seconds, then shows the bell animation and flying score on the head and
        /// operator of the seat that used the gold bell. It then plays win effect 30 for 2 seconds
        /// after a 0.1 second delay, drawn on top. A seatId that matches no seat still plays the
        /// win effect.
        /// </summary>
        public IEnumerator PlayGoldBellFullScreenAni(XLUseGoldBellInfo info)
        {
            yield return new WaitForSeconds(2.6f);
            List<List<long>> qualetraAmount = null;
            // Per-entry pairs are built only for more than one entry. For example, [100, 250]
            // becomes [[100,0],[250,0]], while a single entry passes null.
            if (info.qualetraAmount != null && info.qualetraAmount.Count > 1)
            {
                qualetraAmount = new List<List<long>>();
                for (int i = 0; i < info.qualetraAmount.Count; i++)
                {
                    List<long> ary = new List<long>();
                    ary.Add(info.qualetraAmount[i]);
                    ary.Add(0);
                    qualetraAmount.Add(ary);
                }
            }
            if (info.seatId == XLManager.Instance.mySeatId)
            {
                myPlayerHead.ShowJinZhongAni(info.bellCount);
                myOperator.FlyScore(info.amount,0,0,qualetraAmount);
            }
            else if (info.seatId == XLManager.Instance.rightSeatId)
            {
                rightPlayerHead.ShowJinZhongAni(info.bellCount);
                rightOperator.FlyScore(info.amount,0,0,qualetraAmount);
            }
            else if (info.seatId == XLManager.Instance.upSeatId)
            {
                upPlayerHead.ShowJinZhongAni(info.bellCount);
                upOperator.FlyScore(info.amount,0,0,qualetraAmount);
            }
            else if (info.seatId == XLManager.Instance.leftSeatId)
            {
                leftPlayerHead.ShowJinZhongAni(info.bellCount);
                leftOperator.FlyScore(info.amount,0,0,qualetraAmount);
            }
            LoadEffect(FxName.WinEffectNames[30], 2f, null, 0.1f, isLast: true);
        }

        /// <summary>
        /// 获取总炸弹数
        /// </summary>
        /// <param name="_history"></param>
        /// <returns></returns>
        public int GetAllBurstCount(int[][] _history)
        {
            // Adds the lengths of the first two rows. For example, rows of length 2 and 1 give 3
            // bombs. A null array or a null row gives 0, which covers the fresh two-row arrays
            // that EndGame creates.
            int[][] newBurstInfoSpecs = new int[2][];
            newBurstInfoSpecs = _history;
            if (newBurstInfoSpecs == null || newBurstInfoSpecs[0] == null || newBurstInfoSpecs[1] == null)
            {
                return 0;
            }
            return newBurstInfoSpecs[0].Length + newBurstInfoSpecs[1].Length;
        }

        /// <summary>
        /// Clears the local play flags and then the manager's per-round info.
        /// </summary>
        public void ResetState()
        {
            isInsertOneCard = false;
            isChuPai = false;
            XLManager.Instance.ResetInfo();
        }

        /// <summary>
        /// Prepares the table for a new game. The table info is dropped, the table cleared and the
        /// formation data reset. The four heads' formation text is then refreshed, and the start,
        /// tablecloth and shuffle buttons and the waiting animation are hidden.
        /// </summary>
        public void AnotherGame()
        {
            XLManager.Instance.tableInfo = null;
            ClearTable();
            DealSupeiForNormal(true);

            // The formation data is reset before the heads refresh their text, so they show the
            // reset values.
            XLManager.Instance.XLZhuLuFormationReset();
            myPlayerHead.SetZhuLuZhenFaString();
            leftPlayerHead.SetZhuLuZhenFaString();
            rightPlayerHead.SetZhuLuZhenFaString();
            upPlayerHead.SetZhuLuZhenFaString();
            startBtn.gameObject.SetActive(false);
            btnChangeTablecloth.gameObject.SetActive(false);
            btnShuffleCards.gameObject.SetActive(false);
            myOperator.SelfTrans.Find("dengdaizhong").GetComponent<SkeletonGraphic>().gameObject.SetActive(false);

        }

        /// <summary>
        /// Tears down per-game state when a game ends. It clears the mirror histories, bomb info,
        /// start cards and seat-to-user map, hides the chat, recommend, auto-play and clock
        /// controls and the table settings, and hides the hunter and attacker/defender markers on
        /// all four heads.
        /// </summary>
        public void EndGame()
        {
            XLManager.Instance.mirrorInfo = null;
            // Each history becomes a two-row array whose rows are null, so GetAllBurstCount
            // returns 0 for it.
            XLManager.Instance.myMirrorHistory = new int[2][];
            XLManager.Instance.rightMirrorHistory = new int[2][];
            XLManager.Instance.upMirrorHistory = new int[2][];
            XLManager.Instance.leftMirrorHistory = new int[2][];
            XLManager.Instance.burstInfo = null;
            myOperator.CloseWinHint();
            XLManager.Instance.MyStartCards = null;

            xLBottomComponent.SetChatButton(false);
            xLBottomComponent.SetRecommendButton(false);
            SetTuoGuan(false);
            HideClock();
            EventCenter.Instance.SendEvent(DDZEventDefine.SHOW_TABLE_SETING, false);


            // A new empty map replaces the seat-to-user map instead of clearing it in place.
            XLManager.Instance.seatIdUserIdDict = new Dictionary<int, int>();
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
            // The formation window is closed only if it is open.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIZhuLuZhenfaView>())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIZhuLuZhenfaView>();
            }
            // Unity's bool conversion skips this when the object is unassigned or already
            // destroyed.
            if (sniperAnchorObj)
            {
                UnityEngine.Object.Destroy(sniperAnchorObj);
            }
            myOperator.SelfTrans.Find("dengdaizhong").GetComponent<SkeletonGraphic>().gameObject.SetActive(false);
        }
    }
}
