/*
 * Shows a trap's state by swapping the material on the first renderer among seven in mats. Index 0
 * is Active; 1 or 2 is Belong for a local or other owner; 3 is unowned Eat; 4 or 5 is owned Eat
 * for local or other; 6 is Invalid.
 */
using System.Collections.Generic;
using FishRun;
using UnityEngine;

/// <summary>
/// 陷阱表现
/// </summary>
public class UTrap : UView
{
    public List<Material> mats = new List<Material>();

    public void SetTrapStatus(Cactus.TrapStatus status, bool isBelong, bool isLocalPlayer)
    {
        if (Currenderer == null || Currenderer.Length == 0)
            return;

        // Any mats count other than exactly seven leaves the material unchanged, avoiding
        // out-of-range indices.
        if (mats.Count != 7)
            return;

        // Statuses without a case also leave the material as it is.
        switch (status)
        {
            case Cactus.TrapStatus.Active:
                {
                    Currenderer[0].material = mats[0];
                    break;
                }
            case Cactus.TrapStatus.Belong:
                {
                    Currenderer[0].material = isLocalPlayer ? mats[1] : mats[2];
                    break;
                }
            case Cactus.TrapStatus.Eat:
                {
                    Material mat = null;
                    if (!isBelong)
                    {
                        mat = mats[3];
                    }
                    else
                    {
                        mat = isLocalPlayer ? mats[4] : mats[5];
                    }
                    Currenderer[0].material = mat;
                    break;
                }
            
            case Cactus.TrapStatus.Invalid:
                {
                    Currenderer[0].material = mats[6];
                    break;
                }
        }

    }

}
