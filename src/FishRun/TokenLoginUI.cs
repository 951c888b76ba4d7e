/*
 * Empty view shown while TokenLoginMediator waits for the token login reply.
 */
namespace FishRun
{
    public class TokenLoginUI : UIBase
    {
        public const string RESOURCE_NAME = "TokenLoginUI";
        
        public override void InitUI()
        {
            base.InitUI();
        }
    }
}
