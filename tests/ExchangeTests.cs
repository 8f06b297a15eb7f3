/*
 * Runs export and import through ActionManager against the test database, using real files in
 * fresh temporary folders. Write1CFile builds the 1CtoMI.xml input, and Sent reads an exported
 * MIto1C.xml back as one pipe-joined string per object. The tests check three things: each change
 * is exported once; an import writes warehouses and mapping rows so that the next export has
 * nothing to send; and a bad file changes nothing. The last test drives the same round trip
 * through MainForm's Sync button.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace WarehousePro_1C.Tests
{
    public class ExchangeTests
    {
        /// <summary>
        /// Two fixed 1C keys of 36 characters each, within the 40 that Objects_1C.ID_1C holds.
        /// </summary>
        private const string Key1 = "7b0e2f4a-1111-4c5d-8e9f-000000000001";
        private const string Key2 = "7b0e2f4a-1111-4c5d-8e9f-000000000002";
        private const string TwoWarehouses =
            "INSERT INTO Objects (Code, Name, PriceGroup, IsVeryUsed, GroupID, Deleted) " +
            "VALUES ('W1', 'Main', 1, 0, -1, 0), ('W2', 'Store', 1, 0, -1, 0)";

        private static string NewFolder()
        {
            // A random folder name gives each test its own folder, so files left over from other
            // runs cannot affect it.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// A 1CtoMI.xml file, in the layout DBObjects.Object.ToXmlNode writes.
        /// </summary>
        private static void Write1CFile(string fileName, params string[][] objects)
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateElement("Changes"));
            foreach (string[] o in objects)
            {
                XmlElement element = doc.CreateElement("Object");
                // The argument order is Ref_1C, Ref_MI, Code, Name, DeletionMark; {3} is not used
                // and Name is filled in below. The parent is fixed with Ref_MI -1.
                element.InnerXml = string.Format(
                    "<Reference><Ref_1C>{0}</Ref_1C><Ref_MI>{1}</Ref_MI></Reference><Code>{2}</Code>" +
                    "<DeletionMark>{4}</DeletionMark><Name></Name>" +
                    "<Parent><Ref_1C>00000000-0000-0000-0000-000000000000</Ref_1C><Ref_MI>-1</Ref_MI></Parent>",
                    o[0], o[1], o[2], o[3], o[4]);
                // Setting InnerText escapes characters that XML reserves, such as & and <, which
                // inserting the name into the markup would not.
                element["Name"].InnerText = o[3];
                doc.DocumentElement.AppendChild(element);
            }
            doc.Save(fileName);
        }

        /// <summary>
        /// Ref_MI, Code, Name, DeletionMark and the parent's Ref_MI of each object in an exported
        /// file.
        /// </summary>
        private static List<string> Sent(string fileName)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(fileName);
            // Each top-level child is read as one object; for example, the first warehouse gives
            // "5|W1|Main|False|-1" if its ID is 5.
            return doc.DocumentElement.ChildNodes.Cast<XmlNode>().Select(o =>
                o["Reference"]["Ref_MI"].InnerText + "|" + o["Code"].InnerText + "|" + o["Name"].InnerText + "|" +
                o["DeletionMark"].InnerText + "|" + o["Parent"]["Ref_MI"].InnerText).ToList();
        }

        [Fact]
        public void ExportSendsNewChangedAndDeletedWarehousesOnce()
        {
            TestDb.Connect();
            TestDb.Execute(TwoWarehouses);
            // The IDs are read back rather than assumed, because the database assigns them on
            // insert.
            List<string> ids = TestDb.Rows("SELECT ID FROM Objects ORDER BY ID");
            string folder = NewFolder();
            string file = Path.Combine(folder, "MIto1C.xml");

            // Export runs while a MainForm exists, and that form's progress bar ends at 2 of 2,
            // one step for each sent warehouse.
            using (MainForm form = new MainForm())
            {
                Assert.True(ActionManager.Export(folder));
                ProgressBar progressBar = (ProgressBar)form.Controls.Find("progressBar", true)[0];
                Assert.Equal(2, progressBar.Maximum);
                Assert.Equal(2, progressBar.Value);
            }
            Assert.Equal(new[] { ids[0] + "|W1|Main|False|-1", ids[1] + "|W2|Store|False|-1" }, Sent(file));
            // With no edits, and the previous MIto1C.xml still in the folder, a second export
            // reports false.
            Assert.False(ActionManager.Export(folder));

            // Once the old file is removed, an export with nothing new reports true but writes no
            // file.
            File.Delete(file);
            Assert.True(ActionManager.Export(folder));
            Assert.False(File.Exists(file));

            TestDb.Execute("UPDATE Objects SET Name = 'Main hall' WHERE Code = 'W1'");
            TestDb.Execute("DELETE FROM Objects WHERE Code = 'W2'");
            Assert.True(ActionManager.Export(folder));
            // The renamed warehouse is sent with its new name. The deleted one keeps its old ID
            // but has an empty Code and Name and DeletionMark True.
            Assert.Equal(new[] { ids[0] + "|W1|Main hall|False|-1", ids[1] + "|||True|-1" }, Sent(file));
        }

        [Fact]
        public void ImportWritesNewChangedAndDeletedWarehouses()
        {
            TestDb.Connect();
            TestDb.Execute(TwoWarehouses);
            List<string> ids = TestDb.Rows("SELECT ID FROM Objects ORDER BY ID");
            string file = Path.Combine(NewFolder(), "1CtoMI.xml");
            // The file holds a new warehouse (Ref_MI 0) whose name contains a quote character, a
            // rename of W1 and a deletion of W2.
            Write1CFile(file,
                new[] { Key1, "0", "W3", "O'Hara", "False" },
                new[] { Key2, ids[0], "W1", "Main hall", "False" },
                new[] { Key2, ids[1], "W2", "Store", "True" });

            Assert.True(ActionManager.ImportFromXmlFile(file));
            // W2 is gone, W1 carries its new name and Key2, and W3 was inserted with Key1; the
            // apostrophe survived the SQL.
            Assert.Equal(new[] { "W1|Main hall|" + Key2, "W3|O'Hara|" + Key1 }, TestDb.Rows(
                "SELECT Code, Name, ID_1C FROM Objects LEFT JOIN Objects_1C ON Objects.ID = Objects_1C.ID ORDER BY Code"));
            // Only two mapping rows remain, because the deleted W2 left none behind.
            Assert.Equal(2, TestDb.Rows("SELECT ID FROM Objects_1C").Count);

            string folder = NewFolder();
            // The import stored the hashes of what it wrote, so the export that follows has
            // nothing to send and writes no file.
            Assert.True(ActionManager.Export(folder));
            Assert.False(File.Exists(Path.Combine(folder, "MIto1C.xml")));
        }

        [Fact]
        public void ImportChangesNothingFromABadOrFailingFile()
        {
            TestDb.Connect();
            TestDb.Execute(TwoWarehouses);
            List<string> ids = TestDb.Rows("SELECT ID FROM Objects ORDER BY ID");
            string file = Path.Combine(NewFolder(), "1CtoMI.xml");

            // Truncated XML that cannot be parsed.
            File.WriteAllText(file, "<Changes><Object>");
            Assert.False(ActionManager.ImportFromXmlFile(file));

            // Objects_1C.ID_1C holds 40 characters: the second object's key fails its insert.
            Write1CFile(file,
                new[] { Key2, ids[0], "W1", "Main hall", "False" },
                new[] { Key1 + "-and-more", "0", "W3", "New", "False" });
            // The first object would update W1 on its own, but the failure of the second must undo
            // that update as well.
            Assert.False(ActionManager.ImportFromXmlFile(file));

            // Both warehouses keep their original names and no mapping row was left behind, so
            // nothing from either failed import remains.
            Assert.Equal(new[] { "W1|Main", "W2|Store" }, TestDb.Rows("SELECT Code, Name FROM Objects ORDER BY Code"));
            Assert.Empty(TestDb.Rows("SELECT ID FROM Objects_1C"));
        }

        [Fact]
        public void SyncImportsThenExportsThroughOneFolder()
        {
            TestDb.Connect();
            TestDb.Execute(TwoWarehouses);
            string folder = NewFolder();
            Write1CFile(Path.Combine(folder, "1CtoMI.xml"), new[] { Key1, "0", "W3", "New", "False" });

            // Sync uses the folder both for reading 1CtoMI.xml and for writing MIto1C.xml.
            using (MainForm form = MainFormTests.ShowWithCustomFolder(folder))
                Assert.Equal("Operation complete", MainFormTests.Click(form, "btnSync"));

            // Afterwards only the export is left in the folder; the imported 1CtoMI.xml is no
            // longer there.
            Assert.Equal(new[] { "MIto1C.xml" }, Directory.GetFiles(folder).Select(Path.GetFileName));
            // Only W1 and W2 are exported; W3 came from 1C and is not sent back.
            Assert.Equal(new[] { "W1", "W2" }, Sent(Path.Combine(folder, "MIto1C.xml")).Select(o => o.Split('|')[1]));
        }
    }
}
