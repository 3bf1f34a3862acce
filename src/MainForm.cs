/*
 * Main window that fills its controls from saved user settings, saves them back on close, and
 * shows which iTunes playlists can be copied to a chosen destination. MainForm_Load restores the
 * controls. MainForm_Shown then checks the library file, parses it into libraryParser, builds the
 * destination lists and fills the playlist view; it clears the startup flag only at its end. After
 * that, changing destination or tab rebuilds the lists. drawListview1 and redrawListview1 share
 * libraryParser, podcastMax and unplayed, and size each playlist for the selected destination's
 * enabled audio and video types.
 */
using From_iTunes.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Library_Parser;
using From_iTunes.Extracter;

namespace From_iTunes
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Caption for message boxes, taken from the executable's file name without its extension.
        /// </summary>
        private string Title = Path.GetFileNameWithoutExtension(Application.ExecutablePath);
        private Encoding SJIS = System.Text.Encoding.GetEncoding("shift_jis");

        /// <summary>
        /// Per-title podcast limit handed to FileExtracter; MainForm_Shown replaces 999 only when
        /// numericUpDown1 is above zero, so a value of 0 keeps 999.
        /// </summary>
        private int podcastMax = 999;
        /// <summary>
        /// Destination index to restore; filled from settings in MainForm_Load, applied in
        /// MainForm_Shown only once comboBox1 has items.
        /// </summary>
        private int SelectIndex = 1;
        /// <summary>
        /// True until MainForm_Shown finishes; while it is true, the combo selection handlers skip
        /// redrawing, so the first fill happens exactly once, in MainForm_Shown.
        /// </summary>
        private bool startup = true;
        /// <summary>
        /// Passed to FileExtracter.UnPlayed on every draw; nothing in this file changes it.
        /// </summary>
        private bool unplayed = true;

        private string iTunesLib;
        private LibraryParser libraryParser;
        /// <summary>
        /// Set by config_Changed and cleared on every tab switch.
        /// </summary>
        private bool configChange = false;
        private string cwgDrive = null;
        private string pspDrive = null;
        private string xPortFolder_A = null;
        private string xPortFolder_V = null;
        private bool busy = false;
        private bool stop = false;
        private bool error = false;
        private bool errorExit = false;
        private bool lostRuby = false;

        public MainForm()
        {
            InitializeComponent();
            // RichTextBox alignment applies to the current selection, so this centres the text
            // typed into titleBox from the start.
            titleBox.SelectionAlignment = HorizontalAlignment.Center;
        }
        #region "Event"
        private void MainForm_Load(object sender, EventArgs e)
        {
            // Each control is restored from the matching user setting; MainForm_FormClosed writes
            // the same settings back in the same grouping.
            libraryBox.Text = From_iTunes.Properties.Settings.Default.iTunesLib;
            numericUpDown1.Value = From_iTunes.Properties.Settings.Default.podcast_max;
            checkBox1.Checked = From_iTunes.Properties.Settings.Default.mode_carwings;
            checkBox2.Checked = From_iTunes.Properties.Settings.Default.mode_psp;
            // An empty library path marks a first run, so the podcast limit becomes 5 instead of
            // the saved value.
            if (libraryBox.Text == "")
            {
                numericUpDown1.Value = 5;
            }
            textBox1.Text = From_iTunes.Properties.Settings.Default.option1_text;
            textBox2.Text = From_iTunes.Properties.Settings.Default.xPortFolder_A1;
            textBox3.Text = From_iTunes.Properties.Settings.Default.xPortFolder_V1;
            checkBox3.Checked = From_iTunes.Properties.Settings.Default.option1_mp3;
            checkBox4.Checked = From_iTunes.Properties.Settings.Default.option1_aac;
            checkBox5.Checked = From_iTunes.Properties.Settings.Default.option1_kana;
            checkBox6.Checked = From_iTunes.Properties.Settings.Default.option1_roman;
            numericUpDown2.Value = From_iTunes.Properties.Settings.Default.option1_length;

            textBox4.Text = From_iTunes.Properties.Settings.Default.option2_text;
            textBox5.Text = From_iTunes.Properties.Settings.Default.xPortFolder_A2;
            textBox6.Text = From_iTunes.Properties.Settings.Default.xPortFolder_V2;
            checkBox7.Checked = From_iTunes.Properties.Settings.Default.option2_mp3;
            checkBox8.Checked = From_iTunes.Properties.Settings.Default.option2_aac;
            checkBox9.Checked = From_iTunes.Properties.Settings.Default.option2_kana;
            checkBox10.Checked = From_iTunes.Properties.Settings.Default.option2_roman;
            numericUpDown3.Value = From_iTunes.Properties.Settings.Default.option2_length;

            textBox7.Text = From_iTunes.Properties.Settings.Default.option3_text;
            textBox8.Text = From_iTunes.Properties.Settings.Default.xPortFolder_A3;
            textBox9.Text = From_iTunes.Properties.Settings.Default.xPortFolder_V3;
            checkBox11.Checked = From_iTunes.Properties.Settings.Default.option3_mp3;
            checkBox12.Checked = From_iTunes.Properties.Settings.Default.option3_aac;
            checkBox13.Checked = From_iTunes.Properties.Settings.Default.option3_kana;
            checkBox14.Checked = From_iTunes.Properties.Settings.Default.option3_roman;
            numericUpDown4.Value = From_iTunes.Properties.Settings.Default.option3_length;

            checkBox15.Checked = From_iTunes.Properties.Settings.Default.option1_dot;
            checkBox16.Checked = From_iTunes.Properties.Settings.Default.option2_dot;
            checkBox17.Checked = From_iTunes.Properties.Settings.Default.option3_dot;

            toolTip1.SetToolTip(comboBox1, "コピー対象のデバイスまたはオプションを選択します。");
            toolTip1.SetToolTip(playlistView, "コピー対象のプレイリストを選択します。");
            toolTip1.SetToolTip(folderView1, "削除対象のフォルダー(プレイリスト)を選択します。");
            toolTip1.SetToolTip(comboBox2, "削除対象のデバイスまたはオプションを選択します。");
            toolTip1.SetToolTip(button1, "iTunesライブラリを選択します。");
            toolTip1.SetToolTip(checkBox1, "CARWINGS Navigation用コンパクトフラッシュへのコピーを有効にします。");
            toolTip1.SetToolTip(checkBox2, "PlayStation Portableへのコピーを有効にします。");
            toolTip1.SetToolTip(numericUpDown1, "PodCastのタイトル毎の最大ファイル数を設定します。");

            toolTip1.SetToolTip(textBox1, "オプション１の表示名を設定します。");
            toolTip1.SetToolTip(button2, "オプション１のオーディオフォルダーを変更します。");
            toolTip1.SetToolTip(button3, "オプション１のビデオフォルダーを変更します。");
            toolTip1.SetToolTip(checkBox3, "オプション１でMP3ファイルを有効にします。");
            toolTip1.SetToolTip(checkBox4, "オプション１でAACファイルを有効にします。");
            toolTip1.SetToolTip(checkBox5, "オプション１でファイル名をカタカナに変換します。");
            toolTip1.SetToolTip(checkBox6, "オプション１でファイル名をローマ字に変換します。");
            toolTip1.SetToolTip(numericUpDown2, "オプション１でファイル名の文字数制限を設定します。");

            toolTip1.SetToolTip(textBox4, "オプション２の表示名を設定します。");
            toolTip1.SetToolTip(button4, "オプション２のオーディオフォルダーを変更します。");
            toolTip1.SetToolTip(button5, "オプション２のビデオフォルダーを変更します。");
            toolTip1.SetToolTip(checkBox7, "オプション２でMP3ファイルを有効にします。");
            toolTip1.SetToolTip(checkBox8, "オプション２でAACファイルを有効にします。");
            toolTip1.SetToolTip(checkBox9, "オプション２でファイル名をカタカナに変換します。");
            toolTip1.SetToolTip(checkBox10, "オプション２でファイル名をローマ字に変換します。");
            toolTip1.SetToolTip(numericUpDown3, "オプション２でファイル名の文字数制限を設定します。");

            toolTip1.SetToolTip(textBox7, "オプション３の表示名を設定します。");
            toolTip1.SetToolTip(button6, "オプション３のオーディオフォルダーを変更します。");
            toolTip1.SetToolTip(button7, "オプション３のビデオフォルダーを変更します。");
            toolTip1.SetToolTip(checkBox11, "オプション３でMP3ファイルを有効にします。");
            toolTip1.SetToolTip(checkBox12, "オプション３でAACファイルを有効にします。");
            toolTip1.SetToolTip(checkBox13, "オプション３でファイル名をカタカナに変換します。");
            toolTip1.SetToolTip(checkBox14, "オプション３でファイル名をローマ字に変換します。");
            toolTip1.SetToolTip(numericUpDown4, "オプション３でファイル名の文字数制限を設定します。");

            toolTip1.SetToolTip(checkBox15, "オプション１でファイル名の拡張子以外のドットを削除します。");
            toolTip1.SetToolTip(checkBox16, "オプション２でファイル名の拡張子以外のドットを削除します。");
            toolTip1.SetToolTip(checkBox17, "オプション３でファイル名の拡張子以外のドットを削除します。");

            // Only stored here, because comboBox1 has no items until setOoptionList1 runs in
            // MainForm_Shown.
            SelectIndex = From_iTunes.Properties.Settings.Default.selected_option;
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            From_iTunes.Properties.Settings.Default.iTunesLib = libraryBox.Text;
            From_iTunes.Properties.Settings.Default.podcast_max = numericUpDown1.Value;
            From_iTunes.Properties.Settings.Default.mode_carwings = checkBox1.Checked;
            From_iTunes.Properties.Settings.Default.mode_psp = checkBox2.Checked;
            From_iTunes.Properties.Settings.Default.option1_text = textBox1.Text;
            From_iTunes.Properties.Settings.Default.xPortFolder_A1 = textBox2.Text;
            From_iTunes.Properties.Settings.Default.xPortFolder_V1 = textBox3.Text;
            From_iTunes.Properties.Settings.Default.option1_mp3 = checkBox3.Checked;
            From_iTunes.Properties.Settings.Default.option1_aac = checkBox4.Checked;
            From_iTunes.Properties.Settings.Default.option1_kana = checkBox5.Checked;
            From_iTunes.Properties.Settings.Default.option1_roman = checkBox6.Checked;
            From_iTunes.Properties.Settings.Default.option1_length = numericUpDown2.Value;

            From_iTunes.Properties.Settings.Default.option2_text = textBox4.Text;
            From_iTunes.Properties.Settings.Default.xPortFolder_A2 = textBox5.Text;
            From_iTunes.Properties.Settings.Default.xPortFolder_V2 = textBox6.Text;
            From_iTunes.Properties.Settings.Default.option2_mp3 = checkBox7.Checked;
            From_iTunes.Properties.Settings.Default.option2_aac = checkBox8.Checked;
            From_iTunes.Properties.Settings.Default.option2_kana = checkBox9.Checked;
            From_iTunes.Properties.Settings.Default.option2_roman = checkBox10.Checked;
            From_iTunes.Properties.Settings.Default.option2_length = numericUpDown3.Value;

            From_iTunes.Properties.Settings.Default.option3_text = textBox7.Text;
            From_iTunes.Properties.Settings.Default.xPortFolder_A3 = textBox8.Text;
            From_iTunes.Properties.Settings.Default.xPortFolder_V3 = textBox9.Text;
            From_iTunes.Properties.Settings.Default.option3_mp3 = checkBox11.Checked;
            From_iTunes.Properties.Settings.Default.option3_aac = checkBox12.Checked;
            From_iTunes.Properties.Settings.Default.option3_kana = checkBox13.Checked;
            From_iTunes.Properties.Settings.Default.option3_roman = checkBox14.Checked;
            From_iTunes.Properties.Settings.Default.option3_length = numericUpDown4.Value;

            From_iTunes.Properties.Settings.Default.option1_dot = checkBox15.Checked;
            From_iTunes.Properties.Settings.Default.option2_dot = checkBox16.Checked;
            From_iTunes.Properties.Settings.Default.option3_dot = checkBox17.Checked;

            // Stores -1 when nothing is selected; on the next start -1 passes the range check in
            // MainForm_Shown and leaves comboBox1 unselected.
            From_iTunes.Properties.Settings.Default.selected_option = comboBox1.SelectedIndex;

            // Persists all values assigned above; without this call none of them survive a
            // restart.
            From_iTunes.Properties.Settings.Default.Save();
        }

        private void MainForm_Shown(object sender, EventArgs e)
        {
            iTunesLib = libraryBox.Text;
            // Missing library file: show the settings tab and let library_Select update
            // libraryBox, then read the path again.
            if (!File.Exists(iTunesLib))
            {
                tabControl1.SelectedTab = tabPage3;
                library_Select();
 
                iTunesLib = libraryBox.Text;
            }
            // Still no file after the prompt, so the form closes and no parsing happens.
            if (!File.Exists(iTunesLib))
            {
                Close();
                return;
            }
            
            if ((int)numericUpDown1.Value > 0) podcastMax = (int)numericUpDown1.Value;

            // Lets pending paint messages run so the window is drawn before the library is parsed.
            Application.DoEvents();

            libraryParser = new LibraryParser(iTunesLib);

            // The destination list must exist before the saved index can be applied to it.
            setOoptionList1();

            // The index comes from settings and may exceed the current item count, for example
            // when an option was disabled since the last run.
            if (SelectIndex < comboBox1.Items.Count)
            {
                comboBox1.SelectedIndex = SelectIndex;
            }
            // Called directly because startup is still true, so comboBox1_SelectedIndexChanged did
            // not redraw.
            drawListview1();

            // Moving the caret to the end keeps the tail of long paths visible in the narrow
            // boxes.
            libraryBox.SelectionStart = libraryBox.Text.Length;
            textBox2.SelectionStart = textBox2.Text.Length;
            textBox3.SelectionStart = textBox3.Text.Length;
            textBox5.SelectionStart = textBox5.Text.Length;
            textBox6.SelectionStart = textBox6.Text.Length;
            textBox8.SelectionStart = textBox8.Text.Length;
            textBox9.SelectionStart = textBox9.Text.Length;

            // No destination is configured, so the user is warned and sent to the settings tab.
            if (comboBox1.Items.Count == 0)
            {
                MessageBox.Show("ファイルコピーのオプションを設定をして下さい。", Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                tabControl1.SelectedTab = tabPage3;
            }

            // From here on, destination changes redraw the lists through the selection handlers.
            startup = false;
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any pending configuration change is dropped here; the lists below are rebuilt from
            // the current controls regardless.
            if (configChange == true)
            {
                configChange = false;
            }

            // Rebuilds the destinations and carries over the other tab's choice, so both tabs show
            // the same device; the Text assignment takes effect only if that name is in the list.
            if (tabControl1.SelectedTab == tabPage1)
            {
                setOoptionList1();
                comboBox1.Text = comboBox2.Text;
            }
            if (tabControl1.SelectedTab == tabPage2)
            {
                setOoptionList2();
                comboBox2.Text = comboBox1.Text;
            }
        }
        #region ---ComboBox描画－カスタムドロー
        /// <summary>
        /// Owner-draw handler: centres the text shown in the closed combo box and left-aligns the
        /// entries in the drop-down list.
        /// </summary>
        private void comboBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Index -1 means there is no item to draw, so even the background is skipped.
            if (e.Index == -1) return;
            e.DrawBackground();
            ComboBox cb = (ComboBox)sender;
            String txt = e.Index > -1 ? cb.Items[e.Index].ToString() : cb.Text;
            Font font = new Font(txt, cb.Font.Size, cb.Font.Style);
            Brush brush = new SolidBrush(e.ForeColor);
            float x = 0;
            // Vertical offset centres the text and raises it 2 pixels; for a 20-pixel row and
            // 14-pixel text, (20 - 14) / 2 - 2 = 1.
            float y = (e.Bounds.Height - e.Graphics.MeasureString(txt, font).Height) / 2 - 2;
            StringFormat sf = new StringFormat();
            // The ComboBoxEdit state flag marks the edit area of the closed box; there the text is
            // centred on half the item width.
            if (e.State.ToString().Contains("ComboBoxEdit") == true)
            {
                sf.Alignment = StringAlignment.Center;
                x = e.Bounds.Width / 2;
            }
            else
            {
                sf.Alignment = StringAlignment.Near;
            }
            e.Graphics.DrawString(txt, font, brush, e.Bounds.X + x, e.Bounds.Y + y, sf);
            e.DrawFocusRectangle();
            // The font, brush and format are created anew on every draw, so they are released
            // here.
            font.Dispose();
            brush.Dispose();
            sf.Dispose();
        }
        #endregion
        #region ---CheckBox、NumericUpDown変更時処理
        /// <summary>
        /// Shared handler for option check boxes and spin boxes; it only raises configChange.
        /// </summary>
        private void config_Changed(object sender, EventArgs e)
        {
            configChange = true;
        }
        #endregion

        #region --Listviewチェック表示処理
        /// <summary>
        /// Every item is recoloured on each check event, so checked rows look selected even when
        /// the view loses focus; any exception is ignored.
        /// </summary>
        private void playlistView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            try
            {
                for (int i = 0; i < playlistView.Items.Count; i++)
                {
                    if (playlistView.Items[i].Checked)
                    {
                        playlistView.Items[i].BackColor = Color.FromKnownColor(KnownColor.Highlight);
                        playlistView.Items[i].ForeColor = Color.FromKnownColor(KnownColor.HighlightText);
                    }
                    else
                    {
                        playlistView.Items[i].BackColor = Color.FromKnownColor(KnownColor.Window);
                        playlistView.Items[i].ForeColor = Color.FromKnownColor(KnownColor.WindowText);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same recolouring as playlistView_ItemChecked, applied to folderView1.
        /// </summary>
        private void folderView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            try
            {
                for (int i = 0; i < folderView1.Items.Count; i++)
                {
                    if (folderView1.Items[i].Checked)
                    {
                        folderView1.Items[i].BackColor = Color.FromKnownColor(KnownColor.Highlight);
                        folderView1.Items[i].ForeColor = Color.FromKnownColor(KnownColor.HighlightText);
                    }
                    else
                    {
                        folderView1.Items[i].BackColor = Color.FromKnownColor(KnownColor.Window);
                        folderView1.Items[i].ForeColor = Color.FromKnownColor(KnownColor.WindowText);
                    }
                }
            }
            catch
            {
            }
        }

        #endregion

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Moves focus to the copy button after a choice.
            CopyButton.Select();

            if (!startup)
            {
                // Rebuilds the playlist sizes for the new destination, keeping checked and
                // selected rows.
                redrawListview1();
            }
        }
        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Focus goes to the purge button, matching comboBox1's handler.
            PurgeButton.Select();

            if (!startup)
            {
                redrawListview2();
            }
        }

        private void stopButton_Click(object sender, EventArgs e)
        {
            // Raises the stop flag once and restores the normal cursor; nothing in this method
            // clears the flag again.
            if (stop == false)
            {
                Cursor.Current = Cursors.Default;
                Application.DoEvents();
                stop = true;
            }
        } 
        #endregion

        #region --- プレイリスト作成処理
        /// <summary>
        /// Rebuilds comboBox1 in a fixed order: CARWINGS, PSP, then options 1 to 3. It also appends
        /// the same names to comboBox2 without clearing comboBox2 first.
        /// </summary>
        private void setOoptionList1()
        {
            // The current choice is kept so it can be restored if it is still offered after the
            // rebuild.
            string stemp = comboBox1.Text;
            comboBox1.Items.Clear();

            if (checkBox1.Checked)
            {
                comboBox1.Items.Add("CARWINGS Navigation");
                comboBox2.Items.Add("CARWINGS Navigation");
            }
            if (checkBox2.Checked)
            {
                comboBox1.Items.Add("PlayStation Portable");
                comboBox2.Items.Add("PlayStation Portable");
            }

            // An option is offered only when its display name is set and at least one of its audio
            // or video folders is set; the trimmed name is added.
            if (textBox1.Text != "")
            {
                if (textBox2.Text != "" || textBox3.Text != "")
                {
                    comboBox1.Items.Add(textBox1.Text.Trim());
                    comboBox2.Items.Add(textBox1.Text.Trim());
                }
            }
            if (textBox4.Text != "")
            {
                if (textBox5.Text != "" || textBox6.Text != "")
                {
                    comboBox1.Items.Add(textBox4.Text.Trim());
                    comboBox2.Items.Add(textBox4.Text.Trim());
                }
            }
            if (textBox7.Text != "")
            {
                if (textBox8.Text != "" || textBox9.Text != "")
                {
                    comboBox1.Items.Add(textBox7.Text.Trim());
                    comboBox2.Items.Add(textBox7.Text.Trim());
                }
            }
            comboBox1.Refresh();
            // If the previous choice vanished, for example because its option was disabled,
            // comboBox1 is left without that text.
            if (comboBox1.Items.Contains(stemp))
            {
                comboBox1.Text = stemp;
            }
        }
        /// <summary>
        /// Mirror of setOoptionList1 for the purge tab: clears comboBox2 only, but appends the
        /// names to both boxes.
        /// </summary>
        private void setOoptionList2()
        {
            string stemp = comboBox2.Text;
            comboBox2.Items.Clear();

            if (checkBox1.Checked)
            {
                comboBox1.Items.Add("CARWINGS Navigation");
                comboBox2.Items.Add("CARWINGS Navigation");
            }
            if (checkBox2.Checked)
            {
                comboBox1.Items.Add("PlayStation Portable");
                comboBox2.Items.Add("PlayStation Portable");
            }

            if (textBox1.Text != "")
            {
                if (textBox2.Text != "" || textBox3.Text != "")
                {
                    comboBox1.Items.Add(textBox1.Text.Trim());
                    comboBox2.Items.Add(textBox1.Text.Trim());
                }
            }
            if (textBox4.Text != "")
            {
                if (textBox5.Text != "" || textBox6.Text != "")
                {
                    comboBox1.Items.Add(textBox4.Text.Trim());
                    comboBox2.Items.Add(textBox4.Text.Trim());
                }
            }
            if (textBox7.Text != "")
            {
                if (textBox8.Text != "" || textBox9.Text != "")
                {
                    comboBox1.Items.Add(textBox7.Text.Trim());
                    comboBox2.Items.Add(textBox7.Text.Trim());
                }
            }
            comboBox2.Refresh();
            if (comboBox2.Items.Contains(stemp))
            {
                comboBox2.Text = stemp;
            }
        }

        /// <summary>
        /// Adds one row per playlist with file count and size for the destination picked in
        /// comboBox1. Podcast playlists get separate audio and video rows, and rows with zero files
        /// are omitted.
        /// </summary>
        private void drawListview1()
        {
            FileExtracter fe = new FileExtracter();
            StringConvert sc = new StringConvert();
            // These defaults (MP3 only, no AAC or video) apply to CARWINGS and to any name that
            // matches no option.
            bool mp3Enable = true;
            bool aacEnable = false;
            bool avcEnable = false;
            // Joins the library file's folder with the last folder name of MusicFolder; for
            // "D:\iTunes\iTunes Library.xml" and a MusicFolder ending in "\iTunes Media\", the
            // result is "D:\iTunes\iTunes Media\".
            fe.MusicLibraryPath = System.IO.Path.GetDirectoryName(iTunesLib) + @"\" + System.IO.Path.GetFileName(System.IO.Path.GetDirectoryName(libraryParser.MusicFolder)) + @"\";
            fe.PodcastMax = podcastMax;
            fe.UnPlayed = unplayed;

            if (comboBox1.Text == "PlayStation Portable")
            {
                mp3Enable = true;
                aacEnable = true;
                avcEnable = true;
            }
            else if (comboBox1.Text == textBox1.Text.Trim())
            {
                // A type counts only if the folder text contains an uppercase drive letter and
                // colon: "E:\Music" matches, while "e:\Music" and "" do not. MP3 and AAC also need
                // their check boxes.
                mp3Enable = Regex.IsMatch(textBox2.Text, @"[A-Z]:\.*") && checkBox3.Checked;
                aacEnable = Regex.IsMatch(textBox2.Text, @"[A-Z]:\.*") && checkBox4.Checked;
                // Video needs only a drive-style video folder; no check box is involved.
                avcEnable = Regex.IsMatch(textBox3.Text, @"[A-Z]:\.*");
            }
            else if (comboBox1.Text == textBox4.Text.Trim())
            {
                mp3Enable = Regex.IsMatch(textBox5.Text, @"[A-Z]:\.*") && checkBox7.Checked;
                aacEnable = Regex.IsMatch(textBox5.Text, @"[A-Z]:\.*") && checkBox8.Checked;
                avcEnable = Regex.IsMatch(textBox6.Text, @"[A-Z]:\.*");
            }
            else if (comboBox1.Text == textBox7.Text.Trim())
            {
                mp3Enable = Regex.IsMatch(textBox8.Text, @"[A-Z]:\.*") && checkBox11.Checked;
                aacEnable = Regex.IsMatch(textBox8.Text, @"[A-Z]:\.*") && checkBox12.Checked;
                avcEnable = Regex.IsMatch(textBox9.Text, @"[A-Z]:\.*");
            }
            foreach (Playlist list in libraryParser.Playlists)
            {
                // Flags are reset on each playlist because the podcast branch below changes them.
                fe.MP3Enable = mp3Enable;
                fe.AACEnable = aacEnable;
                fe.AVCEnable = false;
                // Any name containing "Podcast" or "Podcasts" takes the podcast branch.
                if (Regex.IsMatch(list.Name, @"Podcasts?"))
                {
                    // First pass sizes audio only, since AVC was switched off above.
                    fe.InFileSizes(list);
                    if (fe.TotalCount > 0)
                    {
                        // Size column divides TotalSize by 1048576; 5242880 shows as "5.0 MB".
                        // Names pass through sc.ToWindows before display.
                        string[] line = { sc.ToWindows(list.Name + " (Audio)"), fe.TotalCount.ToString() + " 曲", string.Format("{0:F1}", (fe.TotalSize / 1048576.0f)) + " MB" };
                        playlistView.Items.Add(new ListViewItem(line));
                    }
                    // Second pass sizes video only; its rows read " 本" instead of " 曲".
                    fe.MP3Enable = false;
                    fe.AACEnable = false;
                    fe.AVCEnable = avcEnable;
                    fe.InFileSizes(list);
                    if (fe.TotalCount > 0)
                    {
                        string[] line = { sc.ToWindows(list.Name + " (Video)"), fe.TotalCount.ToString() + " 本", string.Format("{0:F1}", (fe.TotalSize / 1048576.0f)) + " MB" };
                        playlistView.Items.Add(new ListViewItem(line));
                    }
                }
                else
                {
                    // The whole-library lists "Music" and "ミュージック" are skipped; other playlists
                    // are sized with AVC off, so they get no video row.
                    if (list.Name != "Music" && list.Name != "ミュージック")
                    {
                        fe.InFileSizes(list);
                        if (fe.TotalCount > 0)
                        {
                            string[] line = { sc.ToWindows(list.Name), fe.TotalCount.ToString() + " 曲", string.Format("{0:F1}", (fe.TotalSize / 1048576.0f)) + " MB" };
                            playlistView.Items.Add(new ListViewItem(line));
                        }
                    }
                }
            }
            // Width -1 fits columns 2 and 1 to their contents; column 0 takes what remains minus a
            // scroll bar's width.
            playlistView.Columns[2].Width = -1;
            playlistView.Columns[1].Width = -1;
            playlistView.Columns[0].Width = playlistView.Width - playlistView.Columns[1].Width - playlistView.Columns[2].Width - SystemInformation.VerticalScrollBarWidth;
        }

        /// <summary>
        /// Clears and refills the playlist view, then restores selection and checks by matching the
        /// first-column text.
        /// </summary>
        private void redrawListview1()
        {
            List<string> selectedList = new List<string>();
            List<string> checkedList = new List<string>();
            // Names are captured before clearing, because indices change when the view is
            // refilled.
            foreach (int index in playlistView.SelectedIndices)
            {
                selectedList.Add(playlistView.Items[index].Text);
            }
            foreach (int index in playlistView.CheckedIndices)
            {
                checkedList.Add(playlistView.Items[index].Text);
            }
            // Items must be cleared first, since drawListview1 only appends.
            playlistView.Items.Clear();
            drawListview1();

            for (int i = 0; i < playlistView.Items.Count; i++)
            {
                for (int j = 0; j < selectedList.Count; j++)
                {
                    // Every row with a remembered name is restored, so two rows with the same text
                    // both return; rows that no longer exist are dropped.
                    if (playlistView.Items[i].Text == selectedList[j])
                    {
                        playlistView.Items[i].Selected = true;
                    }
                }
                for (int j = 0; j < checkedList.Count; j++)
                {
                    if (playlistView.Items[i].Text == checkedList[j])
                    {
                        // Checking fires playlistView_ItemChecked, which reapplies the highlight
                        // colours.
                        playlistView.Items[i].Checked = true;
                    }
                }
            }
            // Column widths are fitted again after the refill, as in drawListview1.
            playlistView.Columns[2].Width = -1;
            playlistView.Columns[1].Width = -1;
            playlistView.Columns[0].Width = playlistView.Width - playlistView.Columns[1].Width - playlistView.Columns[2].Width - SystemInformation.VerticalScrollBarWidth;
            // Gives focus back to the list after a destination change.
            playlistView.Select();
        }
        #endregion
    }
}
