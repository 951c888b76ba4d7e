/*
 * One player's entry in the room list. It shows the player name, colours the local player yellow,
 * and shows one of two head images, both given the icon from the fish config chosen by the
 * player's ModelId.
 */
using UnityEngine;
using UnityEngine.UI;
using AutoGen;

namespace FishRun
{
    public class RoomItem : UIBase
    {
        public const string RESOURCE_NAME = "RoomItem";

        Text playerId;

        Color normalColor;

        GameObject head;
        GameObject headSelf;

        public override void InitUI()
        {
            playerId = GetCom<Text>("PlayerName");
            head = GetObj("Head");
            headSelf = GetObj("HeadSelf");
            // The prefab colour is kept so that a reused entry that showed the local player goes
            // back to it for other players.
            normalColor = playerId.color;
        }

        public void SetId(int id)
        {
            playerId.text = id.ToString();
        }

        void SetName(string name)
        {
            playerId.text = name;
        }

        internal void SetData(AutoGen.RoomPlayerData player, bool isSelf)
        {
            SetName(player.PlayerData.PlayerName);
            playerId.color = isSelf ? Color.yellow : normalColor;
            head.SetActive(!isSelf);
            headSelf.SetActive(isSelf);
            headSelf.GetComponent<Image>().sprite = ResourcesMgr.LoadSprite(Singleton<ConfigManager>.Instance.GetFishConfigByID(player.PlayerData.ModelId).Icon);
            head.GetComponent<Image>().sprite = ResourcesMgr.LoadSprite(Singleton<ConfigManager>.Instance.GetFishConfigByID(player.PlayerData.ModelId).Icon);
        }

    }
}
