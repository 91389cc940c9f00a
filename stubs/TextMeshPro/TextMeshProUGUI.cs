// Stand-in for TextMesh Pro (TMPro): a UI graphic holding its text, no rendering.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TextMeshProUGUI : Graphic
    {
        [field: SerializeField] public string text { get; set; } = "";
    }
}
