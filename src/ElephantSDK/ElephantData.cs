/*
 * Serializable record of a data string and its session id.
 */
using System;

namespace ElephantSDK
{
	[Serializable]
	public class ElephantData
	{
		public string data;
		public long current_session_id;
	}
}
