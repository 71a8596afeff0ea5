/*
 * One level cell in the zoning panel: it shows the level number and tints its background with the
 * serialized color when active, or white otherwise.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.Zoning
{
    public class ZoningLevel : MonoBehaviour
    {
        [SerializeField] TextMeshProUGUI levelText;
        [SerializeField] Image background;
        [SerializeField] Image tube;

        [SerializeField] Color color;

        public void SetLevel(int levelId, bool isActive)
        {
            levelText.text = levelId.ToString();
            background.color = isActive ? color : Color.white;
        }
    }
}
