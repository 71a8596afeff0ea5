namespace LanroTra.Utilities.Extensions
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// Unity's null check: a destroyed object counts as null too.
        /// </summary>
        public static bool IsNotNull(this UnityEngine.Object obj)
        {
            return obj != null;
        }
    }
}
