/*
 * Drives the lobby chicken's Spine animations and its coin popups. Awake caches the coin node, its
 * starting position and the skeleton's animation list, then starts an idle loop. ShowCollectState
 * interrupts that loop by moving chickenState away from idle and restarts it three seconds later.
 * ShowCoin and FlyCoin run their own DOTween effects, on the coin label and on a spawned fly
 * prefab.
 */
using System.Collections;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
namespace DDZ.UI
{
    /// <summary>
    /// 大厅界面公鸡动画
    /// </summary>
    public class UIVillageOfAnchorMainChickenView : MonoBehaviour
    {
        private Transform coinNode;
        private Text coinText;
        /// <summary>
        /// One WaitForSeconds instance is reused by every idle iteration, so each pass of the loop
        /// pauses two seconds.
        /// </summary>
        WaitForSeconds wait = new WaitForSeconds(2f);
        public VillageOfAnchorMgr.ChickenState chickenState = VillageOfAnchorMgr.ChickenState.idle;
        private int RANDOM_RANGE = 80;
        private SkeletonGraphic skeleton;
        private Spine.Animation[] anis;
        private Vector3 initPos;
        public void Awake()
        {
            coinNode = transform.Find("flyCoinNode");
            coinText = coinNode.Find("Image/Text").GetComponent<Text>();
            // Saved once so that ShowCoin can reset the label before each rise instead of stacking
            // offsets left by earlier tweens.
            initPos = coinNode.localPosition;
            skeleton = gameObject.GetComponent<SkeletonGraphic>();
            anis = skeleton.SkeletonData.Animations.Items;
            StartCoroutine(StartIdle());
        }

        public IEnumerator StartIdle()
        {
            // The condition is checked only after each two-second wait, so a state change ends the
            // loop on its next pass rather than at once.
            while (chickenState == VillageOfAnchorMgr.ChickenState.idle)
            {
                // The integer overload of Range excludes the upper bound, so one of the first
                // three animations (index 0 to 2) is picked.
                int i = UnityEngine.Random.Range(0, 3);
                skeleton.AnimationState.SetAnimation(0, anis[i], false);
                yield return wait;
            }
        }

        public void ShowCollectState(int state)
        {
            skeleton.AnimationState.SetAnimation(0, anis[state], false);
            // The same int serves as the animation index and as the ChickenState value.
            chickenState = (VillageOfAnchorMgr.ChickenState)state;
            Sequence seq = DOTween.Sequence();
            seq.AppendInterval(3);
            // After three seconds the state returns to idle and a new idle coroutine is started.
            seq.AppendCallback(delegate {
                chickenState = VillageOfAnchorMgr.ChickenState.idle;
                StartCoroutine(StartIdle());
            });
        }
        /// <summary>
        /// 显示领取的钻石数量
        /// </summary>
        /// <param name="coin"></param>
        /// <param name="scale"></param>
        public void ShowCoin(int coin, Vector3 scale)
        {
            // Stops any running tween on the label's transform without completing it, so a
            // repeated call restarts the popup from its base position.
            coinNode.DOKill(false);
            coinText.text = string.Format("+{0}",coin);
            coinNode.localScale = scale;
            //加大生成x坐标位置
            coinNode.localPosition = scale.x < 0 ? initPos + new Vector3(80,0,0) :  initPos;
            coinNode.GetComponent<CanvasGroup>().alpha = 0;
            Sequence seq = DOTween.Sequence();
            seq.AppendInterval(1);
            seq.Append(coinNode.GetComponent<CanvasGroup>().DOFade(1, 0.3f));
            // The target is computed when the sequence is built, from the position just set, so
            // the label rises 80 units; for example, a mirrored label starting at initPos +
            // (80,0,0) ends at initPos + (80,80,0).
            seq.Append(coinNode.DOLocalMove(coinNode.localPosition + new Vector3(0,80,0), 1.5f));
            seq.Append(coinNode.GetComponent<CanvasGroup>().DOFade(0, 0.3f));
        }

        public void FlyCoin()
        {
            var tran = UnityEngine.GameObject.Instantiate(Singleton<VillageOfAnchorMgr>.Instance._fxFlyPrefab, transform).transform;
            Vector3 init = new Vector3(0,85,0);
            tran.localPosition = init;
            tran.DOMove(Singleton<VillageOfAnchorMgr>.Instance._FlyPrefabEndPos, 0.8f);
            tran.gameObject.AddComponent<DestroyByTime>().destroyTime = 0.8f;
        }
    }
}
