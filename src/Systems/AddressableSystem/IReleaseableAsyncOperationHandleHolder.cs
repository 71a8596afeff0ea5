/*
 * Contract for collecting Addressables operation handles so they can be released all at once or
 * for one asset. T is covariant and limited to Unity objects.
 */
using System;
using UnityEngine;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace LanroTra.Systems.AddressableSystem
{
    public interface
        IReleaseableAsyncOperationHandleHolder<out T> where T : UnityEngine.Object
    {
        void AddNewOperationHandle(AsyncOperationHandle operationHandle);
        void ReleaseAll();
        void ReleaseTargetAsset<TAsset>(TAsset asset) where TAsset : UnityEngine.Object;
    }
}
