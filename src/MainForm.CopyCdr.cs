using System;

namespace From_iTunes
{
	public partial class MainForm : System.Windows.Forms.Form
	{
#pragma warning disable 1591
		/// <summary>
		/// Copies the checked playlists to the audio and video target folders in two passes over
		/// the same checked rows. The first pass checks that every source file exists and sums the
		/// bytes still to be written, then compares that sum with free space. Only if nothing
		/// failed does the second pass clear out old content on the target and copy the missing
		/// files. The `error`, `lostRuby`, `errorExit` and `stop` fields carry state between these
		/// steps and across calls.
		/// </summary>
		private void Copy_for_CDR()
		{
			// A failed recursive delete shows the exception message and sets `errorExit`, but the
			// `ForEach` that calls this keeps going. Each caller checks `errorExit` afterwards and
			// leaves the whole method if it is set.
			System.Action<string> deleteFolder = ( string xfd ) =>
			{
				try {
					System.IO.Directory.Delete( xfd, true );
				}
				catch ( Exception exc ) {
					System.Windows.Forms.MessageBox.Show( exc.Message, Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand );
					errorExit = true;
				}
			};
			// Works like `deleteFolder` for a single file. `PlaylistCopy` also calls it through
			// its `deleteFile` field.
			System.Action<string> deleteFile = ( string xfl ) =>
			{
				try {
					System.IO.File.Delete( xfl );
				}
				catch ( Exception exc ) {
					System.Windows.Forms.MessageBox.Show( exc.Message, Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand );
					errorExit = true;
				}
			};
			// Removes the dots from the file-name part only, keeping the folder and extension. For
			// example, `D:\A\b.c.mp3` becomes `D:\A\bc.mp3`.
			System.Converter<string, string> removeDots = ( string fln ) =>
				System.IO.Path.GetDirectoryName( fln ) + "\\" + System.IO.Path.GetFileNameWithoutExtension( fln ).Replace( ".", "" ) + System.IO.Path.GetExtension( fln );

			// This one tally object is handed to `FileCheck`, `FolderMaker`, `FolderDates` and
			// `PlaylistCopy`. So `totalSize` builds up over all playlists in the first pass.
			MainForm.Mp3Tally state = new MainForm.Mp3Tally();
			MainForm.MatchState matchState = new MainForm.MatchState();
			state.owner = this;
			// A previous run sets `lostRuby` when the extracter reports `LostRuby`, and the parser
			// is then built again before this run uses it.
			if ( lostRuby )
				libraryParser = new Library_Parser.LibraryParser( iTunesLib );
			lostRuby = false;
			errorExit = false;
			From_iTunes.Extracter.FileExtracterCDR extracter = new From_iTunes.Extracter.FileExtracterCDR();
			From_iTunes.Extracter.StringConvert convert = new From_iTunes.Extracter.StringConvert();
			bool mp3Enable = true;
			bool aacEnable = false;
			bool dropDots = false;
			matchState.match = true;
			// The target folders get a trailing backslash, because later paths are made by
			// appending a playlist name straight onto them.
			extracter.MusicLibraryPath = libraryParser.MusicFolder;
			extracter.AudioDirectory = xPortFolder_A + "\\";
			extracter.VideoDirectory = xPortFolder_V + "\\";
			extracter.PodcastMax = podcastMax;
			extracter.SfmTop = this.Top + 100;
			extracter.SfmLeft = this.Left + 100;
			// The profile is picked by the text box whose trimmed text equals the combo box text.
			// If none matches, the defaults above stay in force: MP3 on, AAC off, dots kept.
			if ( comboBox1.Text == textBox1.Text.Trim() )
			{
				if ( checkBox5.Checked )
					extracter.NameRuby = From_iTunes.Extracter.FileExtracter.Ruby.Katakana;
				// Roman is assigned after Katakana, so it wins when both boxes are checked.
				if ( checkBox6.Checked )
					extracter.NameRuby = From_iTunes.Extracter.FileExtracter.Ruby.Roman;
				// A value of zero leaves `MaxLength` at whatever the extracter already holds.
				if ( (int)numericUpDown2.Value > 0 )
					extracter.MaxLength = (int)numericUpDown2.Value;
				// `IsMatch` searches the whole text, so any upper-case letter followed by a colon
				// anywhere in the text is enough. Without such text, the format is turned off even
				// when its box is checked.
				mp3Enable = checkBox3.Checked && System.Text.RegularExpressions.Regex.IsMatch( textBox2.Text, "[A-Z]:\\.*" );
				aacEnable = checkBox4.Checked && System.Text.RegularExpressions.Regex.IsMatch( textBox2.Text, "[A-Z]:\\.*" );
				dropDots = checkBox15.Checked;
			}
			else if ( comboBox1.Text == textBox4.Text.Trim() )
			{
				if ( checkBox9.Checked )
					extracter.NameRuby = From_iTunes.Extracter.FileExtracter.Ruby.Katakana;
				if ( checkBox10.Checked )
					extracter.NameRuby = From_iTunes.Extracter.FileExtracter.Ruby.Roman;
				if ( (int)numericUpDown3.Value > 0 )
					extracter.MaxLength = (int)numericUpDown3.Value;
				mp3Enable = checkBox7.Checked && System.Text.RegularExpressions.Regex.IsMatch( textBox5.Text, "[A-Z]:\\.*" );
				aacEnable = checkBox8.Checked && System.Text.RegularExpressions.Regex.IsMatch( textBox5.Text, "[A-Z]:\\.*" );
				dropDots = checkBox16.Checked;
			}
			else if ( comboBox1.Text == textBox7.Text.Trim() )
			{
				if ( checkBox13.Checked )
					extracter.NameRuby = From_iTunes.Extracter.FileExtracter.Ruby.Katakana;
				if ( checkBox14.Checked )
					extracter.NameRuby = From_iTunes.Extracter.FileExtracter.Ruby.Roman;
				if ( (int)numericUpDown4.Value > 0 )
					extracter.MaxLength = (int)numericUpDown4.Value;
				mp3Enable = checkBox11.Checked && System.Text.RegularExpressions.Regex.IsMatch( textBox8.Text, "[A-Z]:\\.*" );
				aacEnable = checkBox12.Checked && System.Text.RegularExpressions.Regex.IsMatch( textBox8.Text, "[A-Z]:\\.*" );
				dropDots = checkBox17.Checked;
			}

			// Selected rows are turned into checked rows, so either way of marking a playlist is
			// copied.
			for ( int i = 0; i < playlistView.Items.Count; i++ )
			{
				if ( playlistView.Items[i].Selected )
				{
					playlistView.Items[i].Checked = true;
					playlistView.Items[i].Selected = false;
				}
			}

			// Free space is read once, from the drive of the audio folder, and the sizes of all
			// playlists are compared against it.
			System.IO.DriveInfo drive = new System.IO.DriveInfo( extracter.AudioDirectory );
			long freeSpace = drive.AvailableFreeSpace;
			state.totalSize = 0;
			// The count is taken before either loop because the second pass unchecks rows as it
			// goes.
			int checkedCount = playlistView.CheckedItems.Count;
			// This first pass only checks and measures. It creates or deletes nothing on the
			// target.
			for ( int i = 0; i < checkedCount; i++ )
			{
				string listName = playlistView.CheckedItems[i].Text;
				extracter.MP3Enable = mp3Enable;
				extracter.AACEnable = aacEnable;
				extracter.AVCEnable = false;
				foreach ( Library_Parser.Playlist playlist in libraryParser.Playlists )
				{
					// A row such as `Podcasts (Audio)` is matched against the library playlist
					// `Podcasts`. After the first replace the pattern no longer matches, so the
					// later loop turns leave the name alone.
					if ( System.Text.RegularExpressions.Regex.IsMatch( listName, "Podcasts? \\(Audio\\)" ) )
					{
						listName = listName.Replace( " (Audio)", "" );
					}
					else if ( System.Text.RegularExpressions.Regex.IsMatch( listName, "Podcasts? \\(Video\\)" ) )
					{
						// A video podcast turns audio output off for this row. It copies as video
						// only when a video folder is set.
						listName = listName.Replace( " (Video)", "" );
						extracter.MP3Enable = false;
						extracter.AACEnable = false;
						if ( xPortFolder_V != null )
							extracter.AVCEnable = true;
					}
					if ( listName == playlist.Name )
					{
						// Each matched playlist gets a new `FileCheck`, but it shares the one
						// tally, so subtractions apply to the running total.
						MainForm.FileCheck check = new MainForm.FileCheck();
						check.tally = state;
						titleBox.ForeColor = System.Drawing.Color.FromKnownColor( System.Drawing.KnownColor.Window );
						titleBox.Text = playlistView.CheckedItems[i].Text;
						// Lets the form repaint the title before the slower file listing starts.
						System.Windows.Forms.Application.DoEvents();
						System.Collections.Generic.List<string> inFileNames = new System.Collections.Generic.List<string>( extracter.InFileNames( playlist ) );
						extracter.InFileSizes( playlist );
						check.filelost = false;
						// `CheckExists` returns `true` at the first missing file. That ends
						// `Find`, so only one missing-file message is shown.
						inFileNames.Find( check.CheckExists );
						if ( check.filelost )
						{
							error = true;
							break;
						}
						// Any type other than `Album` or `Shuffle` uses the podcast naming.
						switch ( extracter.PlayListType )
						{
							case "Album":
								check.outFileNames = extracter.OutFileNames_Album( playlist );
								break;
							case "Shuffle":
								check.outFileNames = extracter.OutFileNames_Shuffle( playlist );
								break;
							default:
								check.outFileNames = extracter.OutFileNames_Podcast( playlist );
								break;
						}
						// Dots are removed here too, so the subtraction passes compare against the
						// same names the copy pass will write.
						if ( dropDots )
							check.outFileNames = check.outFileNames.ConvertAll<string>( removeDots );
						// The run stops, and `lostRuby` makes the next call rebuild the library
						// parser.
						if ( extracter.LostRuby )
						{
							error = true;
							lostRuby = true;
							break;
						}
						// totalSize starts as the full playlist size. The SubtractCopied and
						// SubtractStale passes then subtract what is already on disk, so only the
						// remaining bytes are compared with free space.
						state.totalSize += extracter.TotalSize;
						// Audio subtraction happens only when the playlist folder already exists.
						// A new folder keeps the full playlist size.
						if ( extracter.MP3Enable || extracter.AACEnable )
						{
							string playlistFolder = extracter.AudioDirectory + convert.ToWindows( playlist.Name );
							if ( System.IO.Directory.Exists( playlistFolder ) )
							{
								System.Collections.Generic.List<string> audioFolders = new System.Collections.Generic.List<string>( System.IO.Directory.GetDirectories( playlistFolder ) );
								audioFolders.ForEach( check.SubtractCopied );
								audioFolders.ForEach( check.SubtractStale );
							}
						}
						if ( extracter.AVCEnable )
						{
							System.Collections.Generic.List<string> videoFolders = new System.Collections.Generic.List<string>( System.IO.Directory.GetDirectories( extracter.VideoDirectory ) );
							videoFolders.ForEach( check.SubtractCopied );
							videoFolders.ForEach( check.SubtractStale );
						}
						// Only the first library playlist with this name is used.
						break;
					}
				}
				// A missing source file or a lost name stops the first pass at this row.
				if ( error )
				{
					System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
					break;
				}
			}

			// The shortfall is shown in whole MB, truncated. For example, 3,000,000 bytes short
			// gives 3000000 / 1048576 = 2 MB.
			if ( freeSpace < state.totalSize )
			{
				titleBox.ForeColor = System.Drawing.Color.FromKnownColor( System.Drawing.KnownColor.WindowText );
				System.Windows.Forms.MessageBox.Show( "コピー先の空き容量が不足しています。\n" + ((state.totalSize - freeSpace) / 1048576) + " MB 以上少ないプレイリストを選択してください。", Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation );
				error = true;
			}
			// The title is set only when a checked row matched a library playlist. An empty title
			// therefore means nothing was found to copy.
			if ( titleBox.Text == "" )
			{
				System.Windows.Forms.MessageBox.Show( "コピーするプレイリストをチェックまたは選択してください。", Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation );
				error = true;
			}
			// Any first-pass failure returns before the target is touched, and clears `error` for
			// the next run.
			if ( error )
			{
				titleBox.Text = "";
				error = false;
				return;
			}

			// The second pass prunes the target for each row and then copies into it.
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			for ( int done = 0; done < checkedCount; done++ )
			{
				// Each handled row is unchecked at the end of its turn, so the next checked row is
				// always at index 0.
				System.Windows.Forms.ListViewItem row = playlistView.CheckedItems[0];
				string listName = row.Text;
				extracter.MP3Enable = mp3Enable;
				extracter.AACEnable = aacEnable;
				extracter.AVCEnable = false;
				foreach ( Library_Parser.Playlist playlist in libraryParser.Playlists )
				{
					if ( System.Text.RegularExpressions.Regex.IsMatch( listName, "Podcasts? \\(Audio\\)" ) )
					{
						listName = listName.Replace( " (Audio)", "" );
					}
					else if ( System.Text.RegularExpressions.Regex.IsMatch( listName, "Podcasts? \\(Video\\)" ) )
					{
						listName = listName.Replace( " (Video)", "" );
						extracter.MP3Enable = false;
						extracter.AACEnable = false;
						if ( xPortFolder_V != null )
							extracter.AVCEnable = true;
					}
					if ( listName != playlist.Name )
						continue;

					MainForm.PlaylistCopy copy = new MainForm.PlaylistCopy();
					copy.tally = state;
					copy.deleteFolder = deleteFolder;
					copy.deleteFile = deleteFile;
					titleBox.ForeColor = System.Drawing.Color.FromKnownColor( System.Drawing.KnownColor.WindowText );
					titleBox.Text = playlistView.CheckedItems[0].Text;
					System.Windows.Forms.Application.DoEvents();
					copy.inFileNames = new System.Collections.Generic.List<string>( extracter.InFileNames( playlist ) );
					switch ( extracter.PlayListType )
					{
						case "Album":
							copy.outFileNames = extracter.OutFileNames_Album( playlist );
							break;
						case "Shuffle":
							copy.outFileNames = extracter.OutFileNames_Shuffle( playlist );
							break;
						default:
							copy.outFileNames = extracter.OutFileNames_Podcast( playlist );
							break;
					}
					// `removeDots` changes only the file-name part, so the folder list is the same
					// with or without it.
					copy.outFldrNames = extracter.OutFldrNames( copy.outFileNames, false );
					if ( dropDots )
						copy.outFileNames = copy.outFileNames.ConvertAll<string>( removeDots );

					if ( extracter.MP3Enable || extracter.AACEnable )
					{
						MainForm.FolderMaker maker = new MainForm.FolderMaker();
						maker.outFileNames = copy.outFileNames;
						maker.tally = state;
						maker.playlistFolder = extracter.AudioDirectory + convert.ToWindows( playlist.Name );
						drive = new System.IO.DriveInfo( xPortFolder_A );
						// The pattern also matches any format name that contains `FAT`, such as
						// `exFAT`.
						if ( System.Text.RegularExpressions.Regex.IsMatch( drive.DriveFormat, "FAT32|FAT" ) )
						{
							if ( System.IO.Directory.Exists( maker.playlistFolder ) )
							{
								MainForm.FolderDates dates = new MainForm.FolderDates();
								dates.folderMaker = maker;
								dates.matchState = matchState;
								dates.tally = state;
								System.Collections.Generic.List<string> existFolders = new System.Collections.Generic.List<string>( System.IO.Directory.GetDirectories( maker.playlistFolder ) );
								dates.fldrDict = new System.Collections.Generic.Dictionary<string, System.DateTime>();
								existFolders.ForEach( dates.AddCreationTime );
								dates.fldrList = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, System.DateTime>>( dates.fldrDict );
								// The existing subfolders are put in creation-time order, oldest
								// first, for comparison with the planned folder order.
								dates.fldrList.Sort(
										( System.Collections.Generic.KeyValuePair<string, System.DateTime> kvp1, System.Collections.Generic.KeyValuePair<string, System.DateTime> kvp2 ) =>
											kvp1.Value.CompareTo( kvp2.Value )
									);
								matchState.match = true;
								// This loop and the next together require that the planned folders
								// and the existing ones are the same list in the same order. For
								// example, planned [A, B] with existing A (older) and B gives a
								// match. Existing B (older) and A, or only A, does not.
								for ( int k = 0; k < copy.outFldrNames.Count; k++ )
								{
									if ( k == dates.fldrList.Count || copy.outFldrNames[k] != dates.fldrList[k].Key )
									{
										matchState.match = false;
										break;
									}
								}
								for ( int k = 0; k < existFolders.Count; k++ )
								{
									if ( k == copy.outFldrNames.Count || copy.outFldrNames[k] != dates.fldrList[k].Key )
									{
										matchState.match = false;
										break;
									}
								}
								if ( matchState.match == false )
								{
									// On a mismatch every existing subfolder is removed, so the
									// folders are made again in the planned order.
									existFolders.ForEach( deleteFolder );
									if ( errorExit )
										return;
									// Each call creates `playlistFolder`. Creating a folder that
									// already exists does nothing, so repeated calls leave one
									// folder.
									copy.outFldrNames.ForEach( maker.CreatePlaylistFolder );
								}
								else
								{
									// When the order matches, only missing folders are added. A
									// folder whose target file is older than its source is emptied
									// so its files are copied again.
									copy.outFldrNames.ForEach( dates.CreateMissingFolder );
									for ( int k = 0; k < copy.outFileNames.Count; k++ )
									{
										// This relies on `inFileNames` and `outFileNames` being
										// parallel lists, entry k to entry k.
										if ( System.IO.File.Exists( copy.outFileNames[k] ) &&
										     System.IO.File.GetLastWriteTime( copy.outFileNames[k] ) < System.IO.File.GetLastWriteTime( copy.inFileNames[k] ) )
										{
											new System.Collections.Generic.List<string>( System.IO.Directory.GetFiles( System.IO.Path.GetDirectoryName( copy.outFileNames[k] ) ) ).ForEach( deleteFile );
											if ( errorExit )
												return;
										}
									}
								}
							}
							else
							{
								// On a FAT drive with no playlist folder yet, only the folder is
								// made here. The copy pass adds the subfolders.
								try {
									System.IO.Directory.CreateDirectory( maker.playlistFolder );
								}
								catch ( Exception exc ) {
									System.Windows.Forms.MessageBox.Show( exc.Message, Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand );
									return;
								}
							}
						}
						else
						{
							// On other file systems there is no order check. Unplanned content is
							// deleted and existing planned files are kept as they are.
							if ( System.IO.Directory.Exists( maker.playlistFolder ) == false )
							{
								try {
									System.IO.Directory.CreateDirectory( maker.playlistFolder );
								}
								catch ( Exception exc ) {
									System.Windows.Forms.MessageBox.Show( exc.Message, Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand );
									return;
								}
							}
							System.Collections.Generic.List<string> subFolders = new System.Collections.Generic.List<string>( System.IO.Directory.GetDirectories( maker.playlistFolder ) );
							// On non-FAT drives, album playlists first lose the folders that are not
							// planned, then the folder list is read again for the stale files.
							if ( extracter.PlayListType == "Album" )
								subFolders.ForEach( copy.RemoveUnplannedFolder );
							subFolders = new System.Collections.Generic.List<string>( System.IO.Directory.GetDirectories( maker.playlistFolder ) );
							subFolders.ForEach( copy.RemoveUnplannedFiles );
							if ( errorExit )
								return;
						}
					}

					if ( extracter.AVCEnable )
					{
						drive = new System.IO.DriveInfo( xPortFolder_V );
						if ( System.Text.RegularExpressions.Regex.IsMatch( drive.DriveFormat, "FAT32|FAT" ) )
						{
							MainForm.VideoFolders video = new MainForm.VideoFolders();
							video.xstFolders = new System.Collections.Generic.List<string>( System.IO.Directory.GetDirectories( xPortFolder_V ) );
							video.xfdcnt = 0;
							// `xfdcnt` ends as the number of planned video folders that already
							// exist.
							copy.outFldrNames.ForEach( video.CountPresent );
							// If any needed video folder is missing, the existing video folders
							// are all removed. If all are present, only stale files are
							// removed.
							if ( video.xfdcnt != copy.outFldrNames.Count )
							{
								video.xstFolders.ForEach( deleteFolder );
								if ( errorExit )
									return;
							}
							else
							{
								// Each planned folder loses the files not in the plan, then any
								// folder holding an output older than its source is emptied.
								copy.outFldrNames.ForEach( copy.RemoveUnplannedFiles );
								for ( int k = 0; k < copy.outFileNames.Count; k++ )
								{
									if ( System.IO.File.Exists( copy.outFileNames[k] ) &&
									     System.IO.File.GetLastWriteTime( copy.outFileNames[k] ) < System.IO.File.GetLastWriteTime( copy.inFileNames[k] ) )
									{
										new System.Collections.Generic.List<string>( System.IO.Directory.GetFiles( System.IO.Path.GetDirectoryName( copy.outFileNames[k] ) ) ).ForEach( deleteFile );
										if ( errorExit )
											return;
									}
								}
							}
						}
						else
						{
							// On a non-FAT video drive, every existing video subfolder loses its
							// unplanned files, and nothing else is removed.
							new System.Collections.Generic.List<string>( System.IO.Directory.GetDirectories( xPortFolder_V ) ).ForEach( copy.RemoveUnplannedFiles );
							if ( errorExit )
								return;
						}
					}

					string lastFolder = null;
					string outFolder = null;
					// The bar counts files, so it reaches its maximum when every input of this
					// playlist has been handled.
					progressBar1.Maximum = copy.inFileNames.Count;
					progressBar1.Value = 0;
					for ( int f = 0; f < copy.inFileNames.Count; f++ )
					{
						outFolder = System.IO.Path.GetDirectoryName( copy.outFileNames[f] );
						// The existence check is skipped while consecutive files share a folder.
						// For example, three tracks in one album folder lead to at most one
						// `CreateDirectory` call.
						if ( lastFolder != outFolder && System.IO.Directory.Exists( outFolder ) == false )
						{
							try {
								System.IO.Directory.CreateDirectory( outFolder );
							}
							catch ( Exception exc ) {
								System.Windows.Forms.MessageBox.Show( exc.Message, Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand );
								return;
							}
						}
						// Files already on the target are not copied again. Outdated ones were
						// deleted above, so they are missing here and get copied.
						if ( System.IO.File.Exists( copy.outFileNames[f] ) == false )
						{
							if ( System.IO.File.Exists( copy.inFileNames[f] ) )
							{
								try {
									System.IO.File.Copy( copy.inFileNames[f], copy.outFileNames[f] );
								}
								catch ( Exception exc ) {
									System.Windows.Forms.MessageBox.Show( exc.Message, Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand );
									return;
								}
							}
							else
							{
								// A missing source shows a message and marks the run as failed,
								// but the loop carries on with the other files. The outer loop
								// stops after this playlist.
								System.Windows.Forms.MessageBox.Show( System.IO.Path.GetFileName( copy.inFileNames[f] ) + " が有りません。", Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation );
								error = true;
							}
						}
						lastFolder = outFolder;
						progressBar1.Value += 1;
						// `DoEvents` lets a click that sets `stop` be handled while the copy is
						// running.
						System.Windows.Forms.Application.DoEvents();
						if ( stop )
						{
							System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
							break;
						}
					}
					// A stop unchecks every row and resets the progress display and the busy state
					// before leaving.
					if ( stop )
					{
						System.Windows.Forms.MessageBox.Show( "ファイルのコピーを中止しました。", Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation );
						for ( int k = 0; k < playlistView.Items.Count; k++ )
							playlistView.Items[k].Checked = false;
						progressBar1.Value = 0;
						titleBox.Text = "";
						stop = false;
						busy = false;
						return;
					}
					// The row whose text equals the title, which is the row just copied, is
					// unchecked.
					foreach ( int index in playlistView.CheckedIndices )
					{
						if ( playlistView.Items[index].Text == titleBox.Text )
						{
							playlistView.Items[index].Checked = false;
							break;
						}
					}
					progressBar1.Value = 0;
					break;
				}
				// A row that names no library playlist is unchecked too, so that the next one comes
				// to the front.
				row.Checked = false;
				if ( error )
				{
					System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
					break;
				}
			}
			// The completion message appears only when no source was missing.
			if ( error == false )
				System.Windows.Forms.MessageBox.Show( "ファイルのコピーが終わりました。", Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk );
			titleBox.Text = "";
			System.Windows.Forms.Application.DoEvents();
			error = false;
		}



