/*
 * Integration tests that push export tasks through the queue control on a shown form and check the
 * files they write with ffprobe. Static setup runs once for the class. It uses ffmpeg to make two
 * short recordings, resets the shared task list and saves a "Small" profile for Wmv, FLV and
 * MPEG2. Every playlist the tests build points at those recordings. Each test gets its own output
 * folder and form, and Dispose removes them. Exports run off the UI thread, so tests pump the
 * message loop with Application.DoEvents and then assert the state that results.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using JalnoVan.Tasks;
using JalnoVan.Tasks.Controls;
using Xunit;
using ZennoLin.Data;

/// <summary>
/// xUnit builds a new instance for every test and calls Dispose after it, so m_Out, m_Form and
/// m_List are never shared between tests; the static fields and ExportListManager.TaskList are.
/// </summary>
public class ExportTaskTests : IDisposable
{
    // Two 4 s recordings, 10:00:00 and 10:00:10; clip One is all of the first, clip Two 2 s of the second.
    static readonly DateTime A = new DateTime(2020, 1, 1, 10, 0, 0), B = A.AddSeconds(10);
    /// <summary>
    /// A static initializer runs once, before the class is first used, so the recordings and
    /// profiles are made a single time for every test here.
    /// </summary>
    static readonly string Rec = MakeRecordings();
    readonly string m_Out = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
    readonly Form m_Form = new Form();
    readonly ExportTaskListControl m_List = new ExportTaskListControl();

    static string MakeRecordings()
    {
        string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(dir);
        // Each file is 4 s of the lavfi test pattern at 160x120 and 25 fps, with a sine track, in
        // wmv2/wmav2. It is named by its start time in yyyyMMddHHmmss form, the same form Clip and
        // Timeline use to refer to it.
        foreach (DateTime t in new[] { A, B })
            Run("ffmpeg", "-v error -f lavfi -i testsrc=size=160x120:rate=25 -f lavfi -i sine -t 4 -c:v wmv2 -c:a wmav2 " + Path.Combine(dir, t.ToString("yyyyMMddHHmmss") + ".wmv"));
        // Clears the shared list and gives the tasks manager a list control before any test queues
        // a task.
        ExportListManager.TaskList.Clear();
        ExportTasksManager.Initialize(new ExportTaskListControl());
        // AssertOutputs treats any task whose profile is named "Small" as transcoded and expects
        // this 128x96 size from it.
        foreach (CompressionTypes type in new[] { CompressionTypes.Wmv, CompressionTypes.FLV, CompressionTypes.MPEG2 })
            ProfileManager.Profile.SaveProfile(new VideoExportProfile { ProfileName = "Small", CompressionType = type, Width = 128, Height = 96, AudioSampleRate = 48000 });
        return dir;
    }

    /// <summary>
    /// Starts the tool without a shell and returns its standard output. The output is read to the
    /// end before WaitForExit so the child never blocks on a full pipe.
    /// </summary>
    static string Run(string tool, string args)
    {
        Process p = Process.Start(new ProcessStartInfo(tool, args) { UseShellExecute = false, RedirectStandardOutput = true });
        string output = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        return output;
    }

    // Waits until the list has taken the end of its last task.
    static void PumpIdle(ExportTaskListControl list)
    {
        Pump(() => list.Status == ExportTasksStatus.RunningIdle, 120);
    }

    /// <summary>
    /// Polls the condition, handling window messages between 20 ms sleeps, until it holds or the
    /// time runs out. A timeout returns silently, so callers assert the state afterwards; Pump(()
    /// =&gt; false, n) simply pumps for n seconds.
    /// </summary>
    static void Pump(Func<bool> until, double seconds = 60)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!until() && watch.Elapsed.TotalSeconds < seconds)
        {
            Application.DoEvents();
            Thread.Sleep(20);
        }
    }

    // Answers the next modal dialog from inside its own message loop.
    static void AnswerDialog(Action<Form> answer)
    {
        // A Windows Forms timer ticks on the UI thread, so it still fires while a ShowDialog loop
        // is running. It must therefore be started before the click that opens the dialog.
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
        timer.Tick += delegate
        {
            // Until a modal form is open, the tick does nothing and waits for the next one.
            Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
            if (dialog == null)
                return;
            // Disposing first stops further ticks, so the answer runs exactly once.
            timer.Dispose();
            answer(dialog);
        };
        timer.Start();
    }

    public ExportTaskTests()
    {
        // Removes tasks left by an earlier test so that Single() and count assertions see only
        // this test's tasks.
        ExportListManager.TaskList.Clear();
        Directory.CreateDirectory(m_Out);
        m_List.Dock = DockStyle.Fill;
        m_Form.Controls.Add(m_List);
        m_Form.Show();
        // Tests that need a held queue set Paused back to true before adding a task.
        m_List.Paused = false;
    }

    public void Dispose()
    {
        m_Form.Dispose();
        // Deletes only this test's output; the shared recordings in Rec are kept.
        Directory.Delete(m_Out, true);
    }

    /// <summary>
    /// Gives two exported clips, all of A (4 s) and seconds 1–3 of B (2 s), plus a third clip with
    /// ForExport false. Outputs therefore come to two files of 4 and 2 s, or one file of 6 s.
    /// </summary>
    static Playlist TwoClips()
    {
        Playlist pl = new Playlist();
        pl.Playitems.Add(Clip("One", A, A.AddSeconds(4), A));
        pl.Playitems.Add(Clip("Two", B.AddSeconds(1), B.AddSeconds(3), B));
        VideoClip skipped = Clip("Skipped", A, A.AddSeconds(4), A);
        skipped.ForExport = false;
        pl.Playitems.Add(skipped);
        return pl;
    }

    static VideoClip Clip(string name, DateTime start, DateTime end, DateTime file)
    {
        VideoClip clip = new VideoClip { ClipName = name, Directory = Rec, StarTime = start, EndTime = end };
        // Each clip lists one source file whose StartTime is the recording's start and whose
        // Duration 4000 stands for the 4 s recordings.
        clip.ClipFiles.Add(new VideoFileInfo { FileName = file.ToString("yyyyMMddHHmmss") + ".wmv", StartTime = file, Duration = 4000 });
        return clip;
    }

    // Configures the task through its wizard page, as frmAddTask does, with the "Small" profile of the page's type.
    IExportTask Configure(IExportTask task, string name)
    {
        task.ExportPlaylist = TwoClips();
        IExportTaskControl page = task.GetTaskControl();
        // The pages differ. Transcoder pages have a Profile property, directory pages OutputDir
        // and file pages OutputFile, so each one is looked up by reflection and skipped when
        // absent.
        PropertyInfo profile = page.GetType().GetProperty("Profile");
        // Pages without a profile keep the recordings' own format, so their single output file is
        // given a .wmv name.
        string ext = ".wmv";
        if (profile != null)
        {
            profile.SetValue(page, new VideoExportProfile { ProfileName = "Small" });
            // The page is handed only a name. Reading the profile back gives the stored one of the
            // page's type, and its CompressionTypes value, cast to int, indexes this extension
            // array.
            ext = new[] { ".wmv", ".avi", ".flv", ".mpg" }[(int)((VideoExportProfile)profile.GetValue(page)).CompressionType];
        }
        PropertyInfo dir = page.GetType().GetProperty("OutputDir");
        if (dir != null)
            dir.SetValue(page, Path.Combine(m_Out, name));
        else
            page.GetType().GetProperty("OutputFile").SetValue(page, Path.Combine(m_Out, name + ext));
        // UpdateValues copies the page's settings into the task, so the page must be valid first.
        // Its control is then disposed because it is never shown.
        Assert.True(page.IsValid());
        task.UpdateValues(page);
        page.TaskControl.Dispose();
        return task;
    }

    // Length and picture of each file written: the clips (4 s, 2 s) one per file for a directory, all in one
    // file else; the recordings themselves when copied. Transcoded files have the profile's codec and size.
    static void AssertOutputs(IExportTask task, string codec)
    {
        // Copying and fast tasks never get the "Small" profile, so their files must still have the
        // recordings' wmv2 codec and 160x120 size.
        bool transcoded = task.ExportProfile.ProfileName == "Small";
        // An empty OutputDir marks a single-file task. A directory's files are sorted by name so
        // "One" comes before "Two", matching the order of the lengths.
        string[] files = task.OutputDir != "" ? Directory.GetFiles(task.OutputDir).OrderBy(f => f).ToArray() : new[] { task.OutputFile };
        // CExportFiles copies both whole recordings the clips touch (4 s, 4 s); other directory
        // tasks write each clip (4 s, 2 s); single-file tasks join them (4 + 2 = 6 s).
        double[] lengths = task is CExportFiles ? new[] { 4.0, 4 } : task.OutputDir != "" ? new[] { 4.0, 2 } : new[] { 6.0 };
        Assert.Equal(lengths.Length, files.Length);
        for (int i = 0; i < files.Length; i++)
        {
            // For the first video stream, ffprobe prints "codec,width,height" and then a duration
            // line. Splitting on commas and newlines gives [codec, width, height, duration].
            string[] info = Run("ffprobe", "-v error -select_streams v:0 -show_entries stream=codec_name,width,height:format=duration -of csv=p=0 \"" + files[i] + "\"")
                .Split(new[] { ',', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(transcoded ? codec : "wmv2", info[0]);
            Assert.Equal(transcoded ? "128x96" : "160x120", info[1] + "x" + info[2]);
            // The failure message names the file and every probed field.
            Assert.True(Math.Abs(double.Parse(info[3], System.Globalization.CultureInfo.InvariantCulture) - lengths[i]) < (transcoded ? 0.5 : 0.75), files[i] + ": " + string.Join(",", info));
        }
    }

    [Fact]
    public void OfferedTasksRunFromTheQueueOneAfterAnother()
    {
        // The builders are the task types the factory offers; sorting by ordinal keeps the
        // expected list independent of the order of registration.
        List<CExportTaskBuilder> builders = ExportTasksFactory.Factory.GetAllBuilders().ToList();
        // The MPEG2 tasks stay behind the licence check, which refuses.
        Assert.Equal(new[] { "CExportFiles", "CExportToDir", "CExportToDirFLV", "CExportToDirectoryFast", "CExportToFile", "CExportToFileFLV", "CExportToOneFileFast" },
            builders.Select(b => b.Type).OrderBy(t => t, StringComparer.Ordinal));
        List<string> events = new List<string>();
        // Each task's output is named after its builder's Type, so no two tasks write to the same
        // path.
        List<IExportTask> tasks = builders.Select(b => Configure(b.Build(), b.Type)).ToList();
        foreach (IExportTask task in tasks)
        {
            string name = task.GetType().Name;
            // Events come from the export thread, so the list is locked while it is written.
            task.TaskStarted += delegate { lock (events) events.Add("start " + name); };
            task.TaskCompleted += delegate { lock (events) events.Add("end " + name); };
            m_List.AddTask(task);
        }
        PumpIdle(m_List);
        // Requires strict start/end pairs in the order the tasks were added: the queue must finish
        // each task before it starts the next.
        Assert.Equal(tasks.SelectMany(t => new[] { "start " + t.GetType().Name, "end " + t.GetType().Name }), events);
        foreach (IExportTask task in tasks)
            AssertOutputs(task, task.GetType().Name.Contains("FLV") ? "flv1" : "wmv2");
    }

    [Fact]
    public void PauseHoldsTheQueueAbortRemovesTheFilesRestartAndRepeatRunAgain()
    {
        // Paused before adding, so the new task has to wait.
        m_List.Paused = true;
        IExportTask task = Configure(new CExportToDirBuilder().Build(), "dir");
        string one = Path.Combine(task.OutputDir, "One.wmv");
        bool held = false;
        // Holds the export once a file is written, until the abort.
        FrameProcessHandler hold = delegate
        {
            if (File.Exists(one))
            {
                held = true;
                while (!task.Aborted) Thread.Sleep(10);
            }
        };
        task.FrameProcess += hold;
        m_List.AddTask(task);
        // Gives a paused queue one second in which it must not start the task.
        Pump(() => false, 1);
        Assert.False(task.Running || task.Finished);
        Assert.Equal(ExportTasksStatus.Paused, m_List.Status);

        m_List.Paused = false;
        Pump(() => held);
        task.Abort();
        // Removed before the restart, or the rerun would block again once One.wmv appears.
        task.FrameProcess -= hold;
        Assert.False(task.Finished);
        // The abort deletes the files the task had already written.
        Assert.Empty(Directory.GetFiles(task.OutputDir));
        ExportTaskControl item = m_List.pnlItems.Controls.Cast<ExportTaskControl>().Single();
        Button button = (Button)item.Controls["btnAbort"];
        // After an abort the item's abort button becomes "Restart", and after a finish it becomes
        // "Repeat"; the same button is clicked both times.
        Pump(() => button.Text == "Restart", 5);
        Assert.Equal(ExportTasksStatus.RunningIdle, m_List.Status);
        button.PerformClick();
        PumpIdle(m_List);
        Assert.True(task.Finished);
        AssertOutputs(task, "wmv2");

        Pump(() => button.Text == "Repeat", 5);
        button.PerformClick();
        // Repeat adds a new task instance with the same settings, rather than rerunning the old
        // one.
        Assert.Equal(2, ExportListManager.TaskList.Count);
        Assert.NotSame(task, ExportListManager.TaskList[1]);
        PumpIdle(m_List);
        Assert.True(ExportListManager.TaskList[1].Finished);
        Assert.Equal(task.OutputDir, ExportListManager.TaskList[1].OutputDir);
    }

    [Fact]
    public void ConfigOfAWaitingTaskShowsOnItsItem()
    {
        // The task is kept waiting so that its configuration can still be changed.
        m_List.Paused = true;
        IExportTask task = Configure(new CExportToOneFileFastBuilder().Build(), "C");
        m_List.AddTask(task);
        ExportTaskControl item = m_List.pnlItems.Controls.Cast<ExportTaskControl>().Single();
        string file = Path.Combine(m_Out, "C2.wmv");
        // Registered before the click because PerformClick blocks inside the configuration
        // dialog's ShowDialog until the answer closes it.
        AnswerDialog(dialog =>
        {
            ((ucBrowseFile)dialog.Controls.Find("pnlConfig", true)[0].Controls[0]).OutputFile = file;
            ((Button)dialog.Controls.Find("btnOK", true)[0]).PerformClick();
        });
        ((Button)item.Controls["btnConfig"]).PerformClick();
        Assert.Equal(file, task.OutputFile);
        Assert.Contains("C2.wmv", item.Controls["lblDescription"].Text);
        // Takes the still waiting task out of the shared list.
        ExportListManager.TaskList.Clear();
    }

    [Fact]
    public void QueueSurvivesARestart()
    {
        IExportTask done = Configure(new CExportFilesBuilder().Build(), "files");
        m_List.AddTask(done);
        PumpIdle(m_List);
        m_List.Paused = true;
        IExportTask waiting = Configure(new CExportToFileFLVBuilder().Build(), "file");
        m_List.AddTask(waiting);
        // The list is saved in the background; waiting until m_Saving is false makes sure the file
        // holds both tasks before the in-memory list is discarded.
        FieldInfo saving = typeof(ExportListManager).GetField("m_Saving", BindingFlags.NonPublic | BindingFlags.Static);
        Pump(() => !(bool)saving.GetValue(null));

        // A restart reads the list from the disk again.
        typeof(ExportListManager).GetField("m_TaskList", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        // Added to the form so it is disposed with it.
        ExportTaskListControl after = new ExportTaskListControl();
        m_Form.Controls.Add(after);
        after.LoadTasks();
        IExportTaskList list = ExportListManager.TaskList;
        // After reloading, the order, types, finished state, description and paused state are all
        // read back from the file.
        Assert.Equal(new[] { done.GetType(), waiting.GetType() }, list.Select(t => t.GetType()));
        Assert.Equal(2, after.pnlItems.Controls.Count);
        Assert.True(list[0].Finished);
        Assert.Equal(waiting.Description, list[1].Description);
        Assert.Equal(ExportTasksStatus.Paused, after.Status);
        // Only the waiting task runs; the one already finished is not exported again.
        after.Paused = false;
        PumpIdle(after);
        Assert.True(list[1].Finished);
        AssertOutputs(list[1], "flv1");
    }

    [Fact]
    public void Mpeg2TasksCreatedDirectlyWriteMpeg2()
    {
        // Built directly because the factory does not offer the MPEG2 types. The directory and the
        // file task get different paths, m_Out/mpeg2 and m_Out/mpeg2 plus an extension.
        IExportTask[] tasks = { Configure(new CExportToFileMPEG2(), "mpeg2"), Configure(new CExportToDirMPEG2(), "mpeg2") };
        foreach (IExportTask task in tasks)
            m_List.AddTask(task);
        PumpIdle(m_List);
        foreach (IExportTask task in tasks)
            AssertOutputs(task, "mpeg2video");
    }

    // What each task's LoadCutlist puts on its player (or joiner) for the two recordings and a clip from start to
    // end, as "file from-to" in seconds.
    static string[] Timeline(IExportTask task, DateTime start, DateTime end)
    {
        // LoadCutlist is called by reflection. Its second parameter's type is created with a
        // parameterless constructor to act as the player or joiner it fills.
        MethodInfo load = task.GetType().GetMethod("LoadCutlist");
        object player = Activator.CreateInstance(load.GetParameters()[1].ParameterType);
        List<VideoFileInfo> files = new[] { A, B }.Select(t => new VideoFileInfo { FileName = t.ToString("yyyyMMddHHmmss") + ".wmv", StartTime = t, Duration = 4000 }).ToList();
        load.Invoke(task, new object[] { files, player, start, end, Rec });
        // The composite player keeps its entries in m_Items, the others in m_Contents. Both are
        // private fields read directly.
        IEnumerable items = (IEnumerable)player.GetType().GetField(player is CompositePlayerLib.PlayerClass ? "m_Items" : "m_Contents", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(player);
        // An entry may expose FileName, StartTime and EndTime as properties or as fields, so
        // properties are tried first.
        Func<object, string, object> value = (item, name) => item.GetType().GetProperty(name) != null ? item.GetType().GetProperty(name).GetValue(item) : item.GetType().GetField(name).GetValue(item);
        // Only the file name after the last backslash is kept, giving entries like
        // "<recording>.wmv 1-3".
        return items.Cast<object>().Select(i => ((string)value(i, "FileName")).Split('\\').Last() + " " + value(i, "StartTime") + "-" + value(i, "EndTime")).ToArray();
    }

    [Fact]
    public void TimelinesHoldNothingOutsideTheClip()
    {
        // The tasks are not configured, because LoadCutlist gets the files, times and folder as
        // arguments.
        IExportTask[] tasks = { new CExportToFileBuilder().Build(), new CExportToFileFLVBuilder().Build(), new CExportToFileMPEG2(),
            new CExportToDirBuilder().Build(), new CExportToDirFLVBuilder().Build(), new CExportToDirMPEG2(), new CExportToOneFileFastBuilder().Build() };
        foreach (IExportTask task in tasks)
        {
            // The gap after the first recording lies before the clip: no NoSignal for it.
            Assert.Equal(new[] { B.ToString("yyyyMMddHHmmss") + ".wmv 1-3" }, Timeline(task, B.AddSeconds(1), B.AddSeconds(3)));
            // The clip ends in the gap: the second recording, which starts after it, is left out.
            Assert.Equal(new[] { A.ToString("yyyyMMddHHmmss") + ".wmv 0-4" }, Timeline(task, A, A.AddSeconds(6)));
        }
    }

    [Fact]
    public void CopyStopsAndRemovesThePartialCopyWhenTheRoutineReturnsOne()
    {
        string source = Path.Combine(m_Out, "source.wmv"), copy = Path.Combine(m_Out, "copy.wmv");
        // 300000 zero bytes, enough for the copy to report progress several times.
        File.WriteAllBytes(source, new byte[300000]);
        List<long> copied = new List<long>();
        // The fourth callback argument is the bytes copied so far. Returning 1 stops the copy
        // after the first callback; the call returns false and no destination file is left.
        Assert.False(CCopyClass.CopyFileEx(source, copy, (total, done, size, streamDone, n, reason, from, to, data) => { copied.Add(streamDone); return 1; }, IntPtr.Zero, false, 0));
        Assert.False(File.Exists(copy));
        Assert.Single(copied);

        // Returning 0 lets the copy go on. The list still holds the single entry from the first
        // call, so Count > 2 means the second copy reported at least twice, ending at the full
        // 300000.
        Assert.True(CCopyClass.CopyFileEx(source, copy, (total, done, size, streamDone, n, reason, from, to, data) => { copied.Add(streamDone); return 0; }, IntPtr.Zero, false, 0));
        Assert.Equal(300000, new FileInfo(copy).Length);
        Assert.True(copied.Count > 2);
        Assert.Equal(300000, copied.Last());
    }

    // Runs the list until idle, closing (and counting) the message boxes the export thread shows.
    int RunClosingMessages()
    {
        int shown = 0;
        Pump(() =>
        {
            // The snapshot is taken with ToList before closing. Each box is closed with
            // BeginInvoke so that Close runs on the thread that owns it.
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible).ToList())
            {
                shown++;
                f.BeginInvoke(new MethodInvoker(f.Close));
            }
            // Stops once the queue is idle, or after 120 s; the count covers every box seen until
            // then.
            return m_List.Status == ExportTasksStatus.RunningIdle;
        }, 120);
        return shown;
    }

    [Fact]
    public void FilesExportKeepsSameNamedFilesAndEndsAFailureAsAborted()
    {
        // A second channel recorded at the same time: its file has the same name.
        string other = Path.Combine(m_Out, "other"), name = A.ToString("yyyyMMddHHmmss") + ".wmv";
        Directory.CreateDirectory(other);
        // A 1000-byte file in another folder with the same name as A's recording. Clip Two is
        // pointed at it below.
        File.WriteAllBytes(Path.Combine(other, name), new byte[1000]);
        IExportTask task = Configure(new CExportFilesBuilder().Build(), "same");
        task.ExportPlaylist.Playitems[1].Directory = other;
        task.ExportPlaylist.Playitems[1].ClipFiles[0].FileName = name;
        m_List.AddTask(task);
        PumpIdle(m_List);
        Assert.True(task.Finished);
        // Both copies must survive: sorted by size, the real recording's length and 1000 show that
        // neither overwrote the other.
        Assert.Equal(new long[] { new FileInfo(Path.Combine(Rec, name)).Length, 1000 }, Directory.GetFiles(task.OutputDir).Select(f => new FileInfo(f).Length).OrderByDescending(l => l));

        // A missing recording, and an output folder that cannot be made, end the task as aborted.
        IExportTask missing = Configure(new CExportFilesBuilder().Build(), "missing");
        // Names a recording for 20 s after A; no such file exists, so the copy fails.
        missing.ExportPlaylist.Playitems[1].ClipFiles[0].FileName = "20200101100020.wmv";
        // A plain file called "file" makes the folder m_Out/file/sub impossible to create.
        File.WriteAllText(Path.Combine(m_Out, "file"), "");
        IExportTask badDir = Configure(new CExportFilesBuilder().Build(), "file");
        badDir.OutputDir = Path.Combine(m_Out, "file", "sub");
        foreach (IExportTask failing in new[] { missing, badDir })
        {
            m_List.AddTask(failing);
            // Each failure shows exactly one message box and ends with Aborted set and Finished
            // clear.
            Assert.Equal(1, RunClosingMessages());
            Assert.True(failing.Aborted);
            Assert.False(failing.Finished);
        }
        Assert.Empty(Directory.GetFiles(missing.OutputDir));
    }

    [Fact]
    public void ProfileEditorLeavesAListedProfileWhenProfilesAreDeleted()
    {
        // Pairs each profile page with the compression type of the profiles it lists; the two
        // MPEG2 pages share MPEG2.
        Func<Control>[] pages = { () => new ucBrowseDirTranscoder(CompressionTypes.Wmv), () => new ucBrowseFileTranscoder(CompressionTypes.FLV), () => new ucBrowseDirMPEG2(), () => new ucBrowseFileMPEG2() };
        CompressionTypes[] types = { CompressionTypes.Wmv, CompressionTypes.FLV, CompressionTypes.MPEG2, CompressionTypes.MPEG2 };
        for (int i = 0; i < pages.Length; i++)
        {
            foreach (string name in new[] { "Gone1", "Gone2" })
                ProfileManager.Profile.SaveProfile(new VideoExportProfile { ProfileName = name, CompressionType = types[i] });
            Control page = pages[i]();
            m_Form.Controls.Add(page);
            ComboBox profiles = (ComboBox)page.Controls["cmbProfiles"];
            // Selects the last entry, which is expected to be one of the new "Gone" profiles.
            profiles.SelectedIndex = profiles.Items.Count - 1;
            // Deletes both new profiles in the editor, which then has none selected, and closes it.
            AnswerDialog(dialog =>
            {
                ComboBox edited = (ComboBox)dialog.Controls.Find("cmbProfiles", true)[0];
                foreach (string name in new[] { "Gone1", "Gone2" })
                {
                    edited.SelectedItem = edited.Items.Cast<VideoExportProfile>().Single(p => p.ProfileName == name);
                    ((Button)dialog.Controls.Find("btnDelete", true)[0]).PerformClick();
                }
                dialog.Close();
            });
            ((Button)page.Controls["btnEditProfile"]).PerformClick();
            Assert.DoesNotContain(profiles.Items.Cast<VideoExportProfile>(), p => p.ProfileName.StartsWith("Gone"));
            Assert.Equal(profiles.Items.Count - 1, profiles.SelectedIndex);
            page.Dispose();
        }
    }

    [Fact]
    public void DeleteKeyRemovesOnlyATaskThatIsNotRunning()
    {
        IExportTask task = Configure(new CExportToDirBuilder().Build(), "dir");
        bool held = false, release = false;
        // Blocks the export thread on the first frame until release is set, keeping the task
        // running while Delete is pressed.
        FrameProcessHandler hold = delegate
        {
            held = true;
            while (!release) Thread.Sleep(10);
        };
        task.FrameProcess += hold;
        m_List.AddTask(task);
        Pump(() => held);
        ExportTaskControl item = m_List.pnlItems.Controls.Cast<ExportTaskControl>().Single();
        // OnKeyDown is protected, so it is called by reflection to deliver the key without the
        // item having focus.
        MethodInfo keyDown = typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance);
        item.Selected = true;
        keyDown.Invoke(item, new object[] { new KeyEventArgs(Keys.Delete) });
        // While the task runs, Delete leaves both the task and its item in place.
        Assert.Contains(task, ExportListManager.TaskList);
        Assert.False(item.IsDisposed);

        release = true;
        PumpIdle(m_List);
        task.FrameProcess -= hold;
        Assert.True(task.Finished);
        // The item is still selected, so after the finish the same key removes the task and
        // disposes its item.
        keyDown.Invoke(item, new object[] { new KeyEventArgs(Keys.Delete) });
        Assert.Empty(ExportListManager.TaskList);
        Assert.True(item.IsDisposed);
    }
}
