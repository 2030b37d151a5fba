/*
 * Synthesizes an RWin+F6 key chord through the native keybd_event call. VkDone presses RWin,
 * presses and releases F6, then releases RWin, so F6 is sent while RWin is held.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace SoftkeysWM
{
    class KeyboardEmulation
    {
        #region Attributes
        private KeyboardEmulation()
        {
        }

        private class NativeMethods
        {
            /// <summary>
            /// Flag bits for dwFlags. KEYUP marks a release rather than a press, and the flags are
            /// combined with bitwise OR.
            /// </summary>
            public const uint
                KEYEVENTF_KEYUP = 0x0002,
                KEYEVENTF_SILENT = 0x0004;


            [DllImport("coredll.dll", EntryPoint = "keybd_event")]
            public static extern void keybd_event(Byte bVk, Byte bScan, uint dwFlags, uint dwExtraInfo);

            private NativeMethods()
            {
            }
        }
        #endregion

        internal static void VkDone()
        {
            // Scan code and extra info stay zero, and the silent flag is set on all four events.
            NativeMethods.keybd_event((byte)Keys.RWin, 0, NativeMethods.KEYEVENTF_SILENT, 0);
            NativeMethods.keybd_event((byte)Keys.F6, 0, NativeMethods.KEYEVENTF_SILENT, 0);
            NativeMethods.keybd_event((byte)Keys.F6, 0, NativeMethods.KEYEVENTF_KEYUP | NativeMethods.KEYEVENTF_SILENT, 0);
            NativeMethods.keybd_event((byte)Keys.RWin, 0, NativeMethods.KEYEVENTF_KEYUP | NativeMethods.KEYEVENTF_SILENT, 0);
        }

    }
}
