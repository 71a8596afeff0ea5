using UnityEngine;

namespace LanroTra.Level
{
    /// <summary>
    /// An identifier asset: the baskets of a level that name the same one belong together.
    /// </summary>
    [CreateAssetMenu(fileName = "IdentifierData", menuName = "Basket/IdentifierData", order = 2)]
    public class IdentifierData : ScriptableObject
    {
        public int identifier;

        public string IdentifierName => name;
    }

    /// <summary>
    /// A basket slot's identity: its identifier asset and the key of the object it must not take.
    /// </summary>
    [System.Serializable]
    public struct BasketIdentifier
    {
        public IdentifierData IdentifierData;
        public int Identifier;

        public bool IsEmpty() => IdentifierData == null;

        public static bool operator ==(BasketIdentifier a, BasketIdentifier b) =>
            a.IdentifierData == b.IdentifierData && a.Identifier == b.Identifier;

        public static bool operator !=(BasketIdentifier a, BasketIdentifier b) => !(a == b);

        public override bool Equals(object obj) => obj is BasketIdentifier other && this == other;

        public override int GetHashCode() => Identifier;
    }

    /// <summary>
    /// An identifier asset with the number of baskets that are forced to it.
    /// </summary>
    [System.Serializable]
    public class ForcedBasketIdentifier
    {
        public IdentifierData identifier;
        public int forceCount;
    }
}
