/*
 * Serializable key/value string pair used as an ad config parameter.
 */
using System;

namespace ElephantSDK
{
	[Serializable]
	public class AdConfigParameter
	{
		public string key;
		public string value;
	}
}
