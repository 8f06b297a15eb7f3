/*
 * Copies the connection fields into static settings on ActionManager, asks it to open and test a
 * connection, and then runs an import, an export, or a combined sync against a sync folder. That
 * folder is either the user's temp directory or a path the user chose. ActionManager is the state
 * shared across all handlers: the form fills the fields from it on load and writes them back
 * before every database action. The constructor subscribes to ActionManager's progress callbacks
 * so they move the progress bar. The radio buttons switch between default and custom paths, the
 * server-type list switches between file and server credentials, and a toggle button grows or
 * shrinks the window to show the sync options.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;

namespace WarehousePro_1C
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// The three progress handlers write straight to progressBar, so they must be raised on the
        /// thread that owns this form. Set the maximum before any value, or ProgressBar rejects a
        /// value above the old maximum.
        /// </summary>
        public MainForm()
        {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();
            // Fixes the UI thread's culture to ru-RU, so number and date formatting and parsing
            // done on this thread afterwards follows Russian rules whatever the machine's
            // settings.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("ru-RU");
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("ru-RU");

            ActionManager.progressSetValue += delegate(int value) { progressBar.Value = value; };
            ActionManager.progressSetMaxValue += delegate(int value) { progressBar.Maximum = value; };
            ActionManager.progressIncrement += delegate() { progressBar.Increment(1); };
        }

        /// <summary>
        /// InitDBSettings must run first because the six fields it fills are read right after it.
        /// Setting SelectedIndex fires cbServerType_SelectedIndexChanged when the index actually
        /// changes, which enables the matching input boxes.
        /// </summary>
        void MainForm_Load(object sender, EventArgs e)
        {
            ActionManager.InitDBSettings();
            cbServerType.SelectedIndex = ActionManager.serverTypeIndex;
            txtDatabasePath.Text = ActionManager.databasePath;
            txtServer.Text = ActionManager.server;
            txtDatabase.Text = ActionManager.databaseName;
            txtUserName.Text = ActionManager.userName;
            txtPassword.Text = ActionManager.password;

            // 275 is the compact height; btnExpand_Click compares against exactly this value to
            // decide which way to toggle.
            this.Height = 275;
        }

        /// <summary>
        /// Runs a full sync in a fixed order: connect, load settings, choose the folder, import
        /// 1CtoMI.xml from it if the file exists, mark that file processed, then export into the
        /// same folder. A failed import stops the sync before the export. A missing input file
        /// skips the import and goes straight to the export.
        /// </summary>
        void btnSync_Click(object sender, EventArgs e)
        {
            UpdateActionManagerConnSettings();
            if (!ActionManager.CreateAndTestConnection())
            {
                MessageBox.Show("Connection could not be established!", "Connection failed", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // Called only once the connection test has passed, as in the import and export
            // handlers.
            ActionManager.InitWarehouseProSettings();
            string syncFolder = System.IO.Path.GetTempPath();
            if (radioBtnCustom.Checked)
            {
                // Only a custom folder is checked here; the temp path from the default mode is
                // used without a check.
                if (!System.IO.Directory.Exists(txtSyncDirectory.Text))
                {
                    MessageBox.Show("The output directory was not found! Please make sure the path is correct!", "Directory not found", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                else
                {
                    syncFolder = txtSyncDirectory.Text;
                }
            }

            // The input file name is fixed, so both sync and import look for the same 1CtoMI.xml
            // in the chosen folder.
            string syncFile = syncFolder + @"\1CtoMI.xml";
            if (System.IO.File.Exists(syncFile))
            {
                if (!ActionManager.ImportFromXmlFile(syncFile))
                {
                    MessageBox.Show("An error occured while importing data!", "Unsuccessful import", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // Marks the file only after a successful import, so a failed file stays unmarked.
                ActionManager.UpdateProcessedFile(syncFile);
            }
            if (!ActionManager.Export(syncFolder))
            {
                MessageBox.Show("An error occured while exporting data!", "Unsuccessful export", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            MessageBox.Show("Operation completed successfully!", "Operation complete", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// In custom mode a non-empty input file name takes priority and is imported directly. With
        /// an empty name it falls back to the custom sync folder. In default mode it uses the temp
        /// folder. Example: Custom checked, file box empty, folder box "D:\sync", so it imports
        /// D:\sync\1CtoMI.xml if that file is there.
        /// </summary>
        void btnImport_Click(object sender, EventArgs e)
        {
            UpdateActionManagerConnSettings();
            if (!ActionManager.CreateAndTestConnection())
            {
                MessageBox.Show("Connection could not be established!", "Connection failed", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            ActionManager.InitWarehouseProSettings();
            string syncFolder = System.IO.Path.GetTempPath();
            if (radioBtnCustom.Checked)
            {
                if (!string.IsNullOrEmpty(txtInputFileName.Text))
                {
                    if (System.IO.File.Exists(txtInputFileName.Text))
                    {
                        if (ActionManager.ImportFromXmlFile(txtInputFileName.Text))
                        {
                            ActionManager.UpdateProcessedFile(txtInputFileName.Text);
                            MessageBox.Show("Operation completed successfully!", "Operation complete", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                        MessageBox.Show("The file could not be imported!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    else
                    {
                        MessageBox.Show("Input file was not found! Please make sure the path and file name are correct!", "File not found", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                }
                else
                {
                    // The folder box may be empty here. Directory.Exists returns false for an
                    // empty string, so the not-found message below is shown instead of a file
                    // lookup.
                    syncFolder = txtSyncDirectory.Text;
                }
            }

            if (!System.IO.Directory.Exists(syncFolder))
            {
                MessageBox.Show(string.Format("Directory {0} could not be found!", syncFolder), "Directory not found", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            string syncFile = syncFolder + @"\1CtoMI.xml";
            if (System.IO.File.Exists(syncFile))
            {
                if (ActionManager.ImportFromXmlFile(syncFile))
                {
                    ActionManager.UpdateProcessedFile(syncFile);
                    MessageBox.Show("Operation completed successfully!", "Operation complete", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                MessageBox.Show("The file could not be imported!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                // A missing sync file is reported as information, not as an error, because an
                // empty sync folder is a normal state.
                MessageBox.Show("No file to import!", "Operation complete", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Unlike btnSync_Click, this checks that the folder exists in both modes before exporting.
        /// </summary>
        void btnExport_Click(object sender, EventArgs e)
        {
            UpdateActionManagerConnSettings();
            if (!ActionManager.CreateAndTestConnection())
            {
                MessageBox.Show("Connection could not be established!", "Connection failed", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            ActionManager.InitWarehouseProSettings();
            string syncFolder = System.IO.Path.GetTempPath();
            if (radioBtnCustom.Checked)
            {
                syncFolder = txtSyncDirectory.Text;
            }

            if (!System.IO.Directory.Exists(syncFolder))
            {
                MessageBox.Show(string.Format("Directory {0} could not be found!", syncFolder), "Directory not found", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            if (ActionManager.Export(syncFolder))
            {
                MessageBox.Show("Operation completed successfully!", "Operation complete", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show("An error occured while exporting data!", "Unsuccessful export", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Tables are dropped only when the connection succeeds and the user answers Yes. No result
        /// is checked and no completion message follows.
        /// </summary>
        void btnDeleteSyncData_Click(object sender, EventArgs e)
        {
            UpdateActionManagerConnSettings();
            if (!ActionManager.CreateAndTestConnection())
            {
                MessageBox.Show("Connection could not be established!", "Connection failed", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            if (MessageBox.Show("This will clear all synchronization data! Are you sure you want to continue?", "Confirm deletion", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                ActionManager.DropSyncTables();
            }
        }

        /// <summary>
        /// Only tests the connection. It does not load any settings through
        /// InitWarehouseProSettings.
        /// </summary>
        void btnTestConnection_Click(object sender, EventArgs e)
        {
            UpdateActionManagerConnSettings();
            if (ActionManager.CreateAndTestConnection())
            {
                MessageBox.Show("Connection was established successfully!", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show("Connection could not be established!", "Connection failed", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Index 0 is "MS Access" in the designer's list and needs only a file path. Every other
        /// entry uses server, database, user and password. Example: picking "MySQL" at index 2
        /// disables the path box and its browse button.
        /// </summary>
        void cbServerType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbServerType.SelectedIndex == 0)
            {
                // For .mdb
                txtDatabasePath.Enabled = true;
                btnBrowseDbPath.Enabled = true;
                txtServer.Enabled = false;
                txtDatabase.Enabled = false;
                txtUserName.Enabled = false;
                txtPassword.Enabled = false;
            }
            else
            {
                txtDatabasePath.Enabled = false;
                btnBrowseDbPath.Enabled = false;
                txtServer.Enabled = true;
                txtDatabase.Enabled = true;
                txtUserName.Enabled = true;
                txtPassword.Enabled = true;
            }
        }

        /// <summary>
        /// Must run before each CreateAndTestConnection, because ActionManager connects with these
        /// static fields. Without it, the values from the last load or action would be used instead
        /// of what is on screen.
        /// </summary>
        private void UpdateActionManagerConnSettings()
        {
            // Initialize variables used to save details about DB connection
            ActionManager.serverTypeIndex = cbServerType.SelectedIndex;
            ActionManager.databasePath = txtDatabasePath.Text;
            ActionManager.server = txtServer.Text;
            ActionManager.databaseName = txtDatabase.Text;
            ActionManager.userName = txtUserName.Text;
            ActionManager.password = txtPassword.Text;
        }

        /// <summary>
        /// Only radioBtnDefault is wired to this handler. The two buttons share groupBoxOptions, so
        /// checking Custom unchecks Default and raises this event too, which covers both
        /// directions.
        /// </summary>
        void radioBtn_CheckedChanged(object sender, EventArgs e)
        {
            txtInputFileName.Enabled = !radioBtnDefault.Checked;
            btnBrowseInputFile.Enabled = !radioBtnDefault.Checked;
            txtSyncDirectory.Enabled = !radioBtnDefault.Checked;
            btnBrowseSyncFolder.Enabled = !radioBtnDefault.Checked;
        }

        /// <summary>
        /// 275 shows only the database settings and the main buttons. 430 also shows the Sync
        /// Options group and the progress bar, which sits at y=361. Any height other than 275
        /// collapses back to 275.
        /// </summary>
        void btnExpand_Click(object sender, EventArgs e)
        {
            if (this.Height == 275)
            {
                this.Height = 430;
                btnExpand.Text = "<< Less";
            }
            else
            {
                this.Height = 275;
                btnExpand.Text = "More >>";
            }
        }

        /// <summary>
        /// Picks the folder by the same rule as export and opens it in Explorer. If the folder does
        /// not exist, nothing happens and no message is shown.
        /// </summary>
        void btnOpenSyncFolder_Click(object sender, EventArgs e)
        {
            string syncFolder = radioBtnDefault.Checked ? System.IO.Path.GetTempPath() : txtSyncDirectory.Text;
            if (System.IO.Directory.Exists(syncFolder))
            {
                System.Diagnostics.Process.Start("explorer.exe", syncFolder);
            }
        }

        void btnBrowseDbPath_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog userChosenFile = new OpenFileDialog())
            {
                userChosenFile.Title = "Open Access Database";
                // Starts the dialog in the install path held by ActionManager. The filter shows
                // only .mdb files, which matches the MS Access choice at index 0.
                userChosenFile.InitialDirectory = ActionManager.warehouseProInstallPath;
                userChosenFile.Filter = "Access Database File (*.mdb) |*.mdb";
                if (userChosenFile.ShowDialog() == DialogResult.OK)
                {
                    txtDatabasePath.Text = userChosenFile.FileName;
                }
            }
        }

        void btnBrowseInputFile_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog userChosenFile = new OpenFileDialog())
            {
                userChosenFile.Title = "Choose input file";
                // Opens the dialog in the folder of the current file when that file exists,
                // otherwise in the temp folder.
                if (System.IO.File.Exists(txtInputFileName.Text))
                {
                    userChosenFile.InitialDirectory = System.IO.Path.GetDirectoryName(txtInputFileName.Text);
                }
                else
                {
                    userChosenFile.InitialDirectory = System.IO.Path.GetTempPath();
                }
                userChosenFile.Filter = "Input File Name(*.xml)|*.xml";
                if (userChosenFile.ShowDialog() == DialogResult.OK)
                {
                    txtInputFileName.Text = userChosenFile.FileName;
                }
            }
        }

        void btnBrowseSyncFolder_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog userChosenFolder = new FolderBrowserDialog())
            {
                // Preselects the current folder only when it exists, otherwise the temp folder. A
                // cancelled dialog leaves the text box unchanged.
                if (System.IO.Directory.Exists(txtSyncDirectory.Text))
                {
                    userChosenFolder.SelectedPath = txtSyncDirectory.Text;
                }
                else
                {
                    userChosenFolder.SelectedPath = System.IO.Path.GetTempPath();
                }
                if (userChosenFolder.ShowDialog() == DialogResult.OK)
                {
                    txtSyncDirectory.Text = userChosenFolder.SelectedPath;
                }
            }
        }
    }
}
