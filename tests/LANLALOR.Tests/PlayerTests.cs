/*
 * Drives the player's forms and controller end to end. Every test shares one PlayerFixture through
 * the Player collection, so all use the same MediaController, forms and media player, and xUnit
 * runs them one at a time. A typical test builds a list with NewList from silent WAV files the
 * fixture writes, calls public form methods or private handlers through PlayerFixture.Call, and
 * waits with PlayerFixture.Pump (150 ms) so queued work finishes before asserting. Because state
 * carries from test to test, most tests stop playback, and those that change settings, files or
 * the registry put them back in finally blocks.
 */
using System.Collections;
using System.Linq;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using LANLALOR.EvmeLio;
using LANLALOR.EvmeLio.Skin;
using LANLALOR.Utility;
using LANLALOR.WCL;
using Microsoft.Win32;
using WMPLib;
using Xunit;

namespace LANLALOR.Tests
{
    [Collection("Player")]
    public class PlayerTests
    {
        private readonly PlayerFixture _player;
        private readonly MediaController _controller;

        /// <summary>
        /// xUnit hands in the one fixture built for the Player collection, so _controller is the
        /// same object in every test.
        /// </summary>
        public PlayerTests(PlayerFixture player)
        {
            _player = player;
            _controller = player.Controller;
        }

        /// <summary>
        /// The private lblTitle of ControlForm, read through reflection. The assertions show it
        /// holds the current media's name without its extension.
        /// </summary>
        private Label TitleLabel
        {
            get { return PlayerFixture.Field<Label>(_controller.ControlForm, "lblTitle"); }
        }

        [Fact]
        public void ControllerPlaysPausesStopsAndStepsThroughTheList()
        {
            _player.NewList(_player.Wave("first", 5), _player.Wave("second", 5));
            ControlForm control = _controller.ControlForm;

            // Stopping first clears whatever state an earlier test left, so Play starts from the
            // list's first entry.
            control.Stop();
            control.Play();
            PlayerFixture.Pump();
            Assert.Equal(WMPPlayState.wmppsPlaying, _controller.MediaPlayer.playState);
            Assert.Equal("first", TitleLabel.Text);

            control.Next();
            PlayerFixture.Pump();
            Assert.Equal("second", TitleLabel.Text);
            // Next also moves the playlist control's selection to the entry now playing.
            Assert.Equal(1, _controller.PlayListForm.PlayListControl.SelectedIndex);

            // Pause is asserted with no Pump, so the play state changes before Pause returns.
            control.Pause();
            Assert.Equal(WMPPlayState.wmppsPaused, _controller.MediaPlayer.playState);
            control.Previous();
            PlayerFixture.Pump();
            Assert.Equal("first", TitleLabel.Text);
            control.Stop();
            Assert.Equal(WMPPlayState.wmppsStopped, _controller.MediaPlayer.playState);
        }

        [Fact]
        public void HandedOverFilesReplaceTheListAndPlayButSlashAOnlyAdds()
        {
            string first = _player.Wave("handfirst", 5), added = _player.Wave("handadded", 5), other = _player.Wave("handother", 5);
            _player.NewList(first);
            _controller.ControlForm.Play();
            PlayerFixture.Pump();

            // A leading "/a|" appends the files after it to the list and leaves the current media
            // playing. Without the prefix, the handed-over file replaces the whole list and starts
            // playing.
            _controller.MainForm.AppendItems("/a|" + added);
            PlayerFixture.Pump();
            Assert.Equal(2, _controller.MediaPlayer.currentPlaylist.count);
            Assert.Equal("handfirst", _controller.MediaPlayer.currentMedia.name);

            _controller.MainForm.AppendItems(other);
            PlayerFixture.Pump();
            Assert.Equal(1, _controller.MediaPlayer.currentPlaylist.count);
            Assert.Equal("handother", _controller.MediaPlayer.currentMedia.name);
            Assert.Equal(WMPPlayState.wmppsPlaying, _controller.MediaPlayer.playState);
            _controller.ControlForm.Stop();
        }

        [Fact]
        public void LastPlaylistIsSavedAndComesBackStoppedWithItsSelection()
        {
            _player.NewList(_player.Wave("last1", 5), _player.Wave("last2", 5));
            // Both flags are turned on and index 1 is recorded before saving. NewList() with no
            // files then empties the list, and Stop leaves the player stopped before the load.
            _controller.Config.EnabledLastPlayListSave = true;
            _controller.Config.EnabledLastPlayListLoad = true;
            _controller.Config.LastPlayListSelectIndex = 1;
            _controller.LastPlayListSave();
            _player.NewList();
            _controller.ControlForm.Stop();

            _controller.LastPlayListLoad();
            PlayerFixture.Pump();
            Assert.Equal(2, _controller.MediaPlayer.currentPlaylist.count);
            Assert.Equal(1, _controller.PlayListForm.PlayListControl.SelectedIndex);
            // Loading restores both the selection and the strong (highlighted) entry to the saved
            // index.
            Assert.Equal(1, _controller.PlayListForm.PlayListControl.StrongItemIndex);
            // The saved list comes back without playback starting.
            Assert.NotEqual(WMPPlayState.wmppsPlaying, _controller.MediaPlayer.playState);
        }

