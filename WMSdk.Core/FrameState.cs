using System;

namespace WMSdk.Core
{
    /// <summary>
    /// Flags of a sample returned by IWMSyncReader.GetNextSample (WM_SF_*).
    /// </summary>
    [Flags]
    public enum FrameState
    {
        WM_SF_DISCONTINUITY = 0x2
    }

    /// <summary>
    /// HRESULT values compared with and returned by the interop methods.
    /// </summary>
    public static class HRESULT_FLAG
    {
        public const int HR_OK = 0;
    }
}
