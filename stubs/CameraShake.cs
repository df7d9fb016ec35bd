// Stand-in for the CameraShake camera effect: no renderer here, so the shake ends at once and
// calls its callback.
using System;

namespace Thinksquirrel.Utilities
{
    public static class CameraShake
    {
        public static void ShakeAll(Action callback)
        {
            Console.WriteLine("camera shakes");
            callback?.Invoke();
        }
    }
}
