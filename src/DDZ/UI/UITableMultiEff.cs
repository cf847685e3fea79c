/*
 * Plays a floating multiplier popup from a pool of instances kept as children of this object.
 * Awake starts a coroutine that loads the animation prefab, stores it and parks one hidden
 * instance. Each SetBrightMultipleAni call takes the first inactive child, or instantiates another
 * from the stored prefab, and fills its text. It then optionally flies the popup to a world
 * position and hides it again at the end of a DOTween sequence, which returns it to the pool.
 */
using System.Collections;
using System.Text;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UITableMultiEff : MonoBehaviour
    {
        private RectTransform bgRectTrans;
        private Text multiTxt;
        private Vector2 bgSize;

        private GameObject aniGO;

        /// <summary>
        /// Resting local position for every instance: each is placed here when created and put back
        /// here when its sequence ends.
        /// </summary>
        private Vector3 initPos=new Vector3(-25, 95, 0);
        StringBuilder ANI_PREFAB = new StringBuilder("EffPref/DDZ_pz_beishu_animation/brightMultipleNode.prefab");
        private GameObject _aniPrefab;

        void Awake()
        {
            StartCoroutine(LoadRes());
        }

        IEnumerator LoadRes()
        {
            yield return null;

            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(ANI_PREFAB.ToString(), typeof(GameObject),
                pref =>
                {
                    // A failed load leaves _aniPrefab null, so later calls cannot create instances
                    // and return early unless an inactive child already exists.
                    if (null==pref)
                    {
                        return;
                    }
                    _aniPrefab = pref as GameObject;
                    GameObject aniGO = GameObject.Instantiate(_aniPrefab,transform);
                    UnityExtension.LocalNormalize(aniGO.transform);
                    aniGO.transform.localPosition = initPos;
                    aniGO.SetActiveEx(false);
                });
           
        }

        public void SetBrightMultipleAni(string _mult,Vector3 flyPos,bool isAdd=false,bool isNeedMove=true)
        {
            Transform root = null;
            // Any inactive direct child counts as a free instance, so this transform should hold
            // nothing but these popups.
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform aniTra = transform.GetChild(i);
                if (!aniTra.gameObject.activeSelf)
                {
                    root = aniTra;
                    break;
                }
            }
            if (root==null)
            {
                if (_aniPrefab!=null)
                {
                    var aniGO = GameObject.Instantiate(_aniPrefab, transform).transform;
                    UnityExtension.LocalNormalize(aniGO);
                    aniGO.transform.localPosition = initPos;
                    aniGO.gameObject.SetActive(false);
                    root = aniGO;
                }
                
            }
            // There is still no instance when the prefab has not finished loading, e.g. for a call
            // in the first frames after Awake; the popup is then skipped.
            if (root==null)
            {
                return;
            }
           
            root.gameObject.SetActive(true);
            Transform brightMultipleTra = root.Find("root/x/brightMultiple");
            Transform textTra = root.Find("root/x/text");
            var brightBgTr = root.Find("root/x");
            var xiaobantao = root.Find("root/x/Image");
            var bigChampionTr = root.Find("root/x/brightMultipleNotMove");
            brightMultipleTra.gameObject.SetActiveEx(isNeedMove);
            xiaobantao.gameObject.SetActiveEx(!isNeedMove);
            bigChampionTr.gameObject.SetActiveEx(!isNeedMove);
           
            if (isNeedMove)
            {
                brightMultipleTra.GetComponent<Text>().text= (isAdd?"+":"x")+_mult+"倍";
                Vector3 scale = Vector3.one;
                int mult=2;
                // TryParse sets mult to 0 on failure, overwriting the 2 above, so a non-numeric
                // value falls into the 8-or-less branch.
                int.TryParse(_mult,out mult);
                
                // Scale grows with the multiplier: 2–4 use 0.7, up to 8 (including 0 and 1) use
                // 0.8, up to 16 use 0.9, and anything higher uses 1.0.
                if (mult >= 2 && mult <= 4)
                {
                    float scalexyz;
                    scale.z=scalexyz = 0.7f;
                    scale.y = scalexyz = scalexyz;
                    scale.x = scalexyz = scalexyz ;
                }
                else if (mult <= 8)
                {
                    float scalexyz;
                    scale.z = scalexyz = 0.8f;
                    scale.y = scalexyz = scalexyz;
                    scale.x = scalexyz = scalexyz ;
                }
                else if (mult <= 16)
                {
                    float scalexyz;
                    scale.z = scalexyz = 0.9f;
                    scale.y = scalexyz = scalexyz;
                    scale.x = scalexyz = scalexyz ;
                }
                else
                {
                    float scalexyz;
                    scale.z = scalexyz = 1.0f;
                    scale.y = scalexyz = scalexyz;
                    scale.x = scalexyz = scalexyz ;
                }
                
               
                // Every branch is then scaled by 0.6, e.g. 6 ends at 0.48 and 32 at 0.6.
                brightMultipleTra.localScale =  scale* 0.6f;
            }
            else
            {
                bigChampionTr.GetComponent<Text>().text = string.Format("  {0}", _mult);
            }
            
           
            // Rebuilding the layout now gives the changed text and its background their new sizes
            // in this frame, instead of at the next layout pass.
            LayoutRebuilder.ForceRebuildLayoutImmediate(brightMultipleTra.GetComponent<RectTransform>());
            LayoutRebuilder.ForceRebuildLayoutImmediate(brightBgTr.GetComponent<RectTransform>());
            // Timeline: hold 0.35 s, fly 0.3 s in world space when moving, hold 1.3 s, then reset
            // the position and hide. That is about 1.95 s when moving and 1.65 s when static. The
            // reset lets the next reuse start from the resting spot.
            Sequence sequence = DOTween.Sequence();
            sequence.AppendInterval(0.35f);
            if (isNeedMove)
            {
                sequence.Append(root.DOMove(flyPos, 0.3f).SetEase(Ease.InOutQuad));
             
            }
            sequence.AppendInterval(1.3f);
            sequence.AppendCallback(() =>
            {
                root.localPosition = initPos;
                root.gameObject.SetActive(false);
            });

          
        }
    }
}
