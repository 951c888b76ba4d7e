using UnityEngine;

namespace FishRun
{
    /// <summary>
    /// The player's settings: music, sound effects and graphics quality. They are kept in
    /// PlayerPrefs, so they survive a restart; every read goes to PlayerPrefs, so there is no
    /// stale copy. All three are on by default. AudioManager reads the two sound switches each
    /// time it decides what to play.
    /// </summary>
    public class GameSetting : Singleton<GameSetting>
    {
        public const string BGOpenKey = "GameSetting.BGOpen";
        public const string EffectOpenKey = "GameSetting.EffectOpen";
        public const string GameQualityKey = "GameSetting.GameQuality";

        private GameSetting()
        {
        }

        /// <summary>Background music on.</summary>
        public bool BGOpen
        {
            get { return Read(BGOpenKey); }
        }

        /// <summary>Sound effects on.</summary>
        public bool EffectOpen
        {
            get { return Read(EffectOpenKey); }
        }

        /// <summary>True is the normal quality (fog and shadows), false the fast one.</summary>
        public bool GameQuality
        {
            get { return Read(GameQualityKey); }
        }

        public void SetBGOpen(bool open)
        {
            Write(BGOpenKey, open);
        }

        public void SetEffectOpen(bool open)
        {
            Write(EffectOpenKey, open);
        }

        public void SetGameQuality(bool normal)
        {
            Write(GameQualityKey, normal);
        }

        private static bool Read(string key)
        {
            return PlayerPrefs.GetInt(key, 1) != 0;
        }

        private static void Write(string key, bool value)
        {
            PlayerPrefs.SetInt(key, value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }
}
