/*
 * Plays FMOD sound events by logical sound name. InitAudio loads every TextAsset in a bundle as a
 * bank, and also loads a name-to-event map asset that the static Play, Stop, Pause and volume
 * methods use to resolve names. Non-positional sounds use two emitters on one lazily created,
 * scene-persistent "Audio" object. Positional sounds take FmodSound3D emitters from a shared pool,
 * and each one follows a target object. PlayFunc is the common step that turns an EventParam into
 * an event path, an optional parameter and a play call. InitAudio must run first, because both
 * Play methods return silently while the event map is null.
 */
using UnityEngine;
using Fish;
using System;
using System.Collections.Generic;
using FMODUnity;

namespace FmodSound
{
    /// <summary>
    /// InitAudio loads the asset of this type named "EventMap" from the sound bundle.
    /// </summary>
    [CreateAssetMenu(menuName = "Create MapScriptable")]
    public class FmodEventMapScriptable : ScriptableObject
    {
        //BankName列表
        public string[] bankNames;  

        //声音名到事件参数的映射
        public List<SoundEventItem> fmodEventMap;

        /// <summary>
        /// Returns the EventParam of the first item whose soundName equals voiceName exactly, so
        /// with duplicate names the earliest entry wins. An unknown name gives null, which PlayFunc
        /// treats as "do nothing".
        /// </summary>
        public EventParam GetSoundEventParam(string voiceName)
        {
            int index = fmodEventMap.FindIndex(p => p.soundName == voiceName);
            if (index != -1)
            {
                return fmodEventMap[index]._event;
            }
            return null;
        }
    }

    [Serializable]
    public class SoundEventItem
    {
        public string soundName;
        public EventParam _event;
    }

    [Serializable]
    public class EventParam
    {
        /// <summary>
        /// The name is accepted with or without the "event:/" prefix, and PlayFunc adds the prefix
        /// when it is missing.
        /// </summary>
        public string eventName;

        /// <summary>
        /// When this is null or empty, no parameter is set before playing.
        /// </summary>
        public string paramName;

        public float paramValue;

        //为true时只设置事件和参数，不自动播放
        public bool isTransition;
    }

    public class AudioSample : MonoBehaviour
    {
        /// <summary>
        /// This stays null until InitAudio runs, and both Play methods return early while it is
        /// null.
        /// </summary>
        private static FmodEventMapScriptable eventMap;

        //读取所有独立的bank
        private static TextAsset[] textAssetArr;

        /// <summary>
        /// These hold the last values passed to SetMusicVolume and SetEffectVolume, and each newly
        /// started sound gets the matching one; both default to 1.
        /// </summary>
        private static float musicVolume = 1;

        private static float effectVolume = 1;

        //池子
        public static ObjectPool<FmodSound3D> soundPool3D;

        //因为池子的特点是容器内放游戏物体
        private static GameObject moudle;
        /// <summary>
        /// All PlayEffect calls share this scratch field, so it only holds the most recent lookup.
        /// </summary>
        private static EventParam targetEventParam;

        /// <summary>
        /// Both emitters live on the inst object and are assigned in the inst getter.
        /// </summary>
        private FmodSoundStudioEmitter asMusic;

        private FmodSoundStudioEmitter asEffect;

        /// <summary>
        /// 启动的时候初始化AudioSample
        /// </summary>
        /// <param name="soundBundle"></param>
        public static void InitAudio(AssetBundle soundBundle)
        {
            // Reading inst creates the persistent Audio object on first access, so the
            // StudioListener is added to that object.
            if (inst != null)
            {
                inst.gameObject.AddComponent<StudioListener>();
            }
            // Every TextAsset in the bundle is loaded as bank data, and the array is kept so
            // OnApplicationQuit can unload the same banks by asset name.
            textAssetArr = soundBundle.LoadAllAssets<TextAsset>();
            for (int i = 0; i < textAssetArr.Length; i++)
            {
                RuntimeManager.LoadBank(textAssetArr[i]);
            }
            
            eventMap = soundBundle.LoadAsset<FmodEventMapScriptable>("EventMap");

            // This is the pool's template object: the pool clones it 10 times up front and again
            // whenever its queue runs empty.
            moudle = new GameObject();
            moudle.AddComponent<FmodSound3D>();
            //生成池子
            soundPool3D = new ObjectPool<FmodSound3D>(10, moudle);
        }

        /// <summary>
        /// Runs on the inst object and unloads each bank loaded in InitAudio, using the TextAsset's
        /// name.
        /// </summary>
        private void OnApplicationQuit()
        {
            if (textAssetArr != null)
            {
                for (int i = 0; i < textAssetArr.Length; i++)
                {
                    RuntimeManager.UnloadBank(textAssetArr[i].name);

                }
            }
        }

        //*************************************************
        private static void PlayFunc(FmodSoundStudioEmitter _emitter, EventParam _param)
        {
            // A null param, which comes from an unknown sound name, leaves the emitter untouched.
            if (_param == null)
            {
                return;
            }
            // The prefix is added only when "event:/" appears nowhere in the name: "UI/Click"
            // becomes "event:/UI/Click", while "event:/UI/Click" is kept as is.
            _emitter.eventNmae = _param.eventName.Contains("event:/") ? _param.eventName : "event:/" + _param.eventName;
            if (!string.IsNullOrEmpty(_param.paramName))
            {
                _emitter.SetParameter(_param.paramName, _param.paramValue);
            }

            if (!_param.isTransition)
            {
                _emitter.Play();
            }
        }

