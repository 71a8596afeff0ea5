/*
 * Editor-created asset holding a list of basket object templates; the property returns the list
 * itself, so callers can modify it.
 */
using System.Collections.Generic;
using LanroTra.Baskets.Pool;
using UnityEngine;

namespace LanroTra.Level
{
    [CreateAssetMenu(fileName = "ObjectDatas", menuName = "Basket/ObjectDatas", order = 1)]
    public class ObjectDatas : ScriptableObject
    {
        [SerializeField] private List<BasketObject> basketObjects = new List<BasketObject>();

        public List<BasketObject> BasketObjects => basketObjects;
    }
}
