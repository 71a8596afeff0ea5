/*
 * On Start, opens the "FreeChestRewardWindow" reward on the chest room canvas with four empty
 * actions, so none of its actions does anything.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using LanroTra.Systems.Windows;
using LanroTra.UI.ChestRoom;

namespace LanroTra.Windows
{
    public class GetTestWindow : MonoBehaviour
    {
        private void Start()
        {
            WindowSystem.Instance.Get<ChestRoomCanvas>().ShowReward("FreeChestRewardWindow", new List<UnityAction>()
            {
                ()=>{ },
                ()=>{ },
                ()=>{ },
                ()=>{ }
            });
        }
    }

}
