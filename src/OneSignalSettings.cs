using UnityEngine;

/// <summary>
/// CreateAssetMenu lets this asset be created from Unity's Assets menu.
/// </summary>
[CreateAssetMenu(fileName = "OneSignalSettings", menuName = "BrimeZo Settings/OneSignal")]
public class OneSignalSettings : ScriptableObject
{
	public bool isChina;
	public string globalId;
	public string chinaId;
}
