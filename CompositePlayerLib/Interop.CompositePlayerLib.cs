/*
 * Declares the COM interop surface of a media player component. IPlayer exposes control, timeline
 * and export calls by dispatch ID, and ExportSettings and the two enums describe an export.
 * FrameReceived callbacks arrive on the _IPlayerEvents_SinkHelper, which forwards them to a
 * managed delegate. _IPlayerEvents_EventProvider routes FrameReceived subscriptions and, in
 * Finalize, unadvises every sink in m_aEventSinkHelpers from the shared m_ConnectionPoint.
 */
namespace CompositePlayerLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ClassInterfaceType.None means COM sees only the _IPlayerEvents methods on this helper. Each
    /// helper carries one delegate and one cookie.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden), ClassInterface(ClassInterfaceType.None)]
    public sealed class _IPlayerEvents_SinkHelper : _IPlayerEvents
    {
        public _IPlayerEvents_FrameReceivedEventHandler m_FrameReceivedDelegate;
        /// <summary>
        /// Connection cookie for this sink; Finalize passes it to Unadvise to disconnect exactly
        /// this helper.
        /// </summary>
        public int m_dwCookie;
        public void FrameReceived(double Position, object pMediaSampleUnk)
        {
            // With no delegate attached, the callback is dropped and the COM call still returns
            // normally.
            if (this.m_FrameReceivedDelegate != null)
            {
                this.m_FrameReceivedDelegate(Position, pMediaSampleUnk);
                return;
            }
        }

        internal _IPlayerEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_FrameReceivedDelegate = null;
        }
    }

    /// <summary>
    /// Calls are dispatched by these DispIds and the interface is bound by this GUID, so both must
    /// match the component's type library; renumbering breaks the binding.
    /// </summary>
    [ComImport, Guid("84BBF450-A714-4F59-830B-0E79EB0F4933"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IPlayer
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        void Open(int hPreviewWnd, int Width, int Height, double FPS);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        void AddFile([MarshalAs(UnmanagedType.BStr)] string Filename, double StartTime, double EndTime);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        void Build();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
        void Play();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
        void Pause();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
        void Stop();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(9)]
        double GetFileLength([MarshalAs(UnmanagedType.BStr)] string Filename);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(11)]
        void Clear();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(12)]
        void AddImage([MarshalAs(UnmanagedType.BStr)] string Filename, double StartTime, double EndTime);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(13)]
        void Export([MarshalAs(UnmanagedType.Interface)] ExportSettings pVal);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(15)]
        void SetSize(int X, int Y, int Width, int Height);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x10)]
        void SetRate(double Rate);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x11)]
        void Reset([In] int Width, [In] int Height);
    }

    /// <summary>
    /// These explicit values cross the COM boundary as integers and must match the component's
    /// numbering, e.g. VCT_FLV is 2 on both sides.
    /// </summary>
    public enum VideoCompressionType
    {
        VCT_WMV = 0,
        VCT_AVI = 1,
        VCT_FLV = 2,
        VCT_MPEG2_DVD = 3
    }

    public enum WMVVersion
    {
        WMV_V_7 = 0,
        WMV_V_8 = 1,
        WMV_V_9 = 2
    }

    [ComImport, Guid("AF9BB366-6BA8-4B82-B11A-9DEC021FAE75"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface _IPlayerEvents
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        void FrameReceived(double Position, [MarshalAs(UnmanagedType.IUnknown)] object pMediaSampleUnk);
    }

    [ComVisible(false)]
    public delegate void _IPlayerEvents_FrameReceivedEventHandler(double Position, [MarshalAs(UnmanagedType.IUnknown)] object pMediaSampleUnk);

    /// <summary>
    /// Same numbering as VideoCompressionType; a cast between the two keeps the value.
    /// </summary>
    public enum __MIDL___MIDL_itf_CompositePlayer_0000_0000_0001
    {
        VCT_WMV = 0,
        VCT_AVI = 1,
        VCT_FLV = 2,
        VCT_MPEG2_DVD = 3
    }

    /// <summary>
    /// Same numbering as WMVVersion.
    /// </summary>
    public enum __MIDL___MIDL_itf_CompositePlayer_0000_0000_0002
    {
        WMV_V_7 = 0,
        WMV_V_8 = 1,
        WMV_V_9 = 2
    }

    /// <summary>
    /// Adds no members; code holding a Player uses the IPlayer methods.
    /// </summary>
    public interface Player : IPlayer
    {
    }

    /// <summary>
    /// ComEventInterface ties this managed event interface to the provider, so subscribing to
    /// FrameReceived runs the provider's accessors.
    /// </summary>
    [ComEventInterface(typeof(_IPlayerEvents), typeof(_IPlayerEvents_EventProvider)), ComVisible(false)]
    public interface _IPlayerEvents_Event
    {
        event _IPlayerEvents_FrameReceivedEventHandler FrameReceived;
    }

    public interface ExportSettings
    {
        /// <summary>
        /// Bitrates are in kbit/s, as the export profiles hold them.
        /// </summary>
        int AudioBitrate { get; set; }
        int AudioSampleRate { get; set; }
        VideoCompressionType CompressionType { get; set; }
        double FPS { get; set; }
        int Height { get; set; }
        int Width { get; set; }
        int VideoBitrate { get; set; }
        WMVVersion WMVVersion { get; set; }
        int Quality { get; set; }
        /// <summary>
        /// The file the export writes.
        /// </summary>
        string FileName { get; set; }
    }

    internal sealed partial class _IPlayerEvents_EventProvider
    {
        /// <summary>
        /// The explicit event forwards subscription and removal to add_FrameReceived and
        /// remove_FrameReceived.
        /// </summary>
        event _IPlayerEvents_FrameReceivedEventHandler _IPlayerEvents_Event.FrameReceived
        {
            add { add_FrameReceived(value); }
            remove { remove_FrameReceived(value); }
        }

        /// <summary>
        /// Unadvises every sink still connected; Dispose calls it.
        /// </summary>
        public void Finalize()
        {
            // Locking on the provider keeps two teardowns from interleaving; the finally releases
            // the lock even if Unadvise throws.
            System.Threading.Monitor.Enter(this);
            try
            {
                // A null connection point means nothing is connected, so a second call does
                // nothing.
                if (m_ConnectionPoint != null)
                {
                    foreach (_IPlayerEvents_SinkHelper eventSinkHelper in m_aEventSinkHelpers)
                    {
                        m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                    }
                    // Only a runtime callable wrapper is released; a managed object here skips the
                    // release.
                    if (Marshal.IsComObject(m_ConnectionPoint))
                    {
                        Marshal.ReleaseComObject(m_ConnectionPoint);
                    }
                    // Clearing both fields makes any later call take the null branch, so no cookie
                    // is unadvised twice.
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
    }
}
