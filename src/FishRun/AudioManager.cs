using System.Collections.Generic;
using UnityEngine;

namespace FishRun
{
    /// <summary>
    /// Chooses the game's music and sound effects. Clips come from Resources/Audio/&lt;AudioEnum
    /// name&gt;. The engine's audio output is not modelled: this class keeps what would be heard,
    /// i.e. the background clip, whether it is sounding, and the effects started, and it honours
    /// GameSetting's music and effect switches at the moment of each decision. It survives scene
    /// changes, so the music carries on from one scene to the next.
    /// </summary>
    public class AudioManager : MonoSingleton<AudioManager>
    {
        public const string AUDIO_PATH = "Audio/";

        private readonly Dictionary<AudioEnum, AudioClip> _clips = new Dictionary<AudioEnum, AudioClip>();

        private AudioClip _bgClip;
        private bool _musicPaused;

        /// <summary>The background music last asked for, or null before any.</summary>
        public AudioEnum? CurrentBg { get; private set; }

        /// <summary>
        /// The background music is sounding now: one was chosen, the game has not paused it and
        /// the player's music switch is on. Switching music back on resumes the chosen clip.
        /// </summary>
        public bool IsBgPlaying
        {
            get { return _bgClip != null && !_musicPaused && Singleton<GameSetting>.Instance.BGOpen; }
        }

        /// <summary>Effects started since this manager was created.</summary>
        public int EffectsPlayed { get; private set; }

        private void Awake()
        {
            DontDestroyOnLoad(gameObject);
        }

        /// <summary>
        /// Makes id the background music and starts it (unpausing it). Asking for the music that is
        /// already chosen does not restart it. With the music switch off, the clip is still chosen
        /// and starts when the switch is turned on.
        /// </summary>
        public void PlayBg(AudioEnum id)
        {
            _musicPaused = false;
            if (CurrentBg.HasValue && CurrentBg.Value == id && _bgClip != null)
            {
                return;
            }
            CurrentBg = id;
            _bgClip = GetClip(id);
        }

        /// <summary>
        /// Pauses (true) or resumes (false) the background music; the chosen clip is kept.
        /// </summary>
        public void PauseMusic(bool pause)
        {
            _musicPaused = pause;
        }

        /// <summary>
        /// Starts a sound effect, unless the effect switch is off. No sound is made, so isPlayerSound,
        /// onlyOnce and volume change nothing.
        /// </summary>
        public void PlayEffect(AudioEnum id, bool isPlayerSound = false, bool onlyOnce = false, float volume = 1f)
        {
            if (!Singleton<GameSetting>.Instance.EffectOpen)
            {
                return;
            }
            if (GetClip(id) == null)
            {
                return;
            }
            EffectsPlayed++;
        }

        private AudioClip GetClip(AudioEnum id)
        {
            AudioClip clip;
            if (!_clips.TryGetValue(id, out clip) || clip == null)
            {
                clip = ResourcesMgr.Load<AudioClip>(AUDIO_PATH + id);
                if (clip == null)
                {
                    Debug.LogWarningFormat("Audio clip {0}{1} is missing", AUDIO_PATH, id);
                }
                _clips[id] = clip;
            }
            return clip;
        }
    }
}
