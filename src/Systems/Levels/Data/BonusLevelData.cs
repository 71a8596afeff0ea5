/*
 * Bonus level asset with the same fields as LevelData but its own default file name.
 */
using LanroTra.Systems.Levels.Attributes;
using UnityEngine;

namespace LanroTra.Systems.Levels.Data
{
    [CreateAssetMenu(fileName = LevelConstants.BONUS_FILENAME, menuName = LevelConstants.LEVEL_MENU_NAME)]
    public class BonusLevelData : LevelData
    {

    }
}
