/*
 * Holds a rich ink style, meaning a font face and a packed RichInkStyleData record, and on Windows
 * CE reads it from or writes it to the control with EM_GETSTYLE and EM_SETSTYLE. Most setters also
 * raise a bit in risDiff to record which attributes were set. Load and Save share one 256-byte
 * buffer layout: a 32-bit value at offset 0, the font face as 32 UTF-16 characters at offset 4,
 * and RichInkStyleData at offset 68 (4 + 32 × 2).
 */
namespace Renvaren.Controls.RichTextBox {
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Resources;
    using System.Runtime.InteropServices;

    internal class RichInkStyle {
        public string FontFace {
            get { return _FontFace; }
            set {
                _FontFace = value;
                _Data.risDiff |= RISDiff.FontFace;
            }
        }
        public byte FontSize {
            get { return _Data.risSize; }
            set {
                _Data.risSize = (byte)(Math.Abs((short)value));
                _Data.risDiff |= RISDiff.FontSize;
            }
        }
        public FontStyle FontStyle {
            get {
                FontStyle result = FontStyle.Regular;
                if( FontBold ) { result |= FontStyle.Bold; }
                if( FontItalic ) { result |= FontStyle.Italic; }
                if( FontUnderline ) { result |= FontStyle.Underline; }
                if( FontStrikeOut ) { result |= FontStyle.Strikeout; }
                return result;
            }
            set {
                FontStyle style = value;
                bool b;
                // A flag is written only when it differs from the current value, so risDiff
                // records only the attributes this assignment actually changed.
                if( (b = (((style & FontStyle.Bold) != 0))) != FontBold ) { FontBold = b; }
                if( (b = (((style & FontStyle.Italic) != 0))) != FontItalic ) { FontItalic = b; }
                if( (b = (((style & FontStyle.Underline) != 0))) != FontUnderline ) { FontUnderline = b; }
                if( (b = (((style & FontStyle.Strikeout) != 0))) != FontStrikeOut) { FontStrikeOut = b; }
            }
        }
        public byte TextColor {
            get { return _Data.risColor; }
            set {
                _Data.risColor = value;
                _Data.risDiff |= RISDiff.Color;
            }
        }

        public HorizontalAlignment Alignment {
            get { return (HorizontalAlignment)_Data.risAlign; }
            // Unlike the other setters, this one raises no risDiff bit.
            set { _Data.risAlign = (RISAlign)(byte)value; }
        }
        public bool FontBold {
            // Reads the weight field, while the setter updates both the style bit and the weight
            // so the two stay in step.
            get { return _Data.risWeight == RISWeight.Bold; }
            set {
                if( value ) {
                    _Data.risStyle |= RISStyle.Bold;
                    _Data.risWeight = RISWeight.Bold;
                } else {
                    _Data.risStyle &= ~RISStyle.Bold;
                    _Data.risWeight = RISWeight.Regular;
                }
                _Data.risDiff |= RISDiff.Bold | RISDiff.Weight;
            }
        }
        public bool FontUnderline {
            get { return (((_Data.risStyle & RISStyle.Underline) != 0)); }
            set {
                if( value ) { _Data.risStyle |= RISStyle.Underline; } else { _Data.risStyle &= ~RISStyle.Underline; }
                _Data.risDiff |= RISDiff.Underline;
            }
        }
        public bool FontStrikeOut {
            get { return (((_Data.risStyle & RISStyle.StrikeThrough) != 0)); }
            set {
                if( value ) { _Data.risStyle |= RISStyle.StrikeThrough; } else { _Data.risStyle &= ~RISStyle.StrikeThrough; }
                _Data.risDiff |= RISDiff.StrikeOut;
            }
        }
        public bool FontItalic {
            get { return (((_Data.risStyle & RISStyle.Italic) != 0)); }
            set {
                if( value ) { _Data.risStyle |= RISStyle.Italic; } else { _Data.risStyle &= ~RISStyle.Italic; }
                _Data.risDiff |= RISDiff.Italic;
            }
        }
        public bool SelectionBullet {
            get { return (_Data.byte090 == 0xff); }
            set {
                // Clearing writes zero to all five bytes; setting writes a fixed byte pattern, and
                // only byte090 being 0xff is read back.
                if( !value ) { _Data.byte090 = _Data.byte098 = _Data.byte099 = _Data.byte100 = _Data.byte101 = 0; } else {
                    _Data.byte090 = 0xff;
                    _Data.byte098 = 0x98;
                    _Data.byte099 = 0xfe;
                    _Data.byte100 = 0xd0;
                    _Data.byte101 = 2;
                }
            }
        }

        int dwUnknown0;
        string _FontFace;
        RichInkStyleData _Data = new RichInkStyleData();

        public bool Load(NativeMethods meth) {
            if( Environment.OSVersion.Platform == PlatformID.WinCE ) {
                IntPtr LParam = Marshal.AllocHGlobal(256);
                bool result;
                // Succeeds only when the message returns zero; on failure the current fields are
                // left as they were.
                if( result = (meth.SendMessage(EMMessage.EM_GETSTYLE, 0, (int)LParam) == IntPtr.Zero) ) {
                    dwUnknown0 = Marshal.ReadInt32(LParam);
                    long str = (long)LParam;
                    // Reads the face name up to its first null character.
                    this._FontFace = Marshal.PtrToStringUni((IntPtr)(str + 4));
                    _Data = (RichInkStyleData)Marshal.PtrToStructure((IntPtr)(str + 68), typeof(RichInkStyleData));
                }
                Marshal.FreeHGlobal(LParam);
                return result;
            }
            return false;
        }

        public bool Save(NativeMethods meth) {
            if( Environment.OSVersion.Platform == PlatformID.WinCE ) {
                IntPtr LParam = Marshal.AllocHGlobal(256);
                Marshal.WriteInt32(LParam, dwUnknown0);
                long str = (long)LParam;
                // Pads the face name with nulls to 32 characters and copies exactly 32, so longer
                // names are cut to their first 32 characters.
                Marshal.Copy((this._FontFace ?? string.Empty).PadRight(32, '\0').ToCharArray(), 0, (IntPtr)(str + 4), 32);
                Marshal.StructureToPtr(_Data, (IntPtr)(str + 68), false);
                bool result = meth.SendMessage(EMMessage.EM_SETSTYLE, 0, (int)LParam) == IntPtr.Zero;
                Marshal.FreeHGlobal(LParam);
                return result;
            }
            return false;
        }

    }
}
