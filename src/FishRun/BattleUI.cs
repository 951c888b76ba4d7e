/*
 * Drives the in-battle HUD: a ranked score list, the local player's own score row, a mm:ss
 * countdown, a mana bar fed from the local player's score, axe and speed cooldown fills, buff
 * icons, a red damage flash and rising damage numbers. InitUI must run first, because it looks up
 * every child widget by name and reads the player struct that UpdateScore later uses as the mana
 * maximum. Score rows, buff icons and damage numbers are created on demand through
 * UIManager.Create and kept in dictionaries or lists until Clear destroys them. Damage numbers are
 * pooled: HUDUp moves each finished one from curText into recycleText, and GetPlayerDanmageHUD
 * picks it up from there again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Framework.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace FishRun
{
    public class BattleUI : UIBase
    {
        public const string RESOURCE_NAME = "BattleUI";

        //玩家列表
        private Dictionary<int, PlayerScoreItem> dic = new Dictionary<int, PlayerScoreItem>();
        /// <summary>
        /// One icon per buff type. An expired buff is only hidden, so its entry stays here and
        /// AddBuff reuses it.
        /// </summary>
        private Dictionary<BuffType, BuffUIItem> buffDict = new Dictionary<BuffType, BuffUIItem>();

        private GameObject scoreList;
        private GameObject deadObj;
        private Text gameCountDown;

        private Text scoreText;

        private Text mass;

        private JoyStickHandler JoyStickHandler;

        private Image bloodShake;
        private Coroutine shakeHandle;

        private ParticleSystem[] speedEffects;
        private ParticleSystem[] axeEffects;

        /// <summary>
        /// Last value given to SetGameCountDown, in seconds. It is -1 until the first call, so
        /// GetRoundTime called before that returns "00:-01".
        /// </summary>
        private int _timeBackUp = -1;

        private Image SpeedFilled;
        private Image m_SpeedFilledBg;

        private Image AxeFilled;
        private Image m_AxeFilledBg;
        private Transform m_SelfScoreRoot;
        private PlayerScoreItem m_SelfPlayerScoreItem;

        private Text GameSeason;
        private Text PlayerCount;
        private Text PlayerScore;

        private Image ManaSilder;
        private Text manaText;

        /// <summary>
        /// recycleText holds hidden damage numbers ready for reuse. curText holds the ones still
        /// fading, oldest first, and ResetHUD stacks them by their index.
        /// </summary>
        private List<PlayerDamageHUD> recycleText = new List<PlayerDamageHUD>();
        private List<PlayerDamageHUD> curText = new List<PlayerDamageHUD>();
        private GameObject buffRoot;

        private Text SpeedMana;

        /// <summary>
        /// Read once in InitUI; its maxEnergy is the denominator of the mana bar that UpdateScore
        /// sets.
        /// </summary>
        private DPlayerStruct playerStruct;

        private Transform playerDamageRoot;

        public override void InitUI()
        {
            scoreList = GetObj("ScoreList");
            deadObj = GetObj("DeadLayer");
            JoyStickHandler = GetCom<JoyStickHandler>("Joystick");

            gameCountDown = GetCom<Text>("CountDown");

            scoreText = GetCom<Text>("ScoreLabel");

            mass = GetCom<Text>("Mass");

            bloodShake = GetCom<Image>("BloodShake");

            SpeedFilled = GetCom<Image>("SpeedFilled");

            AxeFilled = GetCom<Image>("AxeBtn");
            axeEffects = GetObj("AxeEffect").GetComponentsInChildren<ParticleSystem>();
            m_SelfScoreRoot = GetCom<Transform>("SelfScoreRoot");
            m_SpeedFilledBg = GetCom<Image>("SpeedFilledBg");
            m_AxeFilledBg = GetCom<Image>("AxeFilledBg");
            GameSeason = GetCom<Text>("Season");
            PlayerCount = GetCom<Text>("PlayerCount");
            PlayerScore = GetCom<Text>("Score");
            ManaSilder = GetCom<Image>("MamaSilder");
            manaText = GetCom<Text>("ManaText");
            buffRoot = GetObj("Buff");

            SpeedMana = GetCom<Text>("SpeedMana");

            playerDamageRoot = GetCom<Transform>("PlayerDamageRoot");

            // The countdown stays hidden until SetGameCountDown first writes a time.
            if (gameCountDown)
            {
                gameCountDown.gameObject.SetActive(false);
                gameCountDown.color = Color.white;
            }

            if (bloodShake)
                bloodShake.gameObject.SetActive(false);

            // With false this call changes nothing; only true stops a running blood flash.
            ShowDead(false);

            // Both cooldown overlays start hidden; AxeCD shows its overlay again once a ratio
            // arrives.
            m_SpeedFilledBg.gameObject.SetActive(false);
            m_AxeFilledBg.gameObject.SetActive(false);
            // Scale one makes the joystick visible. NewbieShowBtn(false) hides it by scaling it to
            // zero while leaving it active.
            NewbieShowBtn(true);

            CreateSelfPlayerScoreItem();

            ChangeAxeColor(false);

            // param0 of global config 702 is read as an integer. A value of 0 hides the whole axe
            // button group, and any other value leaves it as the prefab has it.
            var inAll = Convert.ToInt32(AppFacade.DManager.DDataTableManager.GetGameGlobalConfig(702).param0);
            if (inAll == 0)
            {
                AxeFilled.transform.parent.gameObject.SetActive(false);
            }

            // Player struct "1" supplies the mana maximum that UpdateScore divides by.
            playerStruct = AppFacade.DManager.DDataTableManager.GetPlayerStructByID("1");
        }

        /// <summary>
        /// Toggles the axe button's parent, the same group that InitUI may hide from global config.
        /// </summary>
        public void ShowAxe(bool isShow)
        {
            AxeFilled.transform.parent.gameObject.SetActive(isShow);
        }

        /// <summary>
        /// Destroys every ranked score row and every buff icon and empties both dictionaries, so
        /// the next UpdateScore and AddBuff build fresh ones. The local player's own row is left in
        /// place.
        /// </summary>
        private void ClearList()
        {
            foreach (PlayerScoreItem item in dic.Values)
            {
                Destroy(item.gameObject);
            }

            dic.Clear();

            foreach (var buff in buffDict.Values)
            {
                Destroy(buff.gameObject);
            }

            buffDict.Clear();
        }

        /// <summary>
        /// Builds the local player's row once under SelfScoreRoot; a later call finds
        /// m_SelfPlayerScoreItem already set and does nothing.
        /// </summary>
        private void CreateSelfPlayerScoreItem()
        {
            if (m_SelfPlayerScoreItem == null)
            {
                m_SelfPlayerScoreItem = UIManager.Create<PlayerScoreItem>();
                if (m_SelfPlayerScoreItem)
                {
                    m_SelfPlayerScoreItem.InitUI();
                    m_SelfPlayerScoreItem.transform.SetParent(m_SelfScoreRoot);
                    m_SelfPlayerScoreItem.transform.localPosition = Vector3.zero;
                    m_SelfPlayerScoreItem.transform.localScale = Vector3.one;
                }
            }
        }

        //刷新得分列表
        public void UpdatePlayerScore(BattlePlayer player)
        {
            //更新玩家排名
            if (!dic.ContainsKey(player.Rank))
            {
                //创建
                PlayerScoreItem item = UIManager.Create<PlayerScoreItem>();

                // Rows are keyed by rank, not by player. A rank seen for the first time gets a new
                // row under ScoreList, and later calls overwrite that row with whichever player
                // now holds the rank. A failed Create adds no key, so the next call for that rank
                // tries again.
                if (item)
                {
                    item.InitUI();
                    item.transform.SetParent(scoreList.transform, false);
                    //初始化
                    item.SetData(player);
                    dic.Add(player.Rank, item);
                }
            }
            else
            {
                //更新信息
                dic[player.Rank].SetData(player);
            }
        }

        /// <summary>
        /// A null player, as when no entry is local, leaves the self row showing its last data.
        /// </summary>
        private void UpdateSelfScore(BattlePlayer battlePlayer)
        {
            if (battlePlayer != null)
            {
                m_SelfPlayerScoreItem.SetPlayerSingleData(battlePlayer);
            }
        }

        //刷新得分列表
        public void UpdateScore(List<BattlePlayer> players)
        {
            // Only the first seven entries, indices 0 to 6, get ranked rows, in the list's given
            // order. The local player is still searched for in the whole list, so a local player
            // ranked eighth or lower still updates the self row and the mana bar.
            for (int i = 0; i < players.Count; i++)
            {
                if (i >= 7)
                    break;

                UpdatePlayerScore(players[i]);
            }

            var localPlayer = players.Find((p) => { return p.IsLocal; });
            UpdateSelfScore(localPlayer);

            // The local player's score feeds the mana bar: a score of 30 with maxEnergy 100 fills
            // 0.3 and shows "30 / 100".
            if (localPlayer != null)
                SetPlayerMana(localPlayer.Score, playerStruct.maxEnergy);
        }

        /// <summary>
        /// Formats whole seconds as minutes and seconds, so 125 becomes "02:05", and keeps the
        /// value for GetRoundTime.
        /// </summary>
        public void SetGameCountDown(int time, bool isNewbie = false)
        {
            _timeBackUp = time;
            gameCountDown.text = string.Format("{0:D2}:{1:D2}", time / 60, time % 60);

            gameCountDown.horizontalOverflow = HorizontalWrapMode.Overflow;

            gameCountDown.gameObject.SetActive(true);
        }

        public void UpdateScoreText(int score)
        {
            scoreText.text = "Score: " + score;
        }

        /// <summary>
        /// Plays or stops every particle system found under AxeEffect, as collected in InitUI.
        /// </summary>
        public void ChangeAxeColor(bool play)
        {
            if(axeEffects!=null )
            {
                for (int i = 0; i < axeEffects.Length; i++)
                {
                    if(play)
                    {
                        axeEffects[i].Play();
                    }
                    else
                    {
                        axeEffects[i].Stop();
                    }
                }
            }
        }

        public string GetRoundTime()
        {
            return string.Format("{0:D2}:{1:D2}", _timeBackUp / 60, _timeBackUp % 60);
        }

        /// <summary>
        /// Only a true argument does anything: it cancels a running blood flash. The dead layer
        /// itself is toggled by ShowDeadObj.
        /// </summary>
        public void ShowDead(bool isDead)
        {
            if (isDead)
                StopBloodShake();
        }

        public void ShowDeadObj(bool obj)
        {
            deadObj.SetActive(obj);
        }

        /// <summary>
        /// The joystick handler takes its callbacks in begin, drag, end order, so the second and
        /// third arguments here swap places on the way through.
        /// </summary>
        public void RigisterJoyStickHandler(Action<Vector2> beginDragon, Action<Vector2> endDragon, Action<Vector2> dragon)
        {
            if (JoyStickHandler)
                JoyStickHandler.RigisterJoyStickHandler(beginDragon, dragon, endDragon);
        }

        public void UnRigisterJoyStickHandler()
        {
            if (JoyStickHandler)
                JoyStickHandler.UnRigisterJoyStickHandler();
        }

        /// <summary>
        /// If a flash is already running, this returns at once, so overlapping hits neither restart
        /// the fade nor replay the hit sound.
        /// </summary>
        public void ShowBloodShake()
        {
            if (shakeHandle != null)
                return;

            bloodShake.gameObject.SetActive(true);
            shakeHandle = StartCoroutine(shake());

            MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_playerbitehit, true, true);
        }

        /// <summary>
        /// Fades the flash from full opacity to transparent over about one second of frame time. It
        /// then hides the flash and clears shakeHandle so that ShowBloodShake can start another.
        /// </summary>
        IEnumerator shake()
        {
            bloodShake.color = new Color(1, 1, 1, 1);

            float time = 0;
            while (time <= 1)
            {
                time += Time.deltaTime;

                float a = (1 - time) / 1;
                bloodShake.color = new Color(1, 1, 1, a);

                yield return 0;
            }

            bloodShake.gameObject.SetActive(false);
            shakeHandle = null;
        }

        /// <summary>
        /// Cuts a running flash short and hides it; with no flash running nothing happens.
        /// </summary>
        public void StopBloodShake()
        {
            if (shakeHandle != null)
            {
                StopCoroutine(shakeHandle);
                shakeHandle = null;
                bloodShake.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Tears down everything built during the battle: ranked rows and buffs through ClearList,
        /// then all damage numbers, both fading and pooled. Fading numbers end their HUDUp loop on
        /// the next frame because curText no longer holds them. The buff dictionary is already
        /// empty by the time DestroyDict runs.
        /// </summary>
        public void Clear()
        {
            ClearList();

            DestroyList(curText);
            curText.Clear();

            DestroyList(recycleText);
            recycleText.Clear();

            DestroyDict(buffDict);
            buffDict.Clear();
        }

        private void DestroyList(List<PlayerDamageHUD> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                Destroy(list[i].gameObject);
                list[i] = null;
            }
        }

        private void DestroyDict(Dictionary<BuffType, BuffUIItem> dict)
        {
            foreach (var item in dict.Values)
            {
                Destroy(item.gameObject);
            }
        }

        /// <summary>
        /// PVE hides both the ranked list and the self row; any other mode shows them.
        /// </summary>
        public void InitPVEStatus(bool isPve)
        {
            scoreList.SetActive(!isPve);

            m_SelfScoreRoot.gameObject.SetActive(!isPve);
        }

        public void NewbieShowBtn(bool isShow)
        {
            JoyStickHandler.transform.localScale = isShow ? Vector3.one : Vector3.zero;
        }

        /// <summary>
        /// Sends an end-drag with no event data to the joystick, releasing it as if the finger had
        /// lifted.
        /// </summary>
        public void StopJoystic()
        {
            JoyStickHandler.OnEndDrag(null);
        }

        public void PlayerSpeedEffects(bool play)
        {
            if (speedEffects != null)
            {
                for (int i = 0; i < speedEffects.Length; i++)
                {
                    if (play)
                    {
                        speedEffects[i].Play();
                    }
                    else
                    {
                        speedEffects[i].Stop();
                    }
                }
            }
        }

        public void SpeedCD(float radio)
        {
            SpeedFilled.fillAmount = radio;
        }

        Coroutine SpeedCDHandle;

        /// <summary>
        /// Counts down from time seconds, shrinking the overlay fill from 1 toward 0 each frame,
        /// then hides the overlay. For time 2, half a second in gives a fill of 0.75.
        /// </summary>
        IEnumerator StarSpeedCD(float time)
        {
            float curTime = time;
            m_SpeedFilledBg.gameObject.SetActive(true);
            while (curTime > 0)
            {
                m_SpeedFilledBg.fillAmount = curTime / time;
                curTime -= Time.deltaTime;
                yield return 0;
            }

            m_SpeedFilledBg.gameObject.SetActive(false);
        }

        /// <summary>
        /// Shows the axe overlay whenever a ratio arrives and hides it once the clamped fill
        /// reaches 0. Callers therefore just feed the remaining ratio each frame until it runs out.
        /// </summary>
        public void AxeCD(float radio)
        {
            if (!m_AxeFilledBg.IsActive())
            {
                m_AxeFilledBg.transform.gameObject.SetActive(true);
            }

            m_AxeFilledBg.fillAmount = radio;
            if (m_AxeFilledBg.fillAmount <= 0)
            {
                m_AxeFilledBg.transform.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Uses the dry-season label for Dry and the rainy-season label for any other value. The
        /// time is truncated and then increased by one, so 0.4 shows as 1 and 2.9 as 3.
        /// </summary>
        public void SetGameSeason(GameSeason season, float time)
        {
            if (GameSeason)
            {
                GameSeason.text = string.Format("{0} {1}", season == global::GameSeason.Dry ? "旱季 " : "雨季", (int)time+1);
            }
        }

        /// <summary>
        /// The value is shown as a remaining player count, truncated toward zero.
        /// </summary>
        public void SetPlayerCount(float mana)
        {
            if (PlayerCount)
            {
                PlayerCount.text = string.Format("玩家剩余数目： {0}", (int)mana);
                PlayerCount.gameObject.SetActive(true);
            }
        }

        public void SetPlayerScore(float score)
        {
            if (PlayerScore)
            {
                PlayerScore.text = string.Format("分数 {0}", score);
            }
        }

        /// <summary>
        /// The fill is the plain ratio mana / maxMama; the text shows both values truncated to
        /// integers.
        /// </summary>
        public void SetPlayerMana(float mana, float maxMama)
        {
            if (ManaSilder)
            {
                ManaSilder.fillAmount = mana / maxMama;
            }

            if (manaText)
            {
                manaText.text = string.Format("{0} / {1}", (int)mana, (int)maxMama);
            }
        }

        /// <summary>
        /// A new buff type gets an icon added under the Buff root. A type already present is
        /// reused: it is moved to the end of the row, refilled to 1 and shown again. Without a Buff
        /// root nothing is tracked.
        /// </summary>
        public void AddBuff(BuffType buffType)
        {
            if (!buffRoot)
            {
                return;
            }

            if (!buffDict.ContainsKey(buffType))
            {
                var uiItem = UIManager.Create<BuffUIItem>();

                if (uiItem)
                {
                    uiItem.InitUI();
                    uiItem.transform.SetParent(buffRoot.transform, false);
                    uiItem.SetUIDataByBuffId(buffType);
                    buffDict.Add(buffType, uiItem);
                }
            }
            else
            {
                var ui = buffDict[buffType];
                ui.transform.SetAsLastSibling();
                ui.SetBuffFillAmount(1);
                buffDict[buffType].Show(true);
            }
        }

        /// <summary>
        /// Unknown types are ignored. A value at or below 0 hides the icon but keeps it in buffDict
        /// so AddBuff can revive it.
        /// </summary>
        public void SetBuffFillAmount(BuffType buffType, float value)
        {
            BuffUIItem ui = null;
            if (buffDict.TryGetValue(buffType, out ui))
            {
                buffDict[buffType].SetBuffFillAmount(value);
                if (value <= 0)
                {
                    buffDict[buffType].Show(false);
                }
            }
        }

        public void SetSpeedMana(float mana)
        {
            if (SpeedMana)
            {
                SpeedMana.text = string.Format("{0}", (int)mana);
            }
        }

        /// <summary>
        /// Shows one rising, fading damage number; each call runs its own HUDUp coroutine.
        /// </summary>
        public void AddHUD(int value)
        {
            if (!playerDamageRoot)
            {
                return;
            }


            var hud = GetPlayerDanmageHUD(playerDamageRoot);
            if (hud)
            {
                hud.SetValue(value);
                hud.Show(true);
                StartCoroutine(HUDUp(hud));
            }
        }

        /// <summary>
        /// Reuses the oldest pooled number first and moves it back to the origin; a new one is
        /// created only when the pool is empty. A pooled number is already parented, so parent is
        /// used only on creation. Returns null if creation fails.
        /// </summary>
        private PlayerDamageHUD GetPlayerDanmageHUD(Transform parent)
        {
            if (recycleText.Count > 0)
            {
                var temp = recycleText[0];
                recycleText.RemoveAt(0);
                temp.SetPos(Vector3.zero);
                return temp;
            }

            var item = UIManager.Create<PlayerDamageHUD>();
            if (item)
            {
                item.InitUI();
                item.transform.SetParent(parent, false);
                item.SetPos(Vector3.zero);
                return item;
            }
            return null;
        }

        /// <summary>
        /// ResetHUD first pushes the older numbers up, then the alpha falls linearly from 1 to 0
        /// over two seconds. After the fade the number is hidden, added to the pool and removed
        /// from curText, in that order.
        /// </summary>
        private IEnumerator HUDUp(PlayerDamageHUD hud)
        {
            ResetHUD(hud);

            float time = 2.0f;
            while (time >= 0f)
            {
                time -= Time.deltaTime;

                // Lerp(0, 1, time / 2) is simply time / 2 clamped to 0..1, so with 0.5 seconds
                // left the alpha is 0.25.
                hud.SetA(Mathf.Lerp(0, 1f, time / 2f));
                yield return 0;

                // Clear empties curText; a number no longer in it has been destroyed.
                if (!curText.Contains(hud))
                    yield break;
            }

            hud.Show(false);
            recycleText.Add(hud);

            RemoveHUD(hud);
        }

        /// <summary>
        /// Each number still fading is placed 50 units above the origin for every slot it sits from
        /// the end. With three fading, indices 0, 1 and 2 go to 150, 100 and 50, leaving the origin
        /// for the new one appended last.
        /// </summary>
        private void ResetHUD(PlayerDamageHUD hud)
        {
            for (int i = 0; i < curText.Count; i++)
            {
                curText[i].SetPos(new Vector3(0, 50, 0) * (curText.Count - i));
            }
            curText.Add(hud);
        }

        private void RemoveHUD(PlayerDamageHUD hud)
        {
            curText.Remove(hud);
        }
    }
}
