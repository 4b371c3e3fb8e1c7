// Stand-in for the Nice Vibrations haptics package (not its code): there is no vibration motor
// here, so a haptic is printed. HapticTypes, the kinds of haptic, stays with the game in src/.
using System;

namespace MoreMountains.NiceVibrations
{
    public static class MMVibrationManager
    {
        public static void Haptic(Enum type)
        {
            Console.WriteLine("haptic: " + type);
        }
    }
}
