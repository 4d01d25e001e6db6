using System.Drawing;
using System.Drawing.Imaging;

namespace WMSdk.Core
{
    /// <summary>
    /// Describes the open file's video, as filled in by WMVFrameExtractor on opening.
    /// </summary>
    public class MovieInfoClass
    {
        public int Width { get; set; }
        public int Height { get; set; }

        /// <summary>
        /// Duration in milliseconds.
        /// </summary>
        public ulong Duration { get; set; }
        public double FrameRate { get; set; }
        public ulong TotalFrames { get; set; }

        /// <summary>
        /// True when the header had no NumberOfFrames and TotalFrames was estimated from duration.
        /// </summary>
        public bool IsTotalFramesCalculated { get; set; }
        public int ImageSize { get; set; }
        public PixelFormat Format { get; set; }

        /// <summary>
        /// Bytes per row of a sample: DIB rows are padded to a multiple of 4 bytes.
        /// </summary>
        public int Stride
        {
            get { return (Width * Image.GetPixelFormatSize(Format) + 31) / 32 * 4; }
        }
    }
}
