// Empty declarations of the namespaces that the game's files import but never use, third-party and the game's own
// alike (compiled into the game's assembly): declaring them is all those using lines need.
namespace Crystal
{
}

namespace DG.Tweening
{
}

namespace FlatBuffers
{
}

namespace FlatBuffers.FishBattle
{
}

namespace Entitas.Unity
{
}

namespace UnityEngine.Networking
{
}

namespace FishRun.ECS.Status
{
}

namespace FishRun.Components.Battle
{
}

namespace FishRun.Protocol
{
}

namespace ECMath
{
}

namespace Designs
{
}

namespace FishRes
{
}

namespace Structs
{
}

namespace Utility
{
}

namespace Timer
{
}

namespace Common
{
}

namespace Framework.Logger
{
}

namespace Framework.Audio
{
}

namespace Framework.GUI
{
}

namespace Framework.DataTable
{
}

namespace Framework.Protocol
{
}

namespace DrariRia
{
}

namespace FSDataCenter
{
}

namespace KnowledgeGame
{
}

namespace HotFix
{
}

namespace AssetManager
{
}

namespace OSS
{
}

namespace Battle
{
}

namespace Assets.Scripts.Conf
{
}

namespace Assets.Scripts.Utils
{
}

namespace Garmerio
{
}

namespace WELRARIO.Network
{
}

namespace WELRARIO.Res
{
}
