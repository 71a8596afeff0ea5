/*
 * Serializable response; update_conversion defaults true, send_false_events defaults false.
 */
using System;

namespace ElephantSDK
{
	[Serializable]
	public class AdRevenueResponse
	{
		public bool update_conversion = true;
		public bool send_false_events = false;
		public int value;
		public float d0_rev;
	}
}
