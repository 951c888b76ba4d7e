/// <summary>
/// Which field of view CameraManager uses; None before it is initialised.
/// </summary>
public enum CameraEnum
{
    None,
    Near,
    Far,
}
