/*
 * Declares the COM interfaces, enumerations, structures and GUIDs through which WMSdk.Core reads
 * Windows Media files. A synchronous reader opens a file, pulls samples and reports its outputs;
 * each output's media props fill a WM_MEDIA_TYPE block, whose format block holds a
 * WMVIDEOINFOHEADER when the format type is WMFORMAT_VideoInfo. Each sample arrives as an
 * INSSBuffer whose pointer gives the raw frame bytes. A metadata editor with the header-info
 * interfaces reads attributes by name or index, and an indexer reports progress through a status
 * callback. Methods marked PreserveSig hand back their HRESULT for comparison with
 * HRESULT_FLAG.HR_OK, while the runtime turns a failing HRESULT from any other method into a
 * COMException.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace WMSdk.Core
{
    // Declarations of the Windows Media Format SDK (wmsdkidl.h) that WMSdk.Core uses. The runtime calls
    // through the vtable, so each interface keeps the published method order up to the last method
    // used, and derived interfaces repeat their base methods first.

    #region Interfaces

    [ComImport, Guid("9397F121-7705-4dc9-B049-98B698188414"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IWMSyncReader
    {
        /// <summary>
        /// Times named with the cns prefix are in 100-nanosecond units, so a millisecond duration
        /// has to be multiplied by 10,000 before it is passed here.
        /// </summary>
        void Open([In, MarshalAs(UnmanagedType.LPWStr)] string pwszFilename);
        void Close();
        /// <summary>
        /// SetRange keeps its HRESULT so that a refused range can be checked instead of throwing.
        /// </summary>
        [PreserveSig]
        int SetRange([In] ulong cnsStartTime, [In] long cnsDuration);
        void SetRangeByFrame([In] ushort wStreamNum, [In] ulong qwFrameNumber, [In] long cFramesToRead);
        /// <summary>
        /// A non-OK result, such as the one at the end of the range, comes back as a value, so the
        /// caller must test it before touching ppSample. The pdwFlags value can be tested against
        /// FrameState.WM_SF_DISCONTINUITY (0x2).
        /// </summary>
        [PreserveSig]
        int GetNextSample([In] ushort wStreamNum, [Out] out INSSBuffer ppSample, [Out] out ulong pcnsSampleTime, [Out] out ulong pcnsDuration,
            [Out] out uint pdwFlags, [Out] out uint pdwOutputNum, [Out] out ushort pwStreamNum);
        /// <summary>
        /// The two arrays are paired by index, and both must hold at least cStreamCount entries.
        /// </summary>
        void SetStreamsSelected([In] ushort cStreamCount, [In, MarshalAs(UnmanagedType.LPArray)] ushort[] pwStreamNumbers,
            [In, MarshalAs(UnmanagedType.LPArray)] WMT_STREAM_SELECTION[] pSelections);
        void GetStreamSelected([In] ushort wStreamNum, [Out] out WMT_STREAM_SELECTION pSelection);
        void SetReadStreamSamples([In] ushort wStreamNum, [In, MarshalAs(UnmanagedType.Bool)] bool fCompressed);
        void GetReadStreamSamples([In] ushort wStreamNum, [Out, MarshalAs(UnmanagedType.Bool)] out bool pfCompressed);
        /// <summary>
        /// pcbLength goes in as the size of pValue and comes out as the number of bytes written.
        /// </summary>
        void GetOutputSetting([In] uint dwOutputNum, [In, MarshalAs(UnmanagedType.LPWStr)] string pszName, [Out] out WMT_ATTR_DATATYPE pType,
            [Out, MarshalAs(UnmanagedType.LPArray)] byte[] pValue, [In, Out] ref ushort pcbLength);
        void SetOutputSetting([In] uint dwOutputNum, [In, MarshalAs(UnmanagedType.LPWStr)] string pszName, [In] WMT_ATTR_DATATYPE Type,
            [In, MarshalAs(UnmanagedType.LPArray)] byte[] pValue, [In] ushort cbLength);
        void GetOutputCount([Out] out uint pcOutputs);
        /// <summary>
        /// The returned props describe the format chosen for that output, and SetOutputProps
        /// applies a changed copy.
        /// </summary>
        void GetOutputProps([In] uint dwOutputNum, [Out, MarshalAs(UnmanagedType.Interface)] out IWMOutputMediaProps ppOutput);
        void SetOutputProps([In] uint dwOutputNum, [In, MarshalAs(UnmanagedType.Interface)] IWMOutputMediaProps pOutput);
        void GetOutputFormatCount([In] uint dwOutputNum, [Out] out uint pcFormats);
        void GetOutputFormat([In] uint dwOutputNum, [In] uint dwFormatNum, [Out, MarshalAs(UnmanagedType.Interface)] out IWMOutputMediaProps ppProps);
        void GetOutputNumberForStream([In] ushort wStreamNum, [Out] out uint pdwOutputNum);
        void GetStreamNumberForOutput([In] uint dwOutputNum, [Out] out ushort pwStreamNum);
        void GetMaxOutputSampleSize([In] uint dwOutput, [Out] out uint pcbMax);
        void GetMaxStreamSampleSize([In] ushort wStream, [Out] out uint pcbMax);
        void OpenStream([In, MarshalAs(UnmanagedType.Interface)] IStream pStream);
    }

    /// <summary>
    /// Casting a reader object to this interface makes the runtime query for this GUID, and the
    /// cast throws InvalidCastException if the object does not support it.
    /// </summary>
    [ComImport, Guid("faed3d21-1b6b-4af7-8cb6-3e189bbc187b"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IWMSyncReader2
    {
        // IWMSyncReader
        void Open([In, MarshalAs(UnmanagedType.LPWStr)] string pwszFilename);
        void Close();
        [PreserveSig]
        int SetRange([In] ulong cnsStartTime, [In] long cnsDuration);
        void SetRangeByFrame([In] ushort wStreamNum, [In] ulong qwFrameNumber, [In] long cFramesToRead);
        [PreserveSig]
        int GetNextSample([In] ushort wStreamNum, [Out] out INSSBuffer ppSample, [Out] out ulong pcnsSampleTime, [Out] out ulong pcnsDuration,
            [Out] out uint pdwFlags, [Out] out uint pdwOutputNum, [Out] out ushort pwStreamNum);
        void SetStreamsSelected([In] ushort cStreamCount, [In, MarshalAs(UnmanagedType.LPArray)] ushort[] pwStreamNumbers,
            [In, MarshalAs(UnmanagedType.LPArray)] WMT_STREAM_SELECTION[] pSelections);
        void GetStreamSelected([In] ushort wStreamNum, [Out] out WMT_STREAM_SELECTION pSelection);
        void SetReadStreamSamples([In] ushort wStreamNum, [In, MarshalAs(UnmanagedType.Bool)] bool fCompressed);
        void GetReadStreamSamples([In] ushort wStreamNum, [Out, MarshalAs(UnmanagedType.Bool)] out bool pfCompressed);
        void GetOutputSetting([In] uint dwOutputNum, [In, MarshalAs(UnmanagedType.LPWStr)] string pszName, [Out] out WMT_ATTR_DATATYPE pType,
            [Out, MarshalAs(UnmanagedType.LPArray)] byte[] pValue, [In, Out] ref ushort pcbLength);
        void SetOutputSetting([In] uint dwOutputNum, [In, MarshalAs(UnmanagedType.LPWStr)] string pszName, [In] WMT_ATTR_DATATYPE Type,
            [In, MarshalAs(UnmanagedType.LPArray)] byte[] pValue, [In] ushort cbLength);
        void GetOutputCount([Out] out uint pcOutputs);
        void GetOutputProps([In] uint dwOutputNum, [Out, MarshalAs(UnmanagedType.Interface)] out IWMOutputMediaProps ppOutput);
        void SetOutputProps([In] uint dwOutputNum, [In, MarshalAs(UnmanagedType.Interface)] IWMOutputMediaProps pOutput);
        void GetOutputFormatCount([In] uint dwOutputNum, [Out] out uint pcFormats);
        void GetOutputFormat([In] uint dwOutputNum, [In] uint dwFormatNum, [Out, MarshalAs(UnmanagedType.Interface)] out IWMOutputMediaProps ppProps);
        void GetOutputNumberForStream([In] ushort wStreamNum, [Out] out uint pdwOutputNum);
        void GetStreamNumberForOutput([In] uint dwOutputNum, [Out] out ushort pwStreamNum);
        void GetMaxOutputSampleSize([In] uint dwOutput, [Out] out uint pcbMax);
        void GetMaxStreamSampleSize([In] ushort wStream, [Out] out uint pcbMax);
        void OpenStream([In, MarshalAs(UnmanagedType.Interface)] IStream pStream);

        // IWMSyncReader2; the timecode arguments are WMT_TIMECODE_EXTENSION_DATA pointers.
        void SetRangeByTimecode([In] ushort wStreamNum, [In] IntPtr pStart, [In] IntPtr pEnd);
        /// <summary>
        /// Like SetRangeByFrame, but it also returns in pcnsStartTime the time, in 100-nanosecond
        /// units, at which reading will start.
        /// </summary>
        void SetRangeByFrameEx([In] ushort wStreamNum, [In] ulong qwFrameNumber, [In] long cFramesToRead, [Out] out ulong pcnsStartTime);
        /// <summary>
        /// Registers an allocator whose AllocateForOutputEx then supplies the buffers for that
        /// output's samples.
        /// </summary>
        void SetAllocateForOutput([In] uint dwOutputNum, [In, MarshalAs(UnmanagedType.Interface)] IWMReaderAllocatorEx pAllocator);
    }

    /// <summary>
    /// Only the two IWMMediaProps methods are declared, so nothing beyond GetMediaType may be
    /// called through this type.
    /// </summary>
    [ComImport, Guid("96406BD7-2B2B-11d3-B36B-00C04F6108FF"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IWMOutputMediaProps
    {
        // IWMMediaProps
        void GetType([Out] out Guid pguidType);
        /// <summary>
        /// pType points to a WM_MEDIA_TYPE followed by its format block; with IntPtr.Zero only the
        /// size is returned in pcbType.
        /// </summary>
        void GetMediaType([In] IntPtr pType, [In, Out] ref uint pcbType);
    }

    [ComImport, Guid("96406BD9-2B2B-11d3-B36B-00C04F6108FF"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IWMMetadataEditor
    {
        /// <summary>
        /// Open and Close bracket any attribute reads made on the same object.
        /// </summary>
        void Open([In, MarshalAs(UnmanagedType.LPWStr)] string pwszFilename);
        void Close();
    }

    /// <summary>
    /// Declares only the base IWMHeaderInfo methods, in their published order.
    /// </summary>
    [ComImport, Guid("15CF9781-454E-482e-B393-85FAE487A810"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IWMHeaderInfo2
    {
        // IWMHeaderInfo
        void GetAttributeCount([In] ushort wStreamNum, [Out] out ushort pcAttributes);
        void GetAttributeByIndex([In] ushort wIndex, [In, Out] ref ushort pwStreamNum, [MarshalAs(UnmanagedType.LPWStr)] string pwszName,
            [In, Out] ref ushort pcchNameLen, [Out] out WMT_ATTR_DATATYPE pType, [Out, MarshalAs(UnmanagedType.LPArray)] byte[] pValue,
            [In, Out] ref ushort pcbLength);
    }

    [ComImport, Guid("15CC68E3-27CC-4ecd-B222-3F5D02D80BD5"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IWMHeaderInfo3
    {
        // IWMHeaderInfo
        void GetAttributeCount([In] ushort wStreamNum, [Out] out ushort pcAttributes);
        void GetAttributeByIndex([In] ushort wIndex, [In, Out] ref ushort pwStreamNum, [MarshalAs(UnmanagedType.LPWStr)] string pwszName,
            [In, Out] ref ushort pcchNameLen, [Out] out WMT_ATTR_DATATYPE pType, [Out, MarshalAs(UnmanagedType.LPArray)] byte[] pValue,
            [In, Out] ref ushort pcbLength);
        /// <summary>
        /// Passing IntPtr.Zero in pValue returns only the size in pcbLength. A second call then
        /// fills a buffer of that size, which pType says how to read. A missing attribute comes
        /// back as a non-OK result rather than an exception, and stream number 0 addresses
        /// file-level attributes.
        /// </summary>
        [PreserveSig]
        int GetAttributeByName([In, Out] ref ushort pwStreamNum, [In, MarshalAs(UnmanagedType.LPWStr)] string pszName,
            [Out] out WMT_ATTR_DATATYPE pType, [In] IntPtr pValue, [In, Out] ref ushort pcbLength);
    }

    /// <summary>
    /// No methods are declared, so a reference of this type only carries the interface identity.
    /// </summary>
    [ComImport, Guid("6d7cdc71-9888-11d3-8edc-00c04f6109cf"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IWMIndexer
    {
    }

    /// <summary>
    /// StartIndexing reports progress through pCallback, handing pvContext back unchanged on each
    /// call.
    /// </summary>
    [ComImport, Guid("b70f1e42-6255-4df0-a6b9-02b212d9e2bb"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IWMIndexer2
    {
        // IWMIndexer
        void StartIndexing([In, MarshalAs(UnmanagedType.LPWStr)] string pwszURL, [In, MarshalAs(UnmanagedType.Interface)] IWMStatusCallback pCallback,
            [In] IntPtr pvContext);
        void Cancel();

        // IWMIndexer2
        void Configure([In] ushort wStreamNum, [In] WMT_INDEXER_TYPE nIndexerType, [In] IntPtr pvInterval, [In] IntPtr pvIndexType);
    }

    /// <summary>
    /// Implemented by the caller. The SDK calls OnStatus with the context pointer that was given to
    /// StartIndexing.
    /// </summary>
    [ComImport, Guid("6d7cdc70-9888-11d3-8edc-00c04f6109cf"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IWMStatusCallback
    {
        void OnStatus([In] WMT_STATUS Status, [In] IntPtr hr, [In] WMT_ATTR_DATATYPE dwType, [In] IntPtr pValue, [In] IntPtr pvContext);
    }

    /// <summary>
    /// Implemented by the caller to supply sample buffers. AllocateForOutputEx keeps its HRESULT,
    /// so the implementation reports failure by returning a code rather than by throwing.
    /// </summary>
    [ComImport, Guid("9F762FA7-A22E-428d-93C9-AC82F3AAFE5A"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IWMReaderAllocatorEx
    {
        void AllocateForStreamEx([In] ushort wStreamNum, [In] uint cbBuffer, [Out] out INSSBuffer ppBuffer, [In] uint dwFlags,
            [In] ulong cnsSampleTime, [In] ulong cnsSampleDuration, [In] IntPtr pvContext);
        [PreserveSig]
        int AllocateForOutputEx([In] uint dwOutputNum, [In] uint cbBuffer, [Out] out INSSBuffer ppBuffer, [In] uint dwFlags,
            [In] ulong cnsSampleTime, [In] ulong cnsSampleDuration, [In] IntPtr pvContext);
    }

    /// <summary>
    /// A sample object handed out by GetNextSample or an allocator.
    /// </summary>
    [ComImport, Guid("E1CD3524-03D7-11d2-9EED-006097D2D7CF"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface INSSBuffer
    {
        void GetLength([Out] out uint pdwLength);
        [PreserveSig]
        int SetLength([In] uint dwLength);
        [PreserveSig]
        int GetMaxLength([Out] out uint pdwLength);
        /// <summary>
        /// The pointer refers to memory owned by the buffer. It stays valid only while the buffer
        /// object is held, so its bytes must be copied, for example with Marshal.Copy, before the
        /// object is released.
        /// </summary>
        void GetBuffer([Out] out IntPtr ppdwBuffer);
        /// <summary>
        /// Returns both the data pointer and its byte count in one call, and keeps the HRESULT.
        /// </summary>
        [PreserveSig]
        int GetBufferAndLength([Out] out IntPtr ppdwBuffer, [Out] out uint pdwLength);
    }

    #endregion

    #region Enumerations

    public enum WMT_RIGHTS
    {
        /// <summary>
        /// No rights requested (0), for content without DRM.
        /// </summary>
        WMT_RIGHT_NO_DRM = 0
    }

    /// <summary>
    /// OFF delivers no samples for the stream, CLEANPOINT_ONLY delivers only key frames, and ON
    /// delivers every sample.
    /// </summary>
    public enum WMT_STREAM_SELECTION
    {
        WMT_OFF = 0,
        WMT_CLEANPOINT_ONLY = 1,
        WMT_ON = 2
    }

    /// <summary>
    /// Decides how an attribute's byte buffer is read. DWORD and BOOL take 4 bytes, QWORD takes 8,
    /// WORD takes 2 and GUID takes 16, while STRING holds null-terminated UTF-16.
    /// </summary>
    public enum WMT_ATTR_DATATYPE
    {
        WMT_TYPE_DWORD = 0,
        WMT_TYPE_STRING = 1,
        WMT_TYPE_BINARY = 2,
        WMT_TYPE_BOOL = 3,
        WMT_TYPE_QWORD = 4,
        WMT_TYPE_WORD = 5,
        WMT_TYPE_GUID = 6
    }

    public enum WMT_INDEXER_TYPE
    {
        WMT_IT_PRESENTATION_TIME = 0,
        WMT_IT_FRAME_NUMBERS = 1,
        WMT_IT_TIMECODE = 2
    }

    /// <summary>
    /// Passed to IWMStatusCallback.OnStatus; no value is read here.
    /// </summary>
    public enum WMT_STATUS
    {
    }

    #endregion

    #region Structures

    /// <summary>
    /// Read from the block filled by GetMediaType. pbFormat points into that same block, so the
    /// block must stay allocated while the WMVIDEOINFOHEADER is read through it. Because pUnk and
    /// pbFormat are pointer-sized, the struct's size depends on whether the process is 32-bit or
    /// 64-bit.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct WM_MEDIA_TYPE
    {
        public Guid majortype;
        public Guid subtype;
        /// <summary>
        /// Marshalled as a 4-byte Win32 BOOL, not a 1-byte bool, so the later fields keep their
        /// native offsets.
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool bFixedSizeSamples;
        [MarshalAs(UnmanagedType.Bool)]
        public bool bTemporalCompression;
        public uint lSampleSize;
        public Guid formattype;
        public IntPtr pUnk;
        public uint cbFormat;
        public IntPtr pbFormat;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct BITMAPINFOHEADER
    {
        /// <summary>
        /// biSize is the size of this header in bytes.
        /// </summary>
        public uint biSize;
        public int biWidth;
        /// <summary>
        /// A positive height marks a bottom-up bitmap whose first stored row is the bottom of the
        /// picture, and a negative height marks a top-down one.
        /// </summary>
        public int biHeight;
        public ushort biPlanes;
        /// <summary>
        /// The bit count sets each row's padded length, as in MovieInfoClass.Stride. For example,
        /// width 320 at 24 bits gives (7680 + 31) / 32 * 4 = 960 bytes per row.
        /// </summary>
        public ushort biBitCount;
        /// <summary>
        /// Zero means uncompressed RGB.
        /// </summary>
        public uint biCompression;
        public uint biSizeImage;
        public int biXPelsPerMeter;
        public int biYPelsPerMeter;
        public uint biClrUsed;
        public uint biClrImportant;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct WMVIDEOINFOHEADER
    {
        public RECT rcSource;
        public RECT rcTarget;
        public uint dwBitRate;
        public uint dwBitErrorRate;
        /// <summary>
        /// Given in 100-nanosecond units, so the frame rate is 10,000,000 / AvgTimePerFrame. For
        /// example, 400,000 gives 25 frames per second.
        /// </summary>
        public long AvgTimePerFrame;
        /// <summary>
        /// Embedded by value, so the bitmap header directly follows the fields above in the format
        /// block.
        /// </summary>
        public BITMAPINFOHEADER bmiHeader;
    }

    #endregion

    /// <summary>
    /// Major types, format types and RGB subtypes of WM_MEDIA_TYPE.
    /// </summary>
    public static class MediaTypes
    {
        /// <summary>
        /// Compared with WM_MEDIA_TYPE.majortype to tell video outputs from audio ones.
        /// </summary>
        public static readonly Guid WMMEDIATYPE_Video = new Guid("73646976-0000-0010-8000-00AA00389B71");
        public static readonly Guid WMMEDIATYPE_Audio = new Guid("73647561-0000-0010-8000-00AA00389B71");
        /// <summary>
        /// When formattype equals this value, pbFormat points to a WMVIDEOINFOHEADER.
        /// </summary>
        public static readonly Guid WMFORMAT_VideoInfo = new Guid("05589f80-c356-11ce-bf01-00aa0055595a");

        /// <summary>
        /// Compared with WM_MEDIA_TYPE.subtype to find the pixel layout of an uncompressed video
        /// output.
        /// </summary>
        public static readonly Guid MEDIASUBTYPE_RGB1 = new Guid("e436eb78-524f-11ce-9f53-0020af0ba770");
        public static readonly Guid MEDIASUBTYPE_RGB4 = new Guid("e436eb79-524f-11ce-9f53-0020af0ba770");
        public static readonly Guid MEDIASUBTYPE_RGB8 = new Guid("e436eb7a-524f-11ce-9f53-0020af0ba770");
        public static readonly Guid MEDIASUBTYPE_RGB565 = new Guid("e436eb7b-524f-11ce-9f53-0020af0ba770");
        public static readonly Guid MEDIASUBTYPE_RGB555 = new Guid("e436eb7c-524f-11ce-9f53-0020af0ba770");
        public static readonly Guid MEDIASUBTYPE_RGB24 = new Guid("e436eb7d-524f-11ce-9f53-0020af0ba770");
        public static readonly Guid MEDIASUBTYPE_RGB32 = new Guid("e436eb7e-524f-11ce-9f53-0020af0ba770");
    }
}
