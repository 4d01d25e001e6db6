/*
 * Checks the extractor's guards: before any file is opened, both info and frame calls throw
 * FileNotOpenException, and opening a file where the native library cannot load throws
 * DllNotFoundException. Each test disposes its extractor through a using block.
 */
using System;
using WMSdk.Core;
using Xunit;

namespace JalnoVan.Tests
{
    public class WMSdkCoreTests
    {
        [Fact]
        public void MethodsRefuseWhileNoFileIsOpen()
        {
            using (var extractor = new WMVFrameExtractor())
            {
                // Declared outside the lambdas so the out-parameter overloads have a variable to
                // write into.
                MovieInfoClass info;
                FrameState state;
                Assert.Throws<FileNotOpenException>(() => extractor.GetMovieInfo(out info));
                Assert.Throws<FileNotOpenException>(() => extractor.SeekTo(1500));
                Assert.Throws<FileNotOpenException>(() => extractor.GetCurrentFrame());
                Assert.Throws<FileNotOpenException>(() => extractor.AdvanceFrame());
                // Both AdvanceFrame overloads are checked, since each needs its own guard.
                Assert.Throws<FileNotOpenException>(() => extractor.AdvanceFrame(out state));
            }
        }

        [Fact]
        public void OpenFileNameFailsWithoutTheRuntimeAndLeavesNoFileOpen()
        {
            using (var extractor = new WMVFrameExtractor())
            {
                // No file is created, because the library failure surfaces first.
                Assert.Throws<DllNotFoundException>(() => extractor.OpenFileName("clip.wmv"));
                // The failed open left no reader behind, so a second try reaches the runtime again.
                Assert.Throws<DllNotFoundException>(() => extractor.OpenFileName("clip.wmv"));
            }
        }
    }
}
