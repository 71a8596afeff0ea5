using System;
using System.Collections;
using System.Collections.Generic;
using LanroTra.Systems.App;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using Object = UnityEngine.Object;

namespace LanroTra.Systems.AddressableSystem
{
    /// <summary>
    /// Main API to reach Addressable Systems. You have to call ReleaseAllLoadedAssets when you transition between scenes
    /// </summary>
    public class AddressablesSystem : BaseSystem<AddressablesSystem>
    {
        private Dictionary<Type, IReleaseableAsyncOperationHandleHolder<Object>> operationHolderDictionary;
        
        private IReleaseableAsyncOperationHandleHolder<GameObject> gameObjectOperationHolder;

        private Coroutine releaseCoroutine;

        /// <summary>
        /// New Addressable holder object must inherits from IReleaseableAsyncOperationHandleHolder. This functions
        /// adds new objects and also creates a handle with the class type.
        /// </summary>
        /// <param name="type">Object type. Must be unambiguous. For example you will create new GameObjectAddressableHolder and when you find any
        /// GameObject with the GameObjectHandleHolder.Instance call releaseAll function</param>
        /// <param name="instance">The object to be stored</param>
        /// <typeparam name="T">Target asset type</typeparam>
        public void AddNewHolder<T>(Type type, IReleaseableAsyncOperationHandleHolder<T> instance)
            where T : UnityEngine.Object
        {
            // The GameObject holder is registered lazily on the first call, so instantiated
            // objects are only released through the dictionary after some holder has been added.
            if (gameObjectOperationHolder == null)
            {
                gameObjectOperationHolder = AsyncOperationGameObjectHandleHolder.Instance;
                // The cast to the Object-typed interface must succeed at runtime; Dictionary.Add
                // throws if the same type key is added twice.
                operationHolderDictionary.Add(typeof(GameObject), (IReleaseableAsyncOperationHandleHolder<Object>)gameObjectOperationHolder);
            }
            
            // Throws if this type is already registered, including when type is GameObject because
            // the shared holder was just added above.
            operationHolderDictionary.Add(type, (IReleaseableAsyncOperationHandleHolder<Object>)instance);
        }

        public override void Initialize()
        {
            base.Initialize();
            // Replaces the dictionary, so holders registered before Initialize are dropped.
            operationHolderDictionary = new Dictionary<Type, IReleaseableAsyncOperationHandleHolder<Object>>();
            
            Debug.Log("AddressablesSystem Initialized.");
        }

        public override void DeInitialize()
        {
            foreach (var operationElements in operationHolderDictionary)
                operationElements.Value.ReleaseAll();
        }

        public override void PostLoad()
        {
            
        }

        public override void PreSave()
        {
            
        }

        public override void SetDefaults()
        {
            
        }
        
        /// <summary>
        /// Loads target Asset async. Stores Addressable information inside correct holder
        /// </summary>
        /// <param name="assetReference">assetReference.RuntimeKey = xxx.prefab name that already given in unity addressables window</param>
        /// <param name="percentageAction">Passes percentage value for loading progress. You can show it from loading</param>
        /// <param name="onCompletedAction">Loaded asset is being sent in callback, when success</param>
        /// <typeparam name="T">Target asset type</typeparam>
        public void LoadAssetAsync<T>(AssetReference assetReference, Action<T> onCompletedAction, Action<float> percentageAction = null) where T : UnityEngine.Object
        {
            StartCoroutine(LoadAssetAsyncInternal(assetReference, onCompletedAction, percentageAction));
        }

        private IEnumerator LoadAssetAsyncInternal<T>(AssetReference assetReference, Action<T> onCompletedAction, Action<float> percentageAction = null) where T : UnityEngine.Object
        {
            // A reference that is not yet valid has not been loaded, so it is loaded here;
            // otherwise the already loaded asset is returned without a new handle.
            if (!assetReference.IsValid())
            {
                AsyncOperationHandle assetLoadingHandle = assetReference.LoadAssetAsync<T>();

                // A load that completes synchronously returns here, its handle stored in its holder
                // as below, so ReleaseAll releases it too.
                if (assetLoadingHandle.IsDone)
                {
                    onCompletedAction?.Invoke((T)assetLoadingHandle.Result);
                    operationHolderDictionary[typeof(T)].AddNewOperationHandle(assetLoadingHandle);
                    yield break;
                }

                while (!assetLoadingHandle.IsDone)
                {
                    percentageAction?.Invoke(assetLoadingHandle.PercentComplete);
                    // Yielding the handle resumes the coroutine once the operation completes, so
                    // this loop usually runs once and reports progress before and after.
                    yield return assetLoadingHandle;
                    // If the handle was released while waiting, stop without invoking the callback
                    // or storing the handle.
                    if(!assetLoadingHandle.IsValid())
                        yield break;
                
                    percentageAction?.Invoke(assetLoadingHandle.PercentComplete);
                }
                onCompletedAction?.Invoke((T)assetLoadingHandle.Result);
                // Throws KeyNotFoundException when no holder was registered for T, after the
                // caller already received the asset.
                operationHolderDictionary[typeof(T)].AddNewOperationHandle(assetLoadingHandle);
            }
            else
            {
                // A load of this reference still in flight is waited for, so its asset is returned.
                yield return assetReference.OperationHandle;
                // Cast throws if the previously loaded asset is not a T.
                var asset = (T)assetReference.Asset;
                onCompletedAction?.Invoke(asset);
            }
        }