        [Fact]
        public void OpenedPlaylistFillsTheListOnTheWindowsThread()
        {
            _player.NewList(_player.Wave("first", 1), _player.Wave("second", 1));
            // Only the list box rows are cleared; the player's playlist still holds two entries,
            // so SetTempPlayListRun must refill the rows. With CheckForIllegalCrossThreadCalls on,
            // touching the list box from any other thread throws InvalidOperationException.
            _controller.PlayListForm.PlayListControl.Items.Clear();
            Control.CheckForIllegalCrossThreadCalls = true;
            try
            {
                _controller.SetTempPlayListRun();
                // Polls up to 20 × 150 ms, about 3 s, for both rows.
                for (int i = 0; i < 20 && _controller.PlayListForm.PlayListControl.Items.Count < 2; i++) PlayerFixture.Pump();
            }
            finally
            {
                Control.CheckForIllegalCrossThreadCalls = false;
            }
            Assert.Equal(2, _controller.PlayListForm.PlayListControl.Items.Count);
        }

        [Fact]
        public void OpenedFilePlaysAndTheDropDownSendsItsFolderToThePlaylist()
        {
            string folder = TestFiles.NewFolder();
            string opened = Path.Combine(folder, "opened.wav");
            File.Copy(_player.Wave("opened", 5), opened);
            // The folder holds two WAV files and one text file. The name combo ends up with 2
            // items, so only media files of the opened file's folder are listed.
            File.Copy(_player.Wave("beside", 5), Path.Combine(folder, "beside.wav"));
            File.WriteAllText(Path.Combine(folder, "notes.txt"), "not media");

            _controller.ControlForm.FileOpenWithSetDirectory(opened);
            Assert.Equal("opened", _controller.MediaPlayer.currentMedia.name);
            Assert.Equal(2, PlayerFixture.Field<ComboBox>(_controller.ControlForm, "cbName").Items.Count);

            _player.NewList();
            // The list was just emptied, and the transfer handler fills it with the 2 media files
            // from the folder.
            PlayerFixture.Call(_controller.ControlForm, "mnTransfer_Click", null, System.EventArgs.Empty);
            Assert.Equal(2, _controller.MediaPlayer.currentPlaylist.count);
            _controller.ControlForm.Stop();
        }

        [Fact]
        public void VersionDialogOpensFromTheMainMenuWithTheProductVersion()
        {
            string version = null;
            // Armed before the call because the version form is modal. The lambda copies the label
            // text before the helper closes the form.
            PlayerFixture.CloseWhenShown("VersionForm", form => version = PlayerFixture.Field<Label>(form, "lblVersion").Text);
            PlayerFixture.Call(_controller.MainForm, "mnVersion_Click", null, System.EventArgs.Empty);
            Assert.Equal("EvmeLio " + Application.ProductVersion, version);
        }

