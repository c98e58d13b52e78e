// Stand-in for Unity's post-processing stack, UnityEngine.Rendering.PostProcessing (not the package): a volume is only on or off.
namespace UnityEngine.Rendering.PostProcessing
{
    public class PostProcessVolume : Behaviour { }
}
