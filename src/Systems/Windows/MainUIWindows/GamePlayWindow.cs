/*
 * A gameplay window whose appear and disappear steps each yield for one frame and do nothing else.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

namespace LanroTra.Systems.Windows.MainUIWindows
{
    public class GamePlayWindow : BaseWindow
    {
        protected override IEnumerator AppearProgress()
        {
            yield return null;
        }
        protected override IEnumerator DisappearProgress()
        {
            yield return null;
        }
    }
}
