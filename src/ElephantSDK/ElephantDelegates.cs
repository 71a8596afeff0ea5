/*
 * Callback signatures: two with no arguments, one receiving a GDPR-required flag.
 */
namespace ElephantSDK
{
	public delegate void OnInitialized();
	public delegate void OnOpenResult(bool gdprRequired);
	public delegate void OnRemoteConfigLoaded();
}
