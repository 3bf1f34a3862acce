/*
 * These xUnit tests drive the main window through a Driver against an iTunes-style library built
 * by Library, then check the window's rows, messages and the files written under the library's
 * root folder. Each test saves a library and its settings first, starts the window, and acts
 * through named controls: checking rows, clicking buttons and switching tabs. Copy targets such as
 * "E:/cdr" or "psp" are plain folders under lib.Root, so Files and Relative read results back as
 * root-relative paths. Standard and StartWithOption build the shared library and settings that
 * most tests begin from.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace From_iTunes.Tests
{
    public class JobTests
    {
        /// <summary>
        /// Half is 512 KiB and One is 1 MiB, so the sizes in the expected rows add up in steps of
        /// 0.5 MB.
        /// </summary>
        const int Half = 524288, One = 1048576;
        /// <summary>
        /// This is the completion message, and several tests assert it once for each finished copy.
        /// </summary>
        const string Done = "ファイルのコピーが終わりました。";

        /// <summary>
        /// Album A (3 MP3s), Album B (2 AACs), a track outside the music folder, a podcast of three
        /// audio and two video episodes, an undated audio and video episode of Talk, and the playlists
        /// Music, Albums, Mixed and Podcasts.
        /// </summary>
        static Library Standard(out List<int> a)
        {
            Library lib = new Library();
            // The "0" + i prefix gives file names such as "01 Song A1.mp3", which later tests look
            // for by name when they delete a source or compare copies.
            a = Enumerable.Range(1, 3).Select(i => lib.Track("Song A" + i, "Album A", i, "Music/X/Album A/0" + i + " Song A" + i + ".mp3", Half)).ToList();
            List<int> b = Enumerable.Range(1, 2).Select(i => lib.Track("Song B" + i, "Album B", i, "Music/X/Album B/0" + i + " Song B" + i + ".m4a", One)).ToList();
            // This track's location is built from lib.Root rather than from a library-relative
            // path, so it sits outside the music folder, and its track number is 0.
            int outside = lib.Track("Outside", "Other", 0, lib.Root + "/outside/out side.mp3", One);
            // The last argument is a release time, and the copied Cast file names take their date
            // prefix from it, for example 20140301.
            List<int> cast = Enumerable.Range(1, 3).Select(i => lib.Track("Ep " + i, "Cast", 0, "Podcasts/Cast/ep" + i + ".mp3", Half, "2014-03-0" + i + "T08:00:00Z")).ToList();
            List<int> video = Enumerable.Range(1, 2).Select(i => lib.Track("Vid " + i, "VCast", 0, "Podcasts/VCast/v" + i + ".m4v", One, "2014-04-0" + i + "T08:00:00Z")).ToList();
            // Range(1, 11) names ids directly, so it covers the eleven tracks above only if ids
            // start at 1 and count up in creation order. No test expects a "Music" row.
            lib.Playlist("Music", Enumerable.Range(1, 11));
            lib.Playlist("Albums", a.Concat(b).Concat(new[] { outside }));
            // AAC and MP3 tracks alternate here, so a target that drops AACs keeps A1, A2,
            // Outside, A3 in this order, and the copy numbers them 001 to 004.
            lib.Playlist("Mixed", new[] { a[0], b[0], a[1], outside, b[1], a[2] });
            // These Talk episodes have no release time, and "Q/A" has a slash in its title, which
            // shows up again in the expected copied name.
            int[] talk = { lib.Track("Q/A", "Talk", 0, "Podcasts/Talk/qa.mp3", Half), lib.Track("Talk 2", "Talk", 0, "Podcasts/Talk/t2.m4v", Half) };
            lib.Playlist("Podcasts", cast.Concat(video).Concat(talk));
            lib.Save();
            return lib;
        }

        /// <summary>Saved settings for the library with PSP on and option 1 "CDR" chosen.</summary>
        static Driver StartWithOption(Library lib, params object[] more)
        {
            // The pairs alternate setting name and value. Values from more are appended after the
            // defaults, so a later pair such as "selected_option", 0 can replace an earlier one.
            Driver.Settings(new object[] { "iTunesLib", lib.Xml, "mode_psp", true, "option1_text", "CDR",
                "xPortFolder_A1", lib.Folder("E:/cdr"), "xPortFolder_V1", lib.Folder("E:/video"),
                "podcast_max", 2m, "selected_option", 1 }.Concat(more).ToArray());
            return new Driver().Start();
        }

        [Fact]
        public void StartWithoutLibraryOpensTheDialogAndCancelClosesTheWindow()
        {
            // Settings is called with no pairs, so no library path is stored when the window
            // starts.
            Driver.Settings();
            using (Driver driver = new Driver())
            {
                driver.Start();
                Assert.True(driver.FileDialogSeen);
                Assert.True(driver.Form.IsDisposed);
            }
        }

        [Fact]
        public void ListingCountsEachTargetAndKeepsChecksAcrossTargets()
        {
            List<int> a;
            Library lib = Standard(out a);
            using (Driver driver = StartWithOption(lib))
            {
                Assert.Equal("CDR", driver.Get<ComboBox>("comboBox1").Text);
                // On CDR, Albums drops the two AACs: 3×0.5 + 1 = 2.5 MB. Podcasts are split by
                // kind. Audio is two Cast episodes plus Talk's mp3, matching podcast_max 2. Video
                // is 2×1 + 0.5 = 2.5 MB.
                Assert.Equal(new[] { "Albums|4 曲|2.5 MB", "Mixed|4 曲|2.5 MB", "Podcasts (Audio)|3 曲|1.5 MB", "Podcasts (Video)|3 本|2.5 MB" }, driver.Rows());
                driver.Check("playlistView", "Mixed");
                // A check and a selection are set on different rows so that the assertions after
                // the target switch can tell them apart.
                driver.Get<ListView>("playlistView").Items[0].Selected = true;

                driver.Target("PlayStation Portable");
                // On PSP the AACs count as well: Albums becomes 3×0.5 + 2×1 + 1 = 4.5 MB across 6
                // tracks, while the podcast rows stay the same.
                Assert.Equal(new[] { "Albums|6 曲|4.5 MB", "Mixed|6 曲|4.5 MB", "Podcasts (Audio)|3 曲|1.5 MB", "Podcasts (Video)|3 本|2.5 MB" }, driver.Rows());
                ListView view = driver.Get<ListView>("playlistView");
                // The rows are rebuilt for the new target, yet the check stays on Mixed and the
                // selection stays on Albums, the first row.
                Assert.Equal(new[] { "Mixed" }, view.CheckedItems.Cast<ListViewItem>().Select(i => i.Text));
                Assert.Equal(new[] { "Albums" }, view.SelectedItems.Cast<ListViewItem>().Select(i => i.Text));
            }
        }

        [Fact]
        public void ListingLeavesOutStreamsUnknownTracksAndPlayedEpisodes()
        {
            Library lib = new Library();
            int song = lib.Track("Song", "Album", 1, "Music/s.mp3", One);
            // The stream has an http location and size 0, and id 99 in the next playlist matches
            // no track.
            int stream = lib.Track("Radio", "Album", 2, "http://localhost/radio.mp3", 0);
            int played = lib.Track("Old", "Cast", 0, "Podcasts/Cast/old.mp3", One, "2014-03-01T08:00:00Z", played: true);
            int fresh = lib.Track("New", "Cast", 0, "Podcasts/Cast/new.mp3", Half, "2014-03-02T08:00:00Z");
            // Of the three ids in List, only the plain song is expected to be counted.
            lib.Playlist("List", new[] { song, stream, 99 });
            lib.Playlist("Podcast", new[] { played, fresh });
            lib.Save();
            using (Driver driver = StartWithOption(lib))
            {
                // Only the unplayed episode, at Half (0.5 MB), is counted, and the played one is
                // left out.
                Assert.Equal(new[] { "List|1 曲|1.0 MB", "Podcast (Audio)|1 曲|0.5 MB" }, driver.Rows());
            }
        }

        [Fact]
        public void AlbumListedBackwardsIsCopiedInTrackOrderEachFileToItsName()
        {
            Library lib = new Library();
            // Each track's byte size equals its track number, so the file lengths checked below
            // show which source went to which name.
            List<int> ids = new[] { 3, 2, 1 }.Select(i => lib.Track("T" + i, "Album", i, "Music/" + i + ".mp3", i)).ToList();
            lib.Playlist("Why?", ids.Take(1));
            lib.Playlist("Backwards", ids);
            lib.Save();
            using (Driver driver = StartWithOption(lib))
            {
                // "Why" is passed without the question mark. The expected files hold only
                // Backwards, so no file from "Why?" is expected.
                driver.Check("playlistView", "Why", "Backwards");
                driver.Click("CopyButton");
                // The files come out in track-number order 1, 2, 3, even though the playlist lists
                // them as 3, 2, 1.
                Assert.Equal(new[] { "E:/cdr/Backwards/01 Album/01 T1.mp3", "E:/cdr/Backwards/01 Album/02 T2.mp3",
                    "E:/cdr/Backwards/01 Album/03 T3.mp3" }, Files(lib, "E:/cdr"));
                Assert.Equal(new long[] { 1, 2, 3 }, Files(lib, "E:/cdr").Select(f => new FileInfo(lib.Root + "/" + f).Length));
            }
        }

        [Fact]
        public void ChoosingAnotherLibraryListsItsPlaylists()
        {
            List<int> a;
            Library lib = Standard(out a);
            // Save with a path returns that path, and the test uses it both as the file to open
            // and as the expected library box text.
            lib.Playlist("Second", a.Take(2));
            string second = lib.Save(lib.Root + "/second.xml");
            using (Driver driver = StartWithOption(lib))
            {
                // FileToOpen has to be set before button1 is clicked, because the click on the
                // settings tab is what asks for the library file.
                driver.FileToOpen = second;
                driver.Tab(2);
                driver.Click("button1");
                driver.Tab(0);
                // The target is chosen again after the reload so that the rows reflect the new
                // library.
                driver.Target("CDR");
                Assert.Equal(new[] { "Second|2 曲|1.0 MB" }, driver.Rows());
                Assert.Equal(second, driver.Get<TextBox>("libraryBox").Text);
            }
        }

        [Fact]
        public void SettingsFollowTheirRulesAndAreRestoredAfterARestart()
        {
            List<int> a;
            Library lib = Standard(out a);
            using (Driver driver = StartWithOption(lib))
            {
                driver.Tab(2);
                driver.Get<CheckBox>("checkBox1").Checked = true;
                driver.Get<TextBox>("textBox7").Text = "Opt3";
                driver.Get<TextBox>("textBox8").Text = lib.Folder("F:/opt3");
                driver.Get<CheckBox>("checkBox11").Checked = false;
                Assert.True(driver.Get<CheckBox>("checkBox12").Checked);
                // checkBox13 and checkBox14 exclude each other: turning on 14 clears 13.
                driver.Get<CheckBox>("checkBox13").Checked = true;
                driver.Get<CheckBox>("checkBox14").Checked = true;
                Assert.False(driver.Get<CheckBox>("checkBox13").Checked);
                driver.Get<NumericUpDown>("numericUpDown4").Value = 40;
                driver.Get<CheckBox>("checkBox17").Checked = true;
                driver.Get<NumericUpDown>("numericUpDown1").Value = 7;

                driver.Tab(0);
                // The new option's text is added as a fourth target after the three shown before
                // it.
                Assert.Equal(new[] { "CARWINGS Navigation", "PlayStation Portable", "CDR", "Opt3" },
                             driver.Get<ComboBox>("comboBox1").Items.Cast<string>());
                driver.Target("Opt3");
            }
            // Reload is called between the two windows, and the second window starts with no
            // settings passed in, so every value below must come back from storage.
            Driver.Reload();
            using (Driver driver = new Driver().Start())
            {
                Assert.Equal("Opt3", driver.Get<ComboBox>("comboBox1").Text);
                Assert.True(driver.Get<CheckBox>("checkBox1").Checked);
                Assert.Equal(lib.Root + "/F:/opt3", driver.Get<TextBox>("textBox8").Text);
                Assert.False(driver.Get<CheckBox>("checkBox11").Checked);
                Assert.True(driver.Get<CheckBox>("checkBox12").Checked);
                Assert.True(driver.Get<CheckBox>("checkBox14").Checked);
                Assert.Equal(40, driver.Get<NumericUpDown>("numericUpDown4").Value);
                Assert.True(driver.Get<CheckBox>("checkBox17").Checked);
                Assert.Equal(7, driver.Get<NumericUpDown>("numericUpDown1").Value);
                // Opt3 lists only the two AACs at One each (2.0 MB), which agrees with checkBox1
                // being on and checkBox11 off for that option.
                Assert.Equal(new[] { "Albums|2 曲|2.0 MB", "Mixed|2 曲|2.0 MB" }, driver.Rows().Take(2));
            }
        }

        [Fact]
        public void CopyToAnOptionNamesAlbumsShufflesAndPodcasts()
        {
            List<int> a;
            Library lib = Standard(out a);
            using (Driver driver = StartWithOption(lib))
            {
                driver.Check("playlistView", "Albums", "Mixed", "Podcasts (Audio)", "Podcasts (Video)");
                driver.Click("CopyButton");
                Assert.Equal(new[] { Done }, driver.Messages);
                // Outside goes to "02 Singles" without a number prefix. Cast names carry a
                // yyyyMMdd_ date prefix, and the undated Talk names carry none. The "/" in "Q/A"
                // becomes "･". Video episodes go to the video folder with an index prefix.
                Assert.Equal(new[] {
                    "E:/cdr/Albums/01 Album A/01 Song A1.mp3", "E:/cdr/Albums/01 Album A/02 Song A2.mp3", "E:/cdr/Albums/01 Album A/03 Song A3.mp3",
                    "E:/cdr/Albums/02 Singles/Outside.mp3",
                    "E:/cdr/Mixed/Mixed 01-04/001 Song A1.mp3", "E:/cdr/Mixed/Mixed 01-04/002 Song A2.mp3",
                    "E:/cdr/Mixed/Mixed 01-04/003 Outside.mp3", "E:/cdr/Mixed/Mixed 01-04/004 Song A3.mp3",
                    "E:/cdr/Podcasts/Cast/20140301_Ep 1.mp3", "E:/cdr/Podcasts/Cast/20140302_Ep 2.mp3", "E:/cdr/Podcasts/Talk/Q･A.mp3",
                    "E:/video/Talk/Talk 2.m4v", "E:/video/VCast/1 Vid 1.m4v", "E:/video/VCast/2 Vid 2.m4v" }, Files(lib, "E:"));
                Assert.Equal(One, new FileInfo(lib.Root + "/E:/cdr/Albums/02 Singles/Outside.mp3").Length);
                // A finished copy clears every check in the playlist view.
                Assert.Empty(driver.Get<ListView>("playlistView").CheckedItems);
            }
        }

        [Fact]
        public void CopyAgainRemovesWhatIsNoLongerPlannedAndCopiesOnlyWhatIsNew()
        {
            List<int> a;
            Library lib = Standard(out a);
            // A4 is added after Standard has already saved, so the first window's library does not
            // contain it until changed.xml is saved below.
            int a4 = lib.Track("Song A4", "Album A", 4, "Music/X/Album A/04 Song A4.mp3", Half);
            using (Driver driver = StartWithOption(lib))
            {
                driver.Check("playlistView", "Albums");
                driver.Click("CopyButton");
                string kept = lib.Root + "/E:/cdr/Albums/01 Album A/01 Song A1.mp3";
                // This overwrites a copied file, so a later copy that re-sent it would lose
                // "already there".
                File.WriteAllText(kept, "already there");
                // stale.mp3 is not planned by any playlist, so the second copy is expected to
                // remove it.
                File.WriteAllText(lib.Root + "/E:/cdr/Albums/01 Album A/stale.mp3", "");

                lib.Playlist("Albums", a.Concat(new[] { a4 }));
                driver.FileToOpen = lib.Save(lib.Root + "/changed.xml");
                driver.Tab(2);
                driver.Click("button1");
                driver.Tab(0);
                driver.Target("CDR");
                driver.Check("playlistView", "Albums");
                driver.Click("CopyButton");

                Assert.Equal(new[] { Done, Done }, driver.Messages);
                Assert.Equal(new[] { "E:/cdr/Albums/01 Album A/01 Song A1.mp3", "E:/cdr/Albums/01 Album A/02 Song A2.mp3",
                    "E:/cdr/Albums/01 Album A/03 Song A3.mp3", "E:/cdr/Albums/01 Album A/04 Song A4.mp3" }, Files(lib, "E:/cdr"));
                // The existing file is kept rather than recopied, which shows that only new files
                // are copied.
                Assert.Equal("already there", File.ReadAllText(kept));
            }
        }

        [Fact]
        public void CopyReadingsLengthAndDotsFollowTheOption()
        {
            Library lib = new Library();
            // The reading comes from the title, from sortName or from titleSortTag. The fourth
            // title tests how the length and dot options cut it.
            List<int> ids = new List<int> {
                lib.Track("さくら", "はな", 1, "Music/J/1.mp3", 10),
                lib.Track("桜", "はな", 2, "Music/J/2.mp3", 10, sortName: "さくら"),
                lib.Track("春", "はな", 3, "Music/J/3.mp3", 10, titleSortTag: "はる"),
                lib.Track("a.b.c.d.e.f.g", "はな", 4, "Music/J/4.mp3", 10) };
            lib.Playlist("Jp", ids);
            lib.Playlist("Missing", new[] { lib.Track("雪", "ふゆ", 1, "Music/J/5.mp3", 10), lib.Track("氷", "ふゆ", 2, "Music/J/6.mp3", 10) });
            lib.Save();
            using (Driver driver = StartWithOption(lib, "option1_kana", true, "option1_length", 9m, "option1_dot", true))
            {
                driver.Check("playlistView", "Jp");
                driver.Click("CopyButton");
                // With kana on, names are half-width katakana readings. "a.b.c.d.e.f.g" is cut to
                // "a" under length 9 with the dot option.
                Assert.Equal(new[] { "E:/cdr/Jp/01 ﾊﾅ/01 ｻｸﾗ.mp3", "E:/cdr/Jp/01 ﾊﾅ/02 ｻｸﾗ.mp3", "E:/cdr/Jp/01 ﾊﾅ/03 ﾊﾙ.mp3",
                    "E:/cdr/Jp/01 ﾊﾅ/04 a.mp3" }, Files(lib, "E:/cdr"));

                // checkBox6 switches the readings to romaji, as in "HaNa" and "HaRu".
                driver.Get<CheckBox>("checkBox6").Checked = true;
                driver.Check("playlistView", "Jp");
                driver.Click("CopyButton");
                Assert.Contains("E:/cdr/Jp/01 HaNa/03 HaRu.mp3", Files(lib, "E:/cdr"));

                driver.Messages.Clear();
                driver.Check("playlistView", "Missing");
                driver.Click("CopyButton");
                Assert.Contains("読みがなが有りません", driver.Messages[0]);
                Assert.DoesNotContain(Done, driver.Messages);
                // Because no reading is found, no "Done" message appears and no folder is created
                // for the playlist.
                Assert.False(Directory.Exists(lib.Root + "/E:/cdr/Missing"));
            }
        }

        [Fact]
        public void CopyWithNothingCheckedOrAMissingSourceSaysSoAndCopiesNothing()
        {
            List<int> a;
            Library lib = Standard(out a);
            using (Driver driver = StartWithOption(lib))
            {
                // Nothing is checked or selected here, so the copy stops at once with the prompt
                // message.
                driver.Click("CopyButton");
                Assert.Equal(new[] { "コピーするプレイリストをチェックまたは選択してください。" }, driver.Messages);

                driver.Messages.Clear();
                // The source is removed after the window has loaded, so the listing still shows it
                // and the copy finds it missing.
                File.Delete(lib.Media + "Music/X/Album A/02 Song A2.mp3");
                driver.Check("playlistView", "Albums");
                driver.Click("CopyButton");
                Assert.Equal(new[] { "コピー対象のファイル「02 Song A2.mp3」が有りません。" }, driver.Messages);
                // A missing source is reported before anything is written, so no other file of the
                // playlist is copied either.
                Assert.Empty(Files(lib, "E:"));
            }
        }

        [Fact]
        public void StopEndsTheCopyAfterTheCurrentFile()
        {
            List<int> a;
            Library lib = Standard(out a);
            using (Driver driver = StartWithOption(lib))
            {
                RichTextBox title = driver.Get<RichTextBox>("titleBox");
                // The handler clicks stop when the title colour turns back to WindowText while
                // busy is set. The assertions expect this to leave exactly one copied file.
                title.ForeColorChanged += delegate
                {
                    if (title.ForeColor == System.Drawing.SystemColors.WindowText && driver.Get<bool>("busy"))
                        driver.Click("stopButton");
                };
                driver.Check("playlistView", "Albums", "Mixed");
                driver.Click("CopyButton");
                Assert.Equal(new[] { "ファイルのコピーを中止しました。" }, driver.Messages);
                Assert.Equal(new[] { "E:/cdr/Albums/01 Album A/01 Song A1.mp3" }, Files(lib, "E:"));
                // Stopping also clears the checks, as a finished copy does.
                Assert.Empty(driver.Get<ListView>("playlistView").CheckedItems);
            }
        }

        [Fact]
        public void CopyToAPspWritesMusicVideoAndOnePlaylistFilePerFolder()
        {
            List<int> a;
            Library lib = Standard(out a);
            string psp = lib.Folder("psp") + "/";
            lib.Folder("psp/MUSIC");
            // Selecting option 0 with PSP mode on makes PSP the target. The drive is then pointed
            // at a folder that holds only MUSIC.
            using (Driver driver = StartWithOption(lib, "selected_option", 0))
            {
                driver.Set("pspDrive", psp);
                driver.Check("playlistView", "Albums", "Podcasts (Video)");
                driver.Click("CopyButton");
                // With VIDEO missing, nothing is written at all, not even the music.
                Assert.Equal(new[] { "指定された出力ディレクトリが有りません。" }, driver.Messages);
                Assert.Empty(Files(lib, "psp"));

                lib.Folder("psp/VIDEO");
                // The checks survive the failed attempt, so clicking again copies the same
                // playlists.
                driver.Click("CopyButton");
                Assert.Equal(new[] { "指定された出力ディレクトリが有りません。", Done }, driver.Messages);
                Assert.Equal(new[] {
                    "psp/MUSIC/Albums/01 Album A/01 Song A1.mp3", "psp/MUSIC/Albums/01 Album A/02 Song A2.mp3",
                    "psp/MUSIC/Albums/01 Album A/03 Song A3.mp3", "psp/MUSIC/Albums/01 Album A/Album A.m3u",
                    "psp/MUSIC/Albums/02 Album B/01 Song B1.m4a", "psp/MUSIC/Albums/02 Album B/02 Song B2.m4a",
                    "psp/MUSIC/Albums/02 Album B/Album B.m3u", "psp/MUSIC/Albums/03 Singles/Outside.mp3",
                    "psp/MUSIC/Albums/03 Singles/Singles.m3u",
                    "psp/VIDEO/Talk/Talk 2.m4v", "psp/VIDEO/Talk/Talk.m3u", "psp/VIDEO/VCast/1 Vid 1.m4v", "psp/VIDEO/VCast/2 Vid 2.m4v", "psp/VIDEO/VCast/VCast.m3u" }, Files(lib, "psp"));
                // Each folder's m3u lists its file names in order. It is read as Shift_JIS, and
                // TrimEnd drops any trailing line break.
                Assert.Equal("01 Song A1.mp3\n02 Song A2.mp3\n03 Song A3.mp3",
                             File.ReadAllText(psp + "MUSIC/Albums/01 Album A/Album A.m3u", System.Text.Encoding.GetEncoding("shift_jis")).TrimEnd());
            }
        }

        [Fact]
        public void CopyToCarwingsTakesMp3OnlyWithinTheFileLimit()
        {
            List<int> a;
            Library lib = Standard(out a);
            lib.Playlist("Why?", new[] { 1 });
            lib.Playlist("Albums", Enumerable.Range(1, 5));
            // The 513 zero-byte tracks go one past the 512 MP3 limit, and the message asks for 1
            // fewer.
            lib.Playlist("Big", Enumerable.Range(1, 513).Select(i => lib.Track("B" + i, "Big", i, "Music/Big/" + i + ".mp3", 0)));
            lib.Save();
            string cwg = lib.Folder("cw") + "/";
            // After the copy, 88_TUNER remains but Old is gone, as the directory assertion below
            // shows.
            lib.Folder("cw/88_TUNER");
            lib.Folder("cw/Old");
            using (Driver driver = StartWithOption(lib, "mode_carwings", true, "selected_option", 0))
            {
                driver.Set("cwgDrive", cwg);
                driver.Check("playlistView", "Big");
                driver.Click("CopyButton");
                Assert.Equal(new[] { "MP3のファイル数が 512 を超えます。\n1 曲 以上少ないプレイリストを選択してください。" }, driver.Messages);

                driver.Messages.Clear();
                // Every check from the failed attempt is cleared so that Big is not copied again.
                driver.Get<ListView>("playlistView").Items.Cast<ListViewItem>().ToList().ForEach(i => i.Checked = false);
                driver.Check("playlistView", "Why", "Albums");
                driver.Click("CopyButton");
                Assert.Equal(new[] { Done }, driver.Messages);
                // Albums is 1..5 here, but only the three MP3s are copied. B1 and B2 are m4a
                // files.
                Assert.Equal(new[] { "cw/88_TUNER", "cw/Albums" }, Directory.GetDirectories(cwg).Select(d => Relative(lib, d)).OrderBy(d => d));
                Assert.Equal(new[] { "cw/Albums/01 Album A/01 Song A1.mp3", "cw/Albums/01 Album A/02 Song A2.mp3",
                    "cw/Albums/01 Album A/03 Song A3.mp3" }, Files(lib, "cw"));
            }
        }

        [Fact]
        public void DeleteTabListsFoldersAndDeletesTheCheckedOnes()
        {
            List<int> a;
            Library lib = Standard(out a);
            string cdr = lib.Folder("E:/cdr");
            Directory.CreateDirectory(cdr + "/Keep/sub");
            File.WriteAllBytes(cdr + "/Keep/a.mp3", new byte[One]);
            File.WriteAllBytes(cdr + "/Keep/sub/b.m4a", new byte[Half]);
            Directory.CreateDirectory(cdr + "/Gone/01 Album");
            File.WriteAllBytes(cdr + "/Gone/01 Album/c.mp3", new byte[Half]);
            // option1_aac makes m4a files count, so Keep shows One + Half = 1.5 MB in 2 files,
            // including b.m4a in the subfolder.
            using (Driver driver = StartWithOption(lib, "option1_aac", true))
            {
                driver.Tab(1);
                Assert.Equal(new[] { "Gone|1 曲|0.5 MB", "Keep|2 曲|1.5 MB" }, driver.Rows("folderView1").OrderBy(r => r));
                // The second view has a single free-space row.
                Assert.StartsWith("    空き領域||", driver.Rows("folderView2").Single());

                driver.Check("folderView1", "Gone");
                driver.Set("errorExit", true); // as an earlier run whose delete failed leaves it
                driver.Click("PurgeButton");
                Assert.Equal(new[] { "ファイルの削除が終わりました。" }, driver.Messages);
                Assert.False(Directory.Exists(cdr + "/Gone"));
                // After the delete, the folder list is refreshed and only Keep remains.
                Assert.Equal(new[] { "Keep|2 曲|1.5 MB" }, driver.Rows("folderView1"));
            }
        }

        [Fact]
        public void HelpFileStandsBesideTheProgram()
        {
            // CodeBase gives the assembly's location as a URI, and LocalPath turns it into a path
            // on disk.
            string pdf = Path.GetDirectoryName(new System.Uri(typeof(MainForm).Assembly.CodeBase).LocalPath) + "/From_iTunes.pdf";
            // The file is read as text only to check the "%PDF" header at its start.
            Assert.StartsWith("%PDF", File.ReadAllText(pdf));
        }

        /// <summary>
        /// This returns paths relative to lib.Root, sorted in ordinal order so that comparisons are
        /// exact. A folder that does not exist gives an empty list rather than throwing.
        /// </summary>
        static List<string> Files(Library lib, string folder)
        {
            string root = lib.Root + "/" + folder;
            return !Directory.Exists(root) ? new List<string>()
                : Directory.GetFiles(root, "*", SearchOption.AllDirectories).Select(f => Relative(lib, f)).OrderBy(f => f, System.StringComparer.Ordinal).ToList();
        }

        static string Relative(Library lib, string path)
        {
            // This strips lib.Root and the separator after it, so it only works while lib.Root is
            // in the same full form that GetFullPath returns.
            return Path.GetFullPath(path).Substring(lib.Root.Length + 1);
        }
    }
}
