/*
 * Lets Unity serialize a System.Type as a string. Before serialization, the type's
 * assembly-qualified name is written to _classRef. After deserialization, that name is turned back
 * into a Type. Implicit conversions let an instance stand in for a Type or for that string.
 */
using System;
using UnityEngine;

namespace LanroTra.Utility.TypeReferences
{
	[Serializable]
	public sealed partial class ClassTypeReference : ISerializationCallbackReceiver
	{
		public static string GetClassRef(Type type)
		{
			if (type == null)
				return "";

			string assemblyQualifiedName = type.AssemblyQualifiedName;
			var regex = new System.Text.RegularExpressions.Regex(@"(?<major>\d+)\.(?<minor>\d+)\.(?<build>\d+)\.(?<revision>\d+)");

			return regex.Replace(assemblyQualifiedName, "0.0.0.0");
		}

		/// <summary>
		/// The type is kept by its assembly-qualified name, which is what gets serialized.
		/// </summary>
		[SerializeField] private string _classRef;

		public ClassTypeReference()
		{
		}

		public ClassTypeReference(Type type)
		{
			Type = type;
		}

		void ISerializationCallbackReceiver.OnAfterDeserialize()
		{
			// An empty name gives null. An unresolvable name also gives null, because Type.GetType
			// returns null rather than throwing.
			Type = string.IsNullOrEmpty(_classRef) ? null : Type.GetType(_classRef);
		}

		void ISerializationCallbackReceiver.OnBeforeSerialize()
		{
			_classRef = GetClassRef(Type);
		}

		public override string ToString()
		{
			return Type != null ? Type.FullName : "";
		}

		public Type Type
		{
			get;
			set;
		}

		#region Implicit conversions
		
		/// <summary>
		/// Gives the versionless assembly-qualified name, not the FullName from ToString. The
		/// reference itself must be non-null.
		/// </summary>
		public static implicit operator string(ClassTypeReference typeReference)
		{
			return GetClassRef(typeReference.Type);
		}

		public static implicit operator Type(ClassTypeReference typeReference)
		{
			return typeReference.Type;
		}

		public static implicit operator ClassTypeReference(Type type)
		{
			return new ClassTypeReference(type);
		}
		#endregion
	}
}
