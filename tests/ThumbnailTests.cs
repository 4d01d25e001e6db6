/*
 * Tests the thumbnail store, the background cache built over it and the viewer that draws from it,
 * each against a fresh temporary folder. ImageDb keeps one day's pictures keyed by time and, as
 * the reload steps show, writes them out so a new instance on the same folder and date sees them.
 * ThumbnailCache answers a request at once, returning null on a miss, and loads on a worker thread
 * that raises OnImageReady; the tests wait on that event before asking again.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using ZennoLin.Common;
using ZennoLin.Player.UI;

namespace JalnoVan.Tests
{
    public class ThumbnailTests
    {
        static readonly DateTime Hour = new DateTime(2024, 3, 5, 14, 0, 0);

        static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void ImageDbAddGetDeleteReload()
        {
            string dir = NewFolder();
            // Bitmap widths mark which picture came back.
            ImageDb db = new ImageDb(dir, Hour.Date);
            // The pictures are added out of time order, so the lookups cannot rely on insertion
            // order.
            db.Add(Hour.AddSeconds(30), new Bitmap(30, 10));
            db.Add(Hour, new Bitmap(10, 10));
            db.Add(Hour.AddSeconds(45), new Bitmap(45, 10));
            db.Add(Hour.AddSeconds(15), new Bitmap(15, 10));
            Assert.Equal(10, db.Get(Hour).Width);
            Assert.Equal(45, db.Get(Hour.AddSeconds(45)).Width);
            // Only exact times are found: 20 s lies between stored pictures and gives null.
            Assert.Null(db.Get(Hour.AddSeconds(20)));

            db.Delete(Hour.AddSeconds(15));
            Assert.Null(db.Get(Hour.AddSeconds(15)));

            // A second instance on the same folder and date reads back what the first wrote,
            // including the deletion.
            ImageDb reloaded = new ImageDb(dir, Hour.Date);
            Assert.True(File.Exists(Path.Combine(dir, "thumbs-2024-03-05.idx")));
            Assert.Null(reloaded.Get(Hour.AddSeconds(15)));
            Assert.Equal(30, reloaded.Get(Hour.AddSeconds(30)).Width);
            Assert.Equal(45, reloaded.Get(Hour.AddSeconds(45)).Width);
            reloaded.Add(Hour.AddSeconds(60), new Bitmap(60, 10));
            Assert.Equal(60, new ImageDb(dir, Hour.Date).Get(Hour.AddSeconds(60)).Width);
            // Another date opens its own set and does not see this day's pictures.
            Assert.Null(new ImageDb(dir, Hour.Date.AddDays(1)).Get(Hour.AddSeconds(30)));
        }

        [Fact]
        public void CacheDeliversStoredImage()
        {
            string dir = NewFolder();
            ImageDb db = new ImageDb(dir, Hour.Date);
            // 2 × 15 s puts the picture in slot 2 of hour 14, the index the cache is asked for
            // below.
            db.Add(Hour.AddSeconds(2 * 15), new Bitmap(32, 24));

            using (ThumbnailCache cache = new ThumbnailCache())
            using (AutoResetEvent ready = new AutoResetEvent(false))
            {
                cache.OnImageReady += (date, hour, index) => ready.Set();
                cache.SetImageDb(db, true);
                cache.Start();
                // The first request misses, returns null at once and starts a load that signals
                // ready.
                Assert.Null(cache.GetImage(Hour.AddMinutes(30), 14, 2));
                Assert.True(ready.WaitOne(5000));
                // Asked with the hour's start rather than the half-hour time, slot 2 of hour 14
                // now comes back from memory.
                Assert.Equal(32, cache.GetImage(Hour, 14, 2).Width);
                // Slot 3 holds no picture: the worker still signals, and the slot stays null.
                Assert.Null(cache.GetImage(Hour, 14, 3));
                Assert.True(ready.WaitOne(5000));
                Assert.Null(cache.GetImage(Hour, 14, 3));
            }
        }

        [Fact]
        public void CacheKeepsToItsCapacity()
        {
            string dir = NewFolder();
            ImageDb db = new ImageDb(dir, Hour.Date);
            for (int i = 0; i < 10; i++)
                db.Add(Hour.AddSeconds(i * 15), new Bitmap(8, 6));

            using (AutoResetEvent ready = new AutoResetEvent(false))
            using (ThumbnailCache cache = new ThumbnailCache { CacheCapacity = 3, CacheReadDelay = 1, CacheIdleDelay = 1 })
            {
                int loaded = 0;
                // The event is raised on the worker thread, hence the interlocked count; once it
                // reaches 10, every further event also sets ready, which the second wait relies
                // on.
                cache.OnImageReady += (date, hour, index) => { if (Interlocked.Increment(ref loaded) >= 10) ready.Set(); };
                cache.SetImageDb(db, true);
                cache.Start();
                // Each picture is asked for once, as when the user scrolls on to another hour.
                for (short i = 0; i < 10; i++)
                    Assert.Null(cache.GetImage(Hour, 14, i));
                Assert.True(ready.WaitOne(5000));
                // A further request wakes the worker, which then trims the cache.
                Assert.Null(cache.GetImage(Hour, 14, 10));
                Assert.True(ready.WaitOne(5000));
                Thread.Sleep(1000);
                int kept = 0;
                for (short i = 9; i >= 0; i--)
                    if (cache.GetImage(Hour, 14, i) != null)
                        kept++;
                // Only the upper bound matters: however much was trimmed, no more than the
                // capacity may remain.
                Assert.InRange(kept, 0, 3);
            }
        }

        [Fact]
        public void ViewerShowsStoredThumbnail()
        {
            string dir = NewFolder();
            Bitmap red = new Bitmap(16, 12);
            using (Graphics g = Graphics.FromImage(red))
                g.Clear(Color.Red);
            // The picture is stored 15 s into the hour, while the controller's start time is ten
            // minutes in.
            new ImageDb(dir, Hour.Date).Add(Hour.AddSeconds(15), red);

            using (Form form = new Form())
            {
                ThumbnailsViewerControl viewer = new ThumbnailsViewerControl();
                form.Controls.Add(viewer);
                ThumbnailController controller = new ThumbnailController(viewer);
                controller.Directory = dir;
                controller.StartTime = Hour.AddMinutes(10);
                form.Show();
                bool shown = false;
                // Up to 50 rounds of 100 ms, pumping messages each round because the picture
                // arrives asynchronously, then scanning the top 60 rows of a snapshot for red.
                for (int i = 0; i < 50 && !shown; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(100);
                    using (Bitmap shot = new Bitmap(viewer.Width, viewer.Height))
                    {
                        viewer.DrawToBitmap(shot, new Rectangle(0, 0, shot.Width, shot.Height));
                        for (int x = 0; x < shot.Width && !shown; x++)
                            for (int y = 0; y < 60 && !shown; y++)
                                shown = shot.GetPixel(x, y).ToArgb() == Color.Red.ToArgb();
                    }
                }
                Assert.True(shown);
            }
        }
    }
}
