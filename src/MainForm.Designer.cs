using System;
using System.Windows.Forms;

namespace WarehousePro_1C
{
	partial class MainForm
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button btnExport;
		private System.Windows.Forms.Button btnImport;
		private System.Windows.Forms.TextBox txtServer;
		private System.Windows.Forms.TextBox txtDatabase;
		private System.Windows.Forms.TextBox txtUserName;
		private System.Windows.Forms.ComboBox cbServerType;
		private System.Windows.Forms.Label lblServerType;
		private System.Windows.Forms.Label lblDatabasePath;
		private System.Windows.Forms.Label lblServer;
		private System.Windows.Forms.Label lblDatabase;
		private System.Windows.Forms.Label lblUserName;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.GroupBox groupBoxDBSettings;
        private System.Windows.Forms.Button btnTestConnection;
        private System.Windows.Forms.Button btnSync;
        private TextBox txtDatabasePath;
        private TextBox txtPassword;
        private ProgressBar progressBar;
        private Button btnDeleteSyncData;
        private System.Windows.Forms.GroupBox groupBoxOptions;
        private System.Windows.Forms.RadioButton radioBtnCustom;
        private System.Windows.Forms.RadioButton radioBtnDefault;
        private TextBox txtSyncDirectory;
        private Label lblInputFilename;
        private TextBox txtInputFileName;
        private Label lblOutputDirectory;
        private Button btnExpand;
        private Button btnOpenSyncFolder;
        private Button btnBrowseDbPath;
        private Button btnBrowseInputFile;
        private Button btnBrowseSyncFolder;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnImport = new System.Windows.Forms.Button();
            this.txtServer = new System.Windows.Forms.TextBox();
            this.txtDatabase = new System.Windows.Forms.TextBox();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.cbServerType = new System.Windows.Forms.ComboBox();
            this.lblServerType = new System.Windows.Forms.Label();
            this.lblDatabasePath = new System.Windows.Forms.Label();
            this.lblServer = new System.Windows.Forms.Label();
            this.lblDatabase = new System.Windows.Forms.Label();
            this.lblUserName = new System.Windows.Forms.Label();
            this.lblPassword = new System.Windows.Forms.Label();
            this.groupBoxDBSettings = new System.Windows.Forms.GroupBox();
            this.btnBrowseDbPath = new System.Windows.Forms.Button();
            this.txtDatabasePath = new System.Windows.Forms.TextBox();
            this.btnTestConnection = new System.Windows.Forms.Button();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.btnSync = new System.Windows.Forms.Button();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.btnDeleteSyncData = new System.Windows.Forms.Button();
            this.groupBoxOptions = new System.Windows.Forms.GroupBox();
            this.btnBrowseSyncFolder = new System.Windows.Forms.Button();
            this.btnBrowseInputFile = new System.Windows.Forms.Button();
            this.btnOpenSyncFolder = new System.Windows.Forms.Button();
            this.lblInputFilename = new System.Windows.Forms.Label();
            this.txtInputFileName = new System.Windows.Forms.TextBox();
            this.txtSyncDirectory = new System.Windows.Forms.TextBox();
            this.radioBtnCustom = new System.Windows.Forms.RadioButton();
            this.radioBtnDefault = new System.Windows.Forms.RadioButton();
            this.lblOutputDirectory = new System.Windows.Forms.Label();
            this.btnExpand = new System.Windows.Forms.Button();
            this.groupBoxDBSettings.SuspendLayout();
            this.groupBoxOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(386, 76);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(53, 23);
            this.btnExport.TabIndex = 7;
            this.btnExport.Text = "Export";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnImport
            // 
            this.btnImport.Location = new System.Drawing.Point(386, 52);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(53, 23);
            this.btnImport.TabIndex = 4;
            this.btnImport.Text = "Import";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // txtServer
            // 
            this.txtServer.Location = new System.Drawing.Point(111, 78);
            this.txtServer.Name = "txtServer";
            this.txtServer.Size = new System.Drawing.Size(225, 20);
            this.txtServer.TabIndex = 5;
            // 
            // txtDatabase
            // 
            this.txtDatabase.Location = new System.Drawing.Point(111, 104);
            this.txtDatabase.Name = "txtDatabase";
            this.txtDatabase.Size = new System.Drawing.Size(225, 20);
            this.txtDatabase.TabIndex = 7;
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new System.Drawing.Point(111, 130);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(225, 20);
            this.txtUserName.TabIndex = 9;
            // 
            // cbServerType
            // 
            this.cbServerType.FormattingEnabled = true;
            this.cbServerType.Items.AddRange(new object[] {
            "MS Access",
            "MSDE",
            "MySQL",
            "MS SQL",
            "Oracle"});
            this.cbServerType.Location = new System.Drawing.Point(111, 25);
            this.cbServerType.Name = "cbServerType";
            this.cbServerType.Size = new System.Drawing.Size(225, 21);
            this.cbServerType.TabIndex = 1;
            this.cbServerType.SelectedIndexChanged += new System.EventHandler(this.cbServerType_SelectedIndexChanged);
            // 
            // lblServerType
            // 
            this.lblServerType.AutoSize = true;
            this.lblServerType.Location = new System.Drawing.Point(28, 28);
            this.lblServerType.Name = "lblServerType";
            this.lblServerType.Size = new System.Drawing.Size(64, 13);
            this.lblServerType.TabIndex = 0;
            this.lblServerType.Text = "Server type:";
            // 
            // lblDatabasePath
            // 
            this.lblDatabasePath.AutoSize = true;
            this.lblDatabasePath.Location = new System.Drawing.Point(28, 55);
            this.lblDatabasePath.Name = "lblDatabasePath";
            this.lblDatabasePath.Size = new System.Drawing.Size(80, 13);
            this.lblDatabasePath.TabIndex = 2;
            this.lblDatabasePath.Text = "Database path:";
            // 
            // lblServer
            // 
            this.lblServer.AutoSize = true;
            this.lblServer.Location = new System.Drawing.Point(28, 81);
            this.lblServer.Name = "lblServer";
            this.lblServer.Size = new System.Drawing.Size(41, 13);
            this.lblServer.TabIndex = 4;
            this.lblServer.Text = "Server:";
            // 
            // lblDatabase
            // 
            this.lblDatabase.AutoSize = true;
            this.lblDatabase.Location = new System.Drawing.Point(28, 107);
            this.lblDatabase.Name = "lblDatabase";
            this.lblDatabase.Size = new System.Drawing.Size(56, 13);
            this.lblDatabase.TabIndex = 6;
            this.lblDatabase.Text = "Database:";
            // 
            // lblUserName
            // 
            this.lblUserName.AutoSize = true;
            this.lblUserName.Location = new System.Drawing.Point(28, 133);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(32, 13);
            this.lblUserName.TabIndex = 8;
            this.lblUserName.Text = "User:";
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(28, 159);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(56, 13);
            this.lblPassword.TabIndex = 10;
            this.lblPassword.Text = "Password:";
            // 
            // groupBoxDBSettings
            // 
            this.groupBoxDBSettings.Controls.Add(this.btnBrowseDbPath);
            this.groupBoxDBSettings.Controls.Add(this.txtDatabasePath);
            this.groupBoxDBSettings.Controls.Add(this.btnTestConnection);
            this.groupBoxDBSettings.Controls.Add(this.lblServerType);
            this.groupBoxDBSettings.Controls.Add(this.lblPassword);
            this.groupBoxDBSettings.Controls.Add(this.txtServer);
            this.groupBoxDBSettings.Controls.Add(this.lblUserName);
            this.groupBoxDBSettings.Controls.Add(this.txtDatabase);
            this.groupBoxDBSettings.Controls.Add(this.lblDatabase);
            this.groupBoxDBSettings.Controls.Add(this.txtPassword);
            this.groupBoxDBSettings.Controls.Add(this.txtUserName);
            this.groupBoxDBSettings.Controls.Add(this.lblServer);
            this.groupBoxDBSettings.Controls.Add(this.cbServerType);
            this.groupBoxDBSettings.Controls.Add(this.lblDatabasePath);
            this.groupBoxDBSettings.Location = new System.Drawing.Point(12, 12);
            this.groupBoxDBSettings.Name = "groupBoxDBSettings";
            this.groupBoxDBSettings.Size = new System.Drawing.Size(355, 223);
            this.groupBoxDBSettings.TabIndex = 0;
            this.groupBoxDBSettings.TabStop = false;
            this.groupBoxDBSettings.Text = "Database settings";
            // 
            // btnBrowseDbPath
            // 
            this.btnBrowseDbPath.Location = new System.Drawing.Point(312, 52);
            this.btnBrowseDbPath.Name = "btnBrowseDbPath";
            this.btnBrowseDbPath.Size = new System.Drawing.Size(24, 20);
            this.btnBrowseDbPath.TabIndex = 13;
            this.btnBrowseDbPath.Text = "...";
            this.btnBrowseDbPath.UseVisualStyleBackColor = true;
            this.btnBrowseDbPath.Click += new System.EventHandler(this.btnBrowseDbPath_Click);
            // 
            // txtDatabasePath
            // 
            this.txtDatabasePath.Location = new System.Drawing.Point(111, 52);
            this.txtDatabasePath.Name = "txtDatabasePath";
            this.txtDatabasePath.Size = new System.Drawing.Size(201, 20);
            this.txtDatabasePath.TabIndex = 3;
            // 
            // btnTestConnection
            // 
            this.btnTestConnection.Location = new System.Drawing.Point(31, 182);
            this.btnTestConnection.Name = "btnTestConnection";
            this.btnTestConnection.Size = new System.Drawing.Size(305, 23);
            this.btnTestConnection.TabIndex = 12;
            this.btnTestConnection.Text = "Test";
            this.btnTestConnection.UseVisualStyleBackColor = true;
            this.btnTestConnection.Click += new System.EventHandler(this.btnTestConnection_Click);
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(111, 156);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(225, 20);
            this.txtPassword.TabIndex = 11;
            // 
            // btnSync
            // 
            this.btnSync.Location = new System.Drawing.Point(373, 17);
            this.btnSync.Name = "btnSync";
            this.btnSync.Size = new System.Drawing.Size(84, 41);
            this.btnSync.TabIndex = 1;
            this.btnSync.Text = "Sync";
            this.btnSync.UseVisualStyleBackColor = true;
            this.btnSync.Click += new System.EventHandler(this.btnSync_Click);
            // 
            // progressBar
            // 
            this.progressBar.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.progressBar.Location = new System.Drawing.Point(28, 361);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(408, 23);
            this.progressBar.TabIndex = 5;
            // 
            // btnDeleteSyncData
            // 
            this.btnDeleteSyncData.Location = new System.Drawing.Point(373, 110);
            this.btnDeleteSyncData.Name = "btnDeleteSyncData";
            this.btnDeleteSyncData.Size = new System.Drawing.Size(84, 43);
            this.btnDeleteSyncData.TabIndex = 2;
            this.btnDeleteSyncData.Text = "Delete Sync Data";
            this.btnDeleteSyncData.UseVisualStyleBackColor = true;
            this.btnDeleteSyncData.Click += new System.EventHandler(this.btnDeleteSyncData_Click);
            // 
            // groupBoxOptions
            // 
            this.groupBoxOptions.Controls.Add(this.btnBrowseSyncFolder);
            this.groupBoxOptions.Controls.Add(this.btnBrowseInputFile);
            this.groupBoxOptions.Controls.Add(this.btnOpenSyncFolder);
            this.groupBoxOptions.Controls.Add(this.lblInputFilename);
            this.groupBoxOptions.Controls.Add(this.txtInputFileName);
            this.groupBoxOptions.Controls.Add(this.txtSyncDirectory);
            this.groupBoxOptions.Controls.Add(this.radioBtnCustom);
            this.groupBoxOptions.Controls.Add(this.radioBtnDefault);
            this.groupBoxOptions.Controls.Add(this.btnExport);
            this.groupBoxOptions.Controls.Add(this.btnImport);
            this.groupBoxOptions.Controls.Add(this.lblOutputDirectory);
            this.groupBoxOptions.Location = new System.Drawing.Point(12, 241);
            this.groupBoxOptions.Name = "groupBoxOptions";
            this.groupBoxOptions.Size = new System.Drawing.Size(445, 108);
            this.groupBoxOptions.TabIndex = 4;
            this.groupBoxOptions.TabStop = false;
            this.groupBoxOptions.Text = "Sync Options";
            // 
            // btnBrowseSyncFolder
            // 
            this.btnBrowseSyncFolder.Enabled = false;
            this.btnBrowseSyncFolder.Location = new System.Drawing.Point(356, 78);
            this.btnBrowseSyncFolder.Name = "btnBrowseSyncFolder";
            this.btnBrowseSyncFolder.Size = new System.Drawing.Size(24, 20);
            this.btnBrowseSyncFolder.TabIndex = 15;
            this.btnBrowseSyncFolder.Text = "...";
            this.btnBrowseSyncFolder.UseVisualStyleBackColor = true;
            this.btnBrowseSyncFolder.Click += new System.EventHandler(this.btnBrowseSyncFolder_Click);
            // 
            // btnBrowseInputFile
            // 
            this.btnBrowseInputFile.Enabled = false;
            this.btnBrowseInputFile.Location = new System.Drawing.Point(356, 54);
            this.btnBrowseInputFile.Name = "btnBrowseInputFile";
            this.btnBrowseInputFile.Size = new System.Drawing.Size(24, 20);
            this.btnBrowseInputFile.TabIndex = 14;
            this.btnBrowseInputFile.Text = "...";
            this.btnBrowseInputFile.UseVisualStyleBackColor = true;
            this.btnBrowseInputFile.Click += new System.EventHandler(this.btnBrowseInputFile_Click);
            // 
            // btnOpenSyncFolder
            // 
            this.btnOpenSyncFolder.Location = new System.Drawing.Point(268, 22);
            this.btnOpenSyncFolder.Name = "btnOpenSyncFolder";
            this.btnOpenSyncFolder.Size = new System.Drawing.Size(171, 22);
            this.btnOpenSyncFolder.TabIndex = 8;
            this.btnOpenSyncFolder.Text = "Open Sync Folder";
            this.btnOpenSyncFolder.UseVisualStyleBackColor = true;
            this.btnOpenSyncFolder.Click += new System.EventHandler(this.btnOpenSyncFolder_Click);
            // 
            // lblInputFilename
            // 
            this.lblInputFilename.AutoSize = true;
            this.lblInputFilename.Location = new System.Drawing.Point(10, 57);
            this.lblInputFilename.Name = "lblInputFilename";
            this.lblInputFilename.Size = new System.Drawing.Size(84, 13);
            this.lblInputFilename.TabIndex = 2;
            this.lblInputFilename.Text = "Input File Name:";
            // 
            // txtInputFileName
            // 
            this.txtInputFileName.Enabled = false;
            this.txtInputFileName.Location = new System.Drawing.Point(100, 54);
            this.txtInputFileName.Name = "txtInputFileName";
            this.txtInputFileName.Size = new System.Drawing.Size(256, 20);
            this.txtInputFileName.TabIndex = 3;
            // 
            // txtSyncDirectory
            // 
            this.txtSyncDirectory.Enabled = false;
            this.txtSyncDirectory.Location = new System.Drawing.Point(100, 78);
            this.txtSyncDirectory.Name = "txtSyncDirectory";
            this.txtSyncDirectory.Size = new System.Drawing.Size(256, 20);
            this.txtSyncDirectory.TabIndex = 6;
            // 
            // radioBtnCustom
            // 
            this.radioBtnCustom.AutoSize = true;
            this.radioBtnCustom.Location = new System.Drawing.Point(78, 25);
            this.radioBtnCustom.Name = "radioBtnCustom";
            this.radioBtnCustom.Size = new System.Drawing.Size(60, 17);
            this.radioBtnCustom.TabIndex = 1;
            this.radioBtnCustom.Text = "Custom";
            this.radioBtnCustom.UseVisualStyleBackColor = true;
            // 
            // radioBtnDefault
            // 
            this.radioBtnDefault.AutoSize = true;
            this.radioBtnDefault.Checked = true;
            this.radioBtnDefault.Location = new System.Drawing.Point(13, 25);
            this.radioBtnDefault.Name = "radioBtnDefault";
            this.radioBtnDefault.Size = new System.Drawing.Size(59, 17);
            this.radioBtnDefault.TabIndex = 0;
            this.radioBtnDefault.TabStop = true;
            this.radioBtnDefault.Text = "Default";
            this.radioBtnDefault.UseVisualStyleBackColor = true;
            this.radioBtnDefault.CheckedChanged += new System.EventHandler(this.radioBtn_CheckedChanged);
            // 
            // lblOutputDirectory
            // 
            this.lblOutputDirectory.AutoSize = true;
            this.lblOutputDirectory.Location = new System.Drawing.Point(10, 81);
            this.lblOutputDirectory.Name = "lblOutputDirectory";
            this.lblOutputDirectory.Size = new System.Drawing.Size(66, 13);
            this.lblOutputDirectory.TabIndex = 5;
            this.lblOutputDirectory.Text = "Sync Folder:";
            // 
            // btnExpand
            // 
            this.btnExpand.Location = new System.Drawing.Point(373, 209);
            this.btnExpand.Name = "btnExpand";
            this.btnExpand.Size = new System.Drawing.Size(84, 26);
            this.btnExpand.TabIndex = 3;
            this.btnExpand.Text = "More >>";
            this.btnExpand.UseVisualStyleBackColor = true;
            this.btnExpand.Click += new System.EventHandler(this.btnExpand_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(464, 396);
            this.Controls.Add(this.btnExpand);
            this.Controls.Add(this.groupBoxOptions);
            this.Controls.Add(this.btnDeleteSyncData);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.btnSync);
            this.Controls.Add(this.groupBoxDBSettings);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "WarehousePro_1C Transfer Agent";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.groupBoxDBSettings.ResumeLayout(false);
            this.groupBoxDBSettings.PerformLayout();
            this.groupBoxOptions.ResumeLayout(false);
            this.groupBoxOptions.PerformLayout();
            this.ResumeLayout(false);

		}
		
	}
}
