using System;
using System.IO;

namespace JalnoVan.Tasks
{
    /// <summary>
    /// Copies files the way the system's CopyFileEx does: the progress routine is called after
    /// each chunk, and a return value of 1 cancels the copy and removes the partial file.
    /// </summary>
    public class CCopyClass
    {
        private const int ChunkSize = 64 * 1024;
        private const uint PROGRESS_CANCEL = 1;

        public static bool CopyFileEx( string lpExistingFileName, string lpNewFileName, LPPROGRESS_ROUTINE lpProgressRoutine, IntPtr lpData, bool pbCancel, int dwCopyFlags )
        {
            bool cancelled = pbCancel;
            using( FileStream source = new FileStream( lpExistingFileName, FileMode.Open, FileAccess.Read ) )
            using( FileStream dest = new FileStream( lpNewFileName, FileMode.Create, FileAccess.Write ) )
            {
                byte[] buffer = new byte[ChunkSize];
                long total = source.Length;
                long copied = 0;
                int read;
                while( !cancelled && ( read = source.Read( buffer, 0, buffer.Length ) ) > 0 )
                {
                    dest.Write( buffer, 0, read );
                    copied += read;
                    if( lpProgressRoutine != null )
                    {
                        cancelled = lpProgressRoutine( total, copied, total, copied, 1, 0, IntPtr.Zero, IntPtr.Zero, lpData ) == PROGRESS_CANCEL;
                    }
                }
            }
            if( cancelled )
            {
                File.Delete( lpNewFileName );
            }
            return !cancelled;
        }
    }
}
