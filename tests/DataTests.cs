/*
 * Runs xUnit tests on the data layer. They cover playlists kept as files in a folder or in the
 * profile container, clip moves and copies with name clashes, export profiles and their type
 * converter, the saved player state and its channel switch, and the export task queue with its
 * builder factory. Several tests write real files and delete what they created. PlayerStateTests
 * simulate a restart by clearing a private static field through reflection. TaskListTests first
 * wait for ExportListManager's private saving flag to clear.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;
using ZennoLin.Data;

namespace JalnoVan.Tests
{
    public class PlaylistTests
    {
        /// <summary>
        /// Builds a clip with a single one-minute file (Duration 60000), so a round trip can
        /// compare both the clip name and a file value.
        /// </summary>
        static VideoClip Clip(string name)
        {
            VideoClip clip = new VideoClip();
            clip.ClipName = name;
            VideoFileInfo file = new VideoFileInfo();
            file.FileName = "20240305140000.wmv";
            file.Duration = 60000;
            clip.ClipFiles.Add(file);
            return clip;
        }

        [Fact]
        public void PlaylistsInAFolder()
        {
            // A fresh GUID folder keeps each run's playlists apart from any other run's.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            PlaylistManager manager = new PlaylistManager(null);
            manager.PlaylistsDirectory = dir;
            Playlist playlist = manager.NewPlaylist();
            Assert.Equal("Playlist 1", playlist.PlaylistName);
            playlist.Playitems.Add(Clip("Intro"));
            manager.SavePlaylist(playlist);
            Assert.Equal("Playlist 2", manager.NewPlaylist().PlaylistName);

            // Only the first playlist was saved, so a second manager reading the same folder finds
            // exactly one. The second NewPlaylist result never reached disk.
            PlaylistManager reloaded = new PlaylistManager(null);
            reloaded.PlaylistsDirectory = dir;
            Playlist back = Assert.Single(reloaded.Playlists);
            Assert.Equal("Intro", back.Playitems[0].ClipName);
            Assert.Equal(60000, back.Playitems[0].ClipFiles[0].Duration);

            reloaded.RenamePlaylist(back, "News");
            // Renaming to the name a playlist already has must change nothing. Only News.vpl
            // remains, and the old Playlist 1.vpl is gone.
            reloaded.RenamePlaylist(back, "News");
            Assert.Equal(new[] { Path.Combine(dir, "News.vpl") }, Directory.GetFiles(dir));
            reloaded.DeletePlaylist(back);
            Assert.Empty(Directory.GetFiles(dir));
            Assert.Empty(reloaded.Playlists);
        }

        /// <summary>
        /// An unknown VideoClip subclass, added to the playlist so that the save done while
        /// renaming fails.
        /// </summary>
        class OddClip : VideoClip { }

        // Runs action, closing the message boxes it shows; returns their captions.
        static List<string> CloseMessageBoxes(Action action)
        {
            List<string> shown = new List<string>();
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += delegate
                {
                    foreach (System.Windows.Forms.Form f in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToList())
                        if (f.GetType().DeclaringType == typeof(System.Windows.Forms.MessageBox)) { shown.Add(f.Text); f.Close(); }
                };
                timer.Start();
                action();
            }
            return shown;
        }

        [Fact]
        public void FailedRenameKeepsTheOldFile()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            PlaylistManager manager = new PlaylistManager(null);
            manager.PlaylistsDirectory = dir;
            Playlist playlist = manager.NewPlaylist();
            playlist.Playitems.Add(Clip("Intro"));
            manager.SavePlaylist(playlist);
            playlist.Playitems.Add(new OddClip());
            List<string> shown = CloseMessageBoxes(() => manager.RenamePlaylist(playlist, "News"));
            // After the failed rename, the old file still holds the content saved before it.
            Assert.Equal("Intro", Playlist.Load(Path.Combine(dir, "Playlist 1.vpl")).Playitems[0].ClipName);
            Assert.Equal(new[] { "ZennoLin Player" }, shown);
        }

        [Fact]
        public void ContainerPlaylistsSavedReloadedRenamed()
        {
            ProfileContainer container = new ProfileContainer();
            Playlist playlist = container.NewPlaylist();
            playlist.Playitems.Add(Clip("Intro"));
            container.SavePlaylist(playlist);
            // In the container, a playlist's file is named exactly after PlaylistName, with no
            // .vpl added as the folder-based manager does.
            Assert.True(File.Exists(Path.Combine(container.PlaylistsDirectory, playlist.PlaylistName)));
            container.RenamePlaylist(playlist, playlist.PlaylistName);
            // A new container reads the playlists from disk, so this checks the saved file and not
            // the object in memory.
            Playlist back = new ProfileContainer().Playlists.Find(p => p.PlaylistName == playlist.PlaylistName);
            Assert.Equal("Intro", back.Playitems[0].ClipName);
            container.DeletePlaylist(playlist);
        }

        [Fact]
        public void ClipsMovedAndCopiedWithClashingNames()
        {
            Playlist source = new Playlist();
            Playlist target = new Playlist();
            VideoClip intro = Clip("Intro");
            source.Playitems.Add(intro);
            source.Playitems.Add(Clip("Clip 1"));
            target.Playitems.Add(Clip("Intro"));
            target.Playitems.Add(Clip("Intro_1"));

            // The target already holds Intro and Intro_1, so the moved clip is renamed Intro_2.
            // The same object is appended at index 2 and removed from the source.
            source.MoveItemsToPlaylist(new List<VideoClip> { intro }, target);
            Assert.DoesNotContain(intro, source.Playitems);
            Assert.Same(intro, target.Playitems[2]);
            Assert.Equal("Intro_2", intro.ClipName);

            // After the move, the source holds only Clip 1. The first copy keeps the name Clip 1
            // at index 3, and the second copy clashes and becomes Clip 1_1 at index 4.
            source.CopyItemsToPlaylist(source.Playitems, target);
            source.CopyItemsToPlaylist(source.Playitems, target);
            Assert.Equal("Clip 1", target.Playitems[3].ClipName);
            Assert.Equal("Clip 1_1", target.Playitems[4].ClipName);
            // Copies are deep: both the clip and its file list entries are new objects.
            Assert.NotSame(source.Playitems[0], target.Playitems[3]);
            Assert.NotSame(source.Playitems[0].ClipFiles[0], target.Playitems[3].ClipFiles[0]);
            // Clip 1 is taken in the target, and Clip 1_1 does not count toward the numbering, so
            // the next free name is Clip 2.
            Assert.Equal("Clip 2", target.GetNewClipName());
        }
    }

    public class ProfileTests
    {
        [Fact]
        public void ProfilesSavedReloadedRenamedDeleted()
        {
            ProfileContainer container = new ProfileContainer();
            // Profile names are checked per compression type, as the FLV and Avi checks below
            // show.
            string name = container.GetProfileNewName(CompressionTypes.FLV);
            VideoExportProfile profile = new VideoExportProfile();
            profile.ProfileName = name;
            profile.CompressionType = CompressionTypes.FLV;
            profile.FPS = 29.97;
            profile.Width = 640;
            profile.AudioBitrate = 128;
            container.SaveProfile(profile);
            Assert.True(container.CheckIfProfileNameExists(name, CompressionTypes.FLV));
            Assert.False(container.CheckIfProfileNameExists(name, CompressionTypes.Avi));
            Assert.NotEqual(name, container.GetProfileNewName(CompressionTypes.FLV));

            VideoExportProfile back = new ProfileContainer().Profiles.Find(p => p.ProfileName == name);
            Assert.Equal(CompressionTypes.FLV, back.CompressionType);
            Assert.Equal(29.97, back.FPS);
            Assert.Equal(640, back.Width);
            Assert.Equal(128, back.AudioBitrate);

            container.RenameProfile(profile, name + " renamed");
            // Repeating the rename with the same name must leave one renamed profile, and the old
            // name gone after a reload.
            container.RenameProfile(profile, name + " renamed");
            Assert.Null(new ProfileContainer().Profiles.Find(p => p.ProfileName == name));
            Assert.NotNull(new ProfileContainer().Profiles.Find(p => p.ProfileName == name + " renamed"));
            container.DeleteProfile(profile);
            // StartsWith covers both the original and the renamed name, so neither may survive the
            // delete.
            Assert.DoesNotContain(new ProfileContainer().Profiles, p => p.ProfileName.StartsWith(name));
        }

        [Fact]
        public void UnreadableProfileFileIsSkipped()
        {
            ProfileContainer container = new ProfileContainer();
            // Profiles are read from a subfolder per compression type. A file there that is not a
            // profile is skipped when loading, so the count stays the same.
            string file = Path.Combine(container.ProfilesDirectory, "Avi", "broken");
            File.WriteAllText(file, "not a profile");
            Assert.Equal(container.Profiles.Count, new ProfileContainer().Profiles.Count);
            File.Delete(file);
        }

        [Fact]
        public void ControlListsProfilesOfItsType()
        {
            VideoExportProfile wmv = ProfileManager.Profile.NewProfile(CompressionTypes.Wmv);
            ProfileManager.Profile.SaveProfile(wmv);
            VideoExportProfile mpeg = ProfileManager.Profile.NewProfile(CompressionTypes.MPEG2);
            mpeg.CompressionType = CompressionTypes.MPEG2;
            ProfileManager.Profile.SaveProfile(mpeg);

            using (ucProfiles control = new ucProfiles())
            {
                // The control lists only MPEG2 profiles and starts with one selected. Asking it to
                // select a Wmv profile leaves no selection.
                control.InitControl(CompressionTypes.MPEG2, true);
                Assert.Equal(CompressionTypes.MPEG2, control.SelectedProfile.CompressionType);
                control.SelectProfile(wmv);
                Assert.Null(control.SelectedProfile);
                control.SelectProfile(mpeg);
                Assert.Same(mpeg, control.SelectedProfile);
            }
            ProfileManager.Profile.DeleteProfile(wmv);
            ProfileManager.Profile.DeleteProfile(mpeg);
        }

        /// <summary>
        /// The converter learns which property it converts only from PropertyDescriptor. The other
        /// members return null or fixed defaults.
        /// </summary>
        class Context : ITypeDescriptorContext
        {
            public Context(string name) { PropertyDescriptor = TypeDescriptor.GetProperties(typeof(VideoExportProfile))[name]; }
            public PropertyDescriptor PropertyDescriptor { get; private set; }
            public IContainer Container { get { return null; } }
            public object Instance { get { return null; } }
            public void OnComponentChanged() { }
            public bool OnComponentChanging() { return true; }
            public object GetService(Type serviceType) { return null; }
        }

        [Fact]
        public void TypeConverterMapsListsToValues()
        {
            foreach (string name in new[] { "CompressionType", "WMVVersion", "AudioBitrate", "AudioSampleRate", "FPS" })
            {
                Context context = new Context(name);
                TypeConverter converter = context.PropertyDescriptor.Converter;
                Assert.IsType<ProfileTypeConverter>(converter);
                // Every listed property except FPS accepts only its listed values; FPS also
                // accepts typed values.
                Assert.Equal(name != "FPS", converter.GetStandardValuesExclusive(context));
                foreach (object item in converter.GetStandardValues(context))
                {
                    // Round trip for each standard value: its text converts to a value of the
                    // property's type, and that value converts back to the same text.
                    object value = converter.ConvertFrom(context, null, item.ToString());
                    Assert.IsType(context.PropertyDescriptor.PropertyType, value);
                    Assert.Equal(item.ToString(), converter.ConvertTo(context, null, value, typeof(string)));
                }
            }
            Context avi = new Context("CompressionType");
            // Display text may differ from the enum name: AVI gives CompressionTypes.Avi, and text
            // that is not in the list throws NotSupportedException.
            Assert.Equal(CompressionTypes.Avi, avi.PropertyDescriptor.Converter.ConvertFrom(avi, null, "AVI"));
            Assert.Throws<NotSupportedException>(() => avi.PropertyDescriptor.Converter.ConvertFrom(avi, null, "DivX"));
            Context bitrate = new Context("AudioBitrate");
            // AudioBitrate values are shown with a K suffix: 96 becomes 96K.
            Assert.Equal("96K", bitrate.PropertyDescriptor.Converter.ConvertTo(bitrate, null, 96, typeof(string)));
        }
    }

    /// <summary>
    /// Tests in one xUnit collection do not run in parallel; these share PlayerState's static
    /// instance and its data file.
    /// </summary>
    [Collection("PlayerState")]
    public class PlayerStateTests
    {
        static PlayerState Restart()
        {
            // PlayerState.State keeps its instance in the private static _state. Clearing it makes
            // the next access read the data file again, as a restart would.
            typeof(PlayerState).GetField("_state", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            return PlayerState.State;
        }

        [Fact]
        public void StateWrittenReadBackAndChannelChosen()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            PlayerState state = new PlayerState();
            state.Channels.Add(new PlayerState.ChannelInfo("One", dir + "-one", "Playlist 1"));
            state.Channels.Add(new PlayerState.ChannelInfo("Two", dir, "Playlist 2"));
            state.ChannelName = "Two";
            state.WriteState();

            PlayerState back = Restart();
            Assert.Equal(2, back.CloneChannels().Count);
            int changed = 0;
            PlayerState.ChannelChanged handler = () => changed++;
            PlayerState.OnChannelChanged += handler;
            // Choosing the current channel by name raises OnChannelChanged once. The unknown name
            // throws ArgumentException without raising it, so the count ends at 1.
            back.SetChannelByName(back.ChannelName);
            Assert.Throws<ArgumentException>(() => back.SetChannelByName("Three"));
            PlayerState.OnChannelChanged -= handler;

            Assert.Equal(1, changed);
            Assert.Equal("Two", back.CurrentChannel.ChannelName);
            // Choosing channel Two points the video folder and the playlist folder at its
            // directory and restores its last used playlist.
            Assert.Equal(dir, back.VideoDirectory);
            Assert.Equal(dir, back.PlaylistManager.PlaylistsDirectory);
            Assert.Equal("Playlist 2", back.PlaylistManager.LastUsedPlaylist);

            // A data file that cannot be read gives a state with no channels instead of an
            // exception.
            File.WriteAllText(PlayerState.DataFileName, "garbage");
            Assert.Empty(Restart().Channels);
        }
    }

    public class TaskListTests
    {
        /// <summary>
        /// Type is the key the factory stores the builder under. Build ignores any constructor
        /// values and sets Description, so a test can tell which builder made a task.
        /// </summary>
        class Builder : IBaseBuilder<IExportTask>
        {
            string m_Type, m_Description;
            public Builder(string type, string description) { m_Type = type; m_Description = description; }
            public IExportTask Build() { IExportTask task = new CExportTaskBase(); task.Description = m_Description; return task; }
            public IExportTask Build(object[] constructorValues) { return Build(); }
            public string Type { get { return m_Type; } }
        }

        /// <summary>
        /// A task subclass whose presence makes the list's Save throw SerializationException.
        /// </summary>
        class UnsavedTask : CExportTaskBase { }

        public TaskListTests()
        {
            // A save that an export test's task started in the background must not write the
            // file under these tests.
            FieldInfo saving = typeof(ExportListManager).GetField("m_Saving", BindingFlags.NonPublic | BindingFlags.Static);
            // Polls every 20 ms until the background save has finished.
            while ((bool)saving.GetValue(null))
                System.Threading.Thread.Sleep(20);
        }

        [Fact]
        public void FailedTaskListSaveKeepsTheSavedQueue()
        {
            CExportTaskList list = new CExportTaskList();
            list.Add(new CExportTaskBase());
            list.Save();
            list.Add(new UnsavedTask());
            Assert.Throws<System.Runtime.Serialization.SerializationException>(() => list.Save());
            // The failed save leaves the previously saved file in place, so reading it back gives
            // the single earlier task.
            Assert.Single(CExportTaskList.Read());
        }

        [Fact]
        public void TaskListSavedReadBackAndReordered()
        {
            CExportTaskList list = new CExportTaskList();
            foreach (string file in new[] { "a.wmv", "b.wmv", "c.wmv" })
            {
                IExportTask task = new CExportTaskBase();
                task.OutputFile = file;
                task.ExportProfile.ProfileName = "P " + file;
                list.Add(task);
            }
            list.Paused = true;
            list.Save();

            IExportTaskList back = CExportTaskList.Read();
            Assert.True(back.Paused);
            // Reorder moves a task to an index: [a, b, c] becomes [c, a, b], then moving a (index
            // 1) to 2 gives [c, b, a]. A task that is not in the list changes nothing.
            back.Reorder(0, back[2]);
            back.Reorder(2, back[1]);
            back.Reorder(0, new CExportTaskBase());
            Assert.Equal(new[] { "c.wmv", "b.wmv", "a.wmv" }, new List<IExportTask>(back).ConvertAll(t => t.OutputFile));
            Assert.Equal("P c.wmv", back[0].ExportProfile.ProfileName);
        }

        [Fact]
        public void FactoryBuildersDuplicateReplaceUnknown()
        {
            IBaseFactory<IExportTask, Builder> factory = vpFactory<IExportTask, Builder>.Factory;
            factory.AddBuilder(new Builder("copy", "first"));
            Assert.Equal("first", factory.Create("copy").Description);
            // A duplicate Type is rejected both by default and with false; only true replaces the
            // builder, leaving one registered type.
            Assert.Throws<InvalidOperationException>(() => factory.AddBuilder(new Builder("copy", "second")));
            Assert.Throws<InvalidOperationException>(() => factory.AddBuilder(new Builder("copy", "second"), false));
            factory.AddBuilder(new Builder("copy", "second"), true);
            Assert.Equal("second", factory.Create("copy", new object[0]).Description);
            Assert.Single(factory.GetAllBuilderTypes());
            // For an unknown type, GetBuilder returns null, while Create throws
            // InvalidOperationException.
            Assert.Null(factory.GetBuilder("join"));
            Assert.Throws<InvalidOperationException>(() => factory.Create("join"));
        }
    }
}
