/*
 * Switches a student's body materials between an outline shader and a plain shader and sets the
 * outline's colour and width; StudentAvatar drives it through its Highlighted property and its
 * eye-contact cycle.
 */
namespace Assets.Scripts
{
    using UnityEngine;

    public class StudentHighlighter
    {
        /// <summary>
        /// Full outline width; ThicknessPercent scales between 0 and this value.
        /// </summary>
        private const float HighlightThickness = 0.03f;
        private const float HighlightColorBoost = 1.45f;

        private readonly Color _highlightColorYellow = new Color(1f, 1f, 0f, 0.3f);
        private readonly Color _highlightColorGreen = new Color(0f, 1f, 0f, 0.3f);

        private readonly int _highlightWidth = Shader.PropertyToID("_Outline");
        private readonly int _highlightColor = Shader.PropertyToID("_OutlineColor");

        private readonly int HighlightColorBoostID;

        private readonly Renderer _bodyRenderer;

        private readonly Shader _highlightShader;
        private readonly Shader _standartShader;

        public StudentHighlighter(Renderer rend, Shader onShader, Shader offShader)
        {
            _bodyRenderer = rend;
            _highlightShader = onShader;
            _standartShader = offShader;
            // Writes the yellow outline colour while the outline shader is applied, then falls
            // back to the standard shader.
            Highlighted = true;
            SetStandartColor();
            Highlighted = false;
            HighlightColorBoostID = Shader.PropertyToID("_ColorBoost");
        }

        public bool Highlighted
        {
            set
            {
                // Renderer.materials returns this renderer's own material copies; the colour boost
                // is written only when the outline is turned on.
                foreach (Material mat in _bodyRenderer.materials)
                {
                    mat.shader = value ? _highlightShader : _standartShader;
                    if (value)
                    {
                        mat.SetFloat(HighlightColorBoostID, HighlightColorBoost);
                    }
                }
            }
        }

        public float ThicknessPercent
        {
            // Mathf.Lerp clamps its factor to between 0 and 1, so 0.5 gives 0.015 and anything
            // above 1 gives 0.03. Only the renderer's first material is changed.
            set { _bodyRenderer.material.SetFloat(_highlightWidth, Mathf.Lerp(0, HighlightThickness, value)); }
        }

        public void SetExcitedColor()
        {
            foreach (Material mat in _bodyRenderer.materials)
            {
                // Green at 0.3 alpha marks the excite phase; SetStandartColor restores the yellow.
                mat.SetColor(_highlightColor, _highlightColorGreen);
            }
        }

        public void SetStandartColor()
        {
            foreach (Material mat in _bodyRenderer.materials)
            {
                mat.SetColor(_highlightColor, _highlightColorYellow);
            }
        }
    }
}
