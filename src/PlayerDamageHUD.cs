/*
 * Floating value label: SetValue shows positives with a plus sign in yellow and zero or negatives
 * in red, SetPos moves it, and SetA changes only its alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerDamageHUD : UIBase
{
    public new const string RESOURCE_NAME = "PlayerDamageHUD";
    Text text;
    RectTransform rectTransform;

    public override void InitUI()
    {
        base.InitUI();
        text = GetCom<Text>(RESOURCE_NAME);
        rectTransform = transform as RectTransform;
    }

    public void SetValue(int value)
    {
        if (text)
        {
            // 5 shows "+5" in yellow; 0 shows "0" and -3 shows "-3", both red.
            text.text = value > 0 ? string.Format("+{0}", value) : string.Format("{0}", value);
            text.color = value > 0 ? Color.yellow : Color.red;
        }
    }

    public void Show(bool isShow)
    {
        gameObject.SetActive(isShow);
    }

    public void SetPos(Vector3 pos)
    {
        rectTransform.anchoredPosition3D = pos;
    }

    public void SetA(float a)
    {
        // Only alpha changes, so a fade keeps the color SetValue chose.
        var color = text.color;
        color.a = a;
        text.color = color;
    }
}
