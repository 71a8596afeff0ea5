/*
 * Holds the configured CurrencyData assets and finds them by key or by list position.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace LanroTra.Systems.Currency
{
    public class CurrencySystem : BaseSystem<CurrencySystem>
    {
        [SerializeField]
        private List<CurrencyData> currencyScriptables;

        /// <summary>
        /// Returns the first asset with a matching key, or null if none matches.
        /// </summary>
        public CurrencyData GetCurrency(string key) => currencyScriptables.FirstOrDefault(p => p.Key == key);

        /// <summary>
        /// The key of each currency under its position in the list.
        /// </summary>
        public Dictionary<uint, string> GetIdDictionary()
        {
            var ids = new Dictionary<uint, string>();
            for (var i = 0; i < currencyScriptables.Count; i++)
                ids[(uint)i] = currencyScriptables[i].Key;
            return ids;
        }
    }
}
