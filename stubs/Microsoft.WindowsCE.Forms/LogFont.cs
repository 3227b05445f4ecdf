// Stand-in for the .NET Compact Framework's Microsoft.WindowsCE.Forms, not the real library: the
// LogFont type and enums that the rotated-font code looks up by name (on Windows CE only). Field
// order follows the Win32 LOGFONT structure; the enum values are the Win32 constants.
namespace Microsoft.WindowsCE.Forms
{
    public enum LogFontWeight
    {
        Bold = 700,
    }

    public enum LogFontCharSet : byte
    {
        Default = 1,
    }

    public enum LogFontPrecision : byte
    {
        Default = 0,
    }

    public enum LogFontClipPrecision : byte
    {
        Default = 0,
    }

    public enum LogFontQuality : byte
    {
        ClearType = 5,
    }

    public enum LogFontPitchAndFamily : byte
    {
        Default = 0,
    }

    public class LogFont
    {
        public int Height;
        public int Width;
        public int Escapement;
        public int Orientation;
        public LogFontWeight Weight;
        public byte Italic;
        public byte Underline;
        public byte StrikeOut;
        public LogFontCharSet CharSet;
        public LogFontPrecision OutPrecision;
        public LogFontClipPrecision ClipPrecision;
        public LogFontQuality Quality;
        public LogFontPitchAndFamily PitchAndFamily;
        public string FaceName;
    }
}
