using System.Collections;
using System.Runtime.InteropServices;
using Sirenix.Serialization;
using UnityEngine;
using Application = UnityEngine.Device.Application;

namespace LanroTra.Systems.App
{
    [DisallowMultipleComponent]
    [DefaultExecutionOrder(ExecutionOrders.APP_SYSTEM)]
    public class AppSystem : BaseSystem<AppSystem>
    {
        [SerializeField] private AppSettings appSettings;
        
        public AppQuality QualityLevel => appSettings.QualityLevel;
        public DataFormat SaveDataFormat => appSettings.SaveFormat;

        public override void Initialize()
        {
            base.Initialize();
            SetLogType();
#if !UNITY_EDITOR
            SetFrameRate();
#endif
            SetQuality();
            
            Debug.Log("[GG] AppSystem Initialized.");
        }
        
        private void SetLogType() => appSettings.UnityLogType = Debug.isDebugBuild ? LogType.Log : LogType.Assert;

        public void SetFrameRate([Optional] int? targetRate)
        {
            Application.targetFrameRate = targetRate ?? appSettings.QualityLevel switch
            {
                AppQuality.HIGH => 120,
                AppQuality.MEDIUM => 120,
                AppQuality.LOW => 60,
                AppQuality.VERYLOW => 60,
                _ => -1
            };
        }

        public void SetQuality()
        {
#if UNITY_ANDROID
            switch (appSettings.QualityLevel)
            {
                case AppQuality.HIGH:
                    QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable;
                    QualitySettings.shadows = ShadowQuality.All;
                    QualitySettings.shadowResolution = ShadowResolution.VeryHigh;
                    QualitySettings.shadowProjection = ShadowProjection.StableFit;
                    QualitySettings.shadowCascades = 4;
                    QualitySettings.pixelLightCount = 8;
                    QualitySettings.antiAliasing = 4;
                    QualitySettings.softParticles = true;
                    QualitySettings.realtimeReflectionProbes = true;
                    QualitySettings.skinWeights = SkinWeights.Unlimited;
                    QualitySettings.particleRaycastBudget = 512;
                    QualitySettings.asyncUploadBufferSize = 64;
                    break;
                case AppQuality.MEDIUM:
                    QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable;
                    QualitySettings.shadows = ShadowQuality.HardOnly;
                    QualitySettings.shadowResolution = ShadowResolution.High;
                    QualitySettings.shadowProjection = ShadowProjection.StableFit;
                    QualitySettings.shadowCascades = 2;
                    QualitySettings.pixelLightCount = 2;
                    QualitySettings.antiAliasing = 2;
                    QualitySettings.softParticles = false;
                    QualitySettings.realtimeReflectionProbes = false;
                    QualitySettings.skinWeights = SkinWeights.FourBones;
                    QualitySettings.particleRaycastBudget = 256;
                    QualitySettings.asyncUploadBufferSize = 16;
                    break;
                case AppQuality.LOW:
                    QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
                    QualitySettings.shadows = ShadowQuality.Disable;
                    QualitySettings.shadowResolution = ShadowResolution.Low;
                    QualitySettings.shadowProjection = ShadowProjection.CloseFit;
                    QualitySettings.shadowCascades = 0;
                    QualitySettings.pixelLightCount = 0;
                    QualitySettings.antiAliasing = 0;
                    QualitySettings.softParticles = false;
                    QualitySettings.realtimeReflectionProbes = false;
                    QualitySettings.skinWeights = SkinWeights.OneBone;
                    QualitySettings.particleRaycastBudget = 4;
                    QualitySettings.asyncUploadBufferSize = 4;
                    break;
            }
#else
            switch (appSettings.QualityLevel)
            {
                case AppQuality.HIGH:
                    QualitySettings.anisotropicFiltering = AnisotropicFiltering.ForceEnable;
                    QualitySettings.shadows = ShadowQuality.All;
                    QualitySettings.shadowResolution = ShadowResolution.VeryHigh;
                    QualitySettings.shadowProjection = ShadowProjection.StableFit;
                    QualitySettings.shadowCascades = 4;
                    QualitySettings.pixelLightCount = 8;
                    QualitySettings.antiAliasing = 4;
                    break;
                case AppQuality.MEDIUM:
                    QualitySettings.anisotropicFiltering = AnisotropicFiltering.ForceEnable;
                    QualitySettings.shadows = ShadowQuality.HardOnly;
                    QualitySettings.shadowResolution = ShadowResolution.High;
                    QualitySettings.shadowProjection = ShadowProjection.StableFit;
                    QualitySettings.shadowCascades = 2;
                    QualitySettings.pixelLightCount = 2;
                    QualitySettings.antiAliasing = 2;
                    break;
                case AppQuality.LOW:
                    QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
                    QualitySettings.shadows = ShadowQuality.Disable;
                    QualitySettings.shadowResolution = ShadowResolution.Low;
                    QualitySettings.shadowProjection = ShadowProjection.CloseFit;
                    QualitySettings.shadowCascades = 0;
                    QualitySettings.pixelLightCount = 0;
                    QualitySettings.antiAliasing = 0;
                    break;
            }
#endif
            QualitySettings.vSyncCount = 1;
            QualitySettings.lodBias = 4f;
        }

        public IEnumerator CleanMemory()
        {
            yield return null;
        }

        public void UnloadUnusedAssets()
        {
            Debug.Log("GC cleanup might reduced for better performance. But there are no asset usage. " +
                      "There are asset first loaded property inside different managers." +
                      "Garbage adresses cleans but don't free up memory :(");
        }
    }
}
