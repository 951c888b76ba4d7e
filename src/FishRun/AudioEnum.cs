namespace FishRun
{
    /// <summary>
    /// Every sound the game plays. AudioManager loads the clip named like the member from
    /// Resources/Audio, so the names are also the clip file names. BGM_* are background music,
    /// the rest one-shot effects.
    /// </summary>
    public enum AudioEnum
    {
        BGM_GameBGM,
        BGM_DayBGMInBattle,

        CharaterAudio_Dead,
        CharaterAudio_Resurgence,
        CharaterAudio_Speed,

        Common_ClickBtn,
        Common_GameEnd,
        Common_MatchingStart,

        Common_npccheetahbehit,
        Common_npccheetahbekilled,
        Common_npccheetahbite,
        Common_npclionbehit,
        Common_npclionbekilled,
        Common_npclionbite,
        Common_npcwolfbekilled,
        Common_npcwolfbite,

        Common_playeraxeattack,
        Common_playeraxecheetahkill,
        Common_playeraxelionkill,
        Common_playeraxewolfkill,
        Common_playerbitedie,
        Common_playerbitehit,

        Common_systemcheetahcoming,
        Common_systemclock,
        Common_systemlioncoming,
        Common_systemtrapfall,
        Common_systemwin,
        Common_systemwolfcoming,
    }
}
