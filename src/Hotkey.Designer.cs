using System;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;


namespace ThinkPadHotkey
	{
	partial class Hotkey
		{
		private System.ComponentModel.IContainer components;
		#region Variables
		private GroupBox groupBox_Service;
			private Button button_Service_Start;
			private Button button_Service_Create;
			private Button button_Service_Path;
			private TextBox textBox_Service_Path;
		private GroupBox groupBox_Hotkey;
			private Button button_Hotkey_Reset;
			private Button button_Hotkey_Register;
				private ComboBox comboBox_Hotkey_Button;
			private Label label_Service_Path;
			private Label label_Hotkey_Button;
			private Label label_Hotkey_Parameter;
				private TextBox textBox_Hotkey_Parameter;
			private Label label_Hotkey_Executable;
			private Button button_Hotkey_File;
				private TextBox textBox_Hotkey_File;
		private GroupBox groupBox_Status;
			private FolderBrowserDialog folderBrowserDialog_Service;
			private OpenFileDialog openFileDialog_Hotkey;
			private TextBox textBox_Status;
		private Button button_Service_Stop;
		private Button button_Service_Delete;
		private Label label_attention;
		private Label label_icon;
		private Timer timer_Service;
		private Label label_led;
		private ToolTip toolTip_Service;
		private Panel panel_ampel;
		private Button button_Hotkey_Overview;
		private CheckBox checkBox_Hotkey_ShortPath;
		private Label label_Hotkey_ShortPath;
		#endregion Variables
		//Function to ShortPath of existing file
		[DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		static extern uint GetShortPathName(string lpszLongPath, [Out] char[] lpszShortPath, int cchBuffer);
		
		protected override void Dispose(bool disposing)
			{
			if(disposing && (components != null)) components.Dispose();
			base.Dispose(disposing);
			}
		private void InitializeComponent()
			{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Hotkey));
			this.groupBox_Service = new System.Windows.Forms.GroupBox();
			this.button_Service_Delete = new System.Windows.Forms.Button();
			this.label_Service_Path = new System.Windows.Forms.Label();
			this.button_Service_Create = new System.Windows.Forms.Button();
			this.button_Service_Path = new System.Windows.Forms.Button();
			this.textBox_Service_Path = new System.Windows.Forms.TextBox();
			this.panel_ampel = new System.Windows.Forms.Panel();
			this.button_Service_Start = new System.Windows.Forms.Button();
			this.button_Service_Stop = new System.Windows.Forms.Button();
			this.label_led = new System.Windows.Forms.Label();
			this.groupBox_Hotkey = new System.Windows.Forms.GroupBox();
			this.checkBox_Hotkey_ShortPath = new System.Windows.Forms.CheckBox();
			this.label_Hotkey_ShortPath = new System.Windows.Forms.Label();
			this.button_Hotkey_Overview = new System.Windows.Forms.Button();
			this.label_attention = new System.Windows.Forms.Label();
			this.label_icon = new System.Windows.Forms.Label();
			this.button_Hotkey_Reset = new System.Windows.Forms.Button();
			this.button_Hotkey_Register = new System.Windows.Forms.Button();
			this.comboBox_Hotkey_Button = new System.Windows.Forms.ComboBox();
			this.label_Hotkey_Button = new System.Windows.Forms.Label();
			this.label_Hotkey_Parameter = new System.Windows.Forms.Label();
			this.textBox_Hotkey_Parameter = new System.Windows.Forms.TextBox();
			this.label_Hotkey_Executable = new System.Windows.Forms.Label();
			this.button_Hotkey_File = new System.Windows.Forms.Button();
			this.textBox_Hotkey_File = new System.Windows.Forms.TextBox();
			this.groupBox_Status = new System.Windows.Forms.GroupBox();
			this.textBox_Status = new System.Windows.Forms.TextBox();
			this.folderBrowserDialog_Service = new System.Windows.Forms.FolderBrowserDialog();
			this.openFileDialog_Hotkey = new System.Windows.Forms.OpenFileDialog();
			this.timer_Service = new System.Windows.Forms.Timer(this.components);
			this.toolTip_Service = new System.Windows.Forms.ToolTip(this.components);
			this.groupBox_Service.SuspendLayout();
			this.panel_ampel.SuspendLayout();
			this.groupBox_Hotkey.SuspendLayout();
			this.groupBox_Status.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox_Service
			// 
			this.groupBox_Service.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox_Service.Controls.Add(this.button_Service_Delete);
			this.groupBox_Service.Controls.Add(this.label_Service_Path);
			this.groupBox_Service.Controls.Add(this.button_Service_Create);
			this.groupBox_Service.Controls.Add(this.button_Service_Path);
			this.groupBox_Service.Controls.Add(this.textBox_Service_Path);
			this.groupBox_Service.Controls.Add(this.panel_ampel);
			this.groupBox_Service.Location = new System.Drawing.Point(13, 13);
			this.groupBox_Service.Name = "groupBox_Service";
			this.groupBox_Service.Size = new System.Drawing.Size(430, 80);
			this.groupBox_Service.TabIndex = 100;
			this.groupBox_Service.TabStop = false;
			this.groupBox_Service.Text = "Service";
			// 
			// button_Service_Delete
			// 
			this.button_Service_Delete.Enabled = false;
			this.button_Service_Delete.Location = new System.Drawing.Point(264, 48);
			this.button_Service_Delete.Name = "button_Service_Delete";
			this.button_Service_Delete.Size = new System.Drawing.Size(75, 22);
			this.button_Service_Delete.TabIndex = 1;
			this.button_Service_Delete.Text = "Delete";
			this.button_Service_Delete.UseVisualStyleBackColor = true;
			this.button_Service_Delete.Click += new System.EventHandler(this.button_Service_Delete_Click);
			// 
			// label_Service_Path
			// 
			this.label_Service_Path.Location = new System.Drawing.Point(26, 25);
			this.label_Service_Path.Name = "label_Service_Path";
			this.label_Service_Path.Size = new System.Drawing.Size(46, 13);
			this.label_Service_Path.TabIndex = 14;
			this.label_Service_Path.Text = "Path:";
			this.label_Service_Path.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// button_Service_Create
			// 
			this.button_Service_Create.Enabled = false;
			this.button_Service_Create.Location = new System.Drawing.Point(345, 48);
			this.button_Service_Create.Name = "button_Service_Create";
			this.button_Service_Create.Size = new System.Drawing.Size(75, 22);
			this.button_Service_Create.TabIndex = 0;
			this.button_Service_Create.Text = "Create";
			this.button_Service_Create.UseVisualStyleBackColor = true;
			this.button_Service_Create.Click += new System.EventHandler(this.button_Service_Create_Click);
			// 
			// button_Service_Path
			// 
			this.button_Service_Path.Enabled = false;
			this.button_Service_Path.Location = new System.Drawing.Point(386, 21);
			this.button_Service_Path.Name = "button_Service_Path";
			this.button_Service_Path.Size = new System.Drawing.Size(34, 22);
			this.button_Service_Path.TabIndex = 4;
			this.button_Service_Path.Text = "...";
			this.button_Service_Path.UseVisualStyleBackColor = true;
			this.button_Service_Path.Click += new System.EventHandler(this.button_Service_Path_Click);
			// 
			// textBox_Service_Path
			// 
			this.textBox_Service_Path.Enabled = false;
			this.textBox_Service_Path.Location = new System.Drawing.Point(76, 22);
			this.textBox_Service_Path.Name = "textBox_Service_Path";
			this.textBox_Service_Path.Size = new System.Drawing.Size(304, 20);
			this.textBox_Service_Path.TabIndex = 5;
			// 
			// panel_ampel
			// 
			this.panel_ampel.Controls.Add(this.button_Service_Start);
			this.panel_ampel.Controls.Add(this.button_Service_Stop);
			this.panel_ampel.Controls.Add(this.label_led);
			this.panel_ampel.Location = new System.Drawing.Point(11, 40);
			this.panel_ampel.Name = "panel_ampel";
			this.panel_ampel.Size = new System.Drawing.Size(59, 37);
			this.panel_ampel.TabIndex = 16;
			// 
			// button_Service_Start
			// 
			this.button_Service_Start.Enabled = false;
			this.button_Service_Start.Image = global::ThinkPadHotkey.Properties.Resources.run;
			this.button_Service_Start.Location = new System.Drawing.Point(35, 14);
			this.button_Service_Start.Name = "button_Service_Start";
			this.button_Service_Start.Size = new System.Drawing.Size(20, 20);
			this.button_Service_Start.TabIndex = 2;
			this.toolTip_Service.SetToolTip(this.button_Service_Start, "Start Service");
			this.button_Service_Start.UseVisualStyleBackColor = true;
			this.button_Service_Start.Click += new System.EventHandler(this.button_Service_Start_Click);
			// 
			// button_Service_Stop
			// 
			this.button_Service_Stop.Enabled = false;
			this.button_Service_Stop.Image = global::ThinkPadHotkey.Properties.Resources.stop;
			this.button_Service_Stop.Location = new System.Drawing.Point(15, 14);
			this.button_Service_Stop.Name = "button_Service_Stop";
			this.button_Service_Stop.Size = new System.Drawing.Size(20, 20);
			this.button_Service_Stop.TabIndex = 3;
			this.toolTip_Service.SetToolTip(this.button_Service_Stop, "Stop Service");
			this.button_Service_Stop.UseVisualStyleBackColor = true;
			this.button_Service_Stop.Click += new System.EventHandler(this.button_Service_Stop_Click);
			// 
			// label_led
			// 
			this.label_led.Image = global::ThinkPadHotkey.Properties.Resources.ampel;
			this.label_led.Location = new System.Drawing.Point(0, 0);
			this.label_led.Name = "label_led";
			this.label_led.Size = new System.Drawing.Size(13, 33);
			this.label_led.TabIndex = 15;
			this.label_led.Visible = false;
			// 
			// groupBox_Hotkey
			// 
			this.groupBox_Hotkey.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox_Hotkey.Controls.Add(this.checkBox_Hotkey_ShortPath);
			this.groupBox_Hotkey.Controls.Add(this.label_Hotkey_ShortPath);
			this.groupBox_Hotkey.Controls.Add(this.button_Hotkey_Overview);
			this.groupBox_Hotkey.Controls.Add(this.label_attention);
			this.groupBox_Hotkey.Controls.Add(this.label_icon);
			this.groupBox_Hotkey.Controls.Add(this.button_Hotkey_Reset);
			this.groupBox_Hotkey.Controls.Add(this.button_Hotkey_Register);
			this.groupBox_Hotkey.Controls.Add(this.comboBox_Hotkey_Button);
			this.groupBox_Hotkey.Controls.Add(this.label_Hotkey_Button);
			this.groupBox_Hotkey.Controls.Add(this.label_Hotkey_Parameter);
			this.groupBox_Hotkey.Controls.Add(this.textBox_Hotkey_Parameter);
			this.groupBox_Hotkey.Controls.Add(this.label_Hotkey_Executable);
			this.groupBox_Hotkey.Controls.Add(this.button_Hotkey_File);
			this.groupBox_Hotkey.Controls.Add(this.textBox_Hotkey_File);
			this.groupBox_Hotkey.Location = new System.Drawing.Point(13, 99);
			this.groupBox_Hotkey.Name = "groupBox_Hotkey";
			this.groupBox_Hotkey.Size = new System.Drawing.Size(430, 135);
			this.groupBox_Hotkey.TabIndex = 100;
			this.groupBox_Hotkey.TabStop = false;
			this.groupBox_Hotkey.Text = "Hotkey";
			// 
			// checkBox_Hotkey_ShortPath
			// 
			this.checkBox_Hotkey_ShortPath.AutoSize = true;
			this.checkBox_Hotkey_ShortPath.Enabled = false;
			this.checkBox_Hotkey_ShortPath.Location = new System.Drawing.Point(76, 107);
			this.checkBox_Hotkey_ShortPath.Name = "checkBox_Hotkey_ShortPath";
			this.checkBox_Hotkey_ShortPath.Size = new System.Drawing.Size(15, 14);
			this.checkBox_Hotkey_ShortPath.TabIndex = 22;
			this.checkBox_Hotkey_ShortPath.UseVisualStyleBackColor = true;
			// 
			// label_Hotkey_ShortPath
			// 
			this.label_Hotkey_ShortPath.Location = new System.Drawing.Point(12, 107);
			this.label_Hotkey_ShortPath.Name = "label_Hotkey_ShortPath";
			this.label_Hotkey_ShortPath.Size = new System.Drawing.Size(60, 13);
			this.label_Hotkey_ShortPath.TabIndex = 21;
			this.label_Hotkey_ShortPath.Text = "ShortPath:";
			this.label_Hotkey_ShortPath.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// button_Hotkey_Overview
			// 
			this.button_Hotkey_Overview.Location = new System.Drawing.Point(183, 103);
			this.button_Hotkey_Overview.Name = "button_Hotkey_Overview";
			this.button_Hotkey_Overview.Size = new System.Drawing.Size(75, 22);
			this.button_Hotkey_Overview.TabIndex = 20;
			this.button_Hotkey_Overview.Text = "Overview";
			this.button_Hotkey_Overview.UseVisualStyleBackColor = true;
			this.button_Hotkey_Overview.Visible = false;
			this.button_Hotkey_Overview.Click += new System.EventHandler(this.button_Hotkey_Overview_Click);
			// 
			// label_attention
			// 
			this.label_attention.AutoSize = true;
			this.label_attention.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(211)))), ((int)(((byte)(90)))), ((int)(((byte)(0)))));
			this.label_attention.Location = new System.Drawing.Point(237, 25);
			this.label_attention.Name = "label_attention";
			this.label_attention.Size = new System.Drawing.Size(175, 13);
			this.label_attention.TabIndex = 19;
			this.label_attention.Text = "no file registered (currently disabled)";
			this.label_attention.Visible = false;
			// 
			// label_icon
			// 
			this.label_icon.Image = global::ThinkPadHotkey.Properties.Resources.attention;
			this.label_icon.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.label_icon.Location = new System.Drawing.Point(214, 22);
			this.label_icon.Name = "label_icon";
			this.label_icon.Size = new System.Drawing.Size(20, 20);
			this.label_icon.TabIndex = 18;
			this.label_icon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label_icon.Visible = false;
			// 
			// button_Hotkey_Reset
			// 
			this.button_Hotkey_Reset.Enabled = false;
			this.button_Hotkey_Reset.Location = new System.Drawing.Point(264, 103);
			this.button_Hotkey_Reset.Name = "button_Hotkey_Reset";
			this.button_Hotkey_Reset.Size = new System.Drawing.Size(75, 22);
			this.button_Hotkey_Reset.TabIndex = 11;
			this.button_Hotkey_Reset.Text = "Reset";
			this.button_Hotkey_Reset.UseVisualStyleBackColor = true;
			this.button_Hotkey_Reset.Click += new System.EventHandler(this.button_Hotkey_Reset_Click);
			// 
			// button_Hotkey_Register
			// 
			this.button_Hotkey_Register.Enabled = false;
			this.button_Hotkey_Register.Location = new System.Drawing.Point(345, 103);
			this.button_Hotkey_Register.Name = "button_Hotkey_Register";
			this.button_Hotkey_Register.Size = new System.Drawing.Size(75, 22);
			this.button_Hotkey_Register.TabIndex = 10;
			this.button_Hotkey_Register.Text = "Register";
			this.button_Hotkey_Register.UseVisualStyleBackColor = true;
			this.button_Hotkey_Register.Click += new System.EventHandler(this.button_Hotkey_Register_Click);
			// 
			// comboBox_Hotkey_Button
			// 
			this.comboBox_Hotkey_Button.DropDownHeight = 80;
			this.comboBox_Hotkey_Button.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_Hotkey_Button.FormattingEnabled = true;
			this.comboBox_Hotkey_Button.IntegralHeight = false;
			this.comboBox_Hotkey_Button.Location = new System.Drawing.Point(76, 22);
			this.comboBox_Hotkey_Button.Name = "comboBox_Hotkey_Button";
			this.comboBox_Hotkey_Button.Size = new System.Drawing.Size(121, 21);
			this.comboBox_Hotkey_Button.TabIndex = 6;
			// 
			// label_Hotkey_Button
			// 
			this.label_Hotkey_Button.Location = new System.Drawing.Point(12, 26);
			this.label_Hotkey_Button.Name = "label_Hotkey_Button";
			this.label_Hotkey_Button.Size = new System.Drawing.Size(60, 13);
			this.label_Hotkey_Button.TabIndex = 15;
			this.label_Hotkey_Button.Text = "Button:";
			this.label_Hotkey_Button.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label_Hotkey_Parameter
			// 
			this.label_Hotkey_Parameter.Location = new System.Drawing.Point(12, 80);
			this.label_Hotkey_Parameter.Name = "label_Hotkey_Parameter";
			this.label_Hotkey_Parameter.Size = new System.Drawing.Size(60, 13);
			this.label_Hotkey_Parameter.TabIndex = 17;
			this.label_Hotkey_Parameter.Text = "Parameter:";
			this.label_Hotkey_Parameter.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// textBox_Hotkey_Parameter
			// 
			this.textBox_Hotkey_Parameter.Enabled = false;
			this.textBox_Hotkey_Parameter.Location = new System.Drawing.Point(76, 77);
			this.textBox_Hotkey_Parameter.Name = "textBox_Hotkey_Parameter";
			this.textBox_Hotkey_Parameter.Size = new System.Drawing.Size(343, 20);
			this.textBox_Hotkey_Parameter.TabIndex = 9;
			// 
			// label_Hotkey_Executable
			// 
			this.label_Hotkey_Executable.Location = new System.Drawing.Point(12, 53);
			this.label_Hotkey_Executable.Name = "label_Hotkey_Executable";
			this.label_Hotkey_Executable.Size = new System.Drawing.Size(60, 13);
			this.label_Hotkey_Executable.TabIndex = 16;
			this.label_Hotkey_Executable.Text = "File:";
			this.label_Hotkey_Executable.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// button_Hotkey_File
			// 
			this.button_Hotkey_File.Enabled = false;
			this.button_Hotkey_File.Location = new System.Drawing.Point(386, 49);
			this.button_Hotkey_File.Name = "button_Hotkey_File";
			this.button_Hotkey_File.Size = new System.Drawing.Size(34, 22);
			this.button_Hotkey_File.TabIndex = 7;
			this.button_Hotkey_File.Text = "...";
			this.button_Hotkey_File.UseVisualStyleBackColor = true;
			this.button_Hotkey_File.Click += new System.EventHandler(this.button_Hotkey_File_Click);
			// 
			// textBox_Hotkey_File
			// 
			this.textBox_Hotkey_File.Enabled = false;
			this.textBox_Hotkey_File.Location = new System.Drawing.Point(76, 50);
			this.textBox_Hotkey_File.Name = "textBox_Hotkey_File";
			this.textBox_Hotkey_File.Size = new System.Drawing.Size(304, 20);
			this.textBox_Hotkey_File.TabIndex = 8;
			// 
			// groupBox_Status
			// 
			this.groupBox_Status.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox_Status.Controls.Add(this.textBox_Status);
			this.groupBox_Status.Location = new System.Drawing.Point(13, 240);
			this.groupBox_Status.Name = "groupBox_Status";
			this.groupBox_Status.Padding = new System.Windows.Forms.Padding(7, 10, 7, 10);
			this.groupBox_Status.Size = new System.Drawing.Size(430, 98);
			this.groupBox_Status.TabIndex = 100;
			this.groupBox_Status.TabStop = false;
			this.groupBox_Status.Text = "Status";
			// 
			// textBox_Status
			// 
			this.textBox_Status.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox_Status.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBox_Status.Font = new System.Drawing.Font("Consolas", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.textBox_Status.Location = new System.Drawing.Point(7, 23);
			this.textBox_Status.Multiline = true;
			this.textBox_Status.Name = "textBox_Status";
			this.textBox_Status.ReadOnly = true;
			this.textBox_Status.Size = new System.Drawing.Size(416, 65);
			this.textBox_Status.TabIndex = 100;
			// 
			// folderBrowserDialog_Service
			// 
			this.folderBrowserDialog_Service.Description = "Choose path for ThinkPad Hotkey Service";
			// 
			// openFileDialog_Hotkey
			// 
			this.openFileDialog_Hotkey.Filter = "All Files|*.*|Executables|*.exe|Batch|*.bat|Command|*.cmd";
			this.openFileDialog_Hotkey.FilterIndex = 2;
			this.openFileDialog_Hotkey.Title = "ThinkPad Hotkey File";
			// 
			// timer_Service
			// 
			this.timer_Service.Interval = 1000;
			this.timer_Service.Tick += new System.EventHandler(this.timer_Service_Tick);
			// 
			// Hotkey
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(456, 351);
			this.Controls.Add(this.groupBox_Status);
			this.Controls.Add(this.groupBox_Hotkey);
			this.Controls.Add(this.groupBox_Service);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(472, 390);
			this.MinimumSize = new System.Drawing.Size(472, 390);
			this.Name = "Hotkey";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "ThinkPad Hotkey";
			this.Load += new System.EventHandler(this.Hotkey_Load);
			this.groupBox_Service.ResumeLayout(false);
			this.groupBox_Service.PerformLayout();
			this.panel_ampel.ResumeLayout(false);
			this.groupBox_Hotkey.ResumeLayout(false);
			this.groupBox_Hotkey.PerformLayout();
			this.groupBox_Status.ResumeLayout(false);
			this.groupBox_Status.PerformLayout();
			this.ResumeLayout(false);

			}
		}
	}
