/*
 * Login screen view used by TouristLoginMediator. It adds no behaviour beyond the base UI setup
 * and hides the base resource name.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FishRun
{
    public class TouristLoginUI : UIBase
    {
        /// <summary>
        /// ui图片资源存储文件夹
        /// </summary>
        public new const string RESOURCE_NAME = "TouristLoginUI";

        public TouristLoginUI() : base()
        {
        }

        /// <summary>
        /// 打开界面 初始化界面
        /// </summary>
        public override void InitUI()
        {
            base.InitUI();
        }
    }
}
