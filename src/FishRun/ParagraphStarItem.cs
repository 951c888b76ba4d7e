/*
 * A star image whose color shows a state: white when SetData gets true, gray otherwise.
 */
using Config;
using UnityEngine;
using UnityEngine.UI;

namespace FishRun
{
    public class ParagraphStarItem : UIBase
    {
        public new const string RESOURCE_NAME = "ParagraphStarItem";
        Image _star;

        public override void InitUI()
        {
            // The star Image is looked up under the same name as the resource.
            _star = GetCom<Image>(RESOURCE_NAME);
        }

        public void SetData(bool white)
        {
            _star.color = white?Color.white:Color.gray;
        }
    }
}