        /// <summary>
        /// With is3D, a pooled emitter is taken and bound to obj3D. Otherwise the single shared
        /// effect emitter is used, so a new 2D effect replaces the event on that emitter. The
        /// stored effect volume is assigned after PlayFunc.
        /// </summary>
        public static void PlayEffect(string fileName, bool is3D = false, GameObject obj3D = null)
        {
            if (eventMap == null)
            {
                return;
            }

            if (is3D)
            {
                if(soundPool3D == null)
                {
                    // When InitAudio has not built a pool, a fallback pool of 5 is created, using
                    // a fresh GameObject carrying FmodSound3D as its template.
                    soundPool3D = new ObjectPool<FmodSound3D>(5, new GameObject().AddComponent<FmodSound3D>().gameObject);

                }

                targetEventParam = eventMap.GetSoundEventParam(fileName);
                // A pooled emitter is taken only when the name resolves, so unknown names do not
                // consume pool entries.
                if(soundPool3D != null && targetEventParam != null)
                {
                    FmodSound3D sound = soundPool3D.Reuse();
                    sound.AttachObj(obj3D);
                    PlayFunc(sound, targetEventParam);
                    sound.volume = effectVolume;

                }

            }
            else
            {
                PlayFunc(inst.asEffect, eventMap.GetSoundEventParam(fileName));
                inst.asEffect.volume = effectVolume;

            }
        }

        /// <summary>
        /// Follows the same flow as PlayEffect but uses the music emitter and musicVolume. On the
        /// 3D path, the emitter is taken from the pool before the name is looked up.
        /// </summary>
        public static void PlayMusic(string fileName, bool is3D = false, GameObject obj3D = null)
        {
            if (eventMap == null)
            {
                return;
            }

            if (is3D)
            {
                if (soundPool3D == null)
                {
                    soundPool3D = new ObjectPool<FmodSound3D>(5, new GameObject().AddComponent<FmodSound3D>().gameObject);
                }

                if (soundPool3D != null)
                {
                    FmodSound3D sound = soundPool3D.Reuse();
                    sound.AttachObj(obj3D);
                    PlayFunc(sound, eventMap.GetSoundEventParam(fileName));
                    sound.volume = musicVolume;
                }


            }
            else
            {
                PlayFunc(inst.asMusic, eventMap.GetSoundEventParam(fileName));
                inst.asMusic.volume = musicVolume;
            }
        }
                       
        
        /// <summary>
        /// soundPool3D is read without a null check, so InitAudio or a 3D play must have created
        /// it. Stopped pool entries stay in currentUsing, because they leave it only through
        /// ObjectPool.Recycle.
        /// </summary>
        public static void StopEffect()
        {
            inst.asEffect.Stop();
            //关闭池子中的所有声音
            for (int i = 0; i < soundPool3D.currentUsing.Count; i++)
            {
                if (soundPool3D.currentUsing[i] != null)
                {
                    if (soundPool3D.currentUsing[i].EventInstance.isValid())
                    {
                        soundPool3D.currentUsing[i].Stop();
                    }
                }
            }
        }

        public static void StopMusic()
        {
            inst.asMusic.Stop();
        }

        /// <summary>
        /// Does nothing when the music emitter holds no valid event instance.
        /// </summary>
        public static void PauseMusic()
        {
            if (inst.asMusic.EventInstance.isValid())
            {
                inst.asMusic.Pause();

            }

        }

        /// <summary>
        /// Uses the same validity guard as PauseMusic before calling Reuse on the music emitter.
        /// </summary>
        public static void ContinueMusic()
        {
            if(inst.asMusic.EventInstance.isValid())
            {
                inst.asMusic.Reuse();

            }
        }

        /// <summary>
        /// Stores v for later PlayMusic calls. It applies v to the music emitter and to every
        /// in-use pooled emitter with a valid instance, regardless of which Play method started
        /// that emitter.
        /// </summary>
        public static void SetMusicVolume(float v)
        {
            musicVolume = v;
            if (inst.asMusic.EventInstance.isValid())
            {
                inst.asMusic.volume = v;
            }

            if (soundPool3D != null)
            {
                for (int i = 0; i < soundPool3D.currentUsing.Count; i++)
                {
                    if (soundPool3D.currentUsing[i] != null)
                    {
                        if (soundPool3D.currentUsing[i].EventInstance.isValid())
                        {
                            soundPool3D.currentUsing[i].volume = v;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors SetMusicVolume for effectVolume and the effect emitter, and its pooled loop
        /// touches the same pooled emitters.
        /// </summary>
        public static void SetEffectVolume(float v)
        {
            effectVolume = v;
            if (inst.asEffect.EventInstance.isValid())
            {
                inst.asEffect.volume = v;
            }

            if (soundPool3D != null)
            {
                for (int i = 0; i < soundPool3D.currentUsing.Count; i++)
                {
                    if (soundPool3D.currentUsing[i] != null)
                    {
                        if (soundPool3D.currentUsing[i].EventInstance.isValid())
                        {
                            soundPool3D.currentUsing[i].volume = v;
                        }
                    }
                }

            }

            
        }

        //初始化实例
        private static AudioSample _inst;
        /// <summary>
        /// Lazy singleton: the first access builds an "Audio" GameObject that survives scene loads
        /// and carries this component plus two emitters, the first stored as music and the second
        /// as effect. If Unity destroys that object, == null becomes true and the next access
        /// builds a new one.
        /// </summary>
        private static AudioSample inst
        {
            get
            {
                if (_inst == null)
                {
                    GameObject g = new GameObject("Audio");
                    DontDestroyOnLoad(g);
                    _inst = g.AddComponent<AudioSample>();

                    _inst.asMusic= _inst.gameObject.AddComponent<FmodSoundStudioEmitter>();

                    _inst.asEffect = _inst.gameObject.AddComponent<FmodSoundStudioEmitter>();

                }
                return _inst;
            }
        }
    }
}
