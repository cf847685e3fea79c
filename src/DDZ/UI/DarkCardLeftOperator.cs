/*
 * Animates a card flying to the left seat. A shared fly object is reset to the deal position, then
 * moved and spun over the same duration. When the move ends, the target card is shown and the
 * caller's callback runs.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DarkCardLeftOperator : DarkCardBaseOperator
    {
        private void Awake()
        {
            Init();
        }
        public override int GetMySex()
        {
            return MonoSingleton<DarkCardManager>.Instance.leftGender;
        }


        protected override void StartFly(DarkCardBaseCardComponent cardCompnent, Vector3 endPosition, float flyTime, System.Action callback = null)
        {
            Transform flyTrans = flyObj.transform;

            // Reset before tweening so each flight starts from the deal position, with no rotation
            // or scale left over from an earlier flight.
            flyTrans.position = sendCardPosition;
            flyTrans.localRotation = Quaternion.identity;
            flyTrans.localScale = flyCardScale;

            // On completion, tweens on the transform are killed. The card is shown only if it
            // still exists, and the callback runs even when the fly object or card is gone.
            flyTrans.DOMove(endPosition, flyTime).OnComplete(() =>
            {
                if (flyTrans != null)
                {
                    flyTrans.DOKill();
                    if (cardCompnent != null)
                    {
                        cardCompnent.gameObject.SetActiveEx(true);
                        cardCompnent.SetPanelActive(true);
                    }
                }
                callback?.Invoke();
            });

            // FastBeyond360 turns the 0-to-360 z rotation into a full spin instead of no movement,
            // and it shares flyTime so it ends with the move.
            flyTrans.GetComponent<RectTransform>().DORotate(new Vector3(0, 0, 360), flyTime, RotateMode.FastBeyond360);
        }
    }

}
