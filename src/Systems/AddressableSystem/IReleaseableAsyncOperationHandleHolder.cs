using System;
using UnityEngine;

namespace LanroTra.Systems.AddressableSystem
{
    /// <summary>
    /// Covariant in T, so a holder of Texture2D can be used as a holder of Texture.
    /// </summary>
    public interface
        IReleaseableAsyncOperationHandleHolder<out T> where T : UnityEngine.Object
    {
        void ReleaseAll();
        void ReleaseTargetAsset<TAsset>(TAsset asset) where TAsset : UnityEngine.Object;
    }
}
