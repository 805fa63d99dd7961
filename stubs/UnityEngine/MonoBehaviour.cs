// Stand-in for Unity's MonoBehaviour, which the Unity engine supplies; it only lets
// EMonoObject build and run outside the engine, so it has no members.
namespace UnityEngine
{
    public class MonoBehaviour
    {
    }
}
