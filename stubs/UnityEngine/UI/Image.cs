// Stand-in for the engine's UI Image: only whether it is shown.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
    }
}
