// Stands in for the recorder that fills a channel folder with recordings and their thumbnails.
using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using ZennoLin.Common;

namespace Recorder
{
    /// <summary>
    /// Recorder folder start(yyyy-MM-ddTHH:mm) count minutes: writes count recordings of the given
    /// length, named yyyyMMddHHmmss.wmv after their start, and a thumbnail every 15 s in the
    /// folder's ImageDb of that day.
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 4)
            {
                Console.Error.WriteLine("usage: Recorder <folder> <start yyyy-MM-ddTHH:mm> <count> <minutes per file>");
                return 2;
            }
            string folder = Path.GetFullPath(args[0]);
            DateTime start = DateTime.ParseExact(args[1], "yyyy-MM-ddTHH:mm", CultureInfo.InvariantCulture);
            int count = int.Parse(args[2]);
            int minutes = int.Parse(args[3]);
            Directory.CreateDirectory(folder);

            for (int i = 0; i < count; i++)
            {
                DateTime fileStart = start.AddMinutes(i * minutes);
                string file = Path.Combine(folder, fileStart.ToString("yyyyMMddHHmmss") + ".wmv");
                int seconds = minutes * 60;
                Ffmpeg(string.Format("-f lavfi -i testsrc=size=320x240:rate=25:duration={0} -f lavfi -i sine=frequency=440:duration={0} -c:v wmv2 -b:v 400k -c:a wmav2 -b:a 64k \"{1}\"", seconds, file));

                string thumbs = Path.Combine(Path.GetTempPath(), "recorder-thumbs-" + Process.GetCurrentProcess().Id);
                Directory.CreateDirectory(thumbs);
                // Frame n of the fps filter is the picture at n x 15 s: the video, which starts a little after
                // the sound, is moved to 0, and round=up keeps the frame at the start of each slot.
                Ffmpeg(string.Format("-i \"{0}\" -vf setpts=PTS-STARTPTS,fps=1/15:round=up,scale=160:120 \"{1}\"", file, Path.Combine(thumbs, "%05d.png")));

                ImageDb db = null;
                DateTime dbDate = DateTime.MinValue;
                string[] pngs = Directory.GetFiles(thumbs, "*.png");
                Array.Sort(pngs);
                for (int n = 0; n < pngs.Length && n * 15 < seconds; n++)
                {
                    DateTime time = fileStart.AddSeconds(n * 15);
                    if (db == null || time.Date != dbDate)
                    {
                        dbDate = time.Date;
                        db = new ImageDb(folder, dbDate);
                    }
                    using (Image image = Image.FromFile(pngs[n]))
                        db.Add(time, image);
                }
                Directory.Delete(thumbs, true);
                Console.WriteLine("{0}: {1} thumbnails", file, Math.Min(pngs.Length, seconds / 15));
            }
            return 0;
        }

        static void Ffmpeg(string arguments)
        {
            ProcessStartInfo psi = new ProcessStartInfo("ffmpeg", "-hide_banner -loglevel error -y " + arguments);
            psi.UseShellExecute = false;
            using (Process p = Process.Start(psi))
            {
                p.WaitForExit();
                if (p.ExitCode != 0)
                    throw new Exception("ffmpeg failed: " + arguments);
            }
        }
    }
}
