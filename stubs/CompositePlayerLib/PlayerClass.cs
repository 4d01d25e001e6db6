// Stands in for the player component's PlayerClass coclass: plays and exports its timeline through ffmpeg.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ComStandIn;
using DShow.Core;

namespace CompositePlayerLib
{
    /// <summary>
    /// The timeline is a list of file ranges and stills. Its frames are decoded by ffmpeg at the
    /// size and rate given to Open, as bottom-up BGR rows padded to 4 bytes, and raised through
    /// FrameReceived on the thread that decodes them: Play's own thread, or Export's caller.
    /// </summary>
    public class PlayerClass : IPlayer, Player, _IPlayerEvents_Event, IConnectionPointContainer
    {
        private class TimelineItem
        {
            public string FileName;
            public double StartTime;
            public double EndTime;
            public bool Image;
        }

        private class FrameSample : IMediaSample
        {
            public IntPtr m_Buffer;

            public int GetPointer(out IntPtr ppBuffer)
            {
                ppBuffer = m_Buffer;
                return 0;
            }
        }

        private delegate void FrameHandler(double Position, IntPtr Buffer, int Stride);

        private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;
        // Indexed by VideoCompressionType; {0} is the WMV codec.
        private static readonly string[] Codecs = { "-c:v {0} -c:a wmav2 -f asf", "-c:v mpeg4 -c:a libmp3lame -f avi", "-c:v flv -c:a aac -f flv", "-c:v mpeg2video -c:a mp2 -f dvd" };

        private List<TimelineItem> m_Items = new List<TimelineItem>();
        private int m_hPreviewWnd;
        private int m_Width;
        private int m_Height;
        private double m_FPS;
        private Rectangle m_View = Rectangle.Empty;
        // Play, Pause, Stop and Export each begin a new run; a decoding loop ends when its run is over.
        private volatile int m_Run = 0;
        private bool m_Playing = false;
        private double m_Position = 0;
        private double m_Rate = 1;
        private double m_ClockPosition = 0;
        private Stopwatch m_Clock = new Stopwatch();
        private volatile bool m_Showing = false;
        private ConnectionPoint m_ConnectionPoint;
        private _IPlayerEvents_EventProvider m_EventProvider;

        public PlayerClass()
        {
            m_ConnectionPoint = new ConnectionPoint(this, typeof(_IPlayerEvents).GUID);
            m_EventProvider = new _IPlayerEvents_EventProvider(this);
        }

