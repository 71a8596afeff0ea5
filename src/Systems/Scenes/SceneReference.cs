using System;
using UnityEngine;

namespace LanroTra.Systems.Scenes
{
	[Serializable]
	public class SceneReference : ISerializationCallbackReceiver
	{
		public string ScenePath
		{
			get
			{
				return this.scenePath;
			}
			set
			{
				this.scenePath = value;
			}
		}

		/// <summary>
		/// A null reference converts to a null string instead of throwing, so a SceneReference can
		/// be passed straight to calls that take a scene path.
		/// </summary>
		public static implicit operator string(SceneReference sceneReference)
		{
			return sceneReference != null ? sceneReference.ScenePath : null;
		}

		public void OnBeforeSerialize()
		{
		}

		public void OnAfterDeserialize()
		{
		}

		/// <summary>
		/// Unity serializes this private field because of SerializeField; ScenePath is the only way
		/// code reads or changes it.
		/// </summary>
		[SerializeField]
		private string scenePath;
	}
}
