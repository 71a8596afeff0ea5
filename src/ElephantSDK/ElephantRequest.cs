/*
 * Serializable request record: url, payload, attempt count and last-attempt timestamp.
 */
using System;

namespace ElephantSDK
{
	[Serializable]
	public class ElephantRequest
	{
		public string url;
		public string data;
		public int tryCount;
		public long lastTryTS;
	}
}
