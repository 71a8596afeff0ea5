/*
 * A BaseWindow whose appear and disappear coroutines each wait one frame and then end, with no
 * animation of their own.
 */
using System.Collections;
using System.Collections.Generic;
using LanroTra.Systems.Windows;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace LanroTra.Windows
{

    public class WindowsTest : BaseWindow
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
