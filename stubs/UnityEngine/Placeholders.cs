// Stand-ins for UnityEngine.Networking and UnityEngine.Purchasing: the scripts import them and call
// nothing in them, so each holds one placeholder type so that the namespace exists.
namespace UnityEngine.Networking
{
    internal class Placeholder
    {
    }
}

namespace UnityEngine.Purchasing
{
    internal class Placeholder
    {
    }
}
