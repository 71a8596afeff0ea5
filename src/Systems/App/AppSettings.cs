/*
 * Holds the app's quality level, save data format and log filter as an editor-created asset. It
 * applies the log filter to Unity's default logger whenever the filter is set in code or changed
 * in the inspector.
 */
using Sirenix.Serialization;
using UnityEngine;

namespace LanroTra.Systems.App
{
    [CreateAssetMenu(fileName = "NewAppSettings", menuName = "Create/System/AppSettings")]
    public class AppSettings : ScriptableObject
    {
        [SerializeField] private AppQuality qualityLevel;
        [SerializeField] private DataFormat saveFormat = DataFormat.JSON;
        [SerializeField] private LogType unityLogType;

        public AppQuality QualityLevel => qualityLevel;

        public DataFormat SaveFormat => saveFormat;

        public LogType UnityLogType
        {
            get => unityLogType;
            set
            {
                unityLogType = value;
                SetLogType();
            }
        }

        private void SetLogType()
        {
            // LogType.Assert works as the off switch here: it turns logging off entirely rather
            // than filtering down to asserts.
            Debug.unityLogger.logEnabled = unityLogType != LogType.Assert;
            Debug.unityLogger.filterLogType = unityLogType;
        }

        private void OnValidate()
        {
            SetLogType();
        }

        private string devModeButtonText;

        private void Editor_SetDevModeButtonText()
        {
        }
    }
}
