// Stand-in for the package activation check the game asks before offering a rewarded box: it always refuses.
namespace LanroTra.CustomBridge
{
    public class ActivationSystem
    {
        public static ActivationSystem Instance { get; } = new ActivationSystem();

        public bool PackageIsActive => false;
    }
}
