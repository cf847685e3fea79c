/*
 * Pooled positional emitter that follows an attached object each frame and signals for its own
 * recycling once it is no longer attached or playing. AudioSample takes it from ObjectPool, calls
 * AttachObj and then plays it, while the pool's OnRecycle and OnReuse calls deactivate and
 * reactivate its GameObject.
 */
using UnityEngine;
using FMODUnity;
using Fish;
namespace FmodSound
{
    /// <summary>
    /// 池子的对象
    /// </summary>
    public class FmodSound3D : FmodSoundStudioEmitter, IRecycleable
    {   
        Vector3 offsetPos = new Vector3(0, 0, 0);
        Vector3 mulOffset = new Vector3(-1f, -1f, 1f);

        private GameObject attachObj;

        bool active = false;

        /// <summary>
        /// 回收时
        /// </summary>
        public void OnRecycle()
        {
            this.gameObject.SetActive(false);
            Stop();
        }

        /// <summary>
        /// 使用时
        /// </summary>
        public void OnReuse()
        {
            if (isQuitting)
                return;
           
            if (gameObject != null)
            {
                this.gameObject.SetActive(true);
            }
        }

        public void AttachObj(GameObject obj)
        {
            if(obj != null)
            {
                attachObj = obj;
                active = true;
                // Only the target's z is stored, so in Update x and y follow the target while z
                // becomes 0: a target at (3, 2, 7) gives localPosition (3, 2, 0). A null obj
                // leaves the previous target and flag unchanged.
                offsetPos = new Vector3(0, 0, attachObj.transform.position.z *1F);

            }

        }

        private void Update()
        {
            //对象活跃且播放
            if(attachObj != null && attachObj.activeInHierarchy && active)
            {
                transform.localPosition = (attachObj.transform.position - offsetPos);
            }
            else
            {
                active = false;
                //播放已结束的话
                if(!IsPlaying())
                {
                    // This fires every frame while the sound is stopped and detached, until a
                    // listener recycles it; OnRecycle then deactivates the object, which stops
                    // Update.
                    EventCenter.Trigger("AUDIO_RECYCLE_SOUND_3D", gameObject);
                }
               
            }

            // A sound that ends while still attached clears active here, so the next frame takes
            // the recycle branch.
            if(!IsPlaying())
                active = false;
        }


    }
}
