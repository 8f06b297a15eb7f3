/*
 * Moves the warehouses exchanged with 1C between the database and an XML document, in two
 * directions. For export, GetFromDatabase picks the warehouses that are new, changed or deleted
 * compared with the Objects_1C mapping table and records them there as sent; ToXmlDocument then
 * writes them out. For import, FromXmlDocument reads the Object elements, and SaveToDatabase
 * applies each one to Objects and to its mapping row. Both database methods use
 * ActionManager.database, and both reset the ActionManager progress bar to zero with the object
 * count as its maximum before they loop.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;

using Telbebex.Data;

namespace WarehousePro_1C.DBTables
{
    /// <summary>
    /// The warehouses (DBObjects.Object) exchanged with 1C in one file.
    /// </summary>
    class Changes
    {
        /// <summary>
        /// Filled only by FromXmlDocument or GetFromDatabase, in the order the rows or elements
        /// were read, and written back in that same order.
        /// </summary>
        private List<DBObjects.Object> objects = new List<DBObjects.Object>();

        public static Changes FromXmlDocument(XmlDocument doc)
        {
            Changes changes = new Changes();
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                // Only child elements named Object are kept, so other nodes under the root, such
                // as comments or elements with other names, are skipped.
                if (node.Name == "Object")
                    changes.objects.Add(DBObjects.Object.FromXmlNode(node));
            }
            return changes;
        }

        public XmlDocument ToXmlDocument()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("Changes");
            // Declares the xsi and xsd namespace prefixes on the Changes root before any object
            // node is added.
            root.SetAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
            root.SetAttribute("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");
            doc.AppendChild(root);
            // Each object builds its node against this document, which lets it be appended here
            // directly.
            foreach (DBObjects.Object obj in objects)
                root.AppendChild(obj.ToXmlNode(doc));
            return doc;
        }

        /// <summary>
        /// Reads the warehouses that are new, changed or deleted since the last export and records
        /// them as sent. A warehouse counts as changed when the Hash of its mapping row differs from
        /// Code, Name and GroupID joined by commas, the form SyncTableUpdateStatement stores.
        /// </summary>
        public static Changes GetFromDatabase()
        {
            Database database = ActionManager.database;
            Changes changes = new Changes();

            // The column order matters, because index 8 (Hash) is read by position below. A
            // warehouse without a mapping row comes back with null Objects_1C columns.
            IDataReader reader = database.ExecuteReader(
                "SELECT Objects.ID, Objects_1C.ID_1C, Objects.Code, Objects.Name, Objects.PriceGroup, " +
                "Objects.IsVeryUsed, Objects.GroupID, Objects.Deleted, Objects_1C.Hash " +
                "FROM Objects LEFT JOIN Objects_1C ON Objects.ID = Objects_1C.ID");
            while (reader.Read())
            {
                DBObjects.Object obj = DBObjects.Object.FromDataReader(reader);
                // IsNew is tested first, so GetString(8) is reached only for warehouses that have
                // a mapping row. For example, Code W1, Name Main and GroupID -1 give "W1,Main,-1",
                // and renaming the warehouse to Main hall gives "W1,Main hall,-1", which no longer
                // matches. Edits to PriceGroup, IsVeryUsed or Deleted alone do not change this
                // string, so they do not cause a resend.
                if (obj.IsNew || reader.GetString(8) != obj.Code + "," + obj.Name + "," + obj.GroupID)
                    changes.objects.Add(obj);
            }
            reader.Close();

            // Two columns: FromDataReader marks these as deleted.
            reader = database.ExecuteReader(
                "SELECT ID, ID_1C FROM Objects_1C WHERE ID NOT IN (SELECT ID FROM Objects)");
            while (reader.Read())
                changes.objects.Add(DBObjects.Object.FromDataReader(reader));
            reader.Close();

            // The progress bar counts only the queued objects and is set after both queries have
            // run.
            ActionManager.ProgressSetValue(0);
            ActionManager.ProgresSetMaxValue(changes.objects.Count);
            // The mapping table is updated here, before the list is returned, so the same rows are
            // not picked again by the next call unless they are edited in between.
            foreach (DBObjects.Object obj in changes.objects)
            {
                // A deleted warehouse loses its mapping row, so it is sent only once.
                if (obj.DeletionMark)
                    database.ExecuteNonQuery(obj.SyncTableDeleteStatement);
                else
                {
                    // A new warehouse first gets a mapping row. Every kept warehouse then gets the
                    // update that stores its current Code, Name and GroupID string, which the next
                    // export compares against.
                    if (obj.IsNew)
                        database.ExecuteNonQuery(obj.SyncTableInsertStatement);
                    database.ExecuteNonQuery(obj.SyncTableUpdateStatement);
                }
                ActionManager.ProgressIncrement();
            }
            return changes;
        }

        /// <summary>
        /// Applies the imported objects in list order. Nothing here opens a transaction, so a
        /// failure part way through leaves the earlier statements applied unless the caller already
        /// has one open on ActionManager.database.
        /// </summary>
        public void SaveToDatabase()
        {
            Database database = ActionManager.database;

            ActionManager.ProgressSetValue(0);
            ActionManager.ProgresSetMaxValue(objects.Count);
            foreach (DBObjects.Object obj in objects)
            {
                if (obj.DeletionMark)
                {
                    // A deleted warehouse that was never sent here has nothing to delete.
                    if (!obj.IsNew)
                    {
                        database.ExecuteNonQuery(obj.DeleteStatement);
                        database.ExecuteNonQuery(obj.SyncTableDeleteStatement);
                    }
                }
                else if (obj.IsNew)
                {
                    database.ExecuteNonQuery(obj.InsertSatement);
                    // The new warehouse's ID is taken as the largest ID in Objects. This must
                    // happen right after the insert and before the mapping statements, which use
                    // obj.ID. For example, if rows 5 and 6 exist and the insert is given 7, MAX
                    // returns 7 and the mapping row is written for 7.
                    IDataReader reader = database.ExecuteReader("SELECT MAX(ID) FROM Objects");
                    reader.Read();
                    // Convert.ToInt32 accepts whatever numeric type the provider returns for MAX.
                    obj.ID = Convert.ToInt32(reader.GetValue(0));
                    reader.Close();
                    database.ExecuteNonQuery(obj.SyncTableInsertStatement);
                    database.ExecuteNonQuery(obj.SyncTableUpdateStatement);
                }
                else
                {
                    // For an existing warehouse, the mapping row is deleted, inserted and updated
                    // again. It then exists with the file's 1C key and the current hash whether or
                    // not a row was there before, so the imported values are not sent back as
                    // changes.
                    database.ExecuteNonQuery(obj.UpdateStatement);
                    database.ExecuteNonQuery(obj.SyncTableDeleteStatement);
                    database.ExecuteNonQuery(obj.SyncTableInsertStatement);
                    database.ExecuteNonQuery(obj.SyncTableUpdateStatement);
                }
                ActionManager.ProgressIncrement();
            }
        }
    }
}
