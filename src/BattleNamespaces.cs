// Namespaces that only the battle (ECS) files import and that hold no type of their own; declaring
// them is all those using lines need.
namespace FishRun.ECS.Status
{
}

namespace FishRun.Components.Battle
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
