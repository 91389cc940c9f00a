// Stand-in for TextMesh Pro (TMPro): a UI graphic holding its text, no rendering.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TextMeshProUGUI : Graphic
    {
        [SerializeField]
        private string m_text = string.Empty;

        public string text
        {
            get => m_text;
            set => m_text = value;
        }
    }
}
