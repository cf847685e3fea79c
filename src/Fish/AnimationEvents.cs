/*
 * Handlers called by animation events on boss and effect objects. Most turn the event into an
 * EventCenter broadcast: a sound effect name, a screen shake with two numbers, or a boss event
 * carrying this object. A few act directly instead, by changing the Animator speed, destroying
 * this object, nudging Root3D, playing states on the Camera_PerspectiveEffect Animator, or
 * spawning effects that remove themselves after a delay. Sound calls that pass true and this
 * gameObject use the longer AUDIO_PLAY_EFFECT form; the rest pass only the clip name.
 */
using System;
using UnityEngine;

namespace Fish
{
    public class AnimationEvents : MonoBehaviour
    {
        /// <summary>
        /// Scales the Animator's playback speed. For example, 0.2 plays at a fifth of normal speed
        /// and 1 restores it. Does nothing without an Animator.
        /// </summary>
        public void PlayBulletTimeEffect(float speed)
        {
            Animator animator = gameObject.GetComponent<Animator>();

            if (animator == null)
                return;
            animator.speed = speed;
        }

        /// <summary>
        /// Sends the Animator along with the string so a listener can change its speed. Nothing is
        /// sent when there is no Animator.
        /// </summary>
        public void PlayBulletTimeEffectEvent(string str)
        {
            Animator animator = gameObject.GetComponent<Animator>();
            if (animator == null)
                return;
            EventCenter.Trigger("EVT_BOSS_BULLET_TIME", str, animator);
        }

        public void PlayBossEvent(string str)
        {
            EventCenter.Trigger("EVT_BOSS_EVENT", str, gameObject);
        }
        public void DestroySelf()
        {
            Destroy(gameObject);
        }

        /// <summary>
        /// Sends the clip's name, not the clip itself.
        /// </summary>
        public void playAudioEffect(AudioClip clip)
        {
            EventCenter.Trigger("AUDIO_PLAY_EFFECT", clip.name, true, gameObject);
        }

        public void playAudioEffectStr(string str)
        {
            EventCenter.Trigger("AUDIO_PLAY_EFFECT", str);
        }
        public void Boss_1506_Move()
        {
            EventCenter.Trigger("AUDIO_PLAY_EFFECT", "boss_1506_move_1", true, gameObject);
            EventCenter.Trigger("EVT_SHAKE_SCREEN", 0.6f, 0.03f);
        }

        public void Boss_1508_Scream()
        {
            EventCenter.Trigger("AUDIO_PLAY_EFFECT", "boss_1508_scream_1", true, gameObject);
        }

        public void Boss_1508_Shout()
        {
            EventCenter.Trigger("AUDIO_PLAY_EFFECT", "boss_1508_shout", true, gameObject);
        }

        public void Boss_1504_Move()
        {
            EventCenter.Trigger("AUDIO_PLAY_EFFECT", "boss_1504_move", true, gameObject);
        }

        public void Boss_1505_Scream()
        {
            // Integer Random.Range excludes the upper bound, so this is 1 or 2 and the scream
            // plays on roughly half the calls.
            var randomType = UnityEngine.Random.Range(1, 3);
            if (randomType < 2)
                EventCenter.Trigger("AUDIO_PLAY_EFFECT", "boss_1505_scream", true, gameObject);
        }

        public void Boss_1403_fire()
        {

        }

        public void Boss_1403_start()
        {

        }

        public void Boss_1510_shout()
        {
            EventCenter.Trigger("AUDIO_PLAY_EFFECT", "boss_1508_scream_1");
            EventCenter.Trigger("EVT_SHAKE_SCREEN", 2, 0.05f);

            var effectRoot = GameObject.FindGameObjectWithTag("EffectRoot");
            if (effectRoot == null)
                return;
            // The effect is spawned under the EffectRoot-tagged object, centred on it and removed
            // after 4 seconds. If the root or the prefab is missing, the sound and shake still
            // happen but no effect appears.
            GameObject effect = Asset.LoadPrefab(effectRoot.transform, "effect", "effect_longhou_y", true);
            if (effect == null)
                return;
            effect.transform.localPosition = Vector2.zero;
            Destroy(effect, 4f);
        }

        public void Boss_1506_Shake1(int index)
        {
            var moveValue = 0.05f;
            Vector2 pos;
            // Index 1 nudges up, 2 right and 3 down by 0.05; any other value gives a zero move.
            switch (index)
            {
                case 1:
                    pos = new Vector2(0, moveValue);
                    break;
                case 2:
                    pos = new Vector2(moveValue, 0);
                    break;
                case 3:
                    pos = new Vector2(0, -moveValue);
                    break;
                default:
                    pos = Vector2.zero;
                    break;
            }

            // Moves Root3D by the offset over 0.06 s and then back by the same amount, so it ends
            // where it started.
            GameObjectExtension.RunAction(GameObject.Find("Root3D"),
                GAction.Sequence(GAction.MoveBy(0.06f, pos, false).Ease(EaseType.ExpoOut),
                    GAction.MoveBy(0.06f, -pos, false).Ease(EaseType.ExpoOut)));
        }

        public void Boss_1506_Shake2()
        {
            EventCenter.Trigger("EVT_SHAKE_SCREEN", 1, 0.1f);
        }

        public void Boss_1512_ScatterCoins()
        {
            EventCenter.Trigger("AUDIO_PLAY_EFFECT", "boss_1512_scatter_coins");
        }

        public void Boss_1525_Rotate()
        {
            EventCenter.Trigger("EVT_BOSS_YEAR_CATTLE_ROTATE");
        }

        public void Boss_1525_Run()
        {
            EventCenter.Trigger("EVT_BOSS_YEAR_CATTLE_RUN", 1);
        }

        public void Boss_1525_Move()
        {
            EventCenter.Trigger("AUDIO_PLAY_EFFECT", "boss_1506_move_1", true, gameObject);
            EventCenter.Trigger("EVT_SHAKE_SCREEN", 0.6f, 0.03f);
        }
        public void Boss_1532_XiuXian()
        {
            EventCenter.Trigger("AUDIO_PLAY_EFFECT", "boss_1532_xiuxian");
            // The state plays only if this object exists and carries both a Camera and an
            // Animator; otherwise the method returns quietly after the sound.
            GameObject go = GameObject.Find("Camera_PerspectiveEffect");
            if (go != null)
            {
                Camera camera = go.GetComponent<Camera>();
                if (camera == null)
                    return;
                Animator animator = camera.GetComponent<Animator>();
                if (animator == null)
                    return;
                animator.Play("1532_xiuxian");
            }
        }

        public void PerspectiveCameraEffect(string str)
        {
            // Plays the named state on the perspective effect camera, and returns quietly if the
            // object, Camera or Animator is missing.
            GameObject go = GameObject.Find("Camera_PerspectiveEffect");
            if(go != null)
            {
                Camera camera = go.GetComponent<Camera>();
                if (camera == null)
                    return;
                Animator animator = camera.GetComponent<Animator>();
                if (animator == null)
                    return;
                animator.Play(str);
            }    
        }

        public void Boss_1532_XiuXian2()
        {
            // The loaded effect is destroyed after 5 seconds.
            GameObject go = UIPopup.Load("effect", "moyuan_scene_effect_ston", true);
            Destroy(go, 5);
        }
    }
}
