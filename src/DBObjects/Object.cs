/*
 * Maps a catalogue object between three forms: a row of the Objects table, an Objects_1C sync row
 * that pairs its numeric ID with a 1C reference and a hash, and an XML element exchanged with 1C.
 * The public fields hold the state, and each statement property builds its SQL text from the
 * current field values, so fields must be set before a statement is read. FromDataReader and
 * FromXmlNode build an instance and mark IsNew when no 1C reference or no numeric ID is present,
 * and ToXmlNode writes the same element layout that FromXmlNode reads.
 */
using System;
using System.Data;
using System.Xml;
using System.Text;
using System.Security.Cryptography;

using Telbebex.Data;

namespace WarehousePro_1C.DBObjects
{
    class Object
    {
        /// <summary>
        /// Zero doubles as "no database ID yet": FromXmlNode sets IsNew when the parsed ID stays 0.
        /// </summary>
        public int ID = 0;
        public string ID_1C = "00000000-0000-0000-0000-000000000000";
        public string Code = " ";
        public string Name = " ";
        public int PriceGroup = 1;
        public int GroupID = -1;
        public string GroupID_1C = "00000000-0000-0000-0000-000000000000";
        public int isVeryUsed = 0;
        public int Deleted = 0;
        public bool DeletionMark = false;
        public bool IsNew = false;

