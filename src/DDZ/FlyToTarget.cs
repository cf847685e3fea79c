/*
 * Flies the object through three chained tween segments. It starts at the local origin at zero
 * scale, grows to full scale while moving to TargetPos1, moves on to TargetPos2, then heads to the
 * world position of Target, with each axis shaped by its own curve. Init supplies the three
 * destinations and starts the run. Outside debug mode the object destroys itself when the sequence
 * ends; in debug mode it replays on enable and is kept.
 */
using UnityEngine;
using DG.Tweening;

namespace DDZ
{
    public class FlyToTarget : DDZMonoBehaviour
    {
        /// <summary>
        /// When true, enabling the object plays the flight, and the object survives the end of the
        /// sequence so it can be previewed again.
        /// </summary>
        public bool debug;
        [Header("第一段动效")]
        [ContextMenuItem("设置为当前位置", "SetAsTransform1")]
        [Space(10)]
        public Vector3 TargetPos1;
        public AnimationCurve CurveX1;
        public AnimationCurve CurveY1;
        public AnimationCurve CurveScale;
        public float Duration1; 
        [Space(10)]
        [Header("第二段动效")]
        [ContextMenuItem("设置为当前位置", "SetAsTransform2")]
        public Vector3 TargetPos2;
        public AnimationCurve CurveX2;
        public AnimationCurve CurveY2;
        public float Duration2;
        [Header("第三段动效")]
        [Space(10)]
        public Transform Target;
        public AnimationCurve CurveX3;
        public AnimationCurve CurveY3;
        public float Duration3;

        private void OnEnable()
        {
            if ( debug )
            {
                Play();
            }
        }

        public void Init( Transform target , Vector3 pos1 , Vector3 pos2 )
        {
            this.Target = target;
            this.TargetPos1 = pos1;
            this.TargetPos2 = pos2;
            Play();
        }

        private void Play()
        {
            // Every run starts from the local origin at zero scale, and segment one scales it up
            // to 1.
            transform.localPosition = Vector3.zero;
            transform.localScale = Vector3.zero;

            // Target.position is read here, so segment three heads to where Target is when Play is
            // called, and Target must already be assigned. Z is never tweened in any segment.
            DOTween.Sequence()
                .Append( transform.DOLocalMoveX( TargetPos1.x , Duration1 ).SetEase( CurveX1 ) )
                .Join( transform.DOLocalMoveY( TargetPos1.y , Duration1 ).SetEase( CurveY1 ) )
                .Join( transform.DOScale(1, Duration1 ).SetEase( CurveScale ) )
                .Append( transform.DOLocalMoveX( TargetPos2.x , Duration2 ).SetEase( CurveX2 ) )
                .Join( transform.DOLocalMoveY( TargetPos2.y , Duration2 ).SetEase( CurveY2 ) )
                .Append( transform.DOMoveX( Target.position.x , Duration3 ).SetEase( CurveX3 ) )
                .Join( transform.DOMoveY( Target.position.y , Duration3 ).SetEase( CurveY3 ) )
                .OnComplete(()=>
                {
                    if ( debug == false )
                    {
                        GameObject.Destroy( this.gameObject );
                    }
                });
                
        }

        /// <summary>
        /// Reached from the context menu on TargetPos1. It copies the current local position, so an
        /// object placed in the editor becomes the segment-one destination.
        /// </summary>
        private void SetAsTransform1()
        {
            TargetPos1 = transform.localPosition;
        }
        
        private void SetAsTransform2()
        {
            TargetPos2 = transform.localPosition;
        }

        [ContextMenu("预览")]
        private void Preview()
        {
            Play();
        }
    }
}
