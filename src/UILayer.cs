// The UI layers under UIRoot, bottom to top; each is a child object of UIRoot named after its member.
public enum UILayer
{
    /// <summary>Full-screen scene screens (home, room, battle ...).</summary>
    BASE_LAYER,
    /// <summary>Windows opened over a screen.</summary>
    WINDOW_LAYER,
    /// <summary>Alerts and tips above every window.</summary>
    TOP_LAYER,
    /// <summary>System overlays that outlive scene changes (debug info).</summary>
    SYS_LAYER,
}
