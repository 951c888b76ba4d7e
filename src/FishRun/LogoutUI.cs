/*
 * Logout screen view with no widgets of its own; InitUI only runs the base setup.
 */
using PureMVC.Patterns;
using UnityEngine;
using UnityEngine.UI;

namespace FishRun
{
    public class LogoutUI : UIBase
    {

        public new const string RESOURCE_NAME = "LogoutUI";

        public LogoutUI() : base()
        {
        }

        public override void InitUI()
        {
            base.InitUI();
        }

    }
}
