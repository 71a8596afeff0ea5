/*
 * Declares enumerable JSONNode subclasses for arrays and objects, plus numbered binary tags for
 * node kinds.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace com.adjust.sdk
{
    public partial class JSONArray : JSONNode, IEnumerable
    {
    }

    public partial class JSONClass : JSONNode, IEnumerable
    {
    }
    /// <summary>
    /// Numbering starts at 1, so FloatValue is 7.
    /// </summary>
    public enum JSONBinaryTag
    {
        Array = 1,
        Class,
        Value,
        IntValue,
        DoubleValue,
        BoolValue,
        FloatValue
    }
}
