// Stands in for DirectShow's IMediaSample (DShow.Core): the member the frame handlers call.
using System;

namespace DShow.Core
{
    public interface IMediaSample
    {
        /// <summary>
        /// The sample's frame buffer; it stays valid only while the frame event runs.
        /// </summary>
        int GetPointer(out IntPtr ppBuffer);
    }
}
