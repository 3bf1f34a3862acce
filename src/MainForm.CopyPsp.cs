/*
 * Copies the checked or selected iTunes playlists from the library onto a PSP memory card, in two
 * passes over the checked rows of playlistView. The first pass matches each row to a library
 * playlist, stops at the first missing source file, clears old album-art, AUDIO, VIDEO and stray
 * files from the card, and adds up the size of what will be copied. Only when that pass ends
 * without error, the total fits the drive's free space and some row matched does the second pass
 * copy the files. While copying it writes one .m3u list per output folder and unchecks each row as
 * it finishes. The shared error, stop and busy flags and titleBox carry state between the passes
 * and the rest of the form.
 */
using System;
using System.IO;
using System.Web;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Text.RegularExpressions;

namespace From_iTunes
{
	public partial class MainForm : Form
    {
        private void Copy_for_PSP()
        {
            Extracter.FileExtracterCDR fileExtracterPSP;

            fileExtracterPSP = new Extracter.FileExtracterCDR();
            Extracter.StringConvert strcnv = new Extracter.StringConvert();

            // The extracter is set up once here and reused by both passes; only its MP3/AAC/AVC
            // switches change per row.
            fileExtracterPSP.MusicLibraryPath = libraryParser.MusicFolder;
            // A card that has lost its MUSIC or VIDEO folder is refused with the setter's message.
            try
            {
                fileExtracterPSP.AudioDirectory = pspDrive + "MUSIC";
                fileExtracterPSP.VideoDirectory = pspDrive + "VIDEO";
            }
            catch (ArgumentException ex)
            {
                MessageBox.Show(ex.Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            fileExtracterPSP.PodcastMax = podcastMax;

            // A selected row counts as chosen too: it is turned into a checked one, so both passes
            // only need to walk CheckedItems.
            for (int i = 0; i < playlistView.Items.Count; i++)
            {
                if (playlistView.Items[i].Selected)
                {
                    playlistView.Items[i].Checked = true;
                    playlistView.Items[i].Selected = false;
                }
            }
            // Free space is read once, before anything is deleted or copied, and is compared with
            // the summed size after the first pass.
            System.IO.DriveInfo drive = new System.IO.DriveInfo(fileExtracterPSP.AudioDirectory);
            long freeSpace = drive.AvailableFreeSpace;

            long totalSize = 0;
            // n is taken before the second pass unchecks rows, so it still counts every row that
            // was chosen.
            int n = playlistView.CheckedItems.Count;
            for (int m = 0; m < n; m++)
            {
                string title = playlistView.CheckedItems[m].Text;
                // The switches are reset for every row, because a video podcast row turns audio
                // off and would otherwise carry that over to the next row.
                fileExtracterPSP.MP3Enable = true;
                fileExtracterPSP.AACEnable = true;
                fileExtracterPSP.AVCEnable = false;
                foreach (Library_Parser.Playlist playlist in libraryParser.Playlists)
                {
                    // Podcast rows carry a "(Audio)" or "(Video)" suffix that the library playlist
                    // name lacks. For example, "Podcasts (Video)" becomes "Podcasts" and turns on
                    // video only. After one replacement the pattern no longer matches, so later
                    // playlists in this loop compare against the stripped name.
                    if (System.Text.RegularExpressions.Regex.IsMatch(title, @"Podcasts? \(Audio\)"))
                    {
                        title = title.Replace(" (Audio)", "");
                    }
                    else if (System.Text.RegularExpressions.Regex.IsMatch(title, @"Podcasts? \(Video\)"))
                    {
                        title = title.Replace(" (Video)", "");
                        fileExtracterPSP.MP3Enable = false;
                        fileExtracterPSP.AACEnable = false;
                        fileExtracterPSP.AVCEnable = true;
                    }
                    if (title == playlist.Name)
                    {
                        // titleBox gets text only when a row matches a library playlist, which the
                        // empty check after this pass depends on.
                        titleBox.ForeColor = Color.FromKnownColor(KnownColor.Window);
                        titleBox.Text = playlistView.CheckedItems[m].Text;
                        Application.DoEvents();

                        List<string> inFileNames = new List<string>(fileExtracterPSP.InFileNames(playlist));
                        fileExtracterPSP.InFileSizes(playlist);

                        bool filelost = false;
                        // Find is used only for its side effect: it stops at the first path that
                        // does not exist, shows a message naming that file and raises filelost;
                        // its return value is ignored.
                        inFileNames.Find(delegate(string s)
                        {
                            if (!System.IO.File.Exists(s))
                            {
                                MessageBox.Show(System.IO.Path.GetFileName(s)+ " が有りません。", Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                filelost = true;
                                return true;
                            }
                            else
                                return false;
                        });
                        if (filelost)
                        {
                            error = true;
                            break;
                        }

                        List<string> outFileNames = new List<string>();

                        // PlayListType picks how output paths are named; any value other than
                        // "Album" or "Shuffle" falls to podcast naming.
                        switch (fileExtracterPSP.PlayListType)
                        {
                            case "Album":
                                outFileNames = fileExtracterPSP.OutFileNames_Album(playlist);
                                break;
                            case "Shuffle":
                                outFileNames = fileExtracterPSP.OutFileNames_Shuffle(playlist);
                                break;
                            default:
                                outFileNames = fileExtracterPSP.OutFileNames_Podcast(playlist);
                                break;

                        }

                        // Sizes are added for every matched playlist before anything is copied, so
                        // the space check covers the whole selection.
                        totalSize += fileExtracterPSP.TotalSize;

                        if (fileExtracterPSP.MP3Enable || fileExtracterPSP.AACEnable)
                        {
                            string outDirectory = pspDrive + "MUSIC\\" + strcnv.ToWindows(playlist.Name);

                            // Pre-cleaning of an existing playlist folder. Outside Shuffle mode,
                            // subfolders whose path ends in ALBUMART are removed, then those
                            // ending in AUDIO or VIDEO; l1 is listed once, before either delete.
                            if (System.IO.Directory.Exists(outDirectory))
                            {
                                List<string> l1 = new List<string>(System.IO.Directory.GetDirectories(outDirectory));
                                if(fileExtracterPSP.PlayListType != "Shuffle")
                                    l1.ForEach(delegate(string s)
                                    {
                                        // The last 8 characters are compared because "ALBUMART" is
                                        // 8 long, e.g. "E:\MUSIC\List\ALBUMART" matches.
                                        int pos = s.Length - 8;
                                        if (s.Substring(pos) == "ALBUMART")
                                            System.IO.Directory.Delete(s, true);

                                    });
                                else if (System.IO.Directory.Exists(outDirectory))
                                {
                                    // In Shuffle mode every file anywhere under the folder is
                                    // deleted unless its last four characters are exactly ".mp3"
                                    // or ".m4a"; the comparison is case-sensitive.
                                    List<string> l2 = new List<string>(System.IO.Directory.GetFiles(outDirectory, "*", System.IO.SearchOption.AllDirectories));
                                    l2.ForEach(delegate(string s)
                                     {
                                         if (s.Substring(s.Length - 4) != ".mp3" && s.Substring(s.Length - 4) != ".m4a")
                                             File.Delete(s);
                                     });
                                }
                                if (fileExtracterPSP.PlayListType != "Shuffle")
                                    l1.ForEach(delegate(string s)
                                     {
                                         // Five characters are compared because both "AUDIO" and
                                         // "VIDEO" are five long.
                                         int pos = s.Length - 5;
                                         if (s.Substring(pos) == "AUDIO" || s.Substring(pos) == "VIDEO")
                                             System.IO.Directory.Delete(s, true);

                                     });
                                else if (System.IO.Directory.Exists(outDirectory))
                                {
                                    // Shuffle mode then deletes top-level files unless the name
                                    // ends in "m3u", so the playlist file survives.
                                    List<string> l2 = new List<string>(System.IO.Directory.GetFiles(outDirectory));
                                    l2.ForEach(delegate(string s)
                                    {
                                        if (s.Substring(s.Length - 3) != "m3u")
                                            File.Delete(s);
                                    });
                                }
                            }
                        
                        }
                        if (fileExtracterPSP.AVCEnable)
                        {
                            // Video podcasts are cleaned across the whole VIDEO folder, not one
                            // per playlist: first the ALBUMART subfolders, then those ending in
                            // VIDEO.
                            List<string> l1 = new List<string>(System.IO.Directory.GetDirectories(pspDrive + "VIDEO"));
                            l1.ForEach(delegate(string s)
                            {
                                int pos = s.Length - 8;
                                if (s.Substring(pos) == "ALBUMART")
                                    System.IO.Directory.Delete(s, true);
                            });
                            l1.ForEach(delegate(string s)
                            {
                                int pos = s.Length - 5;
                                if (s.Substring(pos) == "VIDEO")
                                    System.IO.Directory.Delete(s, true);
                            });
                        }
                    
                        break;
                    }
                }
                // A missing file stops the scan of the remaining rows; the checks below then reset
                // state without copying.
                if (error)
                {
                    Cursor.Current = Cursors.Default;
                    break;
                }
            }

            // The shortfall is shown in whole megabytes, rounded down: with 500 MB free and 620 MB
            // needed, (650,117,120 − 524,288,000) / 1,048,576 gives 120.
            if (freeSpace < totalSize)
            {
                titleBox.ForeColor = Color.FromKnownColor(KnownColor.WindowText);
                MessageBox.Show("コピー先の空き容量が不足しています。\n" + (totalSize - freeSpace) / (1024 * 1024) + " MB 以上少ないプレイリストを選択してください。", Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                error = true;
            }
            // An empty titleBox here means no checked row matched a library playlist in the first
            // pass.
            if (titleBox.Text == "")
            {
                MessageBox.Show("コピーするプレイリストをチェックまたは選択してください。", Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                error = true;
            }
            // Any failed check clears error again, so the next copy attempt starts clean.
            if (error)
            {
                titleBox.Text = "";
                error = false;
                return;
            }

            Cursor.Current = Cursors.WaitCursor;
            for (int m = 0; m < n; m++)
            {
                // Each finished row is unchecked, so the first checked item is always the next row
                // to copy; looping n times covers every row chosen.
                ListViewItem row = playlistView.CheckedItems[0];
                string title = row.Text;
                fileExtracterPSP.MP3Enable = true;
                fileExtracterPSP.AACEnable = true;
                fileExtracterPSP.AVCEnable = false;
                foreach (Library_Parser.Playlist playlist in libraryParser.Playlists)
                {
                    if (System.Text.RegularExpressions.Regex.IsMatch(title, @"Podcasts? \(Audio\)"))
                    {
                        title = title.Replace(" (Audio)", "");
                    }
                    else if (System.Text.RegularExpressions.Regex.IsMatch(title, @"Podcasts? \(Video\)"))
                    {
                        title = title.Replace(" (Video)", "");
                        fileExtracterPSP.MP3Enable = false;
                        fileExtracterPSP.AACEnable = false;
                        fileExtracterPSP.AVCEnable = true;
                    }
                    if (title == playlist.Name)
                    {
                        titleBox.ForeColor = Color.FromKnownColor(KnownColor.WindowText);
                        // Reading CheckedItems[0] gives the same row as row, which is still
                        // checked at this point.
                        titleBox.Text = playlistView.CheckedItems[0].Text;
                        Application.DoEvents();

                        List<string> inFileNames = new List<string>(fileExtracterPSP.InFileNames(playlist));
                        List<string> outFileNames = new List<string>();
                        string dirName;
                        switch (fileExtracterPSP.PlayListType)
                        {
                            case "Album":
                                outFileNames = fileExtracterPSP.OutFileNames_Album(playlist);
                                break;
                            case "Shuffle":
                                outFileNames = fileExtracterPSP.OutFileNames_Shuffle(playlist);
                                break;
                            default:
                                outFileNames = fileExtracterPSP.OutFileNames_Podcast(playlist);
                                break;
                        }
                        // Called for its effect on the extracter; its result is not used here.
                        fileExtracterPSP.OutFldrNames(outFileNames, false);
                        // The playlist's folder under MUSIC is created if it is missing, because
                        // the copy loop and the directory listing below need it to exist.
                        dirName = pspDrive + "MUSIC\\" + strcnv.ToWindows(playlist.Name);
                        if (!System.IO.Directory.Exists(dirName))
                        {
                            try
                            {
                                System.IO.Directory.CreateDirectory(dirName);
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                       }
                        List<string> dirPathList = new List<string>(System.IO.Directory.GetDirectories(dirName));
                        // Only Album playlists have their ALBUMART subfolders cleared here, before
                        // the AUDIO folders below.
                        if (fileExtracterPSP.PlayListType == "Album")
                        {
                            dirPathList.ForEach(delegate(string s)
                            {
                                if (s.Substring(s.Length - 8) == "ALBUMART")
                                    System.IO.Directory.Delete(s, true);
                            });
                            
                        }
                        if (fileExtracterPSP.MP3Enable || fileExtracterPSP.AACEnable)
                        {
                            if (fileExtracterPSP.PlayListType != "Shuffle")
                            {
                                // The directories are listed again because the ALBUMART delete
                                // above may have changed the folder.
                                dirPathList = new List<string>(System.IO.Directory.GetDirectories(dirName));
                                dirPathList.ForEach(delegate(string s)
                                 {
                                     if (s.Substring(s.Length - 5) == "AUDIO")
                                         System.IO.Directory.Delete(s, true);
                                 });
                            }
                            else if (System.IO.Directory.Exists(dirName))
                            {
                                List<string> l2 = new List<string>(System.IO.Directory.GetFiles(dirName));
                                l2.ForEach(delegate(string s)
                                {
                                    if (s.Substring(s.Length - 3) != "m3u")
                                        File.Delete(s);
                                });

                            }
                        }
                        if (fileExtracterPSP.AVCEnable)
                        {
                            dirPathList = new List<string>(System.IO.Directory.GetDirectories(pspDrive + "VIDEO"));
                            dirPathList.ForEach(delegate(string s)
                            {
                                if (s.Substring(s.Length - 8) == "ALBUMART")
                                    System.IO.Directory.Delete(s, true);
                            });
                            
                        }
                        // dic maps each output folder to its newline-joined file names. It becomes
                        // that folder's .m3u content, e.g. two songs in one folder give
                        // "a.mp3\nb.mp3".
                        Dictionary<string, string> dic = new Dictionary<string, string>();
                        string oldFilePath = null;
                        string newFilePath;
                        // inFileNames and outFileNames are paired by index, so the progress bar
                        // counts source files.
                        progressBar1.Maximum = inFileNames.Count;
                        progressBar1.Value = 0;
                        for (int k = 0; k < inFileNames.Count; k++)
                        {


                            // En dashes in output paths are turned into plain hyphens.
                            outFileNames[k] = outFileNames[k].Replace("–", "-");
                            // A leading "#" would make the line a comment in an .m3u list, so it
                            // is dropped, e.g. "E:\MUSIC\List\#1 Song.mp3" becomes
                            // "E:\MUSIC\List\1 Song.mp3".
                            if (System.IO.Path.GetFileName(outFileNames[k]).StartsWith("#"))
                            {
                                outFileNames[k] = System.IO.Path.GetDirectoryName(outFileNames[k]) + @"\" + System.IO.Path.GetFileName(outFileNames[k]).Substring(1);
                            }
                            newFilePath = Path.GetDirectoryName(outFileNames[k]);
                            // The folder is only checked when it differs from the previous file's,
                            // so a run of files in one folder costs one existence check.
                            if (oldFilePath != newFilePath)
                            {
                                if (!System.IO.Directory.Exists(Path.GetDirectoryName(outFileNames[k])))
                                {
                                    try
                                    {
                                        System.IO.Directory.CreateDirectory(Path.GetDirectoryName(outFileNames[k]));
                                    }
                                    catch (Exception ex)
                                    {
                                        MessageBox.Show(ex.Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        return;
                                    }
                                }
                            }
                            // An output file that already exists is left as it is, so a repeated
                            // copy only adds missing files. It is still listed in the .m3u below.
                            if (!System.IO.File.Exists(outFileNames[k]))
                            {
                                if (System.IO.File.Exists(inFileNames[k]))
                                {
                                    try
                                    {
                                        System.IO.File.Copy(inFileNames[k], outFileNames[k]);
                                    }
                                    catch (Exception ex)
                                    {
                                        MessageBox.Show(ex.Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        return;
                                    }
                                }
                                else
                                {
                                    // A vanished source raises error but the loop goes on; the
                                    // rows loop stops after this playlist.
                                    MessageBox.Show(System.IO.Path.GetFileName(inFileNames[k]) + " が有りません。", Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    error = true;
                                }
                            }
                            // Only files under the MUSIC or VIDEO tree are listed for a playlist.
                            // Example: with drive "E:\", the path must start with "E:\MUSIC".
                            if (newFilePath.StartsWith(pspDrive + "MUSIC") || newFilePath.StartsWith(pspDrive + "VIDEO"))
                            {
                                try
                                {
                                    // The first file of a folder has no entry yet, so the indexer
                                    // read throws and the catch starts the entry with that name.
                                    dic[newFilePath] += "\n" + Path.GetFileName(outFileNames[k]);
                                }
                                catch
                                {
                                    dic[newFilePath] = Path.GetFileName(outFileNames[k]);
                                }
                            }
                            // The current folder is remembered for the folder comparison on the
                            // next file.
                            oldFilePath = newFilePath;
                            progressBar1.Value += 1;
                            Application.DoEvents();
                            // stop is checked after each file, once Application.DoEvents has run
                            // pending window messages. When it is set, the loop ends, but the
                            // lists for the files copied so far are still written.
                            if (stop)
                            {
                                Cursor.Current = Cursors.Default;
                                break;
                            }
                         }
                        foreach (string dn in dic.Keys)
                        {
                            // The list is named after its folder. For Album playlists the first
                            // three characters are cut, e.g. a folder named "01 Best" gives
                            // "Best.m3u".
                            string pn = Path.GetFileName(dn) + ".m3u";
                            if (fileExtracterPSP.PlayListType == "Album")
                                pn = pn.Substring(3);
                            try
                            {
                                // The list is written with the form's SJIS encoding, replacing any
                                // earlier file of that name.
                                using (StreamWriter sw = new System.IO.StreamWriter(dn + "\\" + pn, false, SJIS))
                                    sw.WriteLine(dic[dn]);
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                        }
                        // On a stop, every row is unchecked and the progress, title, stop and busy
                        // state are reset before returning, so no completion message follows.
                        if (stop)
                        {
                            MessageBox.Show("ファイルのコピーを中止しました。", Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            for (int i = 0; i < playlistView.Items.Count; i++)
                            {
                                playlistView.Items[i].Checked = false;
                            }
                            progressBar1.Value = 0;
                            titleBox.Text = "";
                            stop = false;
                            busy = false;
                            return;
                        }
                        // The finished row is found by its text and unchecked, which moves the
                        // next checked row to the front.
                        foreach (int i in playlistView.CheckedIndices)
                        {
                            if (playlistView.Items[i].Text == titleBox.Text)
                            {
                                playlistView.Items[i].Checked = false;
                                break;
                            }
                        }
                        progressBar1.Value = 0;
                        break;
                    }
                }
                // A row that names no library playlist is unchecked too, so that the next one
                // comes to the front.
                row.Checked = false;
                if (error)
                {
                    Cursor.Current = Cursors.Default;
                    break;
                }
            }
            // The completion message is only shown when no file was missing; in every case the
            // title and error flag are cleared for the next run.
            if (!error)
                MessageBox.Show("ファイルのコピーが終わりました。", Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
            titleBox.Text = "";
            Application.DoEvents();
            error = false;
        }
    }
}