        [Fact]
        public void UnexpectedErrorShowsTheErrorDialogAndIsAppendedToTheLog()
        {
            string caption = null;
            PlayerFixture.CloseWhenShown("MessageBox", form => caption = form.Text);
            // Calls Driver's private static thread-exception handler directly with a null sender.
            // The error dialog is caught by its type name containing MessageBox, and the log file
            // in the startup folder must hold the exception's message.
            typeof(Driver).GetMethod("Application_ThreadException", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
                .Invoke(null, new object[] { null, new System.Threading.ThreadExceptionEventArgs(new System.InvalidOperationException("unexpected fault")) });
            Assert.Equal("EvmeLio", caption);
            Assert.Contains("unexpected fault", File.ReadAllText(Path.Combine(Application.StartupPath, "LanlalorLog.txt")));
        }

        [Fact]
        public void VolumeBarSetsThePlayersVolume()
        {
            _controller.ControlForm.volumeBar.Value = 30;
            Assert.Equal(30, _controller.MediaPlayer.settings.volume);
            // A bar value above 100 leaves the player's volume at 100.
            _controller.ControlForm.volumeBar.Value = 150;
            Assert.Equal(100, _controller.MediaPlayer.settings.volume);
        }

        [Fact]
        public void SettingsAreSavedAndLoadedAgain()
        {
            string config = Path.Combine(Application.StartupPath, "EvmeLio.config");
            string kept = File.ReadAllText(config);
            try
            {
                _controller.Config.FormsOpacity = 80;
                // A null RepeatRange and one timer entry must survive a save and a load; the
                // single-entry check below covers the timer list.
                _controller.Config.RepeatRange = null;
                _controller.Config.TimerItemList = new ArrayList { new TimerItem().ConfigString };
                _controller.ConfigSave();
                // Opacity is changed after saving, so reading back 80 proves the value came from
                // the file.
                _controller.Config.FormsOpacity = 100;

                _controller.ConfigLoad();

                Assert.Equal(80, _controller.Config.FormsOpacity);
                Assert.Single(_controller.Config.TimerItemList);

                // a settings file that cannot be read gives the default settings
                File.WriteAllText(config, "<EvmeLioConfig><FormsOpacity>");
                _controller.ConfigLoad();
                Assert.Equal(new EvmeLioConfig().FormsOpacity, _controller.Config.FormsOpacity);
            }
            finally
            {
                // The file's original text is restored and reloaded so later tests see the shipped
                // settings.
                File.WriteAllText(config, kept);
                _controller.ConfigLoad();
            }
        }

        [Fact]
        public void AssociationKeepsThePreviousTypeAndUnregisteringPutsItBack()
        {
            // .evmetest gets OtherPlayer as its default value; .evmetest2 is created with no
            // default value at all.
            using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(".evmetest")) key.SetValue("", "OtherPlayer");
            Registry.ClassesRoot.CreateSubKey(".evmetest2").Close();
            try
            {
                AssociateItem item = new AssociateItem(".evmetest");
                // Registering twice and then unregistering must still give back OtherPlayer. So
                // the second registration does not take LanlalorMedia as the type to restore.
                item.RegistAssociate();
                item.RegistAssociate();
                Assert.Equal(AssociateStateEnum.Associated, item.State);
                item.UnregistAssociate();
                Assert.Equal("OtherPlayer", Registry.ClassesRoot.OpenSubKey(".evmetest").GetValue(""));

                // a type that had no handler before has none again
                AssociateItem fresh = new AssociateItem(".evmetest2");
                fresh.RegistAssociate();
                Assert.Equal("LanlalorMedia", Registry.ClassesRoot.OpenSubKey(".evmetest2").GetValue(""));
                fresh.UnregistAssociate();
                Assert.Null(Registry.ClassesRoot.OpenSubKey(".evmetest2").GetValue(""));
            }
            finally
            {
                // Both test keys are deleted, and the LanlalorMedia type that registration created
                // is unregistered.
                Registry.ClassesRoot.DeleteSubKeyTree(".evmetest");
                Registry.ClassesRoot.DeleteSubKeyTree(".evmetest2");
                LANLALOR.EvmeLio.ShellExt.RegisterHelper.UnregistLanlalorMedia();
            }
        }

        [Fact]
        public void PlaylistSavedAsHplAndM3uComesBack()
        {
            string a = _player.Wave("alpha", 1), b = _player.Wave("beta", 2);
            _player.NewList(a, b);
            string hpl = Path.Combine(_player.Media, "list.hpl");
            // The .hpl file is written from the current list through HplSvc. The .m3u file is
            // built separately from M3uItem title and path pairs.
            _controller.HplSvc.Write(hpl, _controller.MediaPlayer.currentPlaylist);
            M3uUtility.Create(Path.Combine(_player.Media, "list.m3u"), new ArrayList { new M3uItem("alpha", a), new M3uItem("beta", b) });

            // Adding the .hpl file to a new list expands it into its two entries, in their saved
            // order.
            _player.NewList(hpl);
            Assert.Equal(2, _controller.MediaPlayer.currentPlaylist.count);
            Assert.Equal(b, _controller.MediaPlayer.currentPlaylist[1].sourceURL);

            // Setting the player's URL to an .m3u file loads its entries, and the playlist window
            // shows both as rows.
            _controller.MediaPlayer.URL = Path.Combine(_player.Media, "list.m3u");
            PlayerFixture.Pump();
            Assert.Equal(2, _controller.PlayListForm.PlayListControl.Items.Count);
            Assert.Equal(a, _controller.MediaPlayer.currentPlaylist[0].sourceURL);
        }

