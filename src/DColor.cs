/*
 * Shared static colours (orange, yellow, green) given as 0–1 RGBA values, each fully opaque.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 公用颜色类
/// </summary>
public class DColor
{
    public static Color DOrange = new Color(1f, 0.643f, 0f, 1f);
    public static Color DYellow = new Color(0.98f, 1f, 0.32f, 1f);
    public static Color DGreen = new Color(0.686f, 1f, 0.623f, 1f);
}
