// Stand-in for Unity's Addressables package: an asset's key is its Resources path; a load or an instantiation finishes
// one frame after it is asked for, and a release lets go of the loaded asset or destroys the instance.
using System.Collections;

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    public enum AsyncOperationStatus { None, Succeeded, Failed }

    /// <summary>The state one load or instantiation shares with every copy of its handle.</summary>
    internal class AsyncOperation
    {
        internal object result;
        internal int readyFrame;
        internal bool released;
        internal bool isInstance;
        internal bool IsDone => Time.frameCount >= readyFrame;
    }

    public struct AsyncOperationHandle : IEnumerator
    {
        internal AsyncOperation operation;

        public bool IsDone => operation != null && operation.IsDone;
        public object Result => IsDone ? operation.result : null;
        /// <summary>
        /// Jumps straight from 0 to 1 in this stub, while Addressables reports partial progress as
        /// a load runs.
        /// </summary>
        public float PercentComplete => IsDone ? 1f : 0f;
        public AsyncOperationStatus Status => !IsDone ? AsyncOperationStatus.None : operation.result != null ? AsyncOperationStatus.Succeeded : AsyncOperationStatus.Failed;
        public bool IsValid() => operation != null && !operation.released;

        object IEnumerator.Current => null;
        bool IEnumerator.MoveNext() => !IsDone;
        void IEnumerator.Reset() { }
    }

    public struct AsyncOperationHandle<T> : IEnumerator
    {
        internal AsyncOperation operation;

        public bool IsDone => operation != null && operation.IsDone;
        public T Result => IsDone ? (T)operation.result : default;
        public float PercentComplete => IsDone ? 1f : 0f;
        public bool IsValid() => operation != null && !operation.released;

        public static implicit operator AsyncOperationHandle(AsyncOperationHandle<T> handle) =>
            new AsyncOperationHandle { operation = handle.operation };

        object IEnumerator.Current => null;
        bool IEnumerator.MoveNext() => !IsDone;
        void IEnumerator.Reset() { }
    }
}

namespace UnityEngine.AddressableAssets
{
    using UnityEngine.ResourceManagement.AsyncOperations;

    public class AssetReference
    {
        private readonly string key;
        private AsyncOperationHandle handle;

        public AssetReference(string key) => this.key = key;

        public object RuntimeKey => key;
        public Object Asset => handle.IsValid() ? handle.Result as Object : null;
        public bool IsValid() => handle.IsValid();
        public AsyncOperationHandle OperationHandle => handle;

        public AsyncOperationHandle<T> LoadAssetAsync<T>() where T : Object
        {
            // A second call replaces the stored handle in this stub; Addressables instead logs an
            // error and returns an invalid handle while the first one is still valid.
            var operation = new AsyncOperation { result = Resources.Load<T>(key), readyFrame = Time.frameCount + 1 };
            handle = new AsyncOperationHandle { operation = operation };
            return new AsyncOperationHandle<T> { operation = operation };
        }

        public AsyncOperationHandle<GameObject> InstantiateAsync(Transform parent = null, bool instantiateInWorldSpace = false)
        {
            GameObject prefab = Resources.Load<GameObject>(key);
            var operation = new AsyncOperation
            {
                result = prefab == null ? null : Object.Instantiate(prefab, parent, instantiateInWorldSpace),
                readyFrame = Time.frameCount + 1,
                isInstance = true,
            };
            return new AsyncOperationHandle<GameObject> { operation = operation };
        }
    }

    public static class Addressables
    {
        public static void Release(AsyncOperationHandle handle)
        {
            if (!handle.IsValid()) return;
            if (handle.operation.isInstance && handle.operation.result is Object instance) Object.Destroy(instance);
            handle.operation.released = true;
            Debug.Log("Addressable released: " + handle.operation.result);
        }

        public static bool ReleaseInstance(AsyncOperationHandle handle)
        {
            Release(handle);
            return true;
        }
    }
}
