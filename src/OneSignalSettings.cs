/*
 * Unity settings asset for OneSignal, with Instance loading it lazily from Resources. It holds an
 * app id for each region, logging options, prompt and launch-url flags, and the in-focus display
 * mode, which defaults to InAppAlert.
 */
using OneSignalSDK;
using UnityEngine;

[CreateAssetMenu(fileName = "OneSignalSettings", menuName = "BrimeZo Settings/OneSignal")]
public class OneSignalSettings : ScriptableObject
{
	public bool isChina;
	public string globalId;
	public string chinaId;

	/// <summary>
	/// The settings asset, loaded once from Resources.
	/// </summary>
	public static OneSignalSettings Instance => instance ? instance : instance = Resources.Load<OneSignalSettings>("Settings/OneSignalSettings");
	/// <summary>
	/// Unity's bool check treats a destroyed asset as false, so Instance reloads it; a failed load
	/// retries on every access.
	/// </summary>
	private static OneSignalSettings instance;

	public OneSignalLoggingSettingsObject loggingSettings = new OneSignalLoggingSettingsObject();
	public bool AutoPrompt;
	public bool InAppLaunchUrl;
	public OneSignal.OSInFocusDisplayOption InFocusDisplayType = OneSignal.OSInFocusDisplayOption.InAppAlert;

	/// <summary>
	/// With isChina true this yields chinaId, otherwise globalId.
	/// </summary>
	public string AppId => isChina ? chinaId : globalId;
}
