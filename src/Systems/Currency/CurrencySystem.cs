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
        /// Returns null for an unknown key; with duplicate keys the first in the list wins.
        /// </summary>
        public CurrencyData GetCurrency(string key) => currencyScriptables.FirstOrDefault(p => p.Key == key);
    }
}
