// Stands in for the media work of the COM components (the player, the WMV join): runs ffmpeg and ffprobe.
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace ComStandIn
{
    internal static class MediaTool
    {
        public static string Quote(string FileName)
        {
            return "\"" + FileName.Replace('\\', Path.DirectorySeparatorChar) + "\"";
        }

        public static string Probe(string Arguments, string FileName)
        {
            StringBuilder errors = new StringBuilder();
            Process probe = StartProcess("ffprobe", "-v error " + Arguments + " " + Quote(FileName), errors);
            string output = probe.StandardOutput.ReadToEnd().Trim();
            probe.WaitForExit();
            if (probe.ExitCode != 0)
            {
                throw new COMException(errors.ToString().Trim());
            }
            probe.Close();
            return output;
        }

        public static Process StartProcess(string Tool, string Arguments, StringBuilder Errors)
        {
            ProcessStartInfo info = new ProcessStartInfo(Tool, Arguments);
            info.UseShellExecute = false;
            info.RedirectStandardInput = true;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            Process process = Process.Start(info);
            process.ErrorDataReceived += delegate(object sender, DataReceivedEventArgs e)
            {
                if (e.Data != null)
                {
                    lock (Errors)
                    {
                        Errors.AppendLine(e.Data);
                    }
                }
            };
            process.BeginErrorReadLine();
            return process;
        }
    }
}