		/// <summary>
		/// The shell opens the PDF named after the product in the start-up folder. Any failure,
		/// such as a missing file or no viewer, gives the same message.
		/// </summary>
		private void MainForm_HelpButtonClicked( object sender, System.ComponentModel.CancelEventArgs e )
		{
			try {
				System.Diagnostics.Process.Start( System.Windows.Forms.Application.StartupPath + "\\" + System.Windows.Forms.Application.ProductName + ".pdf" );
			}
			catch {
				System.Windows.Forms.MessageBox.Show( "Acrobatファイルが開けません。", Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand );
			}
		}



		private void folderView2_SelectedIndexChanged( object sender, System.EventArgs e )
		{
		}



		/// <summary>
		/// Measures the audio files in a folder and adds one summary row for it to `folderView1`.
		/// </summary>
		private sealed class FolderTally
		{
			public bool mp3Enable;
			public bool aacEnable;
			public int totalCount;
			public int freeCount;
			public long totalSize;
			public MainForm owner;

			/// <summary>
			/// The counts are reset on each call, so each folder gets its own totals. `freeCount`
			/// is not reset and builds up across calls.
			/// </summary>
			public void AddFolder( string xfd )
			{
				totalCount = 0;
				totalSize = 0;
				System.Collections.Generic.List<string> files = new System.Collections.Generic.List<string>( System.IO.Directory.GetFiles( xfd ) ) ;
				files.ForEach(
						( string xfl ) =>
						{
							// The extension check ignores case, so `.MP3` and `.M4A` count too.
							if ( (mp3Enable && System.IO.Path.GetExtension( xfl ).ToLower() == ".mp3") ||
							     (aacEnable && System.IO.Path.GetExtension( xfl ).ToLower() == ".m4a") )
							{
								System.IO.FileInfo fli = new System.IO.FileInfo( xfl );
								totalCount++;
								totalSize += fli.Length;
							}
						}
					);
				// Only the folder and its direct subfolders are scanned. Files two or more levels
				// down are not counted.
				System.Collections.Generic.List<string> xfds = new System.Collections.Generic.List<string>( System.IO.Directory.GetDirectories( xfd ) ) ;
				xfds.ForEach(
						( string xsfd ) =>
						{
							files = new System.Collections.Generic.List<string>( System.IO.Directory.GetFiles( xsfd ) );
							files.ForEach(
									( string xfl ) =>
									{
										if ( (mp3Enable && System.IO.Path.GetExtension( xfl ).ToLower() == ".mp3") ||
										     (aacEnable && System.IO.Path.GetExtension( xfl ).ToLower() == ".m4a") )
										{
											System.IO.FileInfo fli = new System.IO.FileInfo( xfl );
											totalCount++;
											totalSize += fli.Length;
										}
									}
								);
						}
					);
				if ( totalCount > 0 )
				{
					// `freeCount` goes down by the number of files only when `comboBox2` shows
					// that exact text.
					if ( owner.comboBox2.Text == "CARWINGS Navigation" )
						freeCount -= totalCount;
					// The row holds the folder name, the file count and the size in MB to one
					// decimal. For example, 5,242,880 bytes gives "5.0 MB".
					string[] fsi = { System.IO.Path.GetFileName( xfd ), totalCount.ToString() + " 曲", string.Format( "{0:F1}", (float)(totalSize / 1048576.0) ) + " MB" };
					owner.folderView1.Items.Add( new System.Windows.Forms.ListViewItem( fsi ) );
				}
			}
		}



