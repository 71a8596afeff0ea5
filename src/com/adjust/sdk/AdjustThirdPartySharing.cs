using System.Collections.Generic;

namespace com.adjust.sdk
{
	public class AdjustThirdPartySharing
	{
		/// <summary>
		/// Nullable, so it has a third state, null, besides true and false.
		/// </summary>
		internal bool? isEnabled;
		/// <summary>
		/// Maps each string key to a list of strings.
		/// </summary>
		internal Dictionary<string, List<string>> granularOptions;

		public void addGranularOption(string partnerName, string key, string value) {}
	}
}
