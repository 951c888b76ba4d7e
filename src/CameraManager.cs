/*
 * Switches the main camera between a far and a near field of view, both read from map record "1".
 * Init must run before ChangeCameraFOV, because ChangeCameraFOV needs the record that Init loads.
 */
using UnityEngine;

/// <summary>
/// cameraa manager
/// </summary>
public class CameraManager : MonoBehaviour
{
    //镜头
    public CameraEnum CameraEnum = CameraEnum.None;

    private MapStruct _mapStruct;

    public void Init()
    {
        CameraEnum = CameraEnum.Far;

        _mapStruct = AppFacade.DManager.DDataTableManager.GetMapStructByID("1");
        ChangeFOV(_mapStruct.farFOV);
    }

    public void ChangeCameraFOV()
    {
        if (CameraEnum == CameraEnum.Far)
        {
            CameraEnum = CameraEnum.Near;
            ChangeFOV(_mapStruct.nearFOV);
        }
        else if (CameraEnum == CameraEnum.Near)
        {
            CameraEnum = CameraEnum.Far;
            ChangeFOV(_mapStruct.farFOV);
        }
        else
        {
            // Any other state, such as the starting None, falls back to the far view.
            CameraEnum = CameraEnum.Far;
            ChangeFOV(_mapStruct.farFOV);
        }
    }

    private void ChangeFOV(float num)
    {
        Camera.main.GetComponent<Camera>().fieldOfView = num;
    }
}
