/*
 * Holds three string lists that split items into cheap, expensive and rewarded groups. The lists
 * start as null until they are assigned.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LanroTra.Shop.Grocery
{
    public class GroceryItems
    {
        public List<string> CheapItems;
        public List<string> ExpensiveItems;
        public List<string> RewardedItems;
    }
}
