using System;

namespace WMSdk.Core
{
    /// <summary>
    /// Thrown by WMVFrameExtractor when no file is open, and by OpenFileName when one already is.
    /// </summary>
    public class FileNotOpenException : Exception
    {
        public FileNotOpenException()
            : base("No file is open, or a file is already open.")
        {
        }
    }

    /// <summary>
    /// Thrown when the file's header has no Duration attribute.
    /// </summary>
    public class AbsentDurationException : Exception
    {
        public AbsentDurationException()
            : base("The file's header has no Duration attribute.")
        {
        }
    }
}
