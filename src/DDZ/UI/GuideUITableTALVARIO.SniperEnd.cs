/*
 * Ends the sniper display by hiding each player head's hunter marker and destroying the anchor
 * object, and shows a fire-border effect that is loaded once, cached in a static dictionary, then
 * re-activated on later calls. playingEffectCount rises only when the effect goes from hidden to
 * shown.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DDZ.Table;
using DG.Tweening;
using TMPro;
using Debug = UnityEngine.Debug;
using UnityEngine.Rendering;
using DDZ;

namespace DDZ.UI
{
    public partial class GuideUITableTALVARIO : UITableBaseView
    {
        /// <summary>
        /// Static, so the cached effect is shared by every instance of this view.
        /// </summary>
        private static Dictionary<string, GameObject> bbEffectDict = new Dictionary<string, GameObject>();

        void SniperEnd()
        {
            myPlayerHead.sniperAnchorHunter.gameObject.SetActive(false);
            rightPlayerHead.sniperAnchorHunter.gameObject.SetActive(false);
            oppositePlayerHead.sniperAnchorHunter.gameObject.SetActive(false);
            leftPlayerHead.sniperAnchorHunter.gameObject.SetActive(false);
            // The anchor may already be destroyed or never created, so destruction is guarded.
            if (sniperAnchorObj)
            {
                GameObject.Destroy(sniperAnchorObj);
            }
        }
        void ShowFirebiankuangEffect()
        {
            if (bbEffectDict == null)
            {
                bbEffectDict = new Dictionary<string, GameObject>();
            }
            if (bbEffectDict.ContainsKey(FIRE_BIANKUANG_EFFECT))
            {
                if (!bbEffectDict[FIRE_BIANKUANG_EFFECT].activeSelf)
                {
                    bbEffectDict[FIRE_BIANKUANG_EFFECT].SetActiveEx(true);
                    playingEffectCount++;
                }
            }
            else
            {
                //播放起火边框底部特效
                ResourceMgr.Instance.LoadEff<GameObject>(FIRE_BIANKUANG_EFFECT, go =>
                {
                    // If the pool parent or loaded asset is missing, all effects are preloaded
                    // first and this method reruns as the callback.
                    if (effectPoolTrans == null || go == null)
                    {
                        base.StartCoroutine(PreLoadAllEffect(ShowFirebiankuangEffect));
                        return;
                    }
                    _initEff(FIRE_BIANKUANG_EFFECT, go, effectPoolTrans, Vector3.zero);
                    // Expects _initEff to have stored the object under this key.
                    bbEffectDict[FIRE_BIANKUANG_EFFECT].SetActiveEx(true);
                    playingEffectCount++;
                }, false, false, false);
            }
        }

        new public static float flyTime = 0.2f;
    }
}
