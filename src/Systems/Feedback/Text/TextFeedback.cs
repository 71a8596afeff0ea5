/*
 * Shows text on a TextMeshPro label. Callers set Text, CharacterSpacing and Color before it
 * appears. OnPreAppear copies those values, along with the inherited size, position, rotation and
 * scale fields, onto the label.
 */
using TMPro;
using UnityEngine;

namespace LanroTra.Systems.Feedback.Text
{
    public class TextFeedback : BaseFeedback
    {
        [SerializeField] protected TextMeshProUGUI textMesh;
        public string Text { get; set; }
        public float CharacterSpacing { get; set; }
        /// <summary>
        /// default(Color) is all zeros, including alpha, so unset text is drawn fully transparent.
        /// </summary>
        public Color Color { get; set; }
   
        protected override void SetDefaults()
        {

        }
        
        protected override void OnPreAppear()
        {
            textMesh.fontSize = textSize;
            textMesh.characterSpacing = CharacterSpacing;
            textMesh.color = Color;
            SetText(Text);
            Debug.LogWarning(localPosition);
            textMesh.rectTransform.anchoredPosition = localPosition;
            // localRotation is in degrees about the z axis only.
            textMesh.rectTransform.localRotation = Quaternion.Euler(0, 0, localRotation);
            // Uniform scale on x and y, with z kept at 1; for example, localScale 2 gives (2, 2,
            // 1).
            textMesh.rectTransform.localScale = new Vector3(localScale, localScale, 1);
            // Records the pose just applied as the start values, so they match what the label
            // shows.
            startingPosition = localPosition;
            startRotation = Quaternion.Euler(0, 0, localRotation);
            startScale = new Vector3(localScale, localScale, 1);
        }
        
        protected override void OnAppearingComplete()
        {

        }

        public void SetText(string text)
        {
            textMesh.text = text;
        }
    }
}
