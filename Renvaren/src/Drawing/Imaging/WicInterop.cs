/*
 * Declares the Windows Imaging Component COM interfaces used to decode, scale and encode bitmaps.
 * A decoder returns frames by index, and frames and scalers both expose the IWICBitmapSource
 * methods, so a decoded frame can feed a scaler and pixels can be read from either with
 * CopyPixels. An encoder is initialized on an IStream and creates frame encoders that take a size,
 * a pixel format and pixel rows. Members bind to vtable slots in declaration order.
 */
using System;
using System.Runtime.InteropServices;

namespace Renvaren.Drawing.Imaging
{
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("9EDDE9E7-8DEE-47ea-99DF-E6FAF2ED44BF")]
    internal interface IWICBitmapDecoder
    {
        int QueryCapability();
        int Initialize();
        int GetContainerFormat();
        int GetDecoderInfo();
        int CopyPalette();
        int GetMetadataQueryReader();
        int GetPreview();
        int GetColorContexts();
        int GetThumbnail();
        int GetFrameCount();
        int GetFrame(uint index, out IWICBitmapFrameDecode ppIBitmapFrame);
    }

    [ComImport]
    [Guid("00000103-a8f2-4877-ba0a-fd2b6645fb94")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IWICBitmapEncoder
    {
        /// <summary>
        /// The encoder writes into pIStream, so Initialize has to come before CreateNewFrame.
        /// </summary>
        int Initialize(IStream pIStream, WICBitmapEncoderCacheOption cacheOption);
        int GetContainerFormat();
        int GetEncoderInfo();
        int SetColorContexts();
        int SetPalette();
        int SetThumbnail();
        int SetPreview();
        int CreateNewFrame(out IWICBitmapFrameEncode ppIFrameEncode, IntPtr ppIEncoderOptions);
        int Commit();
        int GetMetadataQueryWriter();
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("3B16811B-6A43-4ec9-A813-3D930C13B940")]
    internal interface IWICBitmapFrameDecode : IWICBitmapSource
    {
        /// <summary>
        /// Interop does not carry inherited members into a derived interface's vtable, so the five
        /// IWICBitmapSource methods are redeclared with new, in base order, ahead of this
        /// interface's own slots.
        /// </summary>
        new int GetSize(out uint puiWidth, out uint puiHeight);
        new int GetPixelFormat(out Guid pPixelFormat);
        new int GetResolution();
        new int CopyPalette(IWICPalette pIPalette);
        new int CopyPixels(ref WICRect prc, uint cbStride, uint cbBufferSize, IntPtr pbBuffer);
        int GetMetadataQueryReader();
        int GetColorContexts();
        int GetThumbnail();
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("00000105-a8f2-4877-ba0a-fd2b6645fb94")]
    internal interface IWICBitmapFrameEncode
    {
        int Initialize();
        int SetSize(uint uiWidth, uint uiHeight);
        int SetResolution();
        /// <summary>
        /// Passed by ref because the encoder may replace the requested format with the closest one
        /// it supports.
        /// </summary>
        int SetPixelFormat(ref Guid pPixelFormat);
        int SetColorContexts();
        int SetPalette();
        int SetThumbnail();
        /// <summary>
        /// Takes lineCount rows from pbPixels, cbStride bytes apart, once SetSize and
        /// SetPixelFormat have been called.
        /// </summary>
        int WritePixels(uint lineCount, uint cbStride, uint cbBufferSize, IntPtr pbPixels);
        int WriteSource();
        int Commit();
        int GetMetadataQueryWriter();
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("00000302-a8f2-4877-ba0a-fd2b6645fb94")]
    internal interface IWICBitmapScaler : IWICBitmapSource
    {
        new int GetSize(out uint puiWidth, out uint puiHeight);
        new int GetPixelFormat(out Guid pPixelFormat);
        new int GetResolution();
        new int CopyPalette(IWICPalette pIPalette);
        new int CopyPixels(ref WICRect prc, uint cbStride, uint cbBufferSize, IntPtr pbBuffer);
        /// <summary>
        /// Same slot layout as the frame decoder; Initialize then wraps pISource at the given
        /// target width and height.
        /// </summary>
        int Initialize(IWICBitmapSource pISource, uint uiWidth, uint uiHeight, WICBitmapInterpolationMode mode);
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("00000120-a8f2-4877-ba0a-fd2b6645fb94")]
    internal interface IWICBitmapSource
    {
        int GetSize(out uint puiWidth, out uint puiHeight);
        int GetPixelFormat(out Guid pPixelFormat);
        int GetResolution();
        int CopyPalette(IWICPalette pIPalette);
        /// <summary>
        /// cbStride is the byte length of one row and cbBufferSize that of the whole buffer, which
        /// must hold the rows of prc at that stride.
        /// </summary>
        int CopyPixels(ref WICRect prc, uint cbStride, uint cbBufferSize, IntPtr pbBuffer);
    }
}
