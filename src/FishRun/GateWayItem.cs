/*
 * Draws one gateway choice. InitUI finds the row's toggle and its note and address labels. SetData
 * shows an IpConfig and joins the toggle to a shared group, so at most one row is on.
 */
using UnityEngine.UI;
using UnityEngine;

namespace FishRun
{
    public class GateWayItem : UIBase
    {
        public const string RESOURCE_NAME = "GateWayItem";
        public Toggle toggle;
        private Text note;
        private Text ip;

        private Text port;

        private IpConfig config;

        public override void InitUI()
        {
            // The toggle is looked up under the same name as the resource.
            toggle = GetCom<Toggle>(RESOURCE_NAME);
            note = GetCom<Text>("Note");
            ip = GetCom<Text>("Ip");
        }

        public void SetData(IpConfig config, ToggleGroup group)
        {
            // A null config leaves the labels empty and the toggle outside any group.
            if (config != null)
            {
                this.config = config;
                note.text = config.Note;
                ip.text = config.Ip;
                toggle.group = group;
            }
        }
    }
}
