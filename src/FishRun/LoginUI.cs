/*
 * Login screen view with no widgets of its own; InitUI only runs the base setup.
 */
using PureMVC.Patterns;
using UnityEngine;
using UnityEngine.UI;

namespace FishRun
{
    public class LoginUI : UIBase
    {

        public new const string RESOURCE_NAME = "LoginUI";

        public LoginUI() : base()
        {
        }

        public override void InitUI()
        {
            base.InitUI();
        }

    }
}