        /// <summary>
        /// Doubles every single quote so text can sit inside the quoted SQL literals built below,
        /// e.g. O'Brien becomes O''Brien; null stays null.
        /// </summary>
        private static string Escape(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        public string SelectSatement
        {
            get
            {
                // ID is an int, so it is concatenated without quoting or escaping.
                return "SELECT [ID], [Code], [Name], [PriceGroup], [IsVeryUsed], [GroupID], [Deleted] FROM Objects WHERE Objects.[ID]=" + this.ID;
            }
        }
        public string InsertSatement
        {
            get
            {
                string sqlCmd = "INSERT INTO [Objects] ([Code], [Name], [PriceGroup], [IsVeryUsed], [GroupID], [Deleted]) VALUES ('{0}', '{1}', {2}, {3}, {4}, {5})";
                return string.Format(sqlCmd, Escape(this.Code), Escape(this.Name), this.PriceGroup, this.isVeryUsed, this.GroupID, this.Deleted);
            }
        }
        public string UpdateStatement
        {
            get
            {
                // Only Code, Name and GroupID are written; PriceGroup, isVeryUsed and Deleted stay
                // as stored.
                string sqlCmd = "UPDATE Objects SET [Code] = '{0}', [Name] = '{1}', [GroupID] = {2} WHERE Objects.[ID]={3}";
                return string.Format(sqlCmd, Escape(this.Code), Escape(this.Name), this.GroupID, this.ID);
            }
        }
        public string DeleteStatement
        {
            get
            {
                return "DELETE FROM Objects WHERE Objects.[ID]=" + this.ID;
            }
        }
        public string SyncTableInsertStatement
        {
            get
            {
                // Hash starts as a single space; SyncTableUpdateStatement later fills it from the
                // Objects row.
                return string.Format("INSERT INTO Objects_1C(ID, ID_1C,Hash) VALUES ({0},'{1}',' ')", this.ID, Escape(this.ID_1C));
            }
        }
        /// <summary>
        /// Hash is Code, Name and GroupID joined by commas in the dialect of the configured
        /// database, e.g. Code A1, Name Main, GroupID 5 gives "A1,Main,5". Any database type other
        /// than the four handled returns null, so callers must cope with a null command.
        /// </summary>
        public string SyncTableUpdateStatement
        {
            get
            {
                if (ActionManager.database.DatabaseType == Database.DatabaseTypes.Access)
                {
                    // Access needs the joined UPDATE because it reads Objects columns directly.
                    return string.Format("UPDATE Objects_1C INNER JOIN Objects ON Objects_1C.ID = Objects.ID SET Objects_1C.ID_1C='{1}', Objects_1C.Hash = Objects.Code + ',' + Objects.Name + ',' + CSTR(Objects.GroupID) WHERE Objects_1C.ID={0}", this.ID, Escape(this.ID_1C));
                }
                if (ActionManager.database.DatabaseType == Database.DatabaseTypes.MSSql2000)
                {
                    // The subquery reads the Objects row with the same ID, so that row must exist.
                    return string.Format("UPDATE Objects_1C SET ID_1C='{1}', HASH=(SELECT(Code + ',' + Name + ',' + CAST(GroupID as VARCHAR)) FROM Objects WHERE ID={0}) WHERE ID={0}", this.ID, Escape(this.ID_1C));
                }
                if (ActionManager.database.DatabaseType == Database.DatabaseTypes.MySql)
                {
                    return string.Format("UPDATE Objects_1C SET ID_1C='{1}', HASH=(SELECT CONCAT(Code, ',', Name, ',',GroupID) FROM Objects WHERE ID={0}) WHERE ID={0}", this.ID, Escape(this.ID_1C));
                }
                if (ActionManager.database.DatabaseType == Database.DatabaseTypes.Oracle10g)
                {
                    return string.Format("UPDATE Objects_1C SET ID_1C='{1}', HASH=(SELECT Code || ',' || Name || ',' || GroupID FROM Objects WHERE ID={0}) WHERE ID={0}", this.ID, Escape(this.ID_1C));
                }
                else
                    return null;
            }
        }
        public string SyncTableDeleteStatement
        {
            get
            {
                return "DELETE FROM Objects_1C WHERE ID=" + this.ID;
            }
        }

        /// <summary>
        /// Expects column 0 as ID and column 1 as the nullable 1C reference; a NULL reference marks
        /// the object as new.
        /// </summary>
        public static Object FromDataReader(IDataReader reader)
        {
            Object obj = new Object();
            obj.ID = reader.GetInt32(0);
            if (!reader.IsDBNull(1))
                obj.ID_1C = reader.GetString(1);
            else
                obj.IsNew = true;

            // A reader with only the two ID columns is taken as a record to delete: DeletionMark
            // is set and the remaining fields keep their defaults.
            if (reader.FieldCount == 2)
            {
                obj.DeletionMark = true;
                return obj;
            }
            // Columns 2 to 7 must be Code, Name, PriceGroup, isVeryUsed, GroupID and Deleted in
            // that order; a NULL in any of them makes the typed getter throw.
            obj.Code = reader.GetString(2);
            obj.Name = reader.GetString(3);
            obj.PriceGroup = reader.GetInt32(4);
            obj.isVeryUsed = reader.GetInt32(5);
            obj.GroupID = reader.GetInt32(6);
            obj.Deleted = reader.GetInt32(7);
            return obj;
        }
        public static Object FromXmlNode(XmlNode node)
        {
            Object obj = new Object();

            // Unknown child elements are ignored, and a repeated element overwrites the earlier
            // value.
            foreach (XmlNode child in node.ChildNodes)
            {
                switch (child.Name)
                {
                    case "Reference":
                        // The element indexer returns null when the child is missing, so a
                        // Reference or Parent without Ref_1C or Ref_MI throws; int.Parse also
                        // throws on non-numeric text.
                        obj.ID_1C = child["Ref_1C"].InnerText;
                        obj.ID = int.Parse(child["Ref_MI"].InnerText);
                        break;
                    case "Code":
                        obj.Code = child.InnerText;
                        break;
                    case "DeletionMark":
                        // bool.Parse accepts True or False in any case, matching what ToXmlNode
                        // writes.
                        obj.DeletionMark = bool.Parse(child.InnerText);
                        break;
                    case "Name":
                        obj.Name = child.InnerText;
                        break;
                    case "Parent":
                        obj.GroupID_1C = child["Ref_1C"].InnerText;
                        obj.GroupID = int.Parse(child["Ref_MI"].InnerText);
                        break;
                }
            }
            if (obj.ID == 0)
                obj.IsNew = true;
            return obj;
        }
        public XmlNode ToXmlNode(XmlDocument xmlDoc)
        {
            XmlElement element = xmlDoc.CreateElement("Object");

            XmlElement ref1C = XMLHelper.CreateFieldElement(xmlDoc, "Ref_1C", "CatalogRef.Склады", this.ID_1C);
            XmlElement refMI = XMLHelper.CreateFieldElement(xmlDoc, "Ref_MI", "xsd:decimal", this.ID.ToString());
            XmlElement reference = xmlDoc.CreateElement("Reference");
            reference.AppendChild(ref1C);
            reference.AppendChild(refMI);
            element.AppendChild(reference);
            element.AppendChild(XMLHelper.CreateFieldElement(xmlDoc, "Code", "xsd:string", this.Code));
            element.AppendChild(XMLHelper.CreateFieldElement(xmlDoc, "DeletionMark", "xsd:boolean", this.DeletionMark.ToString()));

            element.AppendChild(XMLHelper.CreateFieldElement(xmlDoc, "Name", "xsd:string", this.Name));


            // Parent mirrors Reference so FromXmlNode reads both with the same Ref_1C and Ref_MI
            // children.
            XmlElement parentRef1C = XMLHelper.CreateFieldElement(xmlDoc, "Ref_1C", "CatalogRef.Склады", GroupID_1C);
            XmlElement parentRefMI = XMLHelper.CreateFieldElement(xmlDoc, "Ref_MI", "xsd:decimal", GroupID.ToString());
            XmlElement parent = xmlDoc.CreateElement("Parent");
            parent.AppendChild(parentRef1C);
            parent.AppendChild(parentRefMI);
            element.AppendChild(parent);
            return element;
        }
    }
}