		/// <summary>
		/// The running totals shared by one copy run, plus the form they report to.
		/// </summary>
		private sealed class Mp3Tally
		{
			public long totalSize;
			public int mp3Count;
			public MainForm owner;

			public void CountFolder( string xfd )
			{
				// Counts `.mp3` files in every folder below `xfd` as well, ignoring case. It adds
				// to `mp3Count` without resetting it.
				System.Collections.Generic.List<string> files = new System.Collections.Generic.List<string>( System.IO.Directory.GetFiles( xfd, "*", System.IO.SearchOption.AllDirectories ) ) ;
				files.ForEach(
						( string xfl ) =>
						{
							if ( System.IO.Path.GetExtension( xfl ).ToLower() == ".mp3" )
								mp3Count++;
						}
					);
			}
		}



		/// <summary>
		/// The per-playlist first-pass checks: source files must exist, and the target size is
		/// reduced by what is already on disk.
		/// </summary>
		private sealed class FileCheck
		{
			public MainForm.Mp3Tally tally;
			public bool filelost;
			public System.Collections.Generic.List<string> outFileNames;

			/// <summary>
			/// This is used as a `Find` predicate. Returning `filelost` ends the search at the
			/// first missing file, and `filelost` stays `true` for the caller to read.
			/// </summary>
			public bool CheckExists( string ifn )
			{
				if ( System.IO.File.Exists( ifn ) == false )
				{
					tally.owner.titleBox.ForeColor = System.Drawing.Color.FromKnownColor( System.Drawing.KnownColor.WindowText );
					System.Windows.Forms.MessageBox.Show( "コピー対象のファイル「" + System.IO.Path.GetFileName( ifn ) + "」が有りません。", tally.owner.Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation );
					filelost = true;
				}
				return filelost;
			}

