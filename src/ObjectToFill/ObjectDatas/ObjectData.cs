using UnityEngine;

namespace LanroTra.ObjectToFill.ObjectDatas
{
    /// <summary>
    /// The data asset of an object that is placed in the fridge.
    /// </summary>
    public class ObjectData : ScriptableObject
    {
    }
}
