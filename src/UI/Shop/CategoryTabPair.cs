/*
 * Inspector-editable link from a shop category to its tabs and their parent object.
 */
using System;
using UnityEngine;

namespace LanroTra.UI.Shop
{
    [Serializable]
    public class CategoryTabPair
    {
        public ShopCategory Category;
        public ShopTabs[] ShopTabs;
        public GameObject TabParent;

    }
}
