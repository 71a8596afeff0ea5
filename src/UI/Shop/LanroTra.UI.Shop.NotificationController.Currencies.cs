using System.Collections.Generic;

namespace LanroTra.UI.Shop
{
	public partial class NotificationController
	{
		/// <summary>
		/// The keys of the currencies the badge knows of.
		/// </summary>
		private readonly List<string> currencyKeys = new List<string>();

		private void Add(string currencyKey)
		{
			if (!currencyKeys.Contains(currencyKey))
				currencyKeys.Add(currencyKey);
		}
	}
}
