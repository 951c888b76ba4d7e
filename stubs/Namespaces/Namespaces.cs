// Empty declarations of third-party namespaces that the game's files import but never use (compiled into the game's assembly).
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
