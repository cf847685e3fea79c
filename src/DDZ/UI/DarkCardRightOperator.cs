/*
 * Right-seat operator: it reads its gender from DarkCardManager's rightGender and animates a dealt
 * card. The card flies from the deal position to its slot while turning one full spin, then
 * becomes visible, and the optional callback runs.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace DDZ.UI
{
    /// <summary>
    /// 右侧操作器
    /// </summary>
    public class DarkCardRightOperator : DarkCardBaseOperator 
    {
        private void Awake()
        {
            // Initialises as soon as the component wakes, before any deal can be started.
            Init(); 
        }

        public override int GetMySex()
        {
            return MonoSingleton<DarkCardManager>.Instance.rightGender;
        }

        /// <summary>
        /// 派发起始
        /// </summary>
        protected override void StartFly(DarkCardBaseCardComponent cardCompnent, Vector3 endPosition, float flyTime, Action callback = null)
        {
            // Puts the shared fly object back to the deal position with no rotation and the flight
            // scale, so every deal starts the same way.
            var flyTrans = flyObj.transform;

            flyTrans.position = sendCardPosition;
            flyTrans.localRotation = Quaternion.identity;
            flyTrans.localScale = flyCardScale;

            // On arrival, leftover tweens are killed and the real card is activated; the callback
            // runs even if the fly transform is gone.
            flyTrans.DOMove(endPosition, flyTime).OnComplete(() =>
            {
                if(flyTrans != null)
                {
                    flyTrans.DOKill();

                    if (cardCompnent != null)
                    {
                        GameObjectEx.SetActiveEx(cardCompnent.gameObject, true);
                        cardCompnent.SetPanelActive(true);
                    }
                }

                if(callback != null)
                {
                    callback();
                }
            });


            // Turns 360 degrees about Z over the same flyTime; FastBeyond360 makes it a full turn
            // instead of no motion.
            flyTrans.GetComponent<RectTransform>().DORotate(new Vector3(0, 0, 360), flyTime, RotateMode.FastBeyond360);
        }
    }
}
