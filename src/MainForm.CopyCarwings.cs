/*
 * Copies the checked iTunes playlists to the CARWINGS drive in two passes over the checked rows of
 * playlistView. The first pass clears the drive, sums each playlist's file sizes and track counts
 * through a FileExtracterCDR, and stops with a warning when free space, the 512 MP3 limit or an
 * empty selection rules out the copy. The second pass takes the front checked row each time, keeps
 * or rebuilds that playlist's subfolders and copies only files not already on the drive. Both
 * passes share the error, stop and titleBox state of the form, and the second relies on the
 * checkedCount that the first one adjusted.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using From_iTunes.Extracter;
using Library_Parser;

namespace From_iTunes
{
  /// <summary>
  /// iTunes ライブラリファイル解析→抽出ツール From_iTunes のメインフォーム系メソッド
  /// </summary>
  public partial class MainForm : Form {
    #region CARWINGS への選曲コピー
    private void Copy_for_CARWINGS() {
      var fileExtracter = new FileExtracterCDR();
      var convert = new StringConvert();
      fileExtracter.MusicLibraryPath = libraryParser.MusicFolder;
      fileExtracter.AudioDirectory = cwgDrive;
      fileExtracter.PodcastMax = podcastMax;
      errorExit = false;
      // Selected rows are turned into checked ones, so both selecting a row and ticking it queue
      // the playlist; the loops below read only CheckedItems.
      for(int i = 0; i < playlistView.Items.Count; i++) {
        if(playlistView.Items[i].Selected) {
          playlistView.Items[i].Checked = true;
          playlistView.Items[i].Selected = false;
        }
      }
      // ドライブ容量チェック
      var drive = new DriveInfo(fileExtracter.AudioDirectory);
      var totalSize = 0L;
      var mp3Count = 0;
      // Every top-level folder on the drive except 88_TUNER is deleted before free space is read
      // for the checks below.
      var dirs = new List<string>(Directory.GetDirectories(cwgDrive));
      dirs.ForEach(x => {
        if(x != cwgDrive + @"88_TUNER") {
          Directory.Delete(x, true);
        }
      });
      // Free space is read once here, after the clean-up, and compared at the end of the pass with
      // the summed size of every chosen playlist.
      var driveSize = drive.AvailableFreeSpace;
      var checkedCount = playlistView.CheckedItems.Count;
      for(int i = 0; i < checkedCount; i++) {
        var plName = playlistView.CheckedItems[i].Text;
        fileExtracter.MP3Enable = true;
        fileExtracter.AACEnable = false;
        fileExtracter.AVCEnable = false;
        foreach(Playlist playList in libraryParser.Playlists) {
          // An audio podcast row is matched to the library playlist named without " (Audio)", e.g.
          // "Podcasts (Audio)" is looked up as "Podcasts".
          if(Regex.IsMatch(plName, @"Podcasts? \(Audio\)")) {
            plName = plName.Replace(" (Audio)", "");
          }else if(Regex.IsMatch(plName, @"Podcasts? \(Video\)")) {
            // A video podcast row is dropped: unchecking removes it from CheckedItems, so i--
            // makes the same index be read again for the next row, and checkedCount-- keeps the
            // copy pass from running past the list.
            playlistView.CheckedItems[i].Checked = false;
            i--;
            checkedCount--;
            break;
          }
          if(plName == playList.Name) {
            // While sizing, the title is drawn in the Window colour; the copy pass switches to
            // WindowText. DoEvents lets the box repaint.
            titleBox.ForeColor = Color.FromKnownColor(KnownColor.Window);
            titleBox.Text = playlistView.CheckedItems[i].Text;
            Application.DoEvents();
            var inFileNames = new List<string>(fileExtracter.InFileNames(playList));
            fileExtracter.InFileSizes(playList);
            var filelost = false;
            // Find stops at the first path that is not on disk; one missing file sets error and
            // ends both loops before anything is copied.
            inFileNames.Find(x => {
              if(!File.Exists(x)) {
                filelost = true;
              }
              return filelost;
            });
            if(filelost) {
              error = true;
              break;
            }
            var outFileNames = new List<string>();
            // TotalSize is the sum that InFileSizes made above for this playlist.
            switch(fileExtracter.PlayListType) {
              case "Album":
                outFileNames = fileExtracter.OutFileNames_Album(playList);
                break;
              case "Shuffle":
                outFileNames = fileExtracter.OutFileNames_Shuffle(playList);
                break;
              default:
                outFileNames = fileExtracter.OutFileNames_Podcast(playList);
                break;
            }
            totalSize += fileExtracter.TotalSize;
            mp3Count += inFileNames.Count;
            dirs = new List<string>(Directory.GetDirectories(cwgDrive));
            // An existing playlist folder keeps its subfolder names but loses their files: each
            // subfolder is deleted with its contents and created again empty.
            var playlistFolder = fileExtracter.AudioDirectory + convert.ToWindows(playList.Name);
            if(Directory.Exists(playlistFolder)) {
              dirs = new List<string>(Directory.GetDirectories(playlistFolder));
              dirs.ForEach(x => {
                Directory.Delete(x, true);
              });
              dirs.ForEach(x => {
                Directory.CreateDirectory(x);
              });
            }
            break;
          }
        }
        if(error) {
          Cursor.Current = Cursors.Default;
          break;
        }
      }
      // The shortfall is shown in MB of 1048576 bytes, e.g. 3 GiB needed with 2.5 GiB free reports
      // 512 MB.
      if(driveSize < totalSize) {
        titleBox.ForeColor = Color.FromKnownColor(KnownColor.WindowText);
        MessageBox.Show("コピー先の空き容量が不足しています。\n" + (totalSize - driveSize) / 1048576 + " MB 以上少ないプレイリストを選択してください。",
                        Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        error = true;
      }
      // The 512 limit counts MP3 files over all chosen playlists together; 530 tracks ask for 18
      // fewer.
      if(mp3Count > 512) {
        MessageBox.Show("MP3のファイル数が 512 を超えます。\n" + (mp3Count - 512) + " 曲 以上少ないプレイリストを選択してください。",
                        Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        error = true;
      }
      // An empty title means that no checked row matched a library playlist in the first pass.
      if(titleBox.Text == "") {
        MessageBox.Show("コピーするプレイリストをチェックまたは選択してください。", Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        error = true;
      }
      // Any failed check ends the method here with nothing copied, and error is set back to false
      // for the next run.
      if(error) {
        titleBox.Text = "";
        error = false;
        return;
      }
      Cursor.Current = Cursors.WaitCursor;
      {
        #region チェックをつけたプレイリスト数分用意されたファイルを CARWINGS にコピーする
        // Runs checkedCount times but always reads CheckedItems[0]: each row is unchecked at the
        // end of its turn, so the next checked row moves to the front.
        for(int i = 0; i < checkedCount; i++) {
          var row = playlistView.CheckedItems[0];
          var plName = row.Text;
          fileExtracter.MP3Enable = true;
          fileExtracter.AACEnable = false;
          fileExtracter.AVCEnable = false;
          var match = true;
          foreach(Playlist playList in libraryParser.Playlists) {
            if(Regex.IsMatch(plName, @"Podcasts? \(Audio\)")) {
              plName = plName.Replace(" (Audio)", "");
            }
            if(plName == playList.Name) {
              titleBox.ForeColor = Color.FromKnownColor(KnownColor.WindowText);
              titleBox.Text = playlistView.CheckedItems[0].Text;
              Application.DoEvents();
              var inFileNames = new List<string>(fileExtracter.InFileNames(playList));
              var outFileNames = new List<string>();
              var outFolderNames = new List<string>();
              switch(fileExtracter.PlayListType) {
                case "Album":
                  outFileNames = fileExtracter.OutFileNames_Album(playList);
                  break;
                case "Shuffle":
                  outFileNames = fileExtracter.OutFileNames_Shuffle(playList);
                  break;
                default:
                  outFileNames = fileExtracter.OutFileNames_Podcast(playList);
                  break;
              }
              // The folder paths come from the output paths through OutFldrNames and are later
              // compared in order with the subfolders already on the drive.
              outFolderNames = fileExtracter.OutFldrNames(outFileNames, false);
              var playlistFolder = fileExtracter.AudioDirectory + convert.ToWindows(playList.Name);
              if(Directory.Exists(playlistFolder)) {
                dirs = new List<string>(Directory.GetDirectories(playlistFolder));
                // Existing subfolders are ordered by creation time so they can be compared
                // position by position with outFolderNames.
                var fldrDict = new Dictionary<string, DateTime>();
                dirs.ForEach(x => {
                  fldrDict.Add(x, Directory.GetCreationTime(x));
                });
                var fldrList = new List<KeyValuePair<string, DateTime>>(fldrDict);
                fldrList.Sort((kvp1, kvp2) => kvp1.Value.CompareTo(kvp2.Value));
                match = true;
                // This loop fails the match when the drive has fewer subfolders than expected or a
                // name differs at the same position.
                for(int j = 0; j < outFolderNames.Count; j++) {
                  if(j == fldrList.Count) {
                    match = false;
                    break;
                  }
                  if(outFolderNames[j] != fldrList[j].Key) {
                    match = false;
                    break;
                  }
                }
                // This loop fails it when the drive has more subfolders than expected, e.g. 5
                // existing against 4 expected fails at j == 4.
                for(int j = 0; j < dirs.Count; j++) {
                  if(j == outFolderNames.Count) {
                    match = false;
                    break;
                  }
                  if(outFolderNames[j] != fldrList[j].Key) {
                    match = false;
                    break;
                  }
                }
                // On a mismatch all subfolders are removed; each failed delete is shown, and the
                // method returns only after every delete was tried. Creating outFolderNames one
                // after another gives them creation times in list order, so the sorted comparison
                // can match on the next run.
                if(!match) {
                  dirs.ForEach(x => {
                    try {
                      Directory.Delete(x, true);
                    }catch(Exception ex) {
                      MessageBox.Show(ex.Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                      errorExit = true;
                    }
                  });
                  if(errorExit) {
                    return;
                  }
                  outFolderNames.ForEach(x => {
                    Directory.CreateDirectory(x);
                  });
                }else {
                  outFolderNames.ForEach(x => {
                    // With a match the folders are normally present already; ContainsKey limits
                    // creation to any that are not.
                    if(!fldrDict.ContainsKey(x)) {
                      Directory.CreateDirectory(x);
                    }
                  });
                  // Output and input paths pair by index. When a copied file is older than its
                  // source, every file in that output folder is deleted, so the copy loop below
                  // writes the whole folder again.
                  for(int j = 0; j < outFileNames.Count; j++) {
                    if(File.Exists(outFileNames[j]) && File.GetLastWriteTime(outFileNames[j]) < File.GetLastWriteTime(inFileNames[j])) {
                      var files = new List<string>(Directory.GetFiles(Path.GetDirectoryName(outFileNames[j])));
                      files.ForEach(x => {
                        try {
                          File.Delete(x);
                        }catch(Exception ex) {
                          MessageBox.Show(ex.Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                          errorExit = true;
                        }
                      });
                      if(errorExit) {
                        return;
                      }
                    }
                  }
                }
              }else {
                try {
                  Directory.CreateDirectory(playlistFolder);
                }catch(Exception ex) {
                  MessageBox.Show(ex.Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                  return;
                }
              }
              // prevFolder skips the existence check while consecutive files share one folder.
              string prevFolder = null;
              string folder = null;
              progressBar1.Maximum = inFileNames.Count;
              progressBar1.Value = 0;
              for(int j = 0; j < inFileNames.Count; j++) {
                folder = Path.GetDirectoryName(outFileNames[j]);
                if(prevFolder != folder && !Directory.Exists(folder)) {
                  try {
                    Directory.CreateDirectory(folder);
                  }catch(Exception ex) {
                    MessageBox.Show(ex.Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                  }
                }
                // Files already on the drive are skipped, so only new tracks and those deleted
                // above are copied. A missing source is reported and sets error, but the loop goes
                // on with the next file.
                if(!File.Exists(outFileNames[j])) {
                  if(File.Exists(inFileNames[j])) {
                    try {
                      File.Copy(inFileNames[j], outFileNames[j]);
                    }catch(Exception ex) {
                      MessageBox.Show(ex.Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                      return;
                    }
                  }else {
                    MessageBox.Show(Path.GetFileName(inFileNames[j]) + " が有りません。", Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    error = true;
                  }
                }
                prevFolder = folder;
                progressBar1.Value += 1;
                // DoEvents lets the form handle input during the copy; this is where stop can
                // become true.
                Application.DoEvents();
                if(stop) {
                  Cursor.Current = Cursors.Default;
                  break;
                }
              }
              // Stopping unchecks every row and resets the progress bar, title, stop and busy
              // before leaving.
              if(stop) {
                MessageBox.Show("ファイルのコピーを中止しました。", Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                for(int j = 0; j < playlistView.Items.Count; j++) {
                  playlistView.Items[j].Checked = false;
                }
                progressBar1.Value = 0;
                titleBox.Text = "";
                stop = false;
                busy = false;
                return;
              }
              // The first checked row whose text equals the shown title is unchecked, which ends
              // this playlist's turn.
              foreach(int index in playlistView.CheckedIndices) {
                if(playlistView.Items[index].Text == titleBox.Text) {
                  playlistView.Items[index].Checked = false;
                  break;
                }
              }
              progressBar1.Value = 0;
              break;
            }
          }
          // A row that names no library playlist is unchecked too, so that the next one comes to
          // the front.
          row.Checked = false;
          if(error) {
            Cursor.Current = Cursors.Default;
            break;
          }
        }
        // The completion message appears only when no source file was missing; title and error are
        // reset either way.
        if(!error) {
          MessageBox.Show("ファイルのコピーが終わりました。", Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        titleBox.Text = "";
        Application.DoEvents();
        error = false;
        #endregion
      }
    }
    #endregion
  }
}
