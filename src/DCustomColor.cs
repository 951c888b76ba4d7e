/*
 * Shared static colors for counters and three NPCs. The NPC colors turn 0–255 channel values into
 * Unity's 0–1 range.
 */
using UnityEngine;

public class DCustomColor
{
    public static  Color CounterColor = Color.black;
    public static Color CounterKillColor = Color.yellow;

    public static Color Npc1 = new Color(30/255f, 0/255f, 255/255f);
    public static Color Npc2 = new Color(0/255f, 143/255f, 255/255f);
    public static Color Npc3 = new Color(0/255f, 255/255f, 95/255f);
}
