/*
 * Plays a thrown emoji between two UI transforms. PlayEmoji looks up a flying prefab and a hit
 * prefab by message id, switching to the mirrored tables when flip is set and a mirrored hit
 * prefab exists for that id. It loads the flying prefab asynchronously onto the scene layer and
 * moves it from source to target with GuanEggTeamupEmoji, then destroys it and passes the hit path
 * to LoadHitEffect. LoadHitEffect spawns the hit effect at the target and destroys it after three
 * seconds. The four path tables are the only state, and they are only read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DDZ.UI;

namespace DDZ
{
    /// <summary>
    /// The four tables share msgId keys, but not every id is in every table: id 2 has hit prefabs
    /// only, so it never flies and goes straight to its hit effect.
    /// </summary>
    public class GuanEggTeamupEmojiMgr : Singleton<GuanEggTeamupEmojiMgr>
    {
        /// <summary>
        /// 飞行阶段的emoji
        /// </summary>
        Dictionary<int,string> flyEmojiPath = new Dictionary<int,string>
        {
            [0] = "UI/Prefabs/View/GuanEggTeamup/Emojis/baioqing_banzhuan_fei_01_h.prefab",
            [1] = "UI/Prefabs/View/GuanEggTeamup/Emojis/biaoqing_meigui_fei_h.prefab",
            [3] = "UI/Prefabs/View/GuanEggTeamup/Emojis/biaoqing_dabian_fei_h.prefab",
        };

        /// <summary>
        /// 飞行阶段的emoji--右到左飞行
        /// </summary>
        Dictionary<int,string> flyFlipEmojiPath = new Dictionary<int,string>
        {
            [0] = "UI/Prefabs/View/GuanEggTeamup/Emojis/baioqing_banzhuan_fei_h.prefab"
        };
        
        /// <summary>
        /// 爆炸特效
        /// </summary>
        Dictionary<int,string> hitEmojiPath = new Dictionary<int,string>
        {
            [0] = "UI/Prefabs/View/GuanEggTeamup/Emojis/baioqing_banzhuan_zha_01_h.prefab",
            [1] = "UI/Prefabs/View/GuanEggTeamup/Emojis/biaoqing_meigui_h.prefab",
            [2] = "UI/Prefabs/View/GuanEggTeamup/Emojis/sabiqiang_L_h.prefab",
            [3] = "UI/Prefabs/View/GuanEggTeamup/Emojis/biaoqing_dabian_zhenxiang_h.prefab",
        };

        /// <summary>
        /// 爆炸特效--右到左
        /// </summary>
        Dictionary<int,string> hitFlipEmojiPath = new Dictionary<int,string>
        {
            [0] = "UI/Prefabs/View/GuanEggTeamup/Emojis/baioqing_banzhuan_zha_h.prefab",
            [2] = "UI/Prefabs/View/GuanEggTeamup/Emojis/sabiqiang_R_h.prefab",
        };

        protected override void Init()
        {
            base.Init();
        }

        public void PlayEmoji(int msgId, Transform from, Transform to, bool flip = false)
        {
            string flyPrefabPath;
            string hitPrefabPath;
            // The mirrored tables are used only when a mirrored hit prefab exists. With flip, id 0
            // uses both mirrored prefabs, id 1 and id 3 fall back to the normal tables, and id 2
            // gets the mirrored hit with no fly path.
            if (flip && hitFlipEmojiPath.ContainsKey(msgId))
            {
                // TryGetValue leaves the out value null when the key is missing, and the null fly
                // path then selects the hit-only branch below.
                flyFlipEmojiPath.TryGetValue(msgId, out flyPrefabPath);
                hitFlipEmojiPath.TryGetValue(msgId, out hitPrefabPath);
            }
            else
            {
                flyEmojiPath.TryGetValue(msgId, out flyPrefabPath);
                hitEmojiPath.TryGetValue(msgId, out hitPrefabPath);
            }

            // Ids with no flying prefab skip straight to the hit effect at the target.
            if (!string.IsNullOrEmpty(flyPrefabPath))
            {
                // The load completes later. The positions of from and to are read inside this
                // callback, so they are the positions at load time, not at call time.
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(flyPrefabPath, typeof(GameObject), delegate (UnityEngine.Object obj) {
                    var emoji = GameObject.Instantiate((obj as GameObject), MonoSingleton<DDZUIMgr>.Instance.layers[UILayers.SceneLayer.Name].transform);
                    emoji.transform.position = from.position;
                    // The flying object is destroyed in the completion callback before the hit
                    // effect is requested. The hit load is itself asynchronous, so there can be a
                    // short gap between the two.
                    emoji.AddComponent<GuanEggTeamupEmoji>().Play(from.position, to.position, delegate
                    {
                        GameObject.Destroy(emoji);
                        LoadHitEffect(hitPrefabPath, to);
                    });
                });
            }
            else
            {
                // The hit effect is created at the target's position; an unknown msgId shows nothing.
                LoadHitEffect(hitPrefabPath, to);
            }
        }

        /// <summary>
        /// Returns at once for a null or empty path, so ids with no hit prefab show nothing.
        /// </summary>
        private void LoadHitEffect(string hitPrefabPath, Transform target)
        {
            if (string.IsNullOrEmpty(hitPrefabPath))
            {
                return;
            }

            MonoSingleton<ResourceMgr>.Instance.LoadAsync(hitPrefabPath, typeof(GameObject), delegate (UnityEngine.Object obj) {
                GameObject effect;
                // With no target, the effect is instantiated at the scene root at the prefab's own
                // position, not under the scene layer.
                if (target != null)
                {
                    effect = GameObject.Instantiate((obj as GameObject), MonoSingleton<DDZUIMgr>.Instance.layers[UILayers.SceneLayer.Name].transform);
                    effect.transform.position = target.position;
                }
                else
                {
                    effect = GameObject.Instantiate((obj as GameObject));
                }
                // The effect is removed after a fixed three seconds, whatever the length of its
                // animation.
                GameObject.Destroy(effect, 3);
            });
        }
    }
}
