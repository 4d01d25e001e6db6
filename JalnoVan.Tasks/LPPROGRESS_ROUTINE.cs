using System;

namespace JalnoVan.Tasks
{
    /// <summary>
    /// Progress callback used while copying files
    /// </summary>
    public delegate uint LPPROGRESS_ROUTINE(long TotalFileSize, long TotalBytesTransferred, long StreamSize, long StreamBytesTransferred, int dwStreamNumber, int dwCallbackReason, IntPtr hSourceFile, IntPtr hDestinationFile, IntPtr lpData);
}