        /// <summary>
        /// Releases all loaded Addressable assets.
        /// </summary>
        public void ReleaseAllLoadedAssets()
        {
            foreach (var operationElements in operationHolderDictionary)
                operationElements.Value.ReleaseAll();
            
            // Unloading is deferred 1.5 seconds so releases can settle first.
            UnloadUnusedAssetsWithDelay();
        }

        public void ReleaseLoadedTargetAsset<T>(T asset) where T : UnityEngine.Object
        {
            foreach (var operationElements in operationHolderDictionary)
            {
                // Only the holder registered for exactly typeof(T) is asked; a subclass or base
                // type key will not match.
                if (operationElements.Key == typeof(T))
                {
                    operationElements.Value.ReleaseTargetAsset(asset);
                    break;
                }
            }
        
            UnloadUnusedAssetsWithDelay();
        }

        /// <summary>
        /// Instantiate Addressable object with Addressable pool. Use Asset Reference instantiation.
        /// </summary>
        /// <param name="assetReference">assetReference.RuntimeKey = prefab name</param>
        /// <param name="percentageAction">Returns loading percentage</param>
        /// <param name="onCompletedAction">Returns loaded gameObject</param>
        public void InstantiateAssetAsync(AssetReference assetReference, Action<GameObject> onCompletedAction, Action<float> percentageAction = null)
        {
            StartCoroutine(InstantiateAssetAsyncInternal(assetReference, onCompletedAction, percentageAction));
        }

        private IEnumerator InstantiateAssetAsyncInternal(AssetReference assetReference, Action<GameObject> onCompletedAction, Action<float> percentageAction)
        {
            var assetLoadingHandle = assetReference.InstantiateAsync();
            
            // As with loading, a synchronous instantiation is tracked too, so
            // ReleaseAllInstantiatedObjects releases it.
            if (assetLoadingHandle.IsDone)
            {
                var obj = assetLoadingHandle.Result;
                // Resets scale to one after instantiation for every object.
                obj.transform.localScale = Vector3.one;
                onCompletedAction?.Invoke(obj);
                AsyncOperationGameObjectHandleHolder.Instance.AddNewOperationHandle(assetLoadingHandle);
                yield break;
            }

            while (!assetLoadingHandle.IsDone)
            {
                percentageAction?.Invoke(assetLoadingHandle.PercentComplete);
                yield return assetLoadingHandle;
            }

            var gObj = assetLoadingHandle.Result;
            gObj.transform.localScale = Vector3.one;
            onCompletedAction?.Invoke(gObj);
            
            // Tracked after the callback runs, so a release requested inside the callback will not
            // find this handle.
            AsyncOperationGameObjectHandleHolder.Instance.AddNewOperationHandle(assetLoadingHandle);
        }

        public void ReleaseAllInstantiatedObjects()
        {
            AsyncOperationGameObjectHandleHolder.Instance.ReleaseAll();
            UnloadUnusedAssetsWithDelay();
        }
        
        public void ReleaseTargetGameObject(GameObject targetGameObject)
        {
            AsyncOperationGameObjectHandleHolder.Instance.ReleaseTargetAsset(targetGameObject);
            UnloadUnusedAssetsWithDelay();
        }

        private void UnloadUnusedAssetsWithDelay()
        {
            // Each release starts its own delayed coroutine; several releases in a row schedule
            // several unloads.
            StartCoroutine(UnloadUnusedAssetsCoroutine());
        }
        
        private IEnumerator UnloadUnusedAssetsCoroutine()
        {
            // Waits 1.5 seconds of scaled time, so this delay stretches or stalls when
            // Time.timeScale changes.
            yield return new WaitForSeconds(1.5f);
            AppSystem.Instance.UnloadUnusedAssets();
        }
    }
}
