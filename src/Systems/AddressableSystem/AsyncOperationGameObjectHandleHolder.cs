/*
 * Tracks instantiation handles for GameObjects and releases them with
 * Addressables.ReleaseInstance, which also destroys the instantiated object, instead of the plain
 * Addressables.Release used by its base class.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using Object = UnityEngine.Object;

namespace LanroTra.Systems.AddressableSystem
{
    public class AsyncOperationGameObjectHandleHolder : AsyncOperationHandleHolder<GameObject>
    {
        public override void ReleaseAll()
        {
            foreach (var instantiationHandle in allAsyncOperationHandleList)
                Addressables.ReleaseInstance(instantiationHandle);
            
            allAsyncOperationHandleList.Clear();
        }

        public override void ReleaseTargetAsset<T>(T asset)
        {
            foreach (var instantiationHandle in allAsyncOperationHandleList)
            {
                // UnityEngine.Object's != operator is used here; only the first handle whose
                // result matches is released, and the loop breaks right after removing it, since
                // changing the list would end a foreach enumeration.
                if ((instantiationHandle.Result as Object) != asset)
                    continue;
                
                Addressables.ReleaseInstance(instantiationHandle);
                allAsyncOperationHandleList.Remove(instantiationHandle);
                
                break;
            }
        }
    }
}