			/// <summary>
			/// Subtracts the size of each file in `xfd` that is a planned output, since it will not
			/// need copying again.
			/// </summary>
			public void SubtractCopied( string xfd )
			{
				System.Collections.Generic.List<string> files = new System.Collections.Generic.List<string>( System.IO.Directory.GetFiles( xfd ) ) ;
				files.ForEach(
						( string xfl ) =>
						{
							bool filexst = false;
							outFileNames.Find(
									( string ofn ) =>
									{
										// The comparison is an exact, case-sensitive string match,
										// so a file is found only when its path is written the
										// same way as the planned name.
										if ( xfl == ofn )
										{
											System.IO.FileInfo fli = new System.IO.FileInfo( ofn );
											tally.totalSize -= fli.Length;
											tally.mp3Count--;
											filexst = true;
										}
										// Returning `true` stops `Find` after the first equal
										// name, so each file is subtracted at most once.
										return filexst;
									}
								);
						}
					);
			}

			/// <summary>
			/// Subtracts the size of each file in `xfd` that is not a planned output.
			/// </summary>
			public void SubtractStale( string xfd )
			{
				System.Collections.Generic.List<string> files = new System.Collections.Generic.List<string>( System.IO.Directory.GetFiles( xfd ) ) ;
				files.ForEach(
						( string xfl ) =>
						{
							bool filexst = false;
							outFileNames.Find(
									( string ofn ) =>
									{
										if ( xfl == ofn )
											filexst = true;
										return filexst;
									}
								);
							if ( filexst == false )
							{
								System.IO.FileInfo fli = new System.IO.FileInfo( xfl );
								tally.totalSize -= fli.Length;
								tally.mp3Count--;
							}
						}
					);
			}
		}



