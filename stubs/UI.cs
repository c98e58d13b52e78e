// Stand-in for Unity's UI package, UnityEngine.UI (not the package): the values scripts set and read.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public float fillAmount = 1f;
        public bool fillCenter = true;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}
