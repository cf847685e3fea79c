// Stand-in for TextMeshPro's TMP_Text: the text and its settings, measured as UI.Text measures it; nothing is drawn.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] protected string m_text = "";
        public virtual string text
        {
            get => m_text;
            set { if (m_text != (value ?? "")) { m_text = value ?? ""; SetVerticesDirty(); } }
        }
        public Material fontSharedMaterial { get; set; }
        public float fontSize { get; set; } = 36f;
        public bool richText { get; set; } = true;
        TMP_TextInfo info;
        string infoText;
        /// <summary>The characters, their quads and the links of the text, rebuilt when the text changes.</summary>
        public TMP_TextInfo textInfo
        {
            get
            {
                if (info == null || infoText != m_text) { info = TMP_TextInfo.Parse(m_text, richText, (int)fontSize); infoText = m_text; }
                return info;
            }
        }
        public void UpdateVertexData(TMP_VertexDataUpdateFlags flags) { }
        public void UpdateGeometry(Mesh mesh, int index) { }
        public void ForceMeshUpdate() => info = null;
    }
}
