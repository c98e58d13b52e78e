// Stand-in for Unity's TextMeshPro package, TMPro (not the package): text kept for reading.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : Behaviour
    {
        public string text;
    }

    public class TextMeshProUGUI : TMP_Text { }
}
