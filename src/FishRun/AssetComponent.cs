/*
 * Asset string; adding or replacing it makes ViewSystem load that asset.
 */
using Entitas;

namespace FishRun {
    [Game]
    public class AssetComponent : IComponent {
        public string value;
    }
}
