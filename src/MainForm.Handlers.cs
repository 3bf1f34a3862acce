/*
 * Event handlers and helpers of the main form that pick a destination, list its folders, copy to
 * it and delete folders from it. A destination is chosen by name from a combo box: the "CARWINGS
 * Navigation" card, found by its volume label; the "PlayStation Portable", found by its folder
 * layout; or one of three user-named options, each with its own audio folder, video folder and
 * format check boxes. cwgDrive and pspDrive are cached across calls and checked again on each use.
 * xPortFolder_A and xPortFolder_V are set by whichever handler ran last and are read by the copy
 * routines. A busy flag stops a second copy from starting while one is running. The purge handler
 * deletes the checked folders, then calls redrawListview2 to rebuild the listing it works from.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace From_iTunes
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Rebuilds the two folder lists for the destination named in comboBox2. It resolves the
        /// destination's audio folder into xPortFolder_A and decides which formats apply. It then
        /// passes each subfolder to a FolderTally and adds one row with the drive's free space. Any
        /// early return leaves both lists empty and label2 hidden.
        /// </summary>
        private void redrawListview2() {
            // The tally carries its counters and format flags to AddFolder, which runs once for
            // each subfolder further down. owner gives it a way back to this form.
            FolderTally state = new FolderTally();
            state.owner = this;
            state.mp3Enable = false;
            state.aacEnable = false;
            bool videoExcluded = false;
            state.totalCount = 0;
            // freeCount starts at 512. The CARWINGS free-space row prints it as its track count
            // after AddFolder has run on every subfolder.
            state.freeCount = 512;
            state.totalSize = 0L;

            // Both lists are cleared and the notice label hidden first. Every return below
            // therefore leaves an empty display, not a stale one.
            folderView1.Items.Clear();
            folderView2.Items.Clear();
            label2.Visible = false;

            DriveInfo[] allDrives = DriveInfo.GetDrives();
            string d_label;

            // The CARWINGS destination is handled only when checkBox1 is ticked. Otherwise the
            // name falls through to the user-option comparisons below.
            if (comboBox2.Text == "CARWINGS Navigation" && checkBox1.Checked) {
                // A cached drive root that no longer exists (card removed) is dropped, so the
                // volume scan runs again.
                if (cwgDrive != null && !Directory.Exists(cwgDrive)) cwgDrive = null;

                if (cwgDrive == null) {
                    foreach (DriveInfo d in allDrives) {
                        // Reading VolumeLabel throws for drives that are not ready, such as empty
                        // card readers. Such a drive gets a null label and simply fails the
                        // comparison.
                        try {
                            d_label = d.VolumeLabel;
                        }
                        catch {
                            d_label = null;
                        }
                        if (d_label == "CARWINGS") {
                            cwgDrive = d.Name;
                            break;
                        }
                    }
                }

                if (cwgDrive == null) {
                    MessageBox.Show("CARWINGS Navigation用 CompactFlash が接続されていません。", Title,
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // "E:\" becomes "E:". The purge handler later appends "\" and a folder name,
                // giving "E:\Rock" and not a doubled separator.
                xPortFolder_A = cwgDrive.Replace("\\", "");
                state.mp3Enable = true;
            }
            else if (comboBox2.Text == "PlayStation Portable" && checkBox2.Checked) {
                if (pspDrive != null && !Directory.Exists(pspDrive)) pspDrive = null;

                if (pspDrive == null) {
                    foreach (DriveInfo d in allDrives) {
                        try {
                            d_label = d.Name;
                        }
                        catch {
                            d_label = null;
                        }
                        // A drive qualifies only if all four folders exist at its root. The loop
                        // has no break, so when several drives qualify, the last one listed wins.
                        if (Directory.Exists(d_label + "PSP") &&
                            Directory.Exists(d_label + "MP_ROOT") &&
                            Directory.Exists(d_label + "MUSIC") &&
                            Directory.Exists(d_label + "VIDEO")) pspDrive = d.Name;
                    }
                }
                if (pspDrive == null) {
                    MessageBox.Show("PlayStation Portable が接続されていません。", Title,
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // For a device at "F:\", music is read from "F:\MUSIC". Both formats are enabled
                // here with no check boxes consulted, and the video notice is always shown.
                xPortFolder_A = pspDrive + "MUSIC";
                state.mp3Enable = true;
                state.aacEnable = true;
                videoExcluded = true;
            }
            else if (comboBox2.Text == textBox1.Text.Trim()) {
                // The pattern matches any text containing a capital letter followed by a colon,
                // such as "D:\Music". The option's audio folder is then treated as a drive path.
                if (Regex.IsMatch(textBox2.Text, @"[A-Z]:\.*")) {
                    xPortFolder_A = textBox2.Text;
                    foreach (DriveInfo d in allDrives) {
                        try {
                            d_label = d.VolumeLabel;
                        }
                        catch {
                            // Here an unreadable label becomes "" rather than null, because the
                            // comparison below calls Trim on it.
                            d_label = "";
                        }
                        if (d_label.Trim() == textBox1.Text.Trim()) {
                            // If a volume's label equals the option name, the stored drive letter
                            // is swapped for that volume's current root. Example: "D:\Music\Car"
                            // with the volume now at "G:\" becomes "G:\Music\Car", so a device
                            // that comes back under another letter still resolves.
                            xPortFolder_A = d.Name + xPortFolder_A.Substring(3);
                            break;
                        }
                    }
                }
                // A format counts only when the audio folder looks like a drive path and its check
                // box is ticked. If no path is set, both flags stay false and the method returns
                // before listing anything.
                state.mp3Enable = Regex.IsMatch(textBox2.Text, @"[A-Z]:\.*") && checkBox3.Checked;
                state.aacEnable = Regex.IsMatch(textBox2.Text, @"[A-Z]:\.*") && checkBox4.Checked;
                // For the user options, the video notice is shown whenever a video folder path is
                // set.
                videoExcluded = Regex.IsMatch(textBox3.Text, @"[A-Z]:\.*");
            }
            else if (comboBox2.Text == textBox4.Text.Trim()) {
                if (Regex.IsMatch(textBox5.Text, @"[A-Z]:\.*")) {
                    xPortFolder_A = textBox5.Text;
                    foreach (DriveInfo d in allDrives) {
                        try {
                            d_label = d.VolumeLabel;
                        }
                        catch {
                            d_label = "";
                        }
                        if (d_label.Trim() == textBox4.Text.Trim()) {
                            xPortFolder_A = d.Name + xPortFolder_A.Substring(3);
                            break;
                        }
                    }
                }
                state.mp3Enable = Regex.IsMatch(textBox5.Text, @"[A-Z]:\.*") && checkBox7.Checked;
                state.aacEnable = Regex.IsMatch(textBox5.Text, @"[A-Z]:\.*") && checkBox8.Checked;
                videoExcluded = Regex.IsMatch(textBox6.Text, @"[A-Z]:\.*");
            }
            else if (comboBox2.Text == textBox7.Text.Trim()) {
                if (Regex.IsMatch(textBox8.Text, @"[A-Z]:\.*")) {
                    xPortFolder_A = textBox8.Text;
                    foreach (DriveInfo d in allDrives) {
                        try {
                            d_label = d.VolumeLabel;
                        }
                        catch {
                            d_label = "";
                        }
                        if (d_label.Trim() == textBox7.Text.Trim()) {
                            xPortFolder_A = d.Name + xPortFolder_A.Substring(3);
                            break;
                        }
                    }
                }
                state.mp3Enable = Regex.IsMatch(textBox8.Text, @"[A-Z]:\.*") && checkBox11.Checked;
                state.aacEnable = Regex.IsMatch(textBox8.Text, @"[A-Z]:\.*") && checkBox12.Checked;
                videoExcluded = Regex.IsMatch(textBox9.Text, @"[A-Z]:\.*");
            }

            // The existence check runs only when some format is enabled. That is the only case in
            // which xPortFolder_A was assigned above.
            if (state.mp3Enable || state.aacEnable) {
                if (!Directory.Exists(xPortFolder_A)) {
                    MessageBox.Show("音楽のコピー先フォルダが有りません。", Title,
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            if (videoExcluded) label2.Text = "※ビデオファイルは対象外です。";
            else label2.Text = "";

            if (state.mp3Enable && xPortFolder_A == null) return;
            if (state.aacEnable && xPortFolder_A == null) return;
            // No enabled format means nothing to list. The method returns with label2 still
            // hidden.
            if (!state.mp3Enable && !state.aacEnable) return;

            // Each subfolder path is handed to the tally in the order Directory.GetDirectories
            // returns them.
            List<string> dirElements = new List<string>(Directory.GetDirectories(xPortFolder_A));
            dirElements.ForEach(state.AddFolder);

            // DriveInfo accepts a path that starts with a drive letter and uses only its root. The
            // free space is that of the whole volume holding the folder.
            DriveInfo drive = new DriveInfo(xPortFolder_A);
            long freeSpace = drive.AvailableFreeSpace;

            if (comboBox2.Text == "CARWINGS Navigation") {
                // Below 1 GiB the figure is shown in MB, otherwise in GB, both with one decimal.
                // Example: 734003200 bytes gives "700.0 MB", and 1610612736 bytes gives "1.5 GB".
                // Only the CARWINGS row fills the middle count column.
                if (freeSpace < 1024f * 1024f * 1024f) {
                    string[] row = { "    空き領域", state.freeCount.ToString() + " 曲",
                                     string.Format("{0:F1}", freeSpace / (1024f * 1024f)) + " MB" };
                    folderView2.Items.Add(new ListViewItem(row));
                }
                else {
                    string[] row = { "    空き領域", state.freeCount.ToString() + " 曲",
                                     string.Format("{0:F1}", freeSpace / (1024f * 1024f * 1024f)) + " GB" };
                    folderView2.Items.Add(new ListViewItem(row));
                }
            }
            else if (freeSpace < 1024f * 1024f * 1024f) {
                string[] row = { "    空き領域", "",
                                 string.Format("{0:F1}", freeSpace / (1024f * 1024f)) + " MB" };
                folderView2.Items.Add(new ListViewItem(row));
            }
            else {
                string[] row = { "    空き領域", "",
                                 string.Format("{0:F1}", freeSpace / (1024f * 1024f * 1024f)) + " GB" };
                folderView2.Items.Add(new ListViewItem(row));
            }

            // Width -1 sizes a column to its content. The first column takes the remaining width
            // less a scroll bar, and folderView2 copies all three widths so its free-space row
            // lines up under folderView1.
            folderView1.Columns[2].Width = -1;
            folderView1.Columns[1].Width = -1;
            folderView1.Columns[0].Width = folderView1.Width - folderView1.Columns[1].Width - folderView1.Columns[2].Width - SystemInformation.VerticalScrollBarWidth;
            folderView2.Columns[2].Width = folderView1.Columns[2].Width;
            folderView2.Columns[1].Width = folderView1.Columns[1].Width;
            folderView2.Columns[0].Width = folderView1.Columns[0].Width;
            // label2 is shown only after a full rebuild, holding the notice text chosen above or
            // an empty string.
            label2.Visible = true;
        }

        /// <summary>
        /// Lets the user pick the library XML, starting in the iTunes folder under My Music. A
        /// confirmed choice goes only into libraryBox; libraryBox_TextChanged then copies it to
        /// iTunesLib.
        /// </summary>
        private void library_Select() {
            openFileDialog1.Title = "iTunes Music Library の選択";
            openFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic) + "\\iTunes";
            openFileDialog1.FileName = "iTunes Music Library.xml";
            openFileDialog1.Filter = "Music Library (*.xml)|*.xml";
            if (openFileDialog1.ShowDialog(this) == DialogResult.OK) {
libraryBox.Text = openFileDialog1.FileName;
// Putting the caret at the end keeps the file-name end of a long path in view in the box.
libraryBox.SelectionStart = libraryBox.Text.Length;
            }
        }

        private void numericUpDown1_ValueChanged(object sender, EventArgs e) {
            // A zero value is ignored, so podcastMax keeps its last positive value. The playlist
            // view is redrawn except while startup is set.
            if ((int)numericUpDown1.Value > 0) podcastMax = (int)numericUpDown1.Value;
            if (!startup) redrawListview1();
        }

        /// <summary>
        /// Check boxes 3/4, 7/8 and 11/12 each keep at least one of their pair ticked. Unticking
        /// one while the other is already off ticks the other again. That nested change re-enters
        /// the partner handler, whose condition is then false, so it stops there.
        /// </summary>
        private void checkBox3_CheckedChanged(object sender, EventArgs e) {
            if (!checkBox3.Checked && !checkBox4.Checked) checkBox4.Checked = true;
        }

        private void checkBox4_CheckedChanged(object sender, EventArgs e) {
            if (!checkBox3.Checked && !checkBox4.Checked) checkBox3.Checked = true;
        }

        /// <summary>
        /// Check boxes 5/6, 9/10 and 13/14 act as a pair where at most one is ticked. Ticking one
        /// unticks the other. The partner's handler then finds the condition false and does
        /// nothing.
        /// </summary>
        private void checkBox5_CheckedChanged(object sender, EventArgs e) {
            if (checkBox5.Checked && checkBox6.Checked) checkBox6.Checked = false;
        }

        private void checkBox6_CheckedChanged(object sender, EventArgs e) {
            if (checkBox5.Checked && checkBox6.Checked) checkBox5.Checked = false;
        }

        private void checkBox7_CheckedChanged(object sender, EventArgs e) {
            if (!checkBox7.Checked && !checkBox8.Checked) checkBox8.Checked = true;
        }

        private void checkBox8_CheckedChanged(object sender, EventArgs e) {
            if (!checkBox7.Checked && !checkBox8.Checked) checkBox7.Checked = true;
        }

        private void checkBox9_CheckedChanged(object sender, EventArgs e) {
            if (checkBox9.Checked && checkBox10.Checked) checkBox10.Checked = false;
        }

        private void checkBox10_CheckedChanged(object sender, EventArgs e) {
            if (checkBox9.Checked && checkBox10.Checked) checkBox9.Checked = false;
        }

        private void checkBox11_CheckedChanged(object sender, EventArgs e) {
            if (!checkBox11.Checked && !checkBox12.Checked) checkBox12.Checked = true;
        }

        private void checkBox12_CheckedChanged(object sender, EventArgs e) {
            if (!checkBox11.Checked && !checkBox12.Checked) checkBox11.Checked = true;
        }

        private void checkBox13_CheckedChanged(object sender, EventArgs e) {
            if (checkBox13.Checked && checkBox14.Checked) checkBox14.Checked = false;
        }

        private void checkBox14_CheckedChanged(object sender, EventArgs e) {
            if (checkBox13.Checked && checkBox14.Checked) checkBox13.Checked = false;
        }

        private void libraryBox_TextChanged(object sender, EventArgs e) {
            iTunesLib = libraryBox.Text;
        }

        /// <summary>
        /// The library is reloaded only when the chosen path differs from the one in use.
        /// Cancelling the dialog, or picking the same file, leaves the playlist view as it is.
        /// </summary>
        private void button1_Click(object sender, EventArgs e) {
            string previousLib = iTunesLib;
            library_Select();
            if (previousLib != iTunesLib) {
                // Pending window messages are processed first, so the form repaints after the
                // dialog closes before the parser and list rebuild run.
                Application.DoEvents();
                playlistView.Items.Clear();
                // A new parser replaces the old one, and drawListview1 rebuilds the playlist view
                // from it.
                libraryParser = new Library_Parser.LibraryParser(iTunesLib);
                drawListview1();
            }
        }

        private void button2_Click(object sender, EventArgs e) {
            folderBrowserDialog1.Description = "オプション１のオーディオ用のコピー先フォルダを選択してください。";
            folderBrowserDialog1.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
            // SendKeys.Send queues keystrokes for the active application, so the two TABs reach
            // the folder dialog once ShowDialog has made it active. The same line appears before
            // every folder dialog below.
            SendKeys.Send("{TAB}{TAB}");
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK) {
                textBox2.Text = folderBrowserDialog1.SelectedPath;
                textBox2.SelectionStart = textBox2.Text.Length;
            }
        }

        private void button3_Click(object sender, EventArgs e) {
            folderBrowserDialog1.Description = "オプション１のビデオ用のコピー先フォルダを選択してください。";
            string videoFolder = Path.GetDirectoryName(Environment.GetFolderPath(Environment.SpecialFolder.Personal)) + "\\Videos";
            if (!Directory.Exists(videoFolder)) {
                videoFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\My Videos";
            }
            folderBrowserDialog1.SelectedPath = videoFolder;
            SendKeys.Send("{TAB}{TAB}");
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK) {
                textBox3.Text = folderBrowserDialog1.SelectedPath;
                textBox3.SelectionStart = textBox3.Text.Length;
            }
        }

        private void button4_Click(object sender, EventArgs e) {
            folderBrowserDialog1.Description = "オプション２のオーディオ用のコピー先フォルダを選択してください。";
            folderBrowserDialog1.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
            SendKeys.Send("{TAB}{TAB}");
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK) {
                textBox5.Text = folderBrowserDialog1.SelectedPath;
                textBox5.SelectionStart = textBox5.Text.Length;
            }
        }

        private void button5_Click(object sender, EventArgs e) {
            folderBrowserDialog1.Description = "オプション２のビデオ用のコピー先フォルダを選択してください。";
            string videoFolder = Path.GetDirectoryName(Environment.GetFolderPath(Environment.SpecialFolder.Personal)) + "\\Videos";
            if (!Directory.Exists(videoFolder)) {
                videoFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\My Videos";
            }
            folderBrowserDialog1.SelectedPath = videoFolder;
            SendKeys.Send("{TAB}{TAB}");
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK) {
                textBox6.Text = folderBrowserDialog1.SelectedPath;
                textBox6.SelectionStart = textBox6.Text.Length;
            }
        }

        private void button6_Click(object sender, EventArgs e) {
            folderBrowserDialog1.Description = "オプション３のオーディオ用のコピー先フォルダを選択してください。";
            folderBrowserDialog1.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
            SendKeys.Send("{TAB}{TAB}");
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK) {
                textBox8.Text = folderBrowserDialog1.SelectedPath;
                textBox8.SelectionStart = textBox8.Text.Length;
            }
        }

        private void button7_Click(object sender, EventArgs e) {
            folderBrowserDialog1.Description = "オプション３のビデオ用のコピー先フォルダを選択してください。";
            string videoFolder = Path.GetDirectoryName(Environment.GetFolderPath(Environment.SpecialFolder.Personal)) + "\\Videos";
            if (!Directory.Exists(videoFolder)) {
                videoFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\My Videos";
            }
            folderBrowserDialog1.SelectedPath = videoFolder;
            SendKeys.Send("{TAB}{TAB}");
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK) {
                textBox9.Text = folderBrowserDialog1.SelectedPath;
                textBox9.SelectionStart = textBox9.Text.Length;
            }
        }

        /// <summary>
        /// Starts a copy to the destination named in comboBox1, a different combo box from the one
        /// the listing and purge handlers read. It resolves the device or folders, shows a warning
        /// and stops if something is missing, and otherwise runs one of three copy routines under
        /// the busy flag.
        /// </summary>
        private void copyButton_Click(object sender, EventArgs e) {
            DriveInfo[] allDrives = DriveInfo.GetDrives();
            string d_label;

            // The CARWINGS and PSP branches each finish with their own return. Only the user
            // options reach the shared folder checks at the end.
            if (comboBox1.Text == "CARWINGS Navigation" && checkBox1.Checked) {

				if (cwgDrive != null && !Directory.Exists(cwgDrive)) cwgDrive = null;

				if (cwgDrive == null) {

					foreach (DriveInfo d in allDrives) {
						try {
							d_label = d.VolumeLabel;
						}
						catch {
							d_label = null;
						}
						if (d_label == "CARWINGS") {
							cwgDrive = d.Name;
							break;
						}
					}
				}

                if (cwgDrive == null) {

                    MessageBox.Show("CARWINGS Navigation用 CompactFlash が接続されていません。", Title,
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

        	// The drive is resolved before the busy test. A click that arrives while busy is set
        	// still repeats the drive lookup, then returns without starting a second copy.
        	if (busy) return;
        	busy = true;
                    Copy_for_CARWINGS();
        	busy = false;
                    return;
            }
            else if (comboBox1.Text == "PlayStation Portable" && checkBox2.Checked) {
				if (pspDrive != null && !Directory.Exists(pspDrive)) pspDrive = null;

				if (pspDrive == null) {
					foreach(DriveInfo d in allDrives) {
						try {
							d_label = d.Name;
						}
						catch {
							d_label = null;
						}
						// Same four-folder test as in redrawListview2, with no break, so the last
						// qualifying drive wins.
						if (Directory.Exists(d_label + "PSP") &&
							Directory.Exists(d_label + "MP_ROOT") &&
							Directory.Exists(d_label + "MUSIC") &&
							Directory.Exists(d_label + "VIDEO")) pspDrive = d.Name;
					}
				}
				if (pspDrive == null) {

                   	MessageBox.Show("PlayStation Portable が接続されていません。", Title,
                                   	MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    	return ;
                }

        	if (busy) return;
        	busy = true;
                    	Copy_for_PSP();
        	busy = false;
                    	return;
            }
            else {

            // The drive list is read again here so the label lookups below see volumes as they are
            // now.
            allDrives = DriveInfo.GetDrives();

            // When the option's path does not look like a drive path, xPortFolder_A or
            // xPortFolder_V keeps whatever an earlier handler stored. The matching existence check
            // below is also skipped in that case.
            if (comboBox1.Text == textBox1.Text.Trim()) {

                if (Regex.IsMatch(textBox2.Text, @"[A-Z]:\.*")) {
                    xPortFolder_A = textBox2.Text;
                    foreach (DriveInfo d in allDrives) {
                        try {
                            d_label = d.VolumeLabel;
                        }
                        catch {
                            d_label = "";
                        }
                        if (d_label.Trim() == textBox1.Text.Trim()) {
                            xPortFolder_A = d.Name + xPortFolder_A.Substring(3);
                            break;
                        }
                    }
                }

                // The video folder is remapped by the same option-name label lookup as the audio
                // folder. Both folders must therefore sit on the same labelled volume for the swap
                // to apply.
                if (Regex.IsMatch(textBox3.Text, @"[A-Z]:\.*")) {
                    xPortFolder_V = textBox3.Text;
                    foreach (DriveInfo d in allDrives) {
                        try {
                            d_label = d.VolumeLabel;
                        }
                        catch {
                            d_label = "";
                        }
                        if (d_label.Trim() == textBox1.Text.Trim()) {
                            xPortFolder_V = d.Name + xPortFolder_V.Substring(3);
                            break;
                        }
                    }
                }
            }
            else if (comboBox1.Text == textBox4.Text.Trim()) {

                    if (Regex.IsMatch(textBox5.Text, @"[A-Z]:\.*")) {
                    xPortFolder_A = textBox5.Text;
                    foreach (DriveInfo d in allDrives) {
                        try {
                            d_label = d.VolumeLabel;
                        }
                        catch {
                            d_label = "";
                        }
                        if (d_label.Trim() == textBox4.Text.Trim()) {
                            xPortFolder_A = d.Name + xPortFolder_A.Substring(3);
                            break;
                        }
                    }
                }

                if (Regex.IsMatch(textBox6.Text, @"[A-Z]:\.*")) {
                    xPortFolder_V = textBox6.Text;
                    foreach (DriveInfo d in allDrives) {
                        try {
                            d_label = d.VolumeLabel;
                        }
                        catch {
                            d_label = "";
                        }
                        if (d_label.Trim() == textBox4.Text.Trim()) {
                            xPortFolder_V = d.Name + xPortFolder_V.Substring(3);
                            break;
                        }
                    }
                }
            }
            else if (comboBox1.Text == textBox7.Text.Trim()) {

                if (Regex.IsMatch(textBox8.Text, @"[A-Z]:\.*")) {
                    xPortFolder_A = textBox8.Text;
                    foreach (DriveInfo d in allDrives) {
                        try {
                            d_label = d.VolumeLabel;
                        }
                        catch {
                            d_label = "";
                        }
                        if (d_label.Trim() == textBox7.Text.Trim()) {
                            xPortFolder_A = d.Name + xPortFolder_A.Substring(3);
                            break;
                        }
                    }
                }

                if (Regex.IsMatch(textBox9.Text, @"[A-Z]:\.*")) {
                    xPortFolder_V = textBox9.Text;
                    foreach (DriveInfo d in allDrives) {
                        try {
                            d_label = d.VolumeLabel;
                        }
                        catch {
                            d_label = "";
                        }
                        if (d_label.Trim() == textBox7.Text.Trim()) {
                            xPortFolder_V = d.Name + xPortFolder_V.Substring(3);
                            break;
                        }
                    }
                }
            }

            // The audio folder must exist only when the selected option has an audio path set. If
            // comboBox1 matches no option, neither check runs and the copy still starts.
            if ((comboBox1.Text == textBox1.Text.Trim() && Regex.IsMatch(textBox2.Text, @"[A-Z]:\.*")) ||
                (comboBox1.Text == textBox4.Text.Trim() && Regex.IsMatch(textBox5.Text, @"[A-Z]:\.*")) ||
                (comboBox1.Text == textBox7.Text.Trim() && Regex.IsMatch(textBox8.Text, @"[A-Z]:\.*"))) {
                if (!Directory.Exists(xPortFolder_A)) {
                    MessageBox.Show("音楽のコピー先フォルダが有りません。", Title,
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            if ((comboBox1.Text == textBox1.Text.Trim() && Regex.IsMatch(textBox3.Text, @"[A-Z]:\.*")) ||
                (comboBox1.Text == textBox4.Text.Trim() && Regex.IsMatch(textBox6.Text, @"[A-Z]:\.*")) ||
                (comboBox1.Text == textBox7.Text.Trim() && Regex.IsMatch(textBox9.Text, @"[A-Z]:\.*"))) {
                if (!Directory.Exists(xPortFolder_V)) {
                    MessageBox.Show("ビデオのコピー先フォルダが有りません。", Title,
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
        	// busy is set just for the duration of the copy call. Any click that reaches this
        	// handler during the copy returns here.
        	if (busy) return;
        	busy = true;
                    Copy_for_CDR();
        	busy = false;
            }
        }

        /// <summary>
        /// Deletes the folders the user has checked or selected in folderView1 from the destination
        /// named in comboBox2. The destination is resolved exactly as redrawListview2 does it.
        /// Afterwards the list is rebuilt, and a completion message appears if any folder was
        /// removed.
        /// </summary>
        private void PurgeButton_Click(object sender, EventArgs e) {
        // error stays true until at least one folder is actually removed. That decides whether the
        // completion message appears. errorExit is cleared, as an earlier failed run leaves it set.
        error = true;
        errorExit = false;

        // This branch resolves only xPortFolder_A. For CARWINGS that is the bare "E:" form, which
        // the path join further down relies on.
        if (comboBox2.Text == "CARWINGS Navigation" && checkBox1.Checked) {
			if (cwgDrive != null && !Directory.Exists(cwgDrive)) cwgDrive = null;

			if (cwgDrive == null) {

				DriveInfo[] allDrives = DriveInfo.GetDrives();
				string d_label;
				foreach (DriveInfo d in allDrives) {
					try {
						d_label = d.VolumeLabel;
					}
					catch {
						d_label = null;
					}
					if (d_label == "CARWINGS") {
						cwgDrive = d.Name;
						break;
					}
				}
			}

            if (cwgDrive == null) {
                MessageBox.Show("CARWINGS Navigation用 CompactFlash が接続されていません。", Title,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
        	xPortFolder_A = cwgDrive.Replace("\\","");
        }
        else if (comboBox2.Text == "PlayStation Portable" && checkBox2.Checked) {
			if (pspDrive != null && !Directory.Exists(pspDrive)) pspDrive = null;

			if (pspDrive == null) {

				DriveInfo[] allDrives = DriveInfo.GetDrives();
				string d_label;
				foreach(DriveInfo d in allDrives) {
					try {
						d_label = d.Name;
					}
					catch {
						d_label = null;
					}
					if (Directory.Exists(d_label + "PSP") && 
						Directory.Exists(d_label + "MP_ROOT") && 
						Directory.Exists(d_label + "MUSIC") && 
						Directory.Exists(d_label + "VIDEO")) pspDrive = d.Name;
				}
			}
        	// The folder path is built before the null check, but a missing device returns before
        	// it is used.
        	xPortFolder_A = pspDrive + "MUSIC";
        	if (pspDrive == null) {

                		MessageBox.Show("PlayStation Portable が接続されていません。", Title,
                                	MessageBoxButtons.OK, MessageBoxIcon.Warning);
                		return;
            	}

        }
        else {

            DriveInfo[] allDrives = DriveInfo.GetDrives();
            string d_label;

            if (comboBox2.Text == textBox1.Text.Trim()) {
                if (Regex.IsMatch(textBox2.Text, @"[A-Z]:\.*")) {
                    xPortFolder_A = textBox2.Text;
                    foreach (DriveInfo d in allDrives) {
                        try {
                            d_label = d.VolumeLabel;
                        }
                        catch {
                            d_label = "";
                        }
                        if (d_label.Trim() == textBox1.Text.Trim()) {
                            xPortFolder_A = d.Name + xPortFolder_A.Substring(3);
                            break;
                        }
                    }
                }
            }
            else if (comboBox2.Text == textBox4.Text.Trim()) {
                if (Regex.IsMatch(textBox5.Text, @"[A-Z]:\.*")) {
                    xPortFolder_A = textBox5.Text;
                    foreach (DriveInfo d in allDrives) {
                        try {
                            d_label = d.VolumeLabel;
                        }
                        catch {
                            d_label = "";
                        }
                        if (d_label.Trim() == textBox4.Text.Trim()) {
                            xPortFolder_A = d.Name + xPortFolder_A.Substring(3);
                            break;
                        }
                    }
                }
            }
            else if (comboBox2.Text == textBox7.Text.Trim()) {
                if (Regex.IsMatch(textBox8.Text, @"[A-Z]:\.*")) {
                    xPortFolder_A = textBox8.Text;
                    foreach (DriveInfo d in allDrives) {
                        try {
                            d_label = d.VolumeLabel;
                        }
                        catch {
                            d_label = "";
                        }
                        if (d_label.Trim() == textBox7.Text.Trim()) {
                            xPortFolder_A = d.Name + xPortFolder_A.Substring(3);
                            break;
                        }
                    }
                }
            }

            // The folder must exist when the selected option has either format box ticked.
            if ((comboBox2.Text == textBox1.Text.Trim() && (checkBox3.Checked || checkBox4.Checked)) ||
                (comboBox2.Text == textBox4.Text.Trim() && (checkBox7.Checked || checkBox8.Checked)) ||
                (comboBox2.Text == textBox7.Text.Trim() && (checkBox11.Checked || checkBox12.Checked))) {
                if (!Directory.Exists(xPortFolder_A)) {
                    MessageBox.Show("音楽のコピー先フォルダが有りません。", Title,
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
        }

            // Rows that are merely highlighted are turned into checked rows, so the deletion loop
            // below treats both kinds of marking the same way.
            for (int j = 0; j < folderView1.Items.Count; j++) {
                if (folderView1.Items[j].Selected) {
                    folderView1.Items[j].Checked = true;
                    folderView1.Items[j].Selected = false;
                }
            }

            Cursor.Current = Cursors.WaitCursor;

            int i;
            for (i = 0; i < folderView1.Items.Count; i++) {
                if (folderView1.Items[i].Checked) {
                    // Example: "E:" plus "\" plus a row named "Rock" gives "E:\Rock". On a PSP it
                    // would be "F:\MUSIC\Rock".
                    string xportFolder = xPortFolder_A + "\\" + folderView1.Items[i].Text;
                    if (Directory.Exists(xportFolder)) {
                        List<string> dirElements = new List<string>(Directory.GetDirectories(xportFolder));
                        // The progress bar counts the subfolders of the current folder only and is
                        // reset for each checked row.
                        progressBar2.Maximum = dirElements.Count;
                        progressBar2.Value = 0;

                        // Subfolders are deleted one by one so the progress bar can advance.
                        // DoEvents after each delete lets the form repaint during a long purge.
                        dirElements.ForEach((xfd) =>
                        {
                            try {
                                Directory.Delete(xfd, true);
                            }
                            catch (Exception ex) {
                                MessageBox.Show(ex.Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                errorExit = true;
                                // return leaves only this lambda, so ForEach goes on with the
                                // remaining subfolders. errorExit is checked once the whole list
                                // is done.
                                return;
                            }
                            progressBar2.Value += 1;
                            Application.DoEvents();
                        });

                        // After a subfolder failed, the handler stops without deleting the parent,
                        // redrawing the list or showing the completion message.
                        if (errorExit) return;
                        try {
                            Directory.Delete(xportFolder, true);
                        }
                        catch (Exception ex) {
                            MessageBox.Show(ex.Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        // error is cleared only once a folder has been deleted completely. A
                        // checked row whose folder is already missing is just unchecked and does
                        // not count.
                        error = false;
                    }
                    folderView1.Items[i].Checked = false;
                }
            }

            // The rebuild clears folderView1 and lists what remains on the destination, so deleted
            // folders disappear from view.
            redrawListview2();

            progressBar2.Value = 0;
            if (!error) {
                MessageBox.Show("ファイルの削除が終わりました。", Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
}
