/*
 * Serializable response pairing a tag string with a RemoteParameters payload.
 */
using System;

namespace ElephantSDK
{
	[Serializable]
	internal class ConfigResponse
	{
		public string tag;
		public RemoteParameters data;
	}
}
