/*
 * Starts the Elephant SDK when the component starts. Once the SDK reports it is initialized, the
 * component waits for remote config to load and then runs the example usage method, which is
 * empty.
 */
using ElephantSDK;
using UnityEngine;

namespace ElephantSDK
{
    public class ElephantSDKCodeExamples : MonoBehaviour
    {
        private void Start()
        {
            // The handler is attached before Init so that an initialized event raised during Init
            // is not missed.
            Elephant.InitializedEvent += OnInitialized;
            Elephant.Init();
        }

        private void OnInitialized()
        {
            Elephant.RemoteConfigLoadedEvent += OnRemoteConfigLoaded;
        }

        private void OnOpen(bool gdprRequired)
        {
            if(gdprRequired)
                print("GDPR true");
            else
                print("GDPR false");
            print("SDK Ready");
        }

        private void OnRemoteConfigLoaded()
        {
            ExampleSDKUsage();
        }

        private void ExampleSDKUsage()
        {
        }

        private bool LevelPassed()
        {
            return true;
        }

    }

}
