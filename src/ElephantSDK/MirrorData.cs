/*
 * Serializable key/value string pair.
 */
using System;

namespace ElephantSDK
{
	[Serializable]
	public class MirrorData
	{
		public string key;

		public string value;
	}
}