		/// <summary>
		/// A reference-type flag, so `FolderDates` and `Copy_for_CDR` read and write the same
		/// value.
		/// </summary>
		private sealed class MatchState
		{
			public bool match;
		}

		

		/// <summary>
		/// Creates the playlist folder on a FAT target after its old subfolders have been deleted.
		/// </summary>
		private sealed class FolderMaker
		{
			public MainForm.Mp3Tally tally;
			public System.Collections.Generic.List<string> outFileNames;
			public string playlistFolder;

			public void CreatePlaylistFolder( string ofd )
			{
				try {
					System.IO.Directory.CreateDirectory( playlistFolder );
				}
				catch ( Exception exc ) {
					// A failure shows the message but does not set `errorExit`, so the copy pass
					// still goes on. It tries to create the folders again there.
					System.Windows.Forms.MessageBox.Show( exc.Message, tally.owner.Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand );
				}
			}
		}



		/// <summary>
		/// The folders already in a playlist folder with their creation times, for the FAT order check.
		/// </summary>
		private sealed class FolderDates
		{
			public MainForm.FolderMaker folderMaker;
			public MainForm.MatchState matchState;
			public MainForm.Mp3Tally tally;
			public System.Collections.Generic.Dictionary<string, System.DateTime> fldrDict;
			public System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, System.DateTime>> fldrList;

