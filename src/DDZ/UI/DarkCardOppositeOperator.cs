/*
 * Plays the opposite seat's card flights. The shared fly card spins one full turn while it moves
 * to the target, then reveals that card and runs the optional callback.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace DDZ.UI
{
    public class DarkCardOppositeOperator : DarkCardBaseOperator
    {
        private void Awake()
        {
            Init();
        }

        public override int GetMySex()
        {
            return MonoSingleton<DarkCardManager>.Instance.oppositeGender;
        }

        /// <summary>
        /// Unlike the local seat, this version does not scale the fly card during the move. It
        /// always runs the callback once the move completes.
        /// </summary>
        protected override void StartFly(DarkCardBaseCardComponent cardCompnent, Vector3 endPosition, float flyTime,
            Action callback = null)
        {
            
            var flyTrans = flyObj.transform;
            //初始化出牌过程
            flyTrans.position = sendCardPosition;
            flyTrans.localRotation = Quaternion.identity;
            flyTrans.localScale = flyCardScale;
            //弃牌动画
            flyTrans.DOMove(endPosition, flyTime).OnComplete(() =>
            {
                if (flyTrans != null)
                {
                    //结束动画
                    flyTrans.DOKill();
                    //开始手牌节点的动效
                    if (cardCompnent != null)
                    {
                        cardCompnent.gameObject.SetActiveEx(true);
                        cardCompnent.SetPanelActive(true);
                    }
                }

                if (callback != null)
                {
                    callback();
                }
            });
            flyTrans.GetComponent<RectTransform>().DORotate(new Vector3(0, 0, 360), flyTime, RotateMode.FastBeyond360);
        }
    }
}
