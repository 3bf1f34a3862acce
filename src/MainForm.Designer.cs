namespace From_iTunes
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows フォーム デザイナーで生成されたコード
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.playlistView = new System.Windows.Forms.ListView();
            this.titleBox = new System.Windows.Forms.RichTextBox();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.CopyButton = new System.Windows.Forms.Button();
            this.stopButton = new System.Windows.Forms.Button();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.folderView1 = new System.Windows.Forms.ListView();
            this.folderView2 = new System.Windows.Forms.ListView();
            this.label2 = new System.Windows.Forms.Label();
            this.progressBar2 = new System.Windows.Forms.ProgressBar();
            this.PurgeButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.libraryBox = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.numericUpDown2 = new System.Windows.Forms.NumericUpDown();
            this.checkBox15 = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.button2 = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.button3 = new System.Windows.Forms.Button();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.checkBox4 = new System.Windows.Forms.CheckBox();
            this.checkBox5 = new System.Windows.Forms.CheckBox();
            this.checkBox6 = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.textBox4 = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.numericUpDown3 = new System.Windows.Forms.NumericUpDown();
            this.checkBox16 = new System.Windows.Forms.CheckBox();
            this.label10 = new System.Windows.Forms.Label();
            this.textBox5 = new System.Windows.Forms.TextBox();
            this.button4 = new System.Windows.Forms.Button();
            this.label11 = new System.Windows.Forms.Label();
            this.textBox6 = new System.Windows.Forms.TextBox();
            this.button5 = new System.Windows.Forms.Button();
            this.checkBox7 = new System.Windows.Forms.CheckBox();
            this.checkBox8 = new System.Windows.Forms.CheckBox();
            this.checkBox9 = new System.Windows.Forms.CheckBox();
            this.checkBox10 = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label12 = new System.Windows.Forms.Label();
            this.textBox7 = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.numericUpDown4 = new System.Windows.Forms.NumericUpDown();
            this.checkBox17 = new System.Windows.Forms.CheckBox();
            this.label14 = new System.Windows.Forms.Label();
            this.textBox8 = new System.Windows.Forms.TextBox();
            this.button6 = new System.Windows.Forms.Button();
            this.label15 = new System.Windows.Forms.Label();
            this.textBox9 = new System.Windows.Forms.TextBox();
            this.button7 = new System.Windows.Forms.Button();
            this.checkBox11 = new System.Windows.Forms.CheckBox();
            this.checkBox12 = new System.Windows.Forms.CheckBox();
            this.checkBox13 = new System.Windows.Forms.CheckBox();
            this.checkBox14 = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            // tabControl1
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Size = new System.Drawing.Size(484, 441);
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // tabPage1
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Text = "コピー";
            this.tabPage1.UseVisualStyleBackColor = true;
            // tabPage2
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Text = "削除";
            this.tabPage2.UseVisualStyleBackColor = true;
            // tabPage3
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Text = "設定";
            this.tabPage3.UseVisualStyleBackColor = true;
            // comboBox1
            this.comboBox1.Location = new System.Drawing.Point(8, 8);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(460, 24);
            this.comboBox1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.ItemHeight = 18;
            this.comboBox1.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBox_DrawItem);
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // playlistView
            this.playlistView.Location = new System.Drawing.Point(8, 40);
            this.playlistView.Name = "playlistView";
            this.playlistView.Size = new System.Drawing.Size(460, 280);
            this.playlistView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { new System.Windows.Forms.ColumnHeader(), new System.Windows.Forms.ColumnHeader(), new System.Windows.Forms.ColumnHeader() });
            this.playlistView.FullRowSelect = true;
            this.playlistView.HideSelection = false;
            this.playlistView.View = System.Windows.Forms.View.Details;
            this.playlistView.CheckBoxes = true;
            this.playlistView.Columns[0].Text = "プレイリスト";
            this.playlistView.Columns[1].Text = "曲数";
            this.playlistView.Columns[2].Text = "サイズ";
            this.playlistView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.playlistView_ItemChecked);
            // titleBox
            this.titleBox.Location = new System.Drawing.Point(8, 328);
            this.titleBox.Name = "titleBox";
            this.titleBox.Size = new System.Drawing.Size(460, 24);
            this.titleBox.Text = "";
            this.titleBox.Multiline = false;
            this.titleBox.ReadOnly = true;
            this.titleBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.titleBox.BackColor = System.Drawing.SystemColors.Window;
            // progressBar1
            this.progressBar1.Location = new System.Drawing.Point(8, 358);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(460, 16);
            // CopyButton
            this.CopyButton.Location = new System.Drawing.Point(292, 382);
            this.CopyButton.Name = "CopyButton";
            this.CopyButton.Size = new System.Drawing.Size(85, 26);
            this.CopyButton.Text = "コピー";
            this.CopyButton.Click += new System.EventHandler(this.copyButton_Click);
            // stopButton
            this.stopButton.Location = new System.Drawing.Point(383, 382);
            this.stopButton.Name = "stopButton";
            this.stopButton.Size = new System.Drawing.Size(85, 26);
            this.stopButton.Text = "中止";
            this.stopButton.Click += new System.EventHandler(this.stopButton_Click);
            // comboBox2
            this.comboBox2.Location = new System.Drawing.Point(8, 8);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(460, 24);
            this.comboBox2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox2.ItemHeight = 18;
            this.comboBox2.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBox_DrawItem);
            this.comboBox2.SelectedIndexChanged += new System.EventHandler(this.comboBox2_SelectedIndexChanged);
            // folderView1
            this.folderView1.Location = new System.Drawing.Point(8, 40);
            this.folderView1.Name = "folderView1";
            this.folderView1.Size = new System.Drawing.Size(460, 256);
            this.folderView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { new System.Windows.Forms.ColumnHeader(), new System.Windows.Forms.ColumnHeader(), new System.Windows.Forms.ColumnHeader() });
            this.folderView1.FullRowSelect = true;
            this.folderView1.HideSelection = false;
            this.folderView1.View = System.Windows.Forms.View.Details;
            this.folderView1.CheckBoxes = true;
            this.folderView1.Columns[0].Text = "フォルダー";
            this.folderView1.Columns[1].Text = "曲数";
            this.folderView1.Columns[2].Text = "サイズ";
            this.folderView1.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.folderView_ItemChecked);
            // folderView2
            this.folderView2.Location = new System.Drawing.Point(8, 298);
            this.folderView2.Name = "folderView2";
            this.folderView2.Size = new System.Drawing.Size(460, 22);
            this.folderView2.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { new System.Windows.Forms.ColumnHeader(), new System.Windows.Forms.ColumnHeader(), new System.Windows.Forms.ColumnHeader() });
            this.folderView2.FullRowSelect = true;
            this.folderView2.HideSelection = false;
            this.folderView2.View = System.Windows.Forms.View.Details;
            this.folderView2.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.folderView2.Scrollable = false;
            this.folderView2.SelectedIndexChanged += new System.EventHandler(this.folderView2_SelectedIndexChanged);
            // label2
            this.label2.Location = new System.Drawing.Point(8, 328);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(460, 20);
            this.label2.Text = "";
            // progressBar2
            this.progressBar2.Location = new System.Drawing.Point(8, 358);
            this.progressBar2.Name = "progressBar2";
            this.progressBar2.Size = new System.Drawing.Size(460, 16);
            // PurgeButton
            this.PurgeButton.Location = new System.Drawing.Point(383, 382);
            this.PurgeButton.Name = "PurgeButton";
            this.PurgeButton.Size = new System.Drawing.Size(85, 26);
            this.PurgeButton.Text = "削除";
            this.PurgeButton.Click += new System.EventHandler(this.PurgeButton_Click);
            // label1
            this.label1.Location = new System.Drawing.Point(8, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 18);
            this.label1.Text = "ライブラリ";
            // libraryBox
            this.libraryBox.Location = new System.Drawing.Point(72, 8);
            this.libraryBox.Name = "libraryBox";
            this.libraryBox.Size = new System.Drawing.Size(360, 20);
            this.libraryBox.TextChanged += new System.EventHandler(this.libraryBox_TextChanged);
            // button1
            this.button1.Location = new System.Drawing.Point(438, 7);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(30, 22);
            this.button1.Text = "...";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // checkBox1
            this.checkBox1.Location = new System.Drawing.Point(8, 36);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(180, 22);
            this.checkBox1.Text = "CARWINGS Navigation";
            this.checkBox1.CheckedChanged += new System.EventHandler(this.config_Changed);
            // checkBox2
            this.checkBox2.Location = new System.Drawing.Point(196, 36);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(180, 22);
            this.checkBox2.Text = "PlayStation Portable";
            this.checkBox2.CheckedChanged += new System.EventHandler(this.config_Changed);
            // label3
            this.label3.Location = new System.Drawing.Point(8, 67);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(110, 18);
            this.label3.Text = "Podcast 最大数";
            // numericUpDown1
            this.numericUpDown1.Location = new System.Drawing.Point(120, 64);
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new System.Drawing.Size(60, 20);
            this.numericUpDown1.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
            this.numericUpDown1.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
            this.numericUpDown1.ValueChanged += new System.EventHandler(this.config_Changed);
            // groupBox1
            this.groupBox1.Location = new System.Drawing.Point(8, 92);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(460, 100);
            this.groupBox1.Text = "オプション１";
            // label4
            this.label4.Location = new System.Drawing.Point(8, 19);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(60, 18);
            this.label4.Text = "表示名";
            // textBox1
            this.textBox1.Location = new System.Drawing.Point(72, 16);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(100, 20);
            // label5
            this.label5.Location = new System.Drawing.Point(266, 71);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(50, 18);
            this.label5.Text = "文字数";
            // numericUpDown2
            this.numericUpDown2.Location = new System.Drawing.Point(316, 68);
            this.numericUpDown2.Name = "numericUpDown2";
            this.numericUpDown2.Size = new System.Drawing.Size(50, 20);
            this.numericUpDown2.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
            this.numericUpDown2.ValueChanged += new System.EventHandler(this.config_Changed);
            // checkBox15
            this.checkBox15.Location = new System.Drawing.Point(372, 68);
            this.checkBox15.Name = "checkBox15";
            this.checkBox15.Size = new System.Drawing.Size(84, 22);
            this.checkBox15.Text = "ドット削除";
            this.checkBox15.CheckedChanged += new System.EventHandler(this.config_Changed);
            // label6
            this.label6.Location = new System.Drawing.Point(8, 45);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(60, 18);
            this.label6.Text = "オーディオ";
            // textBox2
            this.textBox2.Location = new System.Drawing.Point(72, 42);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(344, 20);
            // button2
            this.button2.Location = new System.Drawing.Point(422, 41);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(30, 22);
            this.button2.Text = "...";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // label7
            this.label7.Location = new System.Drawing.Point(8, 71);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(60, 18);
            this.label7.Text = "ビデオ";
            // textBox3
            this.textBox3.Location = new System.Drawing.Point(72, 68);
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new System.Drawing.Size(150, 20);
            // button3
            this.button3.Location = new System.Drawing.Point(228, 67);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(30, 22);
            this.button3.Text = "...";
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // checkBox3
            this.checkBox3.Location = new System.Drawing.Point(180, 16);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new System.Drawing.Size(54, 22);
            this.checkBox3.Text = "MP3";
            this.checkBox3.CheckedChanged += new System.EventHandler(this.checkBox3_CheckedChanged);
            this.checkBox3.CheckedChanged += new System.EventHandler(this.config_Changed);
            // checkBox4
            this.checkBox4.Location = new System.Drawing.Point(234, 16);
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Size = new System.Drawing.Size(54, 22);
            this.checkBox4.Text = "AAC";
            this.checkBox4.CheckedChanged += new System.EventHandler(this.checkBox4_CheckedChanged);
            this.checkBox4.CheckedChanged += new System.EventHandler(this.config_Changed);
            // checkBox5
            this.checkBox5.Location = new System.Drawing.Point(288, 16);
            this.checkBox5.Name = "checkBox5";
            this.checkBox5.Size = new System.Drawing.Size(76, 22);
            this.checkBox5.Text = "カタカナ";
            this.checkBox5.CheckedChanged += new System.EventHandler(this.checkBox5_CheckedChanged);
            this.checkBox5.CheckedChanged += new System.EventHandler(this.config_Changed);
            // checkBox6
            this.checkBox6.Location = new System.Drawing.Point(364, 16);
            this.checkBox6.Name = "checkBox6";
            this.checkBox6.Size = new System.Drawing.Size(76, 22);
            this.checkBox6.Text = "ローマ字";
            this.checkBox6.CheckedChanged += new System.EventHandler(this.checkBox6_CheckedChanged);
            this.checkBox6.CheckedChanged += new System.EventHandler(this.config_Changed);
            // groupBox2
            this.groupBox2.Location = new System.Drawing.Point(8, 196);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(460, 100);
            this.groupBox2.Text = "オプション２";
            // label8
            this.label8.Location = new System.Drawing.Point(8, 19);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(60, 18);
            this.label8.Text = "表示名";
            // textBox4
            this.textBox4.Location = new System.Drawing.Point(72, 16);
            this.textBox4.Name = "textBox4";
            this.textBox4.Size = new System.Drawing.Size(100, 20);
            // label9
            this.label9.Location = new System.Drawing.Point(266, 71);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(50, 18);
            this.label9.Text = "文字数";
            // numericUpDown3
            this.numericUpDown3.Location = new System.Drawing.Point(316, 68);
            this.numericUpDown3.Name = "numericUpDown3";
            this.numericUpDown3.Size = new System.Drawing.Size(50, 20);
            this.numericUpDown3.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
            this.numericUpDown3.ValueChanged += new System.EventHandler(this.config_Changed);
            // checkBox16
            this.checkBox16.Location = new System.Drawing.Point(372, 68);
            this.checkBox16.Name = "checkBox16";
            this.checkBox16.Size = new System.Drawing.Size(84, 22);
            this.checkBox16.Text = "ドット削除";
            this.checkBox16.CheckedChanged += new System.EventHandler(this.config_Changed);
            // label10
            this.label10.Location = new System.Drawing.Point(8, 45);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(60, 18);
            this.label10.Text = "オーディオ";
            // textBox5
            this.textBox5.Location = new System.Drawing.Point(72, 42);
            this.textBox5.Name = "textBox5";
            this.textBox5.Size = new System.Drawing.Size(344, 20);
            // button4
            this.button4.Location = new System.Drawing.Point(422, 41);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(30, 22);
            this.button4.Text = "...";
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // label11
            this.label11.Location = new System.Drawing.Point(8, 71);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(60, 18);
            this.label11.Text = "ビデオ";
            // textBox6
            this.textBox6.Location = new System.Drawing.Point(72, 68);
            this.textBox6.Name = "textBox6";
            this.textBox6.Size = new System.Drawing.Size(150, 20);
            // button5
            this.button5.Location = new System.Drawing.Point(228, 67);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(30, 22);
            this.button5.Text = "...";
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // checkBox7
            this.checkBox7.Location = new System.Drawing.Point(180, 16);
            this.checkBox7.Name = "checkBox7";
            this.checkBox7.Size = new System.Drawing.Size(54, 22);
            this.checkBox7.Text = "MP3";
            this.checkBox7.CheckedChanged += new System.EventHandler(this.checkBox7_CheckedChanged);
            this.checkBox7.CheckedChanged += new System.EventHandler(this.config_Changed);
            // checkBox8
            this.checkBox8.Location = new System.Drawing.Point(234, 16);
            this.checkBox8.Name = "checkBox8";
            this.checkBox8.Size = new System.Drawing.Size(54, 22);
            this.checkBox8.Text = "AAC";
            this.checkBox8.CheckedChanged += new System.EventHandler(this.checkBox8_CheckedChanged);
            this.checkBox8.CheckedChanged += new System.EventHandler(this.config_Changed);
            // checkBox9
            this.checkBox9.Location = new System.Drawing.Point(288, 16);
            this.checkBox9.Name = "checkBox9";
            this.checkBox9.Size = new System.Drawing.Size(76, 22);
            this.checkBox9.Text = "カタカナ";
            this.checkBox9.CheckedChanged += new System.EventHandler(this.checkBox9_CheckedChanged);
            this.checkBox9.CheckedChanged += new System.EventHandler(this.config_Changed);
            // checkBox10
            this.checkBox10.Location = new System.Drawing.Point(364, 16);
            this.checkBox10.Name = "checkBox10";
            this.checkBox10.Size = new System.Drawing.Size(76, 22);
            this.checkBox10.Text = "ローマ字";
            this.checkBox10.CheckedChanged += new System.EventHandler(this.checkBox10_CheckedChanged);
            this.checkBox10.CheckedChanged += new System.EventHandler(this.config_Changed);
            // groupBox3
            this.groupBox3.Location = new System.Drawing.Point(8, 300);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(460, 100);
            this.groupBox3.Text = "オプション３";
            // label12
            this.label12.Location = new System.Drawing.Point(8, 19);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(60, 18);
            this.label12.Text = "表示名";
            // textBox7
            this.textBox7.Location = new System.Drawing.Point(72, 16);
            this.textBox7.Name = "textBox7";
            this.textBox7.Size = new System.Drawing.Size(100, 20);
            // label13
            this.label13.Location = new System.Drawing.Point(266, 71);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(50, 18);
            this.label13.Text = "文字数";
            // numericUpDown4
            this.numericUpDown4.Location = new System.Drawing.Point(316, 68);
            this.numericUpDown4.Name = "numericUpDown4";
            this.numericUpDown4.Size = new System.Drawing.Size(50, 20);
            this.numericUpDown4.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
            this.numericUpDown4.ValueChanged += new System.EventHandler(this.config_Changed);
            // checkBox17
            this.checkBox17.Location = new System.Drawing.Point(372, 68);
            this.checkBox17.Name = "checkBox17";
            this.checkBox17.Size = new System.Drawing.Size(84, 22);
            this.checkBox17.Text = "ドット削除";
            this.checkBox17.CheckedChanged += new System.EventHandler(this.config_Changed);
            // label14
            this.label14.Location = new System.Drawing.Point(8, 45);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(60, 18);
            this.label14.Text = "オーディオ";
            // textBox8
            this.textBox8.Location = new System.Drawing.Point(72, 42);
            this.textBox8.Name = "textBox8";
            this.textBox8.Size = new System.Drawing.Size(344, 20);
            // button6
            this.button6.Location = new System.Drawing.Point(422, 41);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(30, 22);
            this.button6.Text = "...";
            this.button6.Click += new System.EventHandler(this.button6_Click);
            // label15
            this.label15.Location = new System.Drawing.Point(8, 71);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(60, 18);
            this.label15.Text = "ビデオ";
            // textBox9
            this.textBox9.Location = new System.Drawing.Point(72, 68);
            this.textBox9.Name = "textBox9";
            this.textBox9.Size = new System.Drawing.Size(150, 20);
            // button7
            this.button7.Location = new System.Drawing.Point(228, 67);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(30, 22);
            this.button7.Text = "...";
            this.button7.Click += new System.EventHandler(this.button7_Click);
            // checkBox11
            this.checkBox11.Location = new System.Drawing.Point(180, 16);
            this.checkBox11.Name = "checkBox11";
            this.checkBox11.Size = new System.Drawing.Size(54, 22);
            this.checkBox11.Text = "MP3";
            this.checkBox11.CheckedChanged += new System.EventHandler(this.checkBox11_CheckedChanged);
            this.checkBox11.CheckedChanged += new System.EventHandler(this.config_Changed);
            // checkBox12
            this.checkBox12.Location = new System.Drawing.Point(234, 16);
            this.checkBox12.Name = "checkBox12";
            this.checkBox12.Size = new System.Drawing.Size(54, 22);
            this.checkBox12.Text = "AAC";
            this.checkBox12.CheckedChanged += new System.EventHandler(this.checkBox12_CheckedChanged);
            this.checkBox12.CheckedChanged += new System.EventHandler(this.config_Changed);
            // checkBox13
            this.checkBox13.Location = new System.Drawing.Point(288, 16);
            this.checkBox13.Name = "checkBox13";
            this.checkBox13.Size = new System.Drawing.Size(76, 22);
            this.checkBox13.Text = "カタカナ";
            this.checkBox13.CheckedChanged += new System.EventHandler(this.checkBox13_CheckedChanged);
            this.checkBox13.CheckedChanged += new System.EventHandler(this.config_Changed);
            // checkBox14
            this.checkBox14.Location = new System.Drawing.Point(364, 16);
            this.checkBox14.Name = "checkBox14";
            this.checkBox14.Size = new System.Drawing.Size(76, 22);
            this.checkBox14.Text = "ローマ字";
            this.checkBox14.CheckedChanged += new System.EventHandler(this.checkBox14_CheckedChanged);
            this.checkBox14.CheckedChanged += new System.EventHandler(this.config_Changed);
            this.tabControl1.Controls.AddRange(new System.Windows.Forms.Control[] { this.tabPage1, this.tabPage2, this.tabPage3 });
            this.tabPage1.Controls.AddRange(new System.Windows.Forms.Control[] { this.comboBox1, this.playlistView, this.titleBox, this.progressBar1, this.CopyButton, this.stopButton });
            this.tabPage2.Controls.AddRange(new System.Windows.Forms.Control[] { this.comboBox2, this.folderView1, this.folderView2, this.label2, this.progressBar2, this.PurgeButton });
            this.tabPage3.Controls.AddRange(new System.Windows.Forms.Control[] { this.label1, this.libraryBox, this.button1, this.checkBox1, this.checkBox2, this.label3, this.numericUpDown1, this.groupBox1, this.groupBox2, this.groupBox3 });
            this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] { this.label4, this.textBox1, this.label5, this.numericUpDown2, this.checkBox15, this.label6, this.textBox2, this.button2, this.label7, this.textBox3, this.button3, this.checkBox3, this.checkBox4, this.checkBox5, this.checkBox6 });
            this.groupBox2.Controls.AddRange(new System.Windows.Forms.Control[] { this.label8, this.textBox4, this.label9, this.numericUpDown3, this.checkBox16, this.label10, this.textBox5, this.button4, this.label11, this.textBox6, this.button5, this.checkBox7, this.checkBox8, this.checkBox9, this.checkBox10 });
            this.groupBox3.Controls.AddRange(new System.Windows.Forms.Control[] { this.label12, this.textBox7, this.label13, this.numericUpDown4, this.checkBox17, this.label14, this.textBox8, this.button6, this.label15, this.textBox9, this.button7, this.checkBox11, this.checkBox12, this.checkBox13, this.checkBox14 });
            // MainForm
            this.ClientSize = new System.Drawing.Size(484, 441);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.Text = this.Title;
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.MainForm_HelpButtonClicked);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.ListView playlistView;
        private System.Windows.Forms.RichTextBox titleBox;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Button CopyButton;
        private System.Windows.Forms.Button stopButton;
        private System.Windows.Forms.ComboBox comboBox2;
        private System.Windows.Forms.ListView folderView1;
        private System.Windows.Forms.ListView folderView2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ProgressBar progressBar2;
        private System.Windows.Forms.Button PurgeButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox libraryBox;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown numericUpDown1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown numericUpDown2;
        private System.Windows.Forms.CheckBox checkBox15;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.CheckBox checkBox3;
        private System.Windows.Forms.CheckBox checkBox4;
        private System.Windows.Forms.CheckBox checkBox5;
        private System.Windows.Forms.CheckBox checkBox6;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox textBox4;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.NumericUpDown numericUpDown3;
        private System.Windows.Forms.CheckBox checkBox16;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox textBox5;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox textBox6;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.CheckBox checkBox7;
        private System.Windows.Forms.CheckBox checkBox8;
        private System.Windows.Forms.CheckBox checkBox9;
        private System.Windows.Forms.CheckBox checkBox10;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox textBox7;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.NumericUpDown numericUpDown4;
        private System.Windows.Forms.CheckBox checkBox17;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox textBox8;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox textBox9;
        private System.Windows.Forms.Button button7;
        private System.Windows.Forms.CheckBox checkBox11;
        private System.Windows.Forms.CheckBox checkBox12;
        private System.Windows.Forms.CheckBox checkBox13;
        private System.Windows.Forms.CheckBox checkBox14;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
    }
}
