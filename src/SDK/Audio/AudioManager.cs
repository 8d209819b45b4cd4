using System;
using System.Collections.Generic;
using com.bribevex.Common;
using UnityEngine;
using Object = UnityEngine.Object;

namespace com.bribevex.SDK.Audio
{
    /// <summary>
    /// Plays the AudioId clips, one AudioSource per clip on a host object made on first use.
    /// </summary>
    public class AudioManager
    {
        public enum AudioSetType
        {
            /// <summary>
            /// Sound effects.
            /// </summary>
            Short,
        }

        private GameObject _host;
        private readonly Dictionary<AudioId, AudioSource> _shortSources = new Dictionary<AudioId, AudioSource>();

        /// <summary>
        /// Plays the clip of audioId unless sound effects are off; a limited one-shot does not
        /// start again while it is still playing.
        /// </summary>
        public void PlayAudio(AudioId audioId, bool isOneShotLimited = false)
        {
            if (!ManagerMediator.GameRecord.System.IsSoundEffectOn)
            {
                return;
            }
            AudioSource source = GetSource(audioId);
            if (source == null || (isOneShotLimited && source.isPlaying))
            {
                return;
            }
            source.Play();
        }

        /// <summary>
        /// Stops every playing sound of the set type, then calls onStopped.
        /// </summary>
        public void StopAudio(AudioSetType setType, Action onStopped)
        {
            foreach (AudioSource source in _shortSources.Values)
            {
                source.Stop();
            }
            if (onStopped != null)
            {
                onStopped();
            }
        }

        private AudioSource GetSource(AudioId audioId)
        {
            AudioSource source;
            if (_shortSources.TryGetValue(audioId, out source))
            {
                return source;
            }
            AudioClip clip = Resources.Load<AudioClip>(PathUtils.CombinePath(PathUtils.AudioResourcePath, audioId.ToString()));
            if (clip == null)
            {
                LogManager.LogError("Can not load audio ", audioId);
                return null;
            }
            if (_host == null)
            {
                _host = new GameObject("AudioManager");
                Object.DontDestroyOnLoad(_host);
            }
            source = _host.AddComponent<AudioSource>();
            source.clip = clip;
            _shortSources[audioId] = source;
            return source;
        }
    }
}
