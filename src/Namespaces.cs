// Namespaces that first-commit files import but that no longer hold a type: the handlers' `using Framework.Protocol;`
// and CCTriggerDetectionSystem's `using DrariRia;`. Declaring them is all those using lines need.
namespace Framework.Protocol
{
}

namespace DrariRia
{
}
