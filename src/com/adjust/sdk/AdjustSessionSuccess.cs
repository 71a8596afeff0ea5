/*
 * Holds the adid, message, timestamp and parsed JSON dictionary of a successful session, all as
 * settable properties.
 */
using System.Collections.Generic;

namespace com.adjust.sdk
{
	public class AdjustSessionSuccess
	{
		public string Adid { get; set; }

		public string Message { get; set; }

		public string Timestamp { get; set; }

		public Dictionary<string, object> JsonResponse { get; set; }

		public void BuildJsonResponseFromString(string jsonResponseString)
		{
		}

		public string GetJsonResponse()
		{
			return null;
		}
	}
}
