// Stand-in for the handheld device's key API (Calib.SystemLibNet), which cannot be had here.
// It keeps the device's table of user-defined keys and their on/off state in memory and prints
// each change to standard output, so the key map that the program sets can be seen.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calib.SystemLibNet
{
    public static class Api
    {
        // hardware keys 20 to 23 (F1 to F4) default to VK_F1 to VK_F4
        private const int FirstHardwareKey = 20, LastHardwareKey = 23, VK_F1 = 0x70;

        private static readonly Dictionary<KeyValuePair<short, int>, int[]> userDefineKeys =
            new Dictionary<KeyValuePair<short, int>, int[]>();
        private static bool userDefineKeyState;

        public static void SysGetDefaultKey(int key, int[] vkeys)
        {
            Array.Clear(vkeys, 0, vkeys.Length);
            if (key >= FirstHardwareKey && key <= LastHardwareKey)
                vkeys[0] = VK_F1 + key - FirstHardwareKey;
            Console.WriteLine("SysGetDefaultKey: key {0} -> {1}", key, Format(vkeys));
        }

        public static void SysSetUserDefineKey(short context, int key, int[] vkeys)
        {
            userDefineKeys[new KeyValuePair<short, int>(context, key)] = (int[])vkeys.Clone();
            Console.WriteLine("SysSetUserDefineKey: context {0}, key {1} -> {2}", context, key, Format(vkeys));
        }

        public static void SysDeleteUserDefineKeyEx(short context, int key)
        {
            bool deleted = userDefineKeys.Remove(new KeyValuePair<short, int>(context, key));
            Console.WriteLine("SysDeleteUserDefineKeyEx: context {0}, key {1}{2}", context, key, deleted ? "" : " (was not set)");
        }

        public static void SysSetUserDefineKeyState(bool enable)
        {
            userDefineKeyState = enable;
            Console.WriteLine("SysSetUserDefineKeyState: {0} ({1} user-defined keys)", userDefineKeyState, userDefineKeys.Count);
        }

        private static string Format(int[] vkeys)
        {
            return string.Join(" ", vkeys.Where(vk => vk != 0).Select(vk => "0x" + vk.ToString("X2")));
        }
    }
}
