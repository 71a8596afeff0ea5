/*
 * Keeps a list of Addressables operation handles for one asset type so they can be released
 * together or one at a time by their loaded asset. Each closed generic type T has its own lazily
 * created static instance. Handles are added after a load finishes and stay in the list until
 * ReleaseAll or ReleaseTargetAsset removes them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using Object = UnityEngine.Object;

namespace LanroTra.Systems.AddressableSystem
{
    public class AsyncOperationHandleHolder<T> : IReleaseableAsyncOperationHandleHolder<T> where T : UnityEngine.Object
    {
        private static AsyncOperationHandleHolder<T> instance;
        /// <summary>
        /// Created on first access; HasInstance reports whether that has happened without creating
        /// one.
        /// </summary>
        public static AsyncOperationHandleHolder<T> Instance => instance ?? (instance = new AsyncOperationHandleHolder<T>());
        public static bool HasInstance => instance != null;
        
        protected List<AsyncOperationHandle> allAsyncOperationHandleList = new List<AsyncOperationHandle>();

        public void AddNewOperationHandle(AsyncOperationHandle operationHandle)
        {
            allAsyncOperationHandleList.Add(operationHandle);
        }

        public virtual void ReleaseAll()
        {
            foreach (var assetOperationHandle in allAsyncOperationHandleList)
                Addressables.Release(assetOperationHandle);
            
            // Clearing after release keeps a later ReleaseAll from releasing the same handles a
            // second time.
            allAsyncOperationHandleList.Clear();
        }

        public virtual void ReleaseTargetAsset<T0>(T0 asset) where T0 : UnityEngine.Object
        {
            foreach (var assetOperationHandle in allAsyncOperationHandleList)
            {
                if ((assetOperationHandle.Result as Object) != asset)
                    continue;
                
                Addressables.Release(assetOperationHandle);
                allAsyncOperationHandleList.Remove(assetOperationHandle);
                
                break;
            }
        }
    }
}
