namespace FishRun
{
    /// <summary>
    /// Store the build is published to (GameApp inspector field). DeviceUtil prefixes the device id
    /// with the store's tag; C_Default uses the raw device id.
    /// </summary>
    public enum ChannelType
    {
        C_Default = 0,
        C_TapTap,
        C_4399,
        C_WanDou,
    }
}
