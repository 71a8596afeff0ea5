/*
 * Serializable record pairing an action string with a data string.
 */
using System;

namespace ElephantSDK
{
	[Serializable]
	public class GDPROptionDetailModel
	{
		public string action;

		public string data;
	}
}
