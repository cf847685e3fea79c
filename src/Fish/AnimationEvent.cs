/*
 * Relays Animator animation events to EventCenter under fixed or configurable event names, and can
 * start an Animator state by name. playAnimator stores an event name derived from the state it
 * plays, and onAnimationPlayOver later broadcasts that name. The two are therefore called in that
 * order on the same component.
 */
using UnityEngine;

namespace Fish
{
    public class AnimationEvent : MonoBehaviour
    {
        string flipToFace = "lucky_card_normalreward";
        string flipToBack = "lucky_card_normalreward01";
        string fuReward = "lucky_card_fureward";
        private Animator cardAnimator;
        private string animationOverName = "";
        public string customAnimationOverName = "customAnimationOverName";
        public int cardIndex = 0;
        void Start()
        {
            // The Animator is also fetched lazily in playAnimator, which may run before Start.
            if (cardAnimator == null)
            {
                cardAnimator = GetComponent<Animator>();
            }
        }

        /// <summary>
        /// 播放Animation上的动画
        /// </summary>
        /// <param name="name">Animation中动画的名字</param>
        public void playAnimator(string name)
        {
            if (cardAnimator == null)
            {
                cardAnimator = GetComponent<Animator>();
            }
            if (cardAnimator)
            {
                cardAnimator.Play(name);
            }
            // This is set even when no Animator was found. For example, playAnimator("open") makes
            // the next onAnimationPlayOver fire "open_play_over".
            animationOverName = name + "_play_over";
        }

        /// <summary>
        /// 播放动画结束后会触发的方法
        /// </summary>
        public void onAnimationPlayOver()
        {
            EventCenter.Trigger(animationOverName);
        }

        public void playOverStateOne()
        {
            EventCenter.Trigger("animation_play_stateone_over");
        }
        public void playOverStateTwo()
        {
            EventCenter.Trigger("animation_play_stateTwo_over");
        }
        public void playOverStateThree()
        {
            EventCenter.Trigger("animation_play_stateThree_over");
        }

        public void flipToFaceOver()
        {
            EventCenter.Trigger("lucky_card_flip_to_face");
        }

        public void flipToBackOver()
        {
            // Passes this card's cardIndex along with the event.
            EventCenter.Trigger("lucky_card_flip_to_back", cardIndex);
        }

        public void CustomAnimationOver()
        {
            EventCenter.Trigger(customAnimationOverName);
        }

        /// <summary>
        /// Fires the same event name as CustomAnimationOver, but with the animation event's string
        /// parameter attached.
        /// </summary>
        public void CustomAnimationEvent(string param)
        {
            EventCenter.Trigger(customAnimationOverName, param);
        }


    }
}
