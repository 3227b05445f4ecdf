using System;
using System.Runtime.InteropServices;
using Renvaren.Controls;

namespace Renvaren.InteropServices
{
    internal static class Helper
    {
        public static bool UnderCE
        {
            get
            {
                return System.Environment.OSVersion.Platform == System.PlatformID.WinCE; 
            }
        }
    }
    
    public static class WindowsApi
    {

        public enum GWL
        {

            WNDPROC = (-4)
        }

          private const string DllNameW32 = "user32.dll";
          private const string DllNameCE = "coredll.dll";

#if DESKTOP || PocketPC
#else
        [DllImport("coredll.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        static extern IntPtr LoadLibrary(string lpLibFileName);
#endif

        [DllImport(DllNameW32, EntryPoint = "SetWindowLong")]
        static extern IntPtr SetWindowLongW32(IntPtr hWnd, GWL cmd, IntPtr val);

        [DllImport(DllNameCE, EntryPoint = "SetWindowLong")]
        static extern IntPtr SetWindowLongCEOrg(IntPtr hWnd, GWL cmd, IntPtr val);

        [DllImport("SetWindowLong.dll", EntryPoint = "SetWindowLong", SetLastError = true)]
        static extern IntPtr SetWindowLongCEEx(IntPtr hWnd, GWL nIndex, IntPtr newProc);

        static Func<IntPtr, GWL, IntPtr, IntPtr> SetWindowLongHandler;

        static WindowsApi()
        {
            if (Helper.UnderCE)
            {
                SetWindowLongHandler = SetWindowLongCEOrg;
#if DESKTOP || PocketPC
#else
                if (LoadLibrary("SetWindowLong.dll") != IntPtr.Zero)
                {
                    SetWindowLongHandler = SetWindowLongCEEx;
                }
#endif
            }
            else
            {
                SetWindowLongHandler = SetWindowLongW32;
            }
        }

        public static IntPtr SetWindowLong(IntPtr hWnd, GWL cmd, IntPtr val)
        {
            return SetWindowLongHandler(hWnd, cmd, val);
        }
    }
}
