/*
 * Maps an asset category to a prefab folder path string: creeps use Prefabs/NPC, the other listed
 * categories share Prefabs/Assets, and every model lookup returns Prefabs/Models whatever the
 * type.
 */
using Entitas;
using UnityEngine;

namespace FishRun
{
    public class AssetManager : Singleton<AssetManager>
    {
        public static string GetAssetPath(AssetPathType type)
        {
            if (type == AssetPathType.Asset) return "Prefabs/Assets";
            else if (type == AssetPathType.Creep) return "Prefabs/NPC";
            else if (type == AssetPathType.Item) return "Prefabs/Assets"; //拾取道具
            else if (type == AssetPathType.Weapon) return "Prefabs/Assets"; //武器
            else if(type == AssetPathType.Star) return "Prefabs/Assets"; //星星
            // Any category not matched above gets an empty path.
            return string.Empty;
        }

        public static string GetModelPath(AssetPathType type)
        {
            return "Prefabs/Models";
        }
    }
}
