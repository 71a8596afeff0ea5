/*
 * Reports the settings tap as an event, then has the popup system force-supply the settings popup
 * and show it.
 */
using LanroTra.Systems.EventSystem;
using LanroTra.PublisherEvents;
using LanroTra.Systems.PopUp;
using UnityEngine;

namespace LanroTra.Settings
{
	public class SettingsPanel : MonoBehaviour
	{
		public void _OpenSettingsPopUp()
		{
			EventManager.Send(SettingsButtonTappedEvent.Create());
			PopUpSystem.Instance.ForceGet<SettingsPopUp>().Appear();
		}
	}
}
