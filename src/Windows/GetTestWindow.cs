using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace LanroTra.Windows
{
    /// <summary>
    /// Shows the reward window on start, with four empty actions, to check it outside the chest
    /// room.
    /// </summary>
    public class GetTestWindow : MonoBehaviour
    {
        private void Start()
        {
            WindowManager.instance.ShowReward("FreeChestRewardWindow", new List<UnityAction>()
            {
                ()=>{ },
                ()=>{ },
                ()=>{ },
                ()=>{ }
            });
        }
    }

}
