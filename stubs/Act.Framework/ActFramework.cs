// Stand-in for the CRM host's Act.Framework SDK, which no registry serves. It keeps a small
// database in the XML file that the pad-file path names: <user>, <field>, <contact> and
// <company> elements, with field values as attributes named by column.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.Database;
using Act.Framework.Lookups;

namespace Act.Framework
{
    /// <summary>
    /// The record types that hold fields.
    /// </summary>
    public enum RecordType
    {
        Contact,
        Company
    }

    /// <summary>
    /// The entry point: logs on to a database and hands out its managers.
    /// </summary>
    public class ActFramework
    {
        private XDocument fDatabase;
        private string fPadFile;
        private Guid fMyRecordId;
        private ContactManager fContacts;
        private CompanyManager fCompanies;
        private FieldManager fFields;
        private LookupManager fLookups;

        public ActFramework()
        {
            fContacts = new ContactManager(this);
            fCompanies = new CompanyManager(this);
            fFields = new FieldManager(this);
            fLookups = new LookupManager(this);
        }

        /// <summary>
        /// Loads the database in padFile; throws when the file is missing or the user and
        /// password are not a pair in it.
        /// </summary>
        public void LogOn(string padFile, string user, string password)
        {
            XDocument database = XDocument.Load(padFile);
            XElement userElement = database.Root.Elements("user").FirstOrDefault(
                u => (string)u.Attribute("name") == user && (string)u.Attribute("password") == password);
            if (userElement == null)
                throw new UnauthorizedAccessException("The user name or password is not valid.");
            fDatabase = database;
            fPadFile = padFile;
            fMyRecordId = new Guid((string)userElement.Attribute("record"));
        }

        /// <summary>
        /// Closes the database.
        /// </summary>
        public void LogOff()
        {
            fDatabase = null;
        }

        /// <summary>
        /// The contacts of the database.
        /// </summary>
        public ContactManager Contacts
        {
            get { return fContacts; }
        }

        /// <summary>
        /// The companies of the database.
        /// </summary>
        public CompanyManager Companies
        {
            get { return fCompanies; }
        }

        /// <summary>
        /// The field definitions of the database.
        /// </summary>
        public FieldManager Fields
        {
            get { return fFields; }
        }

        /// <summary>
        /// Searches on the database.
        /// </summary>
        public LookupManager Lookups
        {
            get { return fLookups; }
        }

        internal Guid MyRecordId
        {
            get { return fMyRecordId; }
        }

        // The record elements of one kind ("contact", "company", "field").
        internal IEnumerable<XElement> Elements(string name)
        {
            return fDatabase.Root.Elements(name);
        }

        // The <field> elements of one record type's table, in file order.
        internal IEnumerable<XElement> FieldDefinitions(RecordType recordType)
        {
            string table = recordType == RecordType.Contact ? "TBL_CONTACT" : "TBL_COMPANY";
            return Elements("field").Where(f => string.Equals((string)f.Attribute("table"), table, StringComparison.OrdinalIgnoreCase));
        }

        // The first <field> element of the given elements named TABLE.COLUMN, ignoring case, or null.
        internal static XElement FindField(IEnumerable<XElement> fields, string name)
        {
            return fields.FirstOrDefault(f => string.Equals(FieldName(f), name, StringComparison.OrdinalIgnoreCase));
        }

        // A field's name: TABLE.COLUMN.
        internal static string FieldName(XElement field)
        {
            return (string)field.Attribute("table") + "." + (string)field.Attribute("column");
        }

        // Writes the whole database back to the pad file.
        internal void Save()
        {
            fDatabase.Save(fPadFile);
        }
    }
}