			/// <summary>
			/// Keys are the paths as `GetDirectories` returns them, so the ordered list holds the
			/// same strings the order check compares.
			/// </summary>
			public void AddCreationTime( string xfd )
			{
				fldrDict.Add( xfd, System.IO.Directory.GetCreationTime( xfd ) );
			}

			/// <summary>
			/// Creates a planned folder that fldrDict does not hold yet.
			/// </summary>
			public void CreateMissingFolder( string ofd )
			{
				// The lookup is an exact string match against the listed folder paths.
				if ( fldrDict.ContainsKey( ofd ) == false )
					System.IO.Directory.CreateDirectory( ofd );
			}
		}



		/// <summary>
		/// The playlist being copied. Its passes remove, through Copy_for_CDR's deleteFolder and
		/// deleteFile, what is on the target but not planned.
		/// </summary>
		private sealed class PlaylistCopy
		{
			public MainForm.Mp3Tally tally;
			public System.Collections.Generic.List<string> inFileNames;
			public System.Collections.Generic.List<string> outFileNames;
			public System.Collections.Generic.List<string> outFldrNames;
			public System.Action<string> deleteFolder;
			public System.Action<string> deleteFile;

			/// <summary>
			/// The planned names are built with a backslash and the listed ones may not be, so both
			/// are compared in their full form.
			/// </summary>
			public static bool IsPlanned( System.Collections.Generic.List<string> planned, string path )
			{
				string full = System.IO.Path.GetFullPath( path );
				// After `GetFullPath`, the paths are compared with a case-sensitive `==`.
				return planned.Exists( ( string pln ) => System.IO.Path.GetFullPath( pln ) == full );
			}

