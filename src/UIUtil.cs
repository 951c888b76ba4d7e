/*
 * Extension helpers that grey a UI graphic by loading and assigning a shared gray material, or by
 * clearing its material. A button can be disabled and greyed in one call.
 */
using UnityEngine;
using UnityEngine.UI;


public static class UIUtil
{

    public static void SetGray(this Graphic graphic, bool isGray)
    {
        Material mt = isGray ? FishRun.ResourcesMgr.Load<Material>("Material/UIGray") : null;
        if (graphic.material != mt)
        {
            graphic.material = mt;
        }
    }

    public static void SetBtnEnableAndGray(this Button button, bool isEnable)
    {
        button.enabled = isEnable;
        button.targetGraphic.SetGray(!isEnable);
    }

}