        [Fact]
        public void RenamingAndMovingAnEntryChangeItsFileItsRowAndItsProperties()
        {
            string path = _player.Wave("old name", 1);
            _player.NewList(_player.Wave("other", 1), path);
            _controller.PlayListForm.PlayListControl.SelectedIndex = 1;

            // The form is never shown; txtName gets a name with extension, and the OK handler is
            // invoked directly with null arguments.
            using (RenameForm form = new RenameForm(_controller.MediaPlayer.currentPlaylist[1]))
            {
                PlayerFixture.Field<TextBox>(form, "txtName").Text = "new name.wav";
                PlayerFixture.Call(form, "btnOk_Click", null, null);
            }
            PlayerFixture.Pump();

            // The file is renamed on disk. The entry's name loses the extension, and its row text
            // shows the new name.
            Assert.False(File.Exists(path));
            Assert.True(File.Exists(Path.Combine(_player.Media, "new name.wav")));
            Assert.Equal("new name", _controller.MediaPlayer.currentPlaylist[1].name);
            Assert.Contains("new name", (string)_controller.PlayListForm.PlayListControl.Items[1]);

            // a name that is taken: the file and its entry stay where they were
            Assert.Throws<IOException>(() => _controller.FileSvc.Rename(_controller.MediaPlayer.currentPlaylist[1], Path.Combine(_player.Media, "other.wav")));
            Assert.Equal(2, _controller.MediaPlayer.currentPlaylist.count);
            Assert.Equal("new name", _controller.MediaPlayer.currentPlaylist[1].name);

            string target = TestFiles.NewFolder();
            string moved = Path.Combine(target, "new name.wav");
            using (MoveForm form = new MoveForm(_controller.MediaPlayer.currentPlaylist[1]))
            {
                // MoveForm's txtName takes a target folder; the file keeps its name and the
                // entry's sourceURL follows the file.
                PlayerFixture.Field<TextBox>(form, "txtName").Text = target;
                PlayerFixture.Call(form, "btnOk_Click", null, null);
            }
            PlayerFixture.Pump();
            Assert.True(File.Exists(moved));
            Assert.Equal(moved, _controller.MediaPlayer.currentPlaylist[1].sourceURL);
            // The property view lists the moved path as a value in its second column.
            using (PropertyForm form = new PropertyForm(_controller.MediaPlayer.currentPlaylist[1]))
            {
                Assert.Contains(PlayerFixture.Field<ListView>(form, "lvProperty").Items.Cast<ListViewItem>(),
                    item => item.SubItems[1].Text == moved);
            }
        }

        [Fact]
        public void PlaylistSearchPlaysItsFirstEntryFromTheList()
        {
            // Two of the three names contain "moon". The search runs off the UI thread, so the
            // results are polled for up to 50 × 150 ms.
            _player.NewList(_player.Wave("moon song", 1), _player.Wave("sun song", 1), _player.Wave("moon dance", 1));
            _controller.ControlForm.Stop();
            using (SearchForm search = new SearchForm())
            {
                search.Show();
                PlayerFixture.Field<LanlalorFlatComboBox>(search, "cbSearch").Text = "moon";
                PlayerFixture.Field<LanlalorButton>(search, "btnSearch").PerformClick();
                LanlalorColorListBox results = PlayerFixture.Field<LanlalorColorListBox>(search, "lsPlayList");
                for (int i = 0; i < 50 && results.Items.Count < 2; i++) PlayerFixture.Pump();
                Assert.Equal(2, results.Items.Count);

                // One more wait before checking that the search button is enabled again once the
                // search has ended.
                PlayerFixture.Pump();
                Assert.True(PlayerFixture.Field<LanlalorButton>(search, "btnSearch").Enabled);

                // Playing the first result must make the playlist's entry 0 (moon song) the
                // current media, checked with Assert.Same below. The list itself still holds all 3
                // entries, so searching does not filter it.
                results.SelectedIndex = 0;
                PlayerFixture.Call(search, "mnPlay_Click", null, System.EventArgs.Empty);
                PlayerFixture.Pump();

                // a keyword that is no regular expression finds nothing and ends the search
                PlayerFixture.Field<LanlalorFlatComboBox>(search, "cbSearch").Text = "moon[";
                PlayerFixture.Field<LanlalorButton>(search, "btnSearch").PerformClick();
                for (int i = 0; i < 20 && !PlayerFixture.Field<LanlalorButton>(search, "btnSearch").Enabled; i++) PlayerFixture.Pump();
                Assert.True(PlayerFixture.Field<LanlalorButton>(search, "btnSearch").Enabled);
                Assert.Empty(results.Items);
            }
            Assert.Equal(3, _controller.MediaPlayer.currentPlaylist.count);
            Assert.Same(_controller.MediaPlayer.currentPlaylist[0], _controller.MediaPlayer.currentMedia);
            _controller.ControlForm.Stop();
        }

        [Fact]
        public void KeysAndGesturesRunTheirCommands()
        {
            _player.NewList(_player.Wave("keyed", 5));
            // Each command's effect is asserted with no Pump, so the commands made by both
            // factories change the play state before Execute returns.
            KeyCommandFactory.Create(new KeyEventArgs(Keys.Control | Keys.S)).Execute();
            Assert.Equal(WMPPlayState.wmppsStopped, _controller.MediaPlayer.playState);
            KeyCommandFactory.Create(new KeyEventArgs(Keys.Control | Keys.P)).Execute();
            Assert.Equal(WMPPlayState.wmppsPlaying, _controller.MediaPlayer.playState);

            GesCommandFactory.Create(new ArrayList { MouseDirectType.UL }).Execute();
            Assert.Equal(WMPPlayState.wmppsPaused, _controller.MediaPlayer.playState);
            GesCommandFactory.Create(new ArrayList { MouseDirectType.BR }).Execute();
            Assert.Equal(WMPPlayState.wmppsStopped, _controller.MediaPlayer.playState);
        }

