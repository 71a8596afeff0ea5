// Stand-in for Unity Purchasing: the types that purchase reports carry.
namespace UnityEngine.Purchasing
{
    public class PurchaseEventArgs { }

    public class Product { }

    public enum PurchaseFailureReason { }
}
