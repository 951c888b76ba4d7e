/*
 * Login choice view with no widgets of its own beyond the base setup.
 */
namespace FishRun
{
    public class SelectLoginUI : UIBase
    {
        public const string RESOURCE_NAME = "SelectLoginUI";

        public override void InitUI()
        {
            base.InitUI();
            
        }
    }
}
