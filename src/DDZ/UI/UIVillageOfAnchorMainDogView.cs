/*
 * Plays the lobby dog's Spine animations: a looping sleep by default, and a chain of shock, then
 * ronghe, then sleep that is timed with DOTween delays.
 */
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
namespace DDZ.UI
{
    /// <summary>
    /// 大厅界面小狗动画
    /// </summary>
    public class UIVillageOfAnchorMainDogView : MonoBehaviour
    {
        private SkeletonGraphic skeleton;
        public void Awake()
        {
            skeleton = gameObject.GetComponent<SkeletonGraphic>();
            StartIdle();
        }


        public void StartIdle()
        {
            skeleton.AnimationState.SetAnimation(0, "sleep", true);
        }

        public void ShowRongheState()
        {
            skeleton.AnimationState.SetAnimation(0, "ronghe", false);
            Sequence seq = DOTween.Sequence();
            seq.AppendInterval(0.5f);
            seq.AppendCallback(delegate {
                StartIdle();
            });
        }

        public void ShowShockState()
        {
            skeleton.AnimationState.SetAnimation(0, "shock", false);
            Sequence seq = DOTween.Sequence();
            // ronghe follows shock after three seconds, and sleep resumes half a second after
            // that, so the whole chain takes 3.5 seconds.
            seq.AppendInterval(3);
            seq.AppendCallback(delegate {
                ShowRongheState();
            });
        }
    }
}
