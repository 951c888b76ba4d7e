/*
 * Room-id input view: the mediator adds an end-of-edit listener, which fires when editing finishes
 * rather than on every keystroke, and later removes every listener and clears the text.
 */
using UnityEngine.Events;
using UnityEngine.UI;

namespace FishRun
{
    public class SearchRoomUI : UIBase
    {
        public const string RESOURCE_NAME = "SearchRoomUI";
        InputField searchId;

        public override void InitUI()
        {
            base.InitUI();
            searchId = GetCom<InputField>("InputRoomId");
        }


        public void RigisterInputCall(UnityAction<string> call)
        {
            if (searchId)
            {
                searchId.onEndEdit.AddListener(call);
            }
        }

        public void RemoveInputCall()
        {
            if (searchId)
            {
                searchId.onEndEdit.RemoveAllListeners();
                searchId.text = string.Empty;
            }
        }
    }
}
