using System;

namespace LanroTra.Systems.Save
{
    /// <summary>
    /// Keeps a field out of the save file.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class NonSavedAttribute : Attribute
    {
    }
}
