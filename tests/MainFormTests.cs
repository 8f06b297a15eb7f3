/*
 * Drives MainForm through controls looked up by name. The tests load the connection settings from
 * a Warehouse Pro App.config that the registry points to, report import and export failures
 * through dialogs, and enable fields according to the server type and folder option.
 * ShowWithCustomFolder and Click are shared with ExchangeTests, which uses them to run a sync
 * through the form.
 */
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using Xunit;

namespace WarehousePro_1C.Tests
{
    public class MainFormTests
    {
        private const string KeyName = @"SOFTWARE\Telbebex\Warehouse Pro";

        /// <summary>
        /// Controls.Find searches nested containers too. A missing name makes the [0] index throw,
        /// and a control of another type makes the cast throw.
        /// </summary>
        private static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        [Fact]
        public void LoadFillsTheFieldsFromTheWarehouseProAppConfig()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            XmlDocument config = new XmlDocument();
            config.LoadXml("<configuration><appSettings/></configuration>");
            // The databasetype value 2 is expected to show as MySQL. The Cyrillic database name
            // checks that non-ASCII text survives the encrypt and decrypt round trip.
            string[,] settings = {
                { "databasetype", "2" }, { "servername", "WarehousePro10" },
                { "databasename", "Склад (main)" }, { "username", "admin10" }, { "userpassword", TestDb.Password } };
            for (int i = 0; i < settings.GetLength(0); i++)
            {
                XmlElement add = config.CreateElement("add");
                add.SetAttribute("key", settings[i, 0]);
                // Each value is stored encrypted; since SimpleEncrypt is its own inverse,
                // Crypto.DecryptText recovers it.
                add.SetAttribute("value", XMLHelper.SimpleEncrypt(settings[i, 1]));
                config.DocumentElement.FirstChild.AppendChild(add);
            }
            config.Save(Path.Combine(dir, "App.config"));
            // Install Path points at the temporary folder with a trailing slash, so the form loads
            // this App.config. Writing under HKEY_LOCAL_MACHINE needs administrator rights.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(KeyName))
                key.SetValue("Install Path", dir + "/");

            try
            {
                using (MainForm form = new MainForm())
                {
                    form.Show();
                    Assert.Equal("MySQL", Find<ComboBox>(form, "cbServerType").Text);
                    Assert.Equal("WarehousePro10", Find<TextBox>(form, "txtServer").Text);
                    Assert.Equal("Склад (main)", Find<TextBox>(form, "txtDatabase").Text);
                    Assert.Equal("admin10", Find<TextBox>(form, "txtUserName").Text);
                    Assert.Equal(TestDb.Password, Find<TextBox>(form, "txtPassword").Text);
                }
            }
            finally
            {
                // The key is removed even if an assertion fails, so the second half of the test
                // and later tests see no install.
                Registry.LocalMachine.DeleteSubKeyTree(KeyName);
            }

            // Without the registry key, the form shows MS Access and empty server and password
            // fields.
            using (MainForm form = new MainForm())
            {
                form.Show();
                Assert.Equal("MS Access", Find<ComboBox>(form, "cbServerType").Text);
                Assert.Equal("", Find<TextBox>(form, "txtServer").Text);
                Assert.Equal("", Find<TextBox>(form, "txtPassword").Text);
            }
        }

        /// <summary>
        /// A shown MainForm with the test database's settings typed in and the Custom sync folder.
        /// </summary>
        internal static MainForm ShowWithCustomFolder(string folder)
        {
            MainForm form = new MainForm();
            form.Show();
            // Index 2 is MySQL, the same index TestDb.Connect uses.
            Find<ComboBox>(form, "cbServerType").SelectedIndex = 2;
            Find<TextBox>(form, "txtServer").Text = TestDb.Server;
            Find<TextBox>(form, "txtDatabase").Text = TestDb.DatabaseName;
            Find<TextBox>(form, "txtUserName").Text = TestDb.UserName;
            Find<TextBox>(form, "txtPassword").Text = TestDb.Password;
            Find<RadioButton>(form, "radioBtnCustom").Checked = true;
            Find<TextBox>(form, "txtSyncDirectory").Text = folder;
            return form;
        }

        /// <summary>
        /// Clicks the button and returns the caption of the message box it shows, closing it, or
        /// null when none is shown.
        /// </summary>
        internal static string Click(Form form, string button)
        {
            // PerformClick blocks while a modal dialog is open. The Windows Forms timer still
            // ticks every 100 ms inside the dialog's own message loop, and takes the first open
            // form other than the main one. If no dialog appears, the click returns, the timer is
            // stopped and the caption stays null.
            string caption = null;
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                foreach (Form open in Application.OpenForms)
                    if (open != form)
                    {
                        caption = open.Text;
                        // Closing the dialog ends its modal loop, which lets PerformClick return.
                        open.Close();
                        return;
                    }
            };
            timer.Start();
            Find<Button>(form, button).PerformClick();
            timer.Stop();
            return caption;
        }

        [Fact]
        public void ImportAndExportReportAFailure()
        {
            TestDb.Connect();
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            // A malformed input file and an earlier MIto1C.xml.
            File.WriteAllText(Path.Combine(folder, "1CtoMI.xml"), "<Changes><Object>");
            File.WriteAllText(Path.Combine(folder, "MIto1C.xml"), "<Changes/>");

            using (MainForm form = ShowWithCustomFolder(folder))
            {
                Assert.Equal("Error", Click(form, "btnImport"));
                // A failed import leaves its input file in place.
                Assert.True(File.Exists(Path.Combine(folder, "1CtoMI.xml")));
                // Export is expected to fail while the earlier MIto1C.xml is still in the folder.
                Assert.Equal("Unsuccessful export", Click(form, "btnExport"));
            }
        }

        [Fact]
        public void ServerTypeCustomAndMoreSwitchTheForm()
        {
            using (MainForm form = new MainForm())
            {
                form.Show();
                ComboBox serverType = Find<ComboBox>(form, "cbServerType");
                string[] pathFields = { "txtDatabasePath", "btnBrowseDbPath" };
                string[] serverFields = { "txtServer", "txtDatabase", "txtUserName", "txtPassword" };
                // Index 0 is MS Access: the database path fields are enabled only for it, and the
                // server fields only for the other types.
                for (int index = 0; index < serverType.Items.Count; index++)
                {
                    serverType.SelectedIndex = index;
                    foreach (string name in pathFields)
                        Assert.Equal(index == 0, Find<Control>(form, name).Enabled);
                    foreach (string name in serverFields)
                        Assert.Equal(index != 0, Find<Control>(form, name).Enabled);
                }

                // Custom enables the input file and sync folder fields, and Default disables them
                // again.
                string[] optionFields = { "txtInputFileName", "btnBrowseInputFile", "txtSyncDirectory", "btnBrowseSyncFolder" };
                Find<RadioButton>(form, "radioBtnCustom").Checked = true;
                foreach (string name in optionFields)
                    Assert.True(Find<Control>(form, name).Enabled);
                Find<RadioButton>(form, "radioBtnDefault").Checked = true;
                foreach (string name in optionFields)
                    Assert.False(Find<Control>(form, name).Enabled);

                Button expand = Find<Button>(form, "btnExpand");
                // btnExpand toggles the form's height between 275 and 430.
                Assert.Equal(275, form.Height);
                expand.PerformClick();
                Assert.Equal(430, form.Height);
                expand.PerformClick();
                Assert.Equal(275, form.Height);
            }
        }
    }
}
