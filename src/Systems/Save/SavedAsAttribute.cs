/*
 * Attribute for a field or property with an optional save key. The parameterless constructor
 * leaves Key null.
 */
using System;

namespace LanroTra.Systems.Save
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class SavedAsAttribute : Attribute
    {
        public string Key { get; private set; }

        public SavedAsAttribute()
        {
        }

        public SavedAsAttribute(string key)
        {
            Key = key;
        }
    }
}
