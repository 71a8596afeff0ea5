/*
 * Chooses between the Adjust sandbox and production environments.
 */
namespace com.adjust.sdk
{
    public enum AdjustEnvironment
    {
        Sandbox,
        Production
    }
}