        public event _IPlayerEvents_FrameReceivedEventHandler FrameReceived
        {
            add { m_EventProvider.add_FrameReceived(value); }
            remove
            {
                try
                {
                    m_EventProvider.remove_FrameReceived(value);
                }
                catch (ArgumentException)
                {
                    // With the last handler gone the provider releases the connection point as a
                    // COM object, which Mono refuses for this managed one; it stays for reuse.
                }
            }
        }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            if (riid != typeof(_IPlayerEvents).GUID)
            {
                throw new COMException("No such connection point", unchecked((int)0x80040200));
            }
            ppCP = m_ConnectionPoint;
        }

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            throw new NotImplementedException();
        }

        public void Open(int hPreviewWnd, int Width, int Height, double FPS)
        {
            m_hPreviewWnd = hPreviewWnd;
            m_Width = Width;
            m_Height = Height;
            m_FPS = FPS;
        }

        public void AddFile(string Filename, double StartTime, double EndTime)
        {
            Add(Filename, StartTime, EndTime, false);
        }

        public void AddImage(string Filename, double StartTime, double EndTime)
        {
            Add(Filename, StartTime, EndTime, true);
        }

        private void Add(string Filename, double StartTime, double EndTime, bool Image)
        {
            TimelineItem item = new TimelineItem();
            item.FileName = Filename;
            item.StartTime = StartTime;
            item.EndTime = EndTime;
            item.Image = Image;
            m_Items.Add(item);
        }

        public void Build()
        {
            Stop();
        }

        public void Clear()
        {
            Stop();
            m_Items.Clear();
        }

        public double GetFileLength(string Filename)
        {
            return double.Parse(MediaTool.Probe("-show_entries format=duration -of csv=p=0", Filename), Invariant);
        }

        /// <summary>
        /// Returns at once: the timeline plays from the paused position (or its start) on a thread
        /// of its own, in real time, and stops at its end.
        /// </summary>
        public void Play()
        {
            lock (this)
            {
                if (m_Playing)
                {
                    return;
                }
                m_Playing = true;
                int run = ++m_Run;
                double from = m_Position;
                TimelineItem[] items = m_Items.ToArray();
                m_ClockPosition = from;
                m_Clock.Reset();
                m_Clock.Start();
                Thread thread = new Thread(delegate() { PlayThread(run, items, from); });
                thread.Name = "Player";
                thread.IsBackground = true;
                thread.Start();
            }
        }

        public void Pause()
        {
            lock (this)
            {
                m_Playing = false;
                m_Run++;
            }
        }

        /// <summary>
        /// Ends playing, or an export under way (Export then returns with the frames so far); the
        /// next Play starts from the timeline's start. It does not wait for the playing thread.
        /// </summary>
        public void Stop()
        {
            lock (this)
            {
                m_Playing = false;
                m_Run++;
                m_Position = 0;
            }
        }

        public void SetRate(double Rate)
        {
            lock (this)
            {
                m_ClockPosition = ClockPosition();
                m_Clock.Reset();
                m_Clock.Start();
                m_Rate = Rate;
            }
        }

        public void SetSize(int X, int Y, int Width, int Height)
        {
            m_View = new Rectangle(X, Y, Width, Height);
        }

        public void Reset(int Width, int Height)
        {
            Stop();
            m_Width = Width;
            m_Height = Height;
        }

        /// <summary>
        /// Blocks until the timeline, with its sound, is encoded into pVal.FileName, raising
        /// FrameReceived on this thread for each frame before it is encoded, or until Stop.
        /// Failures come as COMException with ffmpeg's message.
        /// </summary>
        public void Export(ExportSettings pVal)
        {
            int run;
            lock (this)
            {
                m_Playing = false;
                run = ++m_Run;
            }
            TimelineItem[] items = m_Items.ToArray();
            StringBuilder inputs = new StringBuilder();
            StringBuilder graph = new StringBuilder();
            for (int i = 0; i < items.Length; i++)
            {
                double length = items[i].EndTime - items[i].StartTime;
                if (!items[i].Image && MediaTool.Probe("-select_streams a -show_entries stream=index -of csv=p=0", items[i].FileName) != "")
                {
                    inputs.AppendFormat(Invariant, " -ss {0} -t {1} -i {2}", items[i].StartTime, length, MediaTool.Quote(items[i].FileName));
                }
                else
                {
                    inputs.AppendFormat(Invariant, " -f lavfi -t {0} -i anullsrc", length);
                }
                graph.AppendFormat(Invariant, "[{0}:a]aresample={1},aformat=channel_layouts=stereo,apad,atrim=end={2}[a{0}];", i + 1, pVal.AudioSampleRate, length);
            }
            for (int i = 0; i < items.Length; i++)
            {
                graph.AppendFormat("[a{0}]", i + 1);
            }
            graph.AppendFormat("concat=n={0}:v=0:a=1[a]", items.Length);

            StringBuilder errors = new StringBuilder();
            Process encoder = MediaTool.StartProcess("ffmpeg", string.Format(Invariant,
                "-v error -nostats -y -f rawvideo -pix_fmt bgr24 -s {0}x{1} -r {2} -i -{3} -filter_complex \"{4}\" -map 0:v -map \"[a]\" -vf vflip,scale={5}:{6} -r {7} -shortest -b:v {8}k -b:a {9}k {10} {11}",
                m_Width, m_Height, Rate(m_FPS), inputs, graph, pVal.Width, pVal.Height, Rate(pVal.FPS), pVal.VideoBitrate, pVal.AudioBitrate,
                string.Format(Codecs[(int)pVal.CompressionType], pVal.WMVVersion == WMVVersion.WMV_V_7 ? "wmv1" : "wmv2"), MediaTool.Quote(pVal.FileName)), errors);
            Stream input = encoder.StandardInput.BaseStream;
            int row = m_Width * 3;
            byte[] frame = new byte[row * m_Height];
            try
            {
                Decode(items, 0, run, delegate(double Position, IntPtr Buffer, int Stride)
                {
                    RaiseFrameReceived(Position, Buffer);
                    for (int y = 0; y < m_Height; y++)
                    {
                        Marshal.Copy(Buffer + y * Stride, frame, y * row, row);
                    }
                    input.Write(frame, 0, frame.Length);
                });
                input.Close();
            }
            catch (IOException)
            {
                // The encoder stopped reading: its message is in errors.
            }
            encoder.WaitForExit();
            if (encoder.ExitCode != 0)
            {
                throw new COMException(errors.ToString().Trim());
            }
            encoder.Close();
        }

        private void PlayThread(int Run, TimelineItem[] Items, double From)
        {
            try
            {
                Decode(Items, From, Run, delegate(double Position, IntPtr Buffer, int Stride)
                {
                    double wait;
                    while (m_Run == Run && (wait = (Position - ClockPosition()) / m_Rate) > 0)
                    {
                        Thread.Sleep((int)Math.Min(wait * 1000, 50) + 1);
                    }
                    lock (this)
                    {
                        if (m_Run != Run)
                        {
                            return;
                        }
                        m_Position = Position;
                    }
                    RaiseFrameReceived(Position, Buffer);
                    ShowFrame(Buffer, Stride);
                });
            }
            catch (COMException)
            {
                // A file that does not decode ends playing.
            }
            lock (this)
            {
                if (m_Run == Run)
                {
                    m_Playing = false;
                    m_Position = 0;
                }
            }
        }

        private double ClockPosition()
        {
            return m_ClockPosition + m_Clock.Elapsed.TotalSeconds * m_Rate;
        }

        /// <summary>
        /// Decodes the timeline from From (seconds), one ffmpeg per item, into one bottom-up buffer
        /// with rows padded to 4 bytes, until its end or until the run is over.
        /// </summary>
        private void Decode(TimelineItem[] Items, double From, int Run, FrameHandler Frame)
        {
            int row = m_Width * 3;
            int stride = (row + 3) & ~3;
            byte[] frame = new byte[row * m_Height];
            IntPtr buffer = Marshal.AllocHGlobal(stride * m_Height);
            try
            {
                double offset = 0;
                foreach (TimelineItem item in Items)
                {
                    double length = item.EndTime - item.StartTime;
                    double skip = Math.Max(0, From - offset);
                    if (skip < length && m_Run == Run)
                    {
                        string input = item.Image
                            ? string.Format(Invariant, "-loop 1 -framerate {0} -t {1} -i {2}", Rate(m_FPS), length - skip, MediaTool.Quote(item.FileName))
                            : string.Format(Invariant, "-ss {0} -t {1} -i {2}", item.StartTime + skip, length - skip, MediaTool.Quote(item.FileName));
                        StringBuilder errors = new StringBuilder();
                        Process decoder = MediaTool.StartProcess("ffmpeg", string.Format(Invariant,
                            "-v error -nostdin {0} -an -sn -vf fps={1},scale={2}:{3},vflip -pix_fmt bgr24 -f rawvideo -", input, Rate(m_FPS), m_Width, m_Height), errors);
                        Stream output = decoder.StandardOutput.BaseStream;
                        try
                        {
                            for (int n = 0; m_Run == Run && ReadFrame(output, frame); n++)
                            {
                                for (int y = 0; y < m_Height; y++)
                                {
                                    Marshal.Copy(frame, y * row, buffer + y * stride, row);
                                }
                                Frame(offset + skip + n / m_FPS, buffer, stride);
                            }
                        }
                        finally
                        {
                            // Closing its pipe ends a decoder that is cut short.
                            output.Close();
                        }
                        decoder.WaitForExit();
                        if (decoder.ExitCode != 0 && m_Run == Run)
                        {
                            throw new COMException(errors.ToString().Trim());
                        }
                        decoder.Close();
                    }
                    offset += length;
                }
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        private static bool ReadFrame(Stream Input, byte[] Frame)
        {
            int read = 0;
            int n;
            while (read < Frame.Length && (n = Input.Read(Frame, read, Frame.Length - read)) > 0)
            {
                read += n;
            }
            return read == Frame.Length;
        }

        private void RaiseFrameReceived(double Position, IntPtr Buffer)
        {
            FrameSample sample = new FrameSample();
            sample.m_Buffer = Buffer;
            foreach (_IPlayerEvents sink in m_ConnectionPoint.GetSinks())
            {
                try
                {
                    sink.FrameReceived(Position, sample);
                }
                catch (Exception)
                {
                    // A failing sink does not stop the source, as with COM; under Mono the
                    // handlers' Marshal.ReleaseComObject of the managed sample fails here.
                }
            }
        }

        /// <summary>
        /// Draws the frame upright in the preview window on the window's thread; a frame that
        /// comes while the last one is still being drawn is not shown.
        /// </summary>
        private void ShowFrame(IntPtr Buffer, int Stride)
        {
            Control window = Control.FromHandle(new IntPtr(m_hPreviewWnd));
            if (window == null || window.IsDisposed || !window.IsHandleCreated || m_Showing)
            {
                return;
            }
            Bitmap picture = new Bitmap(m_Width, m_Height, PixelFormat.Format24bppRgb);
            BitmapData data = picture.LockBits(new Rectangle(0, 0, m_Width, m_Height), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
            byte[] line = new byte[m_Width * 3];
            for (int y = 0; y < m_Height; y++)
            {
                Marshal.Copy(Buffer + (m_Height - 1 - y) * Stride, line, 0, line.Length);
                Marshal.Copy(line, 0, data.Scan0 + y * data.Stride, line.Length);
            }
            picture.UnlockBits(data);
            m_Showing = true;
            window.BeginInvoke((MethodInvoker)delegate
            {
                using (Graphics g = window.CreateGraphics())
                {
                    g.DrawImage(picture, m_View.IsEmpty ? window.ClientRectangle : m_View);
                }
                picture.Dispose();
                m_Showing = false;
            });
        }

        /// <summary>
        /// ffmpeg's form of a frame rate: 29.97 is the NTSC rate 30000/1001.
        /// </summary>
        private static string Rate(double FPS)
        {
            double ntsc = Math.Round(FPS * 1.001);
            if (FPS != Math.Round(FPS) && Math.Abs(FPS - ntsc / 1.001) < 0.005)
            {
                return ntsc * 1000 + "/1001";
            }
            return FPS.ToString(Invariant);
        }
    }
}