			public void RemoveUnplannedFolder( string xfd )
			{
				// Folders in the playlist folder that are not planned are removed with everything
				// inside them.
				if ( IsPlanned( outFldrNames, xfd ) == false )
					deleteFolder( xfd );
			}

			public void RemoveUnplannedFiles( string xfd )
			{
				// A planned output is kept even if it is out of date. Outdated files are handled
				// by the date checks in `Copy_for_CDR`.
				foreach ( string xfl in System.IO.Directory.GetFiles( xfd ) )
				{
					if ( IsPlanned( outFileNames, xfl ) == false )
						deleteFile( xfl );
				}
			}
		}



		/// <summary>
		/// The folders in the video folder, and how many of the planned ones are among them.
		/// </summary>
		private sealed class VideoFolders
		{
			/// <summary>
			/// Filled from `GetDirectories` on the video folder before `CountPresent` runs.
			/// </summary>
			public System.Collections.Generic.List<string> xstFolders;
			public int xfdcnt;

			public void CountPresent( string ofd )
			{
				// The existing folders are passed as the list to search, so this asks whether the
				// planned folder `ofd` already exists.
				if ( MainForm.PlaylistCopy.IsPlanned( xstFolders, ofd ) )
					xfdcnt++;
			}
		}
#pragma warning restore 1591
	}
}
