// Stand-in for Unity's keyboard input: a key is down for the one frame after a test presses it (touches come through
// the event system instead).
namespace UnityEngine
{
    public enum KeyCode { Alpha1 = 49, Alpha2 = 50 }

    public static class Input
    {
        private static KeyCode pressed;
        private static int pressedFrame = -1;

        public static bool GetKeyDown(KeyCode key) => key == pressed && Time.frameCount == pressedFrame;

        /// <summary>The key goes down in the next frame; only tests call it.</summary>
        internal static void PressKey(KeyCode key)
        {
            pressed = key;
            pressedFrame = Time.frameCount + 1;
        }
    }
}
