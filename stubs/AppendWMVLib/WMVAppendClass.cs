// Stands in for the WMV-join component's WMVAppendClass coclass: joins clips without transcoding through ffmpeg.
using System;
using ComStandIn;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using System.Threading;

namespace AppendWMVLib
{
    /// <summary>
    /// StatusChanged reaches its handlers through _IWMVAppendEvents_EventProvider, raised on the
    /// thread that runs the join.
    /// </summary>
    public class WMVAppendClass : IWMVAppend, WMVAppend, _IWMVAppendEvents_Event, IConnectionPointContainer
    {
        private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

        private List<Content> m_Contents = new List<Content>();
        private string m_OutputFile;
        private double m_Progress = 0;
        private Exception m_Error = null;
        private Process m_Process = null;
        private Thread m_Thread = null;
        private ConnectionPoint m_ConnectionPoint;
        private _IWMVAppendEvents_EventProvider m_EventProvider;

        public WMVAppendClass()
        {
            m_ConnectionPoint = new ConnectionPoint(this, typeof(_IWMVAppendEvents).GUID);
            m_EventProvider = new _IWMVAppendEvents_EventProvider(this);
        }

        public event _IWMVAppendEvents_StatusChangedEventHandler StatusChanged
        {
            add { m_EventProvider.add_StatusChanged(value); }
            remove { m_EventProvider.remove_StatusChanged(value); }
        }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            if (riid != typeof(_IWMVAppendEvents).GUID)
            {
                throw new COMException("No such connection point", unchecked((int)0x80040200));
            }
            ppCP = m_ConnectionPoint;
        }

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Nothing to ready: each Start runs its own ffmpeg.
        /// </summary>
        public void Open()
        {
        }

        /// <summary>
        /// True when every clip's streams have the same codecs and formats as the first one's.
        /// </summary>
        public bool CompareProfiles()
        {
            string first = null;
            foreach (Content content in m_Contents)
            {
                string streams = MediaTool.Probe("-show_entries stream=codec_type,codec_name,width,height,pix_fmt,sample_rate,channels,sample_fmt -of csv=p=0", content.FileName);
                if (first == null)
                {
                    first = streams;
                }
                else if (streams != first)
                {
                    return false;
                }
            }
            return true;
        }

        public void Configure(string OutputFile)
        {
            m_OutputFile = OutputFile;
        }

        /// <summary>
        /// Starts the join; progress comes through StatusChanged or GetProgress. Returns at once:
        /// the join runs on a thread of its own and is done when the progress reaches 100.
        /// </summary>
        public void Start()
        {
            string list = Path.GetTempFileName();
            StringBuilder text = new StringBuilder("ffconcat version 1.0\n");
            double total = 0;
            foreach (Content content in m_Contents)
            {
                text.AppendFormat(Invariant, "file '{0}'\ninpoint {1}\noutpoint {2}\n", Path.GetFullPath(content.FileName.Replace('\\', Path.DirectorySeparatorChar)).Replace("'", "'\\''"), content.StartTime, content.EndTime);
                total += content.EndTime - content.StartTime;
            }
            File.WriteAllText(list, text.ToString());
            m_Progress = 0;
            m_Error = null;
            StringBuilder errors = new StringBuilder();
            Process join = MediaTool.StartProcess("ffmpeg", "-v error -nostats -nostdin -y -f concat -safe 0 -i \"" + list + "\" -c copy -f asf -progress pipe:1 " + MediaTool.Quote(m_OutputFile), errors);
            m_Process = join;
            m_Thread = new Thread(delegate() { JoinThread(join, list, total, errors); });
            m_Thread.Name = "WMVAppend";
            m_Thread.IsBackground = true;
            m_Thread.Start();
        }

        /// <summary>
        /// Ends a join under way and waits for its thread.
        /// </summary>
        public void Exit()
        {
            Process join = m_Process;
            m_Process = null;
            if (m_Thread != null && m_Thread.IsAlive)
            {
                try
                {
                    join.Kill();
                }
                catch (SystemException)
                {
                    // It ended meanwhile.
                }
                if (m_Thread != Thread.CurrentThread)
                {
                    m_Thread.Join();
                }
            }
        }

        public void AddContent(Content pContent)
        {
            m_Contents.Add(pContent);
        }

        public void ResetContents()
        {
            m_Contents.Clear();
        }

        /// <summary>
        /// Percent done; a join that failed throws its COMException here.
        /// </summary>
        public double GetProgress()
        {
            if (m_Error != null)
            {
                throw m_Error;
            }
            return m_Progress;
        }

        private void JoinThread(Process Join, string List, double Total, StringBuilder Errors)
        {
            string line;
            while ((line = Join.StandardOutput.ReadLine()) != null)
            {
                double time;
                if (line.StartsWith("out_time_us=") && double.TryParse(line.Substring(12), NumberStyles.Float, Invariant, out time) && Total > 0)
                {
                    // 100 only once the file is whole.
                    SetProgress(Math.Min(99, Math.Floor(time / 1e4 / Total)));
                }
            }
            Join.WaitForExit();
            File.Delete(List);
            if (Join.ExitCode == 0)
            {
                SetProgress(100);
            }
            else if (m_Process == Join)
            {
                m_Error = new COMException(Errors.ToString().Trim());
            }
            Join.Close();
        }

        private void SetProgress(double Percents)
        {
            if (Percents == m_Progress)
            {
                return;
            }
            m_Progress = Percents;
            foreach (_IWMVAppendEvents sink in m_ConnectionPoint.GetSinks())
            {
                try
                {
                    sink.StatusChanged(Percents);
                }
                catch (Exception)
                {
                    // A failing sink does not stop the source, as with COM.
                }
            }
        }
    }
}
