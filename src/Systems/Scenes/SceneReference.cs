/*
 * Keeps a scene's asset path in a field Unity serializes, and converts it on demand to a string,
 * to a bool for whether a path is set, to a scene name, to a lookup key and to the matching loaded
 * Scene.
 */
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
		/// A null reference converts to null, not to an empty string.
		/// </summary>
		public static implicit operator string(SceneReference sceneReference)
		{
			return sceneReference != null ? sceneReference.ScenePath : null;
		}

		/// <summary>
		/// True when a scene is assigned.
		/// </summary>
		public static implicit operator bool(SceneReference sceneReference)
		{
			return sceneReference != null && !string.IsNullOrEmpty(sceneReference.ScenePath);
		}

		/// <summary>
		/// The scene's name: its file name without the extension.
		/// </summary>
		public string SceneName => System.IO.Path.GetFileNameWithoutExtension(ScenePath);

		/// <summary>
		/// An empty path gives a null key instead of an empty string.
		/// </summary>
		public object RuntimeKey => string.IsNullOrEmpty(ScenePath) ? null : ScenePath;

		public UnityEngine.SceneManagement.Scene LoadedScene => UnityEngine.SceneManagement.SceneManager.GetSceneByPath(ScenePath);

		public void OnBeforeSerialize()
		{
		}

		public void OnAfterDeserialize()
		{
		}

		/// <summary>
		/// SerializeField lets Unity save this private path.
		/// </summary>
		[SerializeField]
		private string scenePath;
	}
}
