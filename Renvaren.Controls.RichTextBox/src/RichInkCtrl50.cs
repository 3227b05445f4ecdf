/*
 * Works like RichInkCtrl20 but creates the control from the RICHEDIT50 window class, picking the
 * wide or ANSI class name by the platform's default character size.
 */
namespace Renvaren.Controls.RichTextBox {
	using System;
	using System.Resources;
	using System.Runtime.InteropServices;

    using System.Windows.Forms;

	internal class RichInkCtrl50 : RichInkCtrl20 {

        public static string ClassName50 {
            get {
                if( Marshal.SystemDefaultCharSize != 1 ) {// UNICODE
                    return "RICHEDIT50W";
                }
                return "RICHEDIT50A";
            }
        }
        
        public RichInkCtrl50(IntPtr handle, NativeMethods meth) : base(handle, meth) {
        }

    }
}
