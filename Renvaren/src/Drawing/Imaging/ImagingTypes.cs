// Stand-in: the imaging and WIC interop types that the declarations in ImagingInterop.cs and
// WicInterop.cs name but no file held; laid out as the Windows imaging and WIC headers define them.
using System;
using System.Runtime.InteropServices;

namespace Renvaren.Drawing.Imaging
{
    /// <summary>
    /// Pixel format identifiers of the imaging API; the values are the same as
    /// System.Drawing.Imaging.PixelFormat.
    /// </summary>
    internal enum PixelFormatID
    {
        PixelFormatUndefined = 0,
        PixelFormat16bppRGB555 = 0x00021005,
        PixelFormat16bppRGB565 = 0x00021006,
        PixelFormat24bppRGB = 0x00021808,
        PixelFormat32bppRGB = 0x00022009,
        PixelFormat32bppARGB = 0x0026200A,
        PixelFormat32bppPARGB = 0x000E200B
    }

    /// <summary>
    /// Image description returned by IImage.GetImageInfo.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct ImageInfo
    {
        public Guid RawDataFormat;
        public PixelFormatID PixelFormat;
        public uint Width;
        public uint Height;
        public uint TileWidth;
        public uint TileHeight;
        public double Xdpi;
        public double Ydpi;
        public uint Flags;
    }

    /// <summary>
    /// Flags of IStream.Stat.
    /// </summary>
    internal enum STATFLAG
    {
        STATFLAG_DEFAULT = 0,
        STATFLAG_NONAME = 1,
        STATFLAG_NOOPEN = 2
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct WICRect
    {
        public int X;
        public int Y;
        public int Width;
        public int Height;
    }

    internal enum WICBitmapEncoderCacheOption
    {
        WICBitmapEncoderCacheInMemory = 0,
        WICBitmapEncoderCacheTempFile = 1,
        WICBitmapEncoderNoCache = 2
    }

    internal enum WICBitmapInterpolationMode
    {
        WICBitmapInterpolationModeNearestNeighbor = 0,
        WICBitmapInterpolationModeLinear = 1,
        WICBitmapInterpolationModeCubic = 2,
        WICBitmapInterpolationModeFant = 3
    }

    /// <summary>
    /// Only passed through CopyPalette; no method of it is called.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("00000040-a8f2-4877-ba0a-fd2b6645fb94")]
    internal interface IWICPalette
    {
    }
}
