// Stand-in for Unity's Instantiate: clones a hierarchy and its serialized field values; references that point
// inside the original point at the clone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, bool place, Vector3 position, Quaternion rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is ScriptableObject so)
            {
                var copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
                var seen = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
                foreach (FieldInfo f in SerializedFields(so.GetType()))
                    f.SetValue(copy, Remap(f.GetValue(so), seen));
                copy.name = so.name + "(Clone)";
                return copy;
            }
            GameObject source = original is Component c ? c.gameObject : (GameObject)original;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject clone = null;
            Engine.Deferred(() =>
            {
                clone = CloneObject(source, map);
                foreach (KeyValuePair<object, object> pair in map.ToList())
                    if (pair.Key is Component from && !(from is Transform))
                        CopyFields(from, (Component)pair.Value, map);
                clone.name = source.name + "(Clone)";
                if (parent != null) clone.transform.SetParent(parent, false);
                if (place) { clone.transform.position = position; clone.transform.rotation = rotation; }
                foreach (Component added in map.Values.OfType<Component>()) Engine.ComponentAdded(added);
            });
            return (Object)map[original];
        }

        private static GameObject CloneObject(GameObject source, Dictionary<object, object> map)
        {
            GameObject go = source.transform is RectTransform ? new GameObject(source.name, typeof(RectTransform)) : new GameObject(source.name);
            go.isAsset = false;
            go.SetActiveSilently(source.activeSelf);
            go.tag = source.tag;
            go.layer = source.layer;
            map[source] = go;
            map[source.transform] = go.transform;
            Transform st = source.transform, ct = go.transform;
            ct.localPosition = st.localPosition; ct.localRotation = st.localRotation; ct.localScale = st.localScale;
            if (st is RectTransform sr && ct is RectTransform cr)
            {
                cr.sizeDelta = sr.sizeDelta; cr.anchorMin = sr.anchorMin; cr.anchorMax = sr.anchorMax; cr.pivot = sr.pivot;
                cr.offsetMin = sr.offsetMin; cr.offsetMax = sr.offsetMax;
            }
            foreach (Component comp in source.components)
            {
                if (comp is Transform) continue;
                var copy = (Component)Activator.CreateInstance(comp.GetType(), true);
                copy.gameObjectValue = go;
                go.components.Add(copy);
                map[comp] = copy;
            }
            foreach (Transform child in st.children)
            {
                GameObject childClone = CloneObject(child.gameObject, map);
                childClone.transform.SetParentSilently(ct);
            }
            return go;
        }

        private static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
                f.SetValue(to, Remap(f.GetValue(from), map));
        }

        /// <summary>Unity's serialized fields: public or [SerializeField], not static, const or [NonSerialized].
        /// Stand-in components (this assembly) keep all their state.</summary>
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(ScriptableObject) && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Engine.AnyInstance | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly && !f.IsPublic && t.Assembly != typeof(Cloner).Assembly) continue;
                    if (f.IsNotSerialized || f.IsLiteral) continue;
                    if (t.Assembly == typeof(Cloner).Assembly || JsonUtility.IsMarkedSerialized(f))
                        yield return f;
                }
        }

        private static object Remap(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out object m) ? m : o;
                case string _: return value;
                // Delegate fields keep the same delegate reference in the clone here. Unity does
                // not serialize plain delegate fields, so in a Unity clone such a field would hold
                // only what the new instance's initializer gave it.
                case Delegate _: return value;
            }
            Type type = value.GetType();
            if (type.IsValueType) return value;
            // A plain object reached twice through the fields maps to one copy, so references
            // shared in the original stay shared in the clone. Unity serializes such
            // [Serializable] class instances inline unless they are marked [SerializeReference],
            // so each of its fields would get its own copy.
            if (map.TryGetValue(value, out object done)) return done;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                map[value] = copy;
                for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && type.IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(type);
                map[value] = copy;
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            if (value is IDictionary dict && type.IsGenericType)
            {
                var copy = (IDictionary)Activator.CreateInstance(type);
                map[value] = copy;
                // Dictionaries are copied entry by entry, with each key and value remapped. Unity
                // does not serialize dictionaries, so its Instantiate would not carry their
                // contents over to the clone.
                foreach (DictionaryEntry e in dict) copy[Remap(e.Key, map)] = Remap(e.Value, map);
                return copy;
            }
            if (type.IsSerializable)
            {
                object copy = RuntimeHelpers.GetUninitializedObject(type);
                map[value] = copy;
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(Engine.AnyInstance | BindingFlags.DeclaredOnly))
                        f.SetValue(copy, Remap(f.GetValue(value), map));
                return copy;
            }
            return value;
        }
    }
}
