/*
 * Declares the COM interfaces and enums through which managed code reaches a native imaging
 * library: locking bitmap bits, drawing images and thumbnails, encoder sinks and the standard
 * IStream. Each interface derives from IUnknown, and the runtime binds its members to vtable slots
 * in declaration order, so members must keep their order even where they take no parameters. Only
 * IStream marks its members PreserveSig; on the other interfaces a failing HRESULT surfaces as an
 * exception.
 */
using System;
using System.Runtime.InteropServices;

namespace Renvaren.Drawing.Imaging
{
    internal enum BitmapLockMode
    {
        Read = 1
    }

    internal enum BufferDisposalFlag
    {
        BufferDisposalFlagNone = 0,
        BufferDisposalFlagGlobalFree = 1,
        BufferDisposalFlagCoTaskMemFree = 2,
        BufferDisposalFlagUnmapView = 3
    }

    internal enum DesiredAccess : uint
    {
        /// <summary>
        /// Win32 generic access rights; each is a separate bit, so the two can be OR-ed for
        /// read-write access.
        /// </summary>
        GENERIC_READ = 0x80000000,
        GENERIC_WRITE = 0x40000000
    }

    [ComImport]
    [Guid("327ABDAA-072B-11D3-9D7B-0000F81EF32E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    internal interface IBitmapImage
    {
        int GetSize();
        int GetPixelFormatID();
        /// <summary>
        /// LockBits fills lockedBitmapData, and UnlockBits takes that same structure back to
        /// release the lock.
        /// </summary>
        int LockBits(ref RECT rect, BitmapLockMode flags, PixelFormatID pixelFormat, ref ImageData lockedBitmapData);
        int UnlockBits(ref ImageData lockedBitmapData);
        int GetPalette();
        int SetPalette();
    }

    [ComImport]
    [Guid("327ABDA9-072B-11D3-9D7B-0000F81EF32E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    internal interface IImage
    {
        int GetPhysicalDimension();
        int GetImageInfo(out ImageInfo imageInfo);
        int SetImageFlags(uint flags);
        /// <summary>
        /// srcRect is a raw pointer rather than a RECT, so a caller can pass IntPtr.Zero instead of
        /// a rectangle.
        /// </summary>
        int Draw(IntPtr hdc, ref RECT dstRect, IntPtr srcRect);
        int PushIntoSink(IntPtr sink);
        int GetThumbnail(uint thumbWidth, uint thumbHeight, out IImage thumbImage);
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("327ABDAC-072B-11D3-9D7B-0000F81EF32E")]
    internal interface IImageEncoder
    {
        int InitEncoder();
        int TerminateEncoder();
        /// <summary>
        /// The sink comes back as a raw pointer, the same type that IImage.PushIntoSink accepts.
        /// </summary>
        int GetEncodeSink(ref IntPtr sink);
        int SetFrameDimension();
        int GetEncoderParameterListSize();
        int GetEncoderParameterList();
        int SetEncoderParameters();
    }

    [ComImport]
    [Guid("0000000c-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IStream
    {
        [PreserveSig]
        int Read(IntPtr pv, int cb, IntPtr pcbRead);
        [PreserveSig]
        int Write(IntPtr pv, int cb, IntPtr pcbWritten);
        [PreserveSig]
        int Seek(long dlibMove, int dwOrigin, IntPtr plibNewPosition);
        [PreserveSig]
        int SetSize(long libNewSize);
        [PreserveSig]
        int CopyTo(IStream pstm, long cb, IntPtr pcbRead, IntPtr pcbWritten);
        [PreserveSig]
        int Commit(int grfCommitFlags);
        [PreserveSig]
        int Revert();
        [PreserveSig]
        int LockRegion(long libOffset, long cb, int dwLockType);
        [PreserveSig]
        int UnlockRegion(long libOffset, long cb, int dwLockType);
        [PreserveSig]
        int Stat(ref STATSTG pstatstg, STATFLAG grfStatFlag);
        [PreserveSig]
        int Clone(out IStream ppstm);
    }
}