        [Fact]
        public void SkinFromTheSkinsFolderColoursTheControllerAndDefaultBringsItBack()
        {
            // The skin is written into the Skins folder that the fixture created, and its folder
            // is deleted in finally.
            string dir = Path.Combine(Application.StartupPath, "Skins", "TestBlue");
            Directory.CreateDirectory(dir);
            LanlalorMediaSkinItem skin = new LanlalorMediaSkinItem();
            skin.BarColor = "Blue";
            skin.PlsBackgroundColor = "LightBlue";
            skin.PlsForeColor = "Navy";
            LanlalorMediaSkinManager.GetInstance().WriteSkinItem(dir, skin);
            try
            {
                Assert.Contains("TestBlue", LanlalorMediaSkinManager.GetInstance().GetSkinNames(Path.Combine(Application.StartupPath, "Skins")));
                // Loading the skin colours the progress bar from BarColor and the menu background
                // from PlsBackgroundColor, and records the skin name in the config.
                _controller.LoadSkin("TestBlue");
                Assert.Equal(Color.Blue, _controller.ControlForm.progressBar.BarColor);
                Assert.Equal(Color.LightBlue, LanlalorImageMenuManager.GetInstance().MenuColors.BackColor);
                Assert.Equal("TestBlue", _controller.Config.SkinName);

                // The default skin puts the menu background back to Pink.
                _controller.LoadSkin(MediaController.DEFAULT_SKIN);
                Assert.Equal(Color.Pink, LanlalorImageMenuManager.GetInstance().MenuColors.BackColor);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void CodecOfAnAviOrOggFileIsLookedUp()
        {
            string avi = Path.Combine(_player.Media, "clip.avi");
            // A hand-built AVI header whose stream header has type vids and handler xvid, which
            // maps to the XviD description.
            File.WriteAllBytes(avi, Encoding.ASCII.GetBytes("RIFF\0\0\0\0AVI LIST\0\0\0\0hdrlstrh\x38\0\0\0vidsxvid\0\0\0\0"));
            string ogg = Path.Combine(_player.Media, "clip.ogg");
            File.WriteAllBytes(ogg, Encoding.ASCII.GetBytes("OggS\0\x02\0\0"));
            string unknown = Path.Combine(_player.Media, "odd.avi");
            // A stream handler the analyzer does not know gives an empty string rather than an
            // exception.
            File.WriteAllBytes(unknown, Encoding.ASCII.GetBytes("RIFF\0\0\0\0AVI strhvidsQQQQ"));

            Assert.Equal("XviD MPEG-4 コーデック", LANLALOR.EvmeLio.Codec.CodecAnalyzer.GetCodecInfo(avi));
            Assert.StartsWith("Ogg", LANLALOR.EvmeLio.Codec.CodecAnalyzer.GetCodecInfo(ogg));
            Assert.Equal(string.Empty, LANLALOR.EvmeLio.Codec.CodecAnalyzer.GetCodecInfo(unknown));
        }
    
        [Fact]
        public void MinimisedToTheTrayAndBackWithAClick()
        {
            DummyMain main = _controller.MainForm;
            // shown as Application.Run shows it; the fixture has taken its Load's steps
            main.Load -= (System.EventHandler)System.Delegate.CreateDelegate(typeof(System.EventHandler), main, "DummyMain_Load");
            main.Show();
            PlayerFixture.Pump();
            // Counts Load raises from here on; restoring from the tray must leave the count at 0.
            int loads = 0;
            main.Load += delegate { loads++; };
            // Hiding creates the tray icon held in _notify. Clicking it shows the forms again and
            // sets _notify back to null.
            main.HideForms();
            Assert.False(_controller.ControlForm.Visible);
            Assert.NotNull(PlayerFixture.Field<LanlalorNotifyIcon>(main, "_notify"));

            PlayerFixture.Call(main, "Notify_Click", null, System.EventArgs.Empty);
            PlayerFixture.Pump();

            Assert.True(_controller.ControlForm.Visible);
            Assert.Null(PlayerFixture.Field<LanlalorNotifyIcon>(main, "_notify"));
            Assert.Equal(0, loads);
        }

        [Fact]
        public void FullScreenKeysSwitchTheDisplay()
        {
            // F6 is pressed only when the display is hidden, so the display is shown either way
            // before the loop.
            if (!_controller.DisplayForm.IsShow)
            {
                KeyCommandFactory.Create(new KeyEventArgs(Keys.F6)).Execute();
            }
            Assert.True(_controller.DisplayForm.IsShow);
            Size normal = _controller.DisplayForm.Size;
            // Two rounds check that after Escape the display can go full screen again and returns
            // to the same normal size each time.
            for (int time = 0; time < 2; time++)
            {
                KeyCommandFactory.Create(new KeyEventArgs(Keys.F5)).Execute();
                PlayerFixture.Pump();
                Assert.True(_controller.DisplayForm.IsFullScreen);
                Assert.Equal(Screen.PrimaryScreen.Bounds.Size, _controller.DisplayForm.Size);
                KeyCommandFactory.Create(new KeyEventArgs(Keys.Escape)).Execute();
                PlayerFixture.Pump();
                Assert.False(_controller.DisplayForm.IsFullScreen);
                Assert.Equal(normal, _controller.DisplayForm.Size);
            }
        }

        [Fact]
        public void PlayTimerStartsPlaybackAtItsMinute()
        {
            _player.NewList(_player.Wave("timed", 5));
            _controller.ControlForm.Stop();
            // Rounds up to the start of the next minute. For example, at 10:41:37 at is 10:41:37
            // plus one minute, 10:42:37, minute is 10:42:00, and the loop below sleeps about 23 s.
            // The test can take up to a minute.
            System.DateTime at = System.DateTime.Now.AddMinutes(1);
            System.DateTime minute = new System.DateTime(at.Year, at.Month, at.Day, at.Hour, at.Minute, 0);
            TimerItem timer = new TimerItem();
            timer.Hour = minute.Hour;
            timer.Minute = minute.Minute;
            timer.TimerType = TimerType.Play;
            // The shared timer list is swapped for one holding only this timer and restored in
            // finally.
            ArrayList kept = _controller.Config.TimerItemList;
            _controller.Config.TimerItemList = new ArrayList { timer.ConfigString };
            try
            {
                while (System.DateTime.Now < minute) System.Threading.Thread.Sleep(100);
                // The tick is invoked once, just after the timer's minute has begun.
                PlayerFixture.Call(_controller.MainForm, "OnOffTimer_Tick", null, System.EventArgs.Empty);
                Assert.Equal(WMPPlayState.wmppsPlaying, _controller.MediaPlayer.playState);
            }
            finally
            {
                _controller.Config.TimerItemList = kept;
            }
        }
    
        /// <summary>
        /// Names of the current playlist's entries in list order, used to check order after each
        /// edit.
        /// </summary>
        private string[] Names()
        {
            IWMPPlaylist list = _controller.MediaPlayer.currentPlaylist;
            string[] names = new string[list.count];
            for (int i = 0; i < names.Length; i++) names[i] = list[i].name;
            return names;
        }

        [Fact]
        public void PlaylistIsSortedMovedAndRidOfDuplicatesAndSelectedEntries()
        {
            string c = _player.Wave("c", 1), a = _player.Wave("a", 1), b = _player.Wave("b", 1);
            // "a" appears twice. Removing repeats keeps the first occurrence and the order of the
            // rest: c, a, b.
            _player.NewList(c, a, b, a);
            PlayListForm form = _controller.PlayListForm;

            PlayerFixture.Call(form, "mnDelRepeat_Click", null, System.EventArgs.Empty);
            PlayerFixture.Pump();
            Assert.Equal(new[] { "c", "a", "b" }, Names());

            PlayerFixture.Call(form, "mnSortTitle_Click", null, System.EventArgs.Empty);
            PlayerFixture.Pump();
            Assert.Equal(new[] { "a", "b", "c" }, Names());
            Assert.Equal(3, form.PlayListControl.Items.Count);

            // Moving up the entry at index 2 swaps it with index 1, and the selection follows it
            // to 1.
            form.PlayListControl.SelectedIndex = 2;
            form.ItemMoveUp();
            Assert.Equal(new[] { "a", "c", "b" }, Names());
            Assert.Equal(1, form.PlayListControl.SelectedIndex);

            // Deletes the selected entry, "c" at index 1.
            PlayerFixture.Call(form, "mnDelSelect_Click", null, System.EventArgs.Empty);
            PlayerFixture.Pump();
            Assert.Equal(new[] { "a", "b" }, Names());
            Assert.Equal(2, form.PlayListControl.Items.Count);
        }
    
        [Fact]
        public void FavoritesAreAddedSavedAndReadBack()
        {
            string song = _player.Wave("favourite", 1);
            string folder = TestFiles.NewFolder();
            using (FavoritesForm form = new FavoritesForm())
            {
                form.Show();
                FavoritesTreeView tree = PlayerFixture.Field<FavoritesTreeView>(form, "favoritesTreeView");
                // A file and a folder are added; the folder is stored with a trailing backslash,
                // as the read-back check shows.
                tree.AddNode(song, false);
                tree.AddNode(folder, false);

                // expand-all expands every category, also with the tree scrolled past its root
                foreach (TreeNode category in tree.Nodes[0].Nodes) category.Collapse();
                // A 40-pixel tree scrolled to the second category leaves the root out of view.
                tree.Height = 40;
                tree.TopNode = tree.Nodes[0].Nodes[1];
                PlayerFixture.Call(form, "mnExpandAll_Click", null, System.EventArgs.Empty);
                Assert.True(tree.Nodes[0].Nodes[1].IsExpanded);
            }
            try
            {
                // A fresh FavoriteService reads back what the controller's service writes. Finding
                // the song there shows the tree's AddNode calls reached the controller's lists.
                _controller.FavoriteSvc.Write();
                FavoriteService read = new FavoriteService();
                read.Read();
                Assert.Contains(song, read.MusicList.Cast<string>());
                Assert.Contains(folder + "\\", read.FolderList.Cast<string>());

                // with every favorite removed, the saved file holds none
                _controller.FavoriteSvc.MusicList.Remove(song);
                _controller.FavoriteSvc.FolderList.Remove(folder + "\\");
                _controller.FavoriteSvc.Write();
                read = new FavoriteService();
                read.Read();
                Assert.Empty(read.MusicList);
                Assert.Empty(read.FolderList);
            }
            finally
            {
                _controller.FavoriteSvc.MusicList.Remove(song);
                _controller.FavoriteSvc.FolderList.Remove(folder + "\\");
                // The favorites file is deleted so later runs start with none.
                File.Delete(FavoriteService.FILE_FAVORITES);
            }
        }
    
        [Fact]
        public void UrlHistoryKeepsTheTenNewestAddresses()
        {
            // The history is the config's own list, so it is cleared before and after to leave no
            // entries behind.
            ArrayList history = _controller.Config.FileHistoryList;
            history.Clear();
            // Eleven addresses are opened in turn. The newest goes first and the list keeps 10, so
            // 11.wav sits at index 0, 2.wav at index 9, and 1.wav is dropped.
            for (int i = 1; i <= 11; i++)
            {
                using (UrlOpenForm form = new UrlOpenForm())
                {
                    PlayerFixture.Field<ComboBox>(form, "cbUrl").Text = "http://127.0.0.1/" + i + ".wav";
                    PlayerFixture.Call(form, "btnOk_Click", null, System.EventArgs.Empty);
                }
            }
            Assert.Equal(10, history.Count);
            Assert.Equal("http://127.0.0.1/11.wav", history[0]);
            Assert.Equal("http://127.0.0.1/2.wav", history[9]);
            history.Clear();
        }

        [Fact]
        public void ABRepeatKeepsToItsRangeAndLoopStartsTheListAgain()
        {
            _player.NewList(_player.Wave("range1", 1), _player.Wave("range2", 1), _player.Wave("range3", 1));
            IWMPPlaylist list = _controller.MediaPlayer.currentPlaylist;
            // With range 1:2 and A-B repeat on, the end of range2 (1 s long) leads back to range1
            // instead of on to range3.
            _controller.Config.RepeatRange = "1:2";
            _controller.Config.Enabled_AB_Repeat = true;
            _controller.MediaPlayer.Ctlcontrols.playItem(list[1]);
            DateTimeUtility.WaitTime(1000);
            Assert.Equal("range1", _controller.MediaPlayer.currentMedia.name);
            _controller.Config.Enabled_AB_Repeat = false;

            // The loop menu is clicked before and again after the wait. When range3, the last
            // entry, ends, playback goes back to range1 and keeps playing.
            PlayerFixture.Call(_controller.PlayListForm, "mnRepeat_Click", null, System.EventArgs.Empty);
            _controller.MediaPlayer.Ctlcontrols.playItem(list[2]);
            DateTimeUtility.WaitTime(1500);
            PlayerFixture.Call(_controller.PlayListForm, "mnRepeat_Click", null, System.EventArgs.Empty);
            Assert.Equal("range1", _controller.MediaPlayer.currentMedia.name);
            Assert.Equal(WMPPlayState.wmppsPlaying, _controller.MediaPlayer.playState);
            _controller.ControlForm.Stop();
        }

        [Fact]
        public void EntryIsCopiedAsTextAndAsAFileThatIsAddedBackFromTheClipboard()
        {
            string path = _player.Wave("clip", 1);
            _player.NewList(path);
            PlayListForm form = _controller.PlayListForm;
            form.PlayListControl.SelectedIndex = 0;

            PlayerFixture.Call(form, "mnFileCopyFilePath_Click", null, System.EventArgs.Empty);
            Assert.Equal(path, Clipboard.GetText());
            PlayerFixture.Call(form, "mnFileCopyTitle_Click", null, System.EventArgs.Empty);
            Assert.Equal("clip", Clipboard.GetText());

            // Copying the entry as a file and then adding from the clipboard appends a second
            // entry with the same path.
            PlayerFixture.Call(form, "mnFileCopyFile_Click", null, System.EventArgs.Empty);
            PlayerFixture.Call(form, "mnAddFromClipboard_Click", null, System.EventArgs.Empty);
            PlayerFixture.Pump();
            Assert.Equal(2, _controller.MediaPlayer.currentPlaylist.count);
            Assert.Equal(path, _controller.MediaPlayer.currentPlaylist[1].sourceURL);
            _controller.ControlForm.Stop();
        }

        [Fact]
        public void SkipStepsByTheChosenSecondsWithinTheMedia()
        {
            _player.NewList(_player.Wave("long", 30));
            _controller.ControlForm.Play();
            _controller.ControlForm.Pause();
            // Play then Pause keeps the clock from moving while positions are checked. Starting at
            // 5 with ForwardTime 10, one forward gives 15.
            _controller.MediaPlayer.Ctlcontrols.currentPosition = 5;
            _controller.Config.ForwardTime = 10;

            _controller.ControlForm.FastForward();
            Assert.Equal(15, _controller.MediaPlayer.Ctlcontrols.currentPosition, 1);
            // 15 + 10 = 25, then 25 + 10 = 35, which is held at the media's 30 s length. Stepping
            // back 10 gives 20. The precision argument 1 compares to one decimal place.
            _controller.ControlForm.FastForward();
            _controller.ControlForm.FastForward();
            Assert.Equal(30, _controller.MediaPlayer.Ctlcontrols.currentPosition, 1);
            _controller.ControlForm.FastPrevious();
            Assert.Equal(20, _controller.MediaPlayer.Ctlcontrols.currentPosition, 1);
            _controller.ControlForm.Stop();
        }

        [Fact]
        public void DroppedFolderIsAddedWithItsSubfoldersMediaOnly()
        {
            string root = TestFiles.NewFolder();
            string sub = Directory.CreateDirectory(Path.Combine(root, "sub")).FullName;
            File.Copy(_player.Wave("top", 1), Path.Combine(root, "top.wav"));
            File.Copy(_player.Wave("deep", 1), Path.Combine(sub, "deep.wav"));
            File.WriteAllText(Path.Combine(root, "notes.txt"), "");
            _player.NewList();

            // The drop handler is invoked directly with a file-drop holding the folder. top.wav
            // comes before sub/deep.wav, and notes.txt is skipped.
            DataObject drop = new DataObject(DataFormats.FileDrop, new[] { root });
            PlayerFixture.Call(_controller.PlayListForm, "lsPlayList_DragDrop", null,
                new DragEventArgs(drop, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));

            Assert.Equal(new[] { "top", "deep" }, Names());
        }
    
        [Fact]
        public void ConnectedPlaylistFollowsTheControllerWhichSnapsToTheEdgeAndBothTakeTheOpacity()
        {
            EvmeLioConfig config = _controller.Config;
            ControlForm control = _controller.ControlForm;
            Point kept = control.Location;
            // Connection is set off and the menu handler then switches it on; finally sets it off
            // again.
            config.EnabledConnectWindows = false;
            PlayerFixture.Call(_controller.PlayListForm, "mnConnectCtrl_Click", null, System.EventArgs.Empty);
            config.EnabledMagnetWindow = true;
            config.MagnetWidth = 10;
            config.FormsOpacity = 70;
            try
            {
                Rectangle area = Screen.PrimaryScreen.WorkingArea;
                // The controller is placed 6 px from the working area's left edge, within the 10
                // px magnet width, so it snaps to area.Left. The connected playlist moves to the
                // controller's bottom-left corner.
                control.Location = new Point(area.Left + 6, 300);
                PlayerFixture.Pump();

                Assert.Equal(area.Left, control.Left);
                Assert.Equal(new Point(control.Left, control.Bottom), _controller.PlayListForm.Location);

                _controller.ApplyFormOpacities();
                // FormsOpacity 70 becomes Opacity 0.7 on both forms, compared to 2 decimal places.
                Assert.Equal(0.7, control.Opacity, 2);
                Assert.Equal(0.7, _controller.PlayListForm.Opacity, 2);
            }
            finally
            {
                config.EnabledConnectWindows = false;
                config.FormsOpacity = 100;
                _controller.ApplyFormOpacities();
                control.Location = kept;
            }
        }
    
        [Fact]
        public void ProgressBarSeeksAndSpeedModeSwitchesTheRate()
        {
            _player.NewList(_player.Wave("seekable", 30));
            ControlForm control = _controller.ControlForm;
            control.Play();
            PlayerFixture.Pump();
            LanlalorColorTrackBar bar = control.progressBar;
            // The bar's maximum is the 30 s media's duration in seconds.
            Assert.Equal(30, bar.Maximum);

            // A press and release at half the bar's width seeks to about half of 30 s. OnMouseDown
            // and OnMouseUp are protected, so they are reached through Call's NonPublic lookup.
            MouseEventArgs middle = new MouseEventArgs(MouseButtons.Left, 1, bar.Width / 2, bar.Height / 2, 0);
            PlayerFixture.Call(bar, "OnMouseDown", middle);
            PlayerFixture.Call(bar, "OnMouseUp", middle);
            Assert.InRange(_controller.MediaPlayer.Ctlcontrols.currentPosition, 13, 17);

            // With ForwardRate 2, SwitchSpeed moves the rate to 2, and a second call brings it
            // back to 1.
            _controller.Config.ForwardRate = 2;
            control.SwitchSpeed();
            Assert.Equal(2, _controller.MediaPlayer.settings.rate);
            control.SwitchSpeed();
            Assert.Equal(1, _controller.MediaPlayer.settings.rate);
            control.Stop();
        }
    }
}
