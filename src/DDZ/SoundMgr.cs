/*
 * Plays and controls game audio through four AudioSource components on one object: background
 * music, overlapping one-shot voices, a single effect clip and a role voice. Clips load
 * asynchronously from asset bundles inside coroutines. Voice and effect clips are cached by bare
 * name in a dictionary that several stop and clear methods empty. Mute flags and volumes persist
 * in PlayerPrefs and are applied in Start before the hall music begins. Play requests are dropped
 * while the game reports it is in the background, and completion callbacks run from one shared
 * timer handle.
 */
using System.Collections;
using System.Collections.Generic;
using DDZ;
using DDZ.UI;
using DDZ.AssetBundles;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class SoundMgr : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake; if several instances wake, the last one to run Awake is the one kept.
        /// </summary>
        public static SoundMgr Instance;
        /// <summary>
        /// Filled from GetComponents in component order. The object must carry at least four
        /// AudioSources, or the indexing in Awake throws.
        /// </summary>
        private AudioSource[] audioSources;

        private AudioSource bgAudioSource;
        private AudioSource voiceSource;
        private AudioSource audioSourceEffect;
        private AudioSource roleSource;

        public string BG_AUDIO_ON = "BgAudioOn";
        public string EFFECT_AUDIO_ON = "EffectAudioOn";
        public string EFFECT_SOUND_VOLUME = "EFFECT_SOUND_VOLUME";
        public string SOUND_VOLUME = "SOUND_VOLUME";

        /// <summary>
        /// Cache keyed by the bare audio name, not by the full path. A name first loaded as wav,
        /// mp3 or through a theme path fills the same entry, and later requests for that name reuse
        /// whichever clip was stored first.
        /// </summary>
        private Dictionary<string, AudioClip> tmpAudioClipDict;

        /// <summary>
        /// Only one pending completion timer is tracked. Voice and role playback both write it, so
        /// a newer callback timer replaces the handle of an older one.
        /// </summary>
        private TimeEvent audioCallBackEvent;
        /// <summary>
        /// Set only after a background clip finishes loading. PlayBGAudio compares against it to
        /// skip reloading the track that is already playing.
        /// </summary>
        private string currentBgmName = "";
        /// <summary>
        /// While true, both OnAudioConfigurationChanged and ChangeBGAudioMuteOrOpen return without
        /// doing anything.
        /// </summary>
        private bool settingMute = false;

        void Awake()
        {
            Instance = this;

            audioSources = GetComponents<AudioSource>();
            // The fixed mapping is index 0 for background, 1 for voice, 2 for effects and 3 for
            // role voice. Reordering the components in the scene changes which source plays what.
            bgAudioSource = audioSources[0];
            voiceSource = audioSources[1];
            audioSourceEffect = audioSources[2];
            roleSource = audioSources[3];
            // Ordinal comparison makes cache lookups case-sensitive, so "Win" and "win" become
            // separate entries.
            tmpAudioClipDict = new Dictionary<string, AudioClip>(System.StringComparer.Ordinal);

            AudioSettings.OnAudioConfigurationChanged += OnAudioConfigurationChanged;
        }

        /// <summary>
        /// Runs when the audio output configuration changes, for example when the output device
        /// switches. Background music is started again afterwards so it keeps playing after the
        /// change.
        /// </summary>
        void OnAudioConfigurationChanged(bool deviceWasChanged)
        {
            if (settingMute)
                return;

            // 设备变化则强制使用安全 buffer
            if (deviceWasChanged)
            {
                var cfg = AudioSettings.GetConfiguration();
                cfg.dspBufferSize = 256;
                AudioSettings.Reset(cfg);
            }

            if (bgAudioSource != null)
            {
                // Play restarts the current background clip from its beginning rather than
                // resuming it.
                bgAudioSource.Play();
            }
        }

        void Start()
        {
            // Mute flags are applied before volumes and before the hall music starts, so a muted
            // player never hears its first frames.
            SetAudioMuteStatus();
            InitSoundVolume();

            // The hall track is loaded as resident; that flag is passed on to the asset bundle
            // manager.
            PlayBGAudio("bgm_hall", true);
            RegisterMsg();
        }

        protected void RegisterMsg()
        {
            // PLAY_VOICE events carry a clip name and are routed to PlayVoice. The handler is
            // registered in Start, so events raised before Start are not received.
            EventCenter.Instance.Register(MSDKEvent.PLAY_VOICE, OnButtonClick);
        }

        protected void UnRegisterMsg()
        {
            EventCenter.Instance.Unregister(MSDKEvent.PLAY_VOICE, OnButtonClick);
        }

        private void OnButtonClick(string audioName)
        {
            PlayVoice(audioName);
        }

        void OnDestroy()
        {
            UnRegisterMsg();
        }

        /// <summary>
        /// 初始化音量
        /// </summary>
        private void InitSoundVolume()
        {
            // Both keys default to 1, which is full volume. The role source shares the effect
            // volume setting.
            bgAudioSource.volume = PlayerPrefs.GetFloat(SOUND_VOLUME, 1);
            voiceSource.volume = PlayerPrefs.GetFloat(EFFECT_SOUND_VOLUME, 1);
            roleSource.volume = PlayerPrefs.GetFloat(EFFECT_SOUND_VOLUME, 1);
        }

        /// <summary>
        /// 更新背景音乐音量
        /// </summary>
        /// <param name="v"></param>
        /// <param name="isTemproary">是否仅更新音量 不保存数据</param>
        public void UpdateSoundVolume(float v, bool isTemproary = false)
        {
            bgAudioSource.volume = v;
            // Temporary updates change only the live source, so the next InitSoundVolume restores
            // the saved value.
            if (!isTemproary)
            {
                PlayerPrefs.SetFloat(SOUND_VOLUME, v);
            }
        }

        /// <summary>
        /// 更新音效音量
        /// </summary>
        /// <param name="v"></param>
        public void UpdateSoundEffVolume(float v)
        {
            // The voice and role sources take the new effect volume, and it is saved at once.
            voiceSource.volume = v;
            roleSource.volume = v;
            PlayerPrefs.SetFloat(EFFECT_SOUND_VOLUME, v);
        }

        public float GetSoundEffVolume()
        {
            return PlayerPrefs.GetFloat(EFFECT_SOUND_VOLUME, 1);
        }

        public float GetSoundVolume()
        {
            return PlayerPrefs.GetFloat(SOUND_VOLUME, 1);
        }

        /// <summary>
        /// 清楚内存
        /// </summary>
        public void ClearRes()
        {
            StartCoroutine(ClearResIE());
        }

        IEnumerator ClearResIE()
        {
            // Polls once per frame and waits until both the voice and effect sources are idle
            // before emptying the cache. The role and background sources are not waited on.
            while (voiceSource.isPlaying || audioSourceEffect.isPlaying)
            {
                yield return 0;
            }

            tmpAudioClipDict.Clear();
        }

        public void ClearResForChaJian()
        {
            StartCoroutine(ClearResIEForChajian());
        }

        IEnumerator ClearResIEForChajian()
        {
            // The background source is stopped before waiting, and all four clips are cleared
            // afterwards.
            bgAudioSource.Stop();
            while (voiceSource.isPlaying || audioSourceEffect.isPlaying)
            {
                yield return 0;
            }

            tmpAudioClipDict.Clear();
            bgAudioSource.clip = null;
            voiceSource.clip = null;
            audioSourceEffect.clip = null;
            roleSource.clip = null;
            // Clearing the name lets the next PlayBGAudio load a track even when it has the same
            // name as the one before.
            currentBgmName = "";
        }

        public void PlayBGAudio(string audioName, bool isResident = false, bool isMp3 = true)
        {
            if (null != Instance)
            {
                // The same name is skipped only once its load has finished. Two calls made before
                // the first load completes both start loads, and the one that finishes last wins.
                if (currentBgmName != audioName)
                {
                    if (isMp3)
                    {
                        StartCoroutine(LoadBGAudio(audioName, isResident));
                    }
                    else
                    {
                        StartCoroutine(LoadBGAudioWav(audioName, isResident));
                    }
                }
            }
        }

        IEnumerator LoadBGAudio(string audioName, bool isResident = false)
        {
            // For "bgm_hall" the path is "Audio/bgm_hall.mp3". The handle is disposed right after
            // the clip is taken from it.
            var load = MonoSingleton<AssetBundleManager>.Instance.LoadAssetAsync("Audio/" + audioName + ".mp3", typeof(AudioClip), isResident);
            yield return load;
            AudioClip audio = load.asset as AudioClip;
            load.Dispose();

            bgAudioSource.clip = audio;
            bgAudioSource.loop = true;
            bgAudioSource.Play();
            currentBgmName = audioName;
        }
        IEnumerator LoadBGAudioWav(string audioName, bool isResident = false)
        {
            // Same flow as LoadBGAudio, except the path ends in ".wav".
            var load = MonoSingleton<AssetBundleManager>.Instance.LoadAssetAsync("Audio/" + audioName + ".wav", typeof(AudioClip), isResident);
            yield return load;
            AudioClip audio = load.asset as AudioClip;
            load.Dispose();

            bgAudioSource.clip = audio;
            bgAudioSource.loop = true;
            bgAudioSource.Play();
            currentBgmName = audioName;
        }

        public void PlayDelayBGAudio(string audioName, float time = 0)
        {
            StartCoroutine(LoadDelayBGAudio(audioName, time));
        }

        /// <summary>
        /// Always loads an mp3 and starts it after a delay of time seconds. It neither checks nor
        /// updates currentBgmName.
        /// </summary>
        IEnumerator LoadDelayBGAudio(string audioName, float time = 0)
        {
            var load = MonoSingleton<AssetBundleManager>.Instance.LoadAssetAsync("Audio/" + audioName + ".mp3", typeof(AudioClip), false);
            yield return load;
            AudioClip audio = load.asset as AudioClip;

            bgAudioSource.clip = audio;
            bgAudioSource.loop = true;
            bgAudioSource.PlayDelayed(time);
            load.Dispose();
        }

        public void PlayVoice(string voice, System.Action action = null)
        {
            // While the game reports it is in the background, the request is dropped and nothing
            // is queued for later.
            if (MonoSingleton<GameMgr>.Instance.IsInBackground())
            {
                return;
            }

            if (string.IsNullOrEmpty(voice))
            {
                return;
            }

            // An older pending callback is cancelled only when the new call brings its own action.
            // A call without an action leaves any existing timer running.
            if (audioCallBackEvent != null && null != action)
            {
                Timer.DestroyTimer(audioCallBackEvent);
                audioCallBackEvent = null;
            }
            StartCoroutine(LoadPlayVoice(voice, action));
        }

        public void PlayWavVoice(string voice, System.Action action = null, bool compatMp3 = false)
        {
            if (MonoSingleton<GameMgr>.Instance.IsInBackground())
            {
                return;
            }

            if (string.IsNullOrEmpty(voice))
            {
                return;
            }

            if (audioCallBackEvent != null && null != action)
            {
                Timer.DestroyTimer(audioCallBackEvent);
                audioCallBackEvent = null;
            }
            StartCoroutine(LoadPlayWavVoice(voice, action, compatMp3));
        }

        /// <summary>
        /// 播放图鉴cardcollect页面的语音
        /// </summary>
        /// <param name="voice"></param>
        public void PlayVoiceForCardCollect(string voice)
        {
            // Plays from the card collect path without any completion callback, and it leaves the
            // shared timer untouched.
            if (MonoSingleton<GameMgr>.Instance.IsInBackground())
            {
                return;
            }

            if (string.IsNullOrEmpty(voice))
            {
                return;
            }

            StartCoroutine(LoadPlayVoiceForCardCollect(voice));
        }


        // 停止播放音频
        public void StopVoice(string voice)
        {
            if (MonoSingleton<GameMgr>.Instance.IsInBackground())
            {
                return;
            }

            if (voice == "")
            {
                return;
            }

            // Prefers "Audio/name.mp3" and uses "Audio/name.wav" when the mp3 asset is not found.
            string volPath = "Audio/" + voice + ".mp3";
            if (!MonoSingleton<ResourceMgr>.Instance.CheckAssetExist(volPath))
            {
                volPath = "Audio/" + voice + ".wav";
            }
            var load = MonoSingleton<AssetBundleManager>.Instance.LoadAssetAsync(volPath, typeof(AudioClip));
            if (load != null)
            {
                var audio = load.asset as AudioClip;
                if (MonoSingleton<GameMgr>.Instance.IsInBackground())
                {
                    return;
                }

                if (voice != null)
                {
                    // Stops whatever the voice source is playing, not only this clip, and drops
                    // the clip's cache entry.
                    voiceSource.Stop();
                    if (tmpAudioClipDict.ContainsKey(voice))
                    {
                        tmpAudioClipDict.Remove(voice);
                    }
                }
                load.Dispose();
            }
        }

        /// <summary>
        /// 暂停所有正在播放的音效
        /// </summary>
        public void StopAllVoice()
        {
            if (MonoSingleton<GameMgr>.Instance.IsInBackground())
            {
                return;
            }

            // Both voice and role sources stop, and the whole clip cache is emptied, including
            // cached effect clips.
            voiceSource.Stop();
            roleSource.Stop();
            tmpAudioClipDict.Clear();
        }

        /// <summary>
        /// 暂停特效
        /// </summary>
        public void StopEffAudio()
        {
            if (MonoSingleton<GameMgr>.Instance.IsInBackground())
            {
                return;
            }

            // Also empties the whole shared cache, so cached voice clips are loaded again on their
            // next use.
            audioSourceEffect.Stop();
            tmpAudioClipDict.Clear();
        }

        /// <summary>
        /// 停止玩家声音 
        /// </summary>
        public void StopRoleVoice()
        {
            if (MonoSingleton<GameMgr>.Instance.IsInBackground())
            {
                return;
            }

            roleSource.Stop();
        }

        public void PlayVoiceWithCallback(string voice, System.Action callback)
        {
            StartCoroutine(PlayVoiceWithCallbackFun(voice, callback));
        }

        /// <summary>
        /// 播放音效，带回调
        /// </summary>
        /// <param name="voice"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        private IEnumerator PlayVoiceWithCallbackFun(string voice, System.Action callback)
        {
            // The callback fires a fixed 0.1 seconds after the request, whether the clip has
            // loaded or finished by then.
            PlayVoice(voice);
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.1f);
            callback?.Invoke();
        }

        public void PlayVoice(AudioClip voice, System.Action action = null)
        {
            if (MonoSingleton<GameMgr>.Instance.IsInBackground())
            {
                return;
            }

            if (voice != null)
            {
                // PlayOneShot lets several voice clips overlap on the same source instead of
                // replacing one another.
                voiceSource.PlayOneShot(voice);
                if (action != null)
                {
                    // The callback is timed from the clip's length, starting when playback is
                    // requested, not from the moment playback actually ends.
                    audioCallBackEvent = Timer.DelayCallBack(voice.length, (obj) =>
                    {
                        OnAudioFinished();
                        action();
                    });
                }
            }
        }

        /// <summary>
        /// 语音播放完成通知
        /// </summary>
        void OnAudioFinished()
        {
            QDebug.Log("音频播放完成");
        }

        /// <summary>
        /// 播放玩家音效
        /// </summary>
        /// <param name="voice"></param>
        /// <param name="action"></param>
        public void PlayRoleVoice(string voice, System.Action action = null, bool compatMp3 = false)
        {
            if (MonoSingleton<GameMgr>.Instance.IsInBackground())
            {
                return;
            }

            if (string.IsNullOrEmpty(voice))
            {
                return;
            }

            if (audioCallBackEvent != null && null != action)
            {
                Timer.DestroyTimer(audioCallBackEvent);
                audioCallBackEvent = null;
            }
            StartCoroutine(LoadRolePlayVoice(voice, action, compatMp3));
        }

        private IEnumerator LoadRolePlayVoice(string audioName, System.Action action, bool compatMp3 = false)
        {
            // The wav path is tried first. With compatMp3 set, the mp3 path is used when the wav
            // asset does not exist. Role clips are not stored in the cache.
            string path = GetWavAudioFullPath(audioName);
            if (compatMp3 && !MonoSingleton<ResourceMgr>.Instance.CheckAssetExist(path))
            {
                path = "Audio/" + audioName + ".mp3";
            }
            var load = MonoSingleton<AssetBundleManager>.Instance.LoadAssetAsync(path, typeof(AudioClip));
            yield return load;

            if (load != null)
            {
                AudioClip audio = load.asset as AudioClip;
                PlayRoleVoice(audio, action);
                load.Dispose();
            }
        }

        public void PlayRoleVoice(AudioClip voice, System.Action action = null)
        {
            if (MonoSingleton<GameMgr>.Instance.IsInBackground())
            {
                return;
            }

            if (voice != null)
            {
                roleSource.clip = null;
                // Assigning the clip and calling Play replaces any role clip that is already
                // playing, unlike the overlapping one-shot voice path.
                roleSource.clip = voice;
                roleSource.Play();
                if (action != null)
                {
                    audioCallBackEvent = Timer.DelayCallBack(voice.length, (obj) =>
                    {
                        OnAudioFinished();
                        action();
                    });
                }
            }
        }

        string GetWavAudioFullPath(string _name)
        {
            // For example, "win" becomes "Audio/win.wav".
            string retName = "Audio/" + _name + ".wav";
            return retName;
        }

        IEnumerator LoadPlayWavVoice(string audioName, System.Action action, bool compatMp3 = false)
        {
            AudioClip audioClip;
            if (!tmpAudioClipDict.TryGetValue(audioName, out audioClip))
            {
                string path = GetWavAudioFullPath(audioName);
                if (compatMp3 && !MonoSingleton<ResourceMgr>.Instance.CheckAssetExist(path))
                {
                    path = "Audio/" + audioName + ".mp3";
                }
                var load = MonoSingleton<AssetBundleManager>.Instance.LoadAssetAsync(path, typeof(AudioClip));
                yield return load;

                if (load != null)
                {
                    audioClip = load.asset as AudioClip;
                    // Checked again after the yield, because another coroutine may have cached
                    // this name while the load was in progress. Calling Add with a duplicate key
                    // would throw, so the clip already cached is used instead.
                    if (!tmpAudioClipDict.TryGetValue(audioName, out AudioClip _temp))
                    {
                        tmpAudioClipDict.Add(audioName, audioClip);
                    }
                    else
                    {
                        audioClip = _temp;
                    }
                    PlayVoice(audioClip, action);
                    load.Dispose();
                }
            }
            else
            {
                PlayVoice(audioClip, action);
            }

        }

        IEnumerator LoadPlayVoice(string audioName, System.Action action)
        {
            AudioClip audioClip;
            if (!tmpAudioClipDict.TryGetValue(audioName, out audioClip))
            {
                // ThemeMgr builds the full path, so the same name can resolve to a different asset
                // depending on the theme in use.
                var load = MonoSingleton<AssetBundleManager>.Instance.LoadAssetAsync(ThemeMgr.Instance.GetAudioFullPathByName(audioName), typeof(AudioClip));
                yield return load;

                if (load != null)
                {
                    audioClip = load.asset as AudioClip;
                    if (!tmpAudioClipDict.TryGetValue(audioName, out AudioClip _temp))
                    {
                        tmpAudioClipDict.Add(audioName, audioClip);
                    }
                    else
                    {
                        audioClip = _temp;
                    }
                    PlayVoice(audioClip, action);
                    load.Dispose();
                }
            }
            else
            {
                PlayVoice(audioClip, action);
            }

        }

        IEnumerator LoadPlayVoiceForCardCollect(string audioName)
        {
            AudioClip audioClip;
            if (!tmpAudioClipDict.TryGetValue(audioName, out audioClip))
            {
                // The path is the theme prefix, then the name, then ".mp3". The clip is cached
                // under the bare name like the other loaders do.
                var load = MonoSingleton<AssetBundleManager>.Instance.LoadAssetAsync(ThemeMgr.Instance.GetAudioPathPrefix(audioName, true) + audioName + ".mp3", typeof(AudioClip));
                yield return load;

                if (load != null)
                {
                    audioClip = load.asset as AudioClip;
                    if (!tmpAudioClipDict.TryGetValue(audioName, out AudioClip _temp))
                    {
                        tmpAudioClipDict.Add(audioName, audioClip);
                    }
                    else
                    {
                        audioClip = _temp;
                    }
                    PlayVoice(audioClip);
                    load.Dispose();
                }
            }
            else
            {
                PlayVoice(audioClip);
            }

        }

        /// <summary>
        /// xx时间内停止背景音乐
        /// </summary>
        /// <param name="time"></param>
        public void MuteBGInTime(float time)
        {
            // If the track is already muted, for example by the player's setting, no timer is
            // started, so that mute is not lifted later.
            if (bgAudioSource.mute)
                return;
            bgAudioSource.mute = true;
            StartCoroutine(MuteBGInTimeIE(time));
        }

        public IEnumerator MuteBGInTimeIE(float time)
        {
            yield return new WaitForSeconds(time);
            // Unmutes unconditionally when the time is up, whatever mute state was set in between.
            bgAudioSource.mute = false;
        }

        //顺序播放
        public void PlayVoiceSequence(string[] voiceNames)
        {
            StartCoroutine(PlayVoiceSequenceIE(voiceNames));
        }

        public IEnumerator PlayVoiceSequenceIE(string[] voiceNames)
        {
            // Each clip waits its own length before the next one loads. With clips of 1.2 s and
            // 0.8 s, the second starts about 1.2 s after the first plus its load time.
            for (int i = 0; i < voiceNames.Length; i++)
            {
                var load = MonoSingleton<AssetBundleManager>.Instance.LoadAssetAsync("Audio/" + voiceNames[i] + ".mp3", typeof(AudioClip));
                yield return load;

                AudioClip audio = load.asset as AudioClip;
                voiceSource.PlayOneShot(audio);
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(audio.length);
                load.Dispose();
            }
        }

        /// <summary>
        /// 播放指定音效
        /// </summary>
        /// <param name="audioEffectPath">词条KEY</param>
        public void PlayAudioEffect(string audioEffectPath, bool isLoop = false)
        {
            StartCoroutine(LoadPlayAudioEffect(audioEffectPath, isLoop));
        }

        IEnumerator LoadPlayAudioEffect(string audioName, bool isLoop = false)
        {
            AudioClip audioClip;
            // A cached clip is played straight away. Otherwise the clip loads, is cached, played
            // and disposed, and yield break skips the final line.
            if (!tmpAudioClipDict.TryGetValue(audioName, out audioClip))
            {
                var load = MonoSingleton<AssetBundleManager>.Instance.LoadAssetAsync("Audio/" + audioName + ".mp3", typeof(AudioClip));
                yield return load;

                audioClip = load.asset as AudioClip;
                if (!tmpAudioClipDict.TryGetValue(audioName, out AudioClip _temp))
                {
                    tmpAudioClipDict.Add(audioName, audioClip);
                }
                else
                {
                    audioClip = _temp;
                }
                PlayAudioEffectInternal(audioClip, isLoop);
                load.Dispose();
                yield break;
            }
            PlayAudioEffectInternal(audioClip, isLoop);
        }

        private void PlayAudioEffectInternal(AudioClip audioEffect, bool isLoop = false)
        {
            if (MonoSingleton<GameMgr>.Instance.IsInBackground())
            {
                return;
            }

            if (audioEffect != null)
            {
                // The effect source holds a single clip, so a new effect replaces the one playing.
                // The loop flag is set each time.
                audioSourceEffect.clip = audioEffect;
                audioSourceEffect.loop = isLoop;
                audioSourceEffect.Play();
            }
        }

        public void MuteAudio()
        {
            // Mutes all four sources for the session only; the saved on and off settings are left
            // unchanged.
            bgAudioSource.mute = true;
            voiceSource.mute = true;
            audioSourceEffect.mute = true;
            roleSource.mute = true;
        }

        public void OpenAudio()
        {
            bgAudioSource.mute = false;
            voiceSource.mute = false;
            audioSourceEffect.mute = false;
            roleSource.mute = false;
        }

        public void MuteRoleAudio()
        {
            roleSource.mute = true;
        }

        public void OpenRoleAudio()
        {
            roleSource.mute = false;
        }

        public AudioSource GetBgAudioSource()
        {
            return bgAudioSource;
        }

        /// <summary>
        /// Holds the background volume that PauseBgm saves and ContinuewBgm restores.
        /// </summary>
        private bool _isPause = false;
        private float _bgmVol = 1.0f;

        public void SetAudioMuteStatus()
        {
            // A missing key reads as 1 (on), so only an explicit stored 0 mutes a source at
            // startup.
            if (PlayerPrefs.GetInt(BG_AUDIO_ON, 1) == 0)
            {
                MuteBgAudio();
            }
            if (PlayerPrefs.GetInt(EFFECT_AUDIO_ON, 1) == 0)
            {
                MuteEffectAudio();
            }
        }

        public bool BgAudioMuted()
        {
            return bgAudioSource.mute;
        }

        public bool EffectAudioMuted()
        {
            // Reports only the effect source, although muting and unmuting effects also changes
            // the voice and role sources.
            return audioSourceEffect.mute;
        }

        public void MuteBgAudio()
        {
            bgAudioSource.mute = true;
            PlayerPrefs.SetInt(BG_AUDIO_ON, 0);
        }

        public void ResetMuteBgAudio()
        {
            // Mutes without saving, so the player's saved setting is kept for ResetOpenBgAudio.
            bgAudioSource.mute = true;
        }

        public bool IsMuteBgAudio()
        {
            return bgAudioSource.mute;
        }
        public void PauseBgm()
        {
            // Repeated pauses are ignored so the saved volume is not overwritten with 0.
            if (_isPause)
                return;
            _isPause = true;
            if (null != bgAudioSource)
            {
                // Pausing sets the volume to zero and saves the old volume; playback itself
                // continues.
                _bgmVol = bgAudioSource.volume;
                bgAudioSource.volume = 0.0f;
            }
        }

        public void ContinuewBgm()
        {
            if (_isPause)
            {
                bgAudioSource.volume = _bgmVol;
                _isPause = false;
                // The name is cleared so PlayBGAudio's same-name check passes and the track is
                // reloaded as an mp3, not resident.
                string bgmName = currentBgmName;
                currentBgmName = "";
                PlayBGAudio(bgmName);
            }
        }

        public void MuteEffectAudio()
        {
            // The effect, voice and role sources are muted together, and the choice is saved as
            // off.
            audioSourceEffect.mute = true;
            voiceSource.mute = true;
            roleSource.mute = true;
            PlayerPrefs.SetInt(EFFECT_AUDIO_ON, 0);
        }

        public void OpenBgAudio()
        {
            bgAudioSource.mute = false;
            PlayerPrefs.SetInt(BG_AUDIO_ON, 1);
        }

        public void ResetOpenBgAudio()
        {
            // The source is unmuted only when the saved setting is on, so a player's own mute
            // survives a temporary mute.
            if (PlayerPrefs.GetInt(BG_AUDIO_ON, 1) == 1)
                bgAudioSource.mute = false;
        }

        public void OpenEffectAudio()
        {
            audioSourceEffect.mute = false;
            voiceSource.mute = false;
            roleSource.mute = false;
            PlayerPrefs.SetInt(EFFECT_AUDIO_ON, 1);
        }

        public void ChangeBGAudioMuteOrOpen(bool state)
        {
            if (settingMute)
                return;

            // Changes only the live mute state; the saved preference is not written.
            bgAudioSource.mute = state;
        }

    }
}
