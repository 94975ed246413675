// Stand-in for the CRM host's Act.Framework SDK, which no registry serves: records, lists of
// records and the base of their managers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Act.Framework.ComponentModel;

namespace Act.Framework.Entities
{
    /// <summary>
    /// A record of the database: a <contact> or <company> element of the pad file.
    /// </summary>
    public class Entity
    {
        private ActFramework fFramework;
        private XElement fElement;

        internal Entity(ActFramework framework, XElement element)
        {
            fFramework = framework;
            fElement = element;
        }

        /// <summary>
        /// The record's id.
        /// </summary>
        public Guid ID
        {
            get { return new Guid((string)fElement.Attribute("id")); }
        }

        internal XElement Element
        {
            get { return fElement; }
        }

        /// <summary>
        /// Writes the database, with this record's changes, back to the pad file.
        /// </summary>
        public void Update()
        {
            fFramework.Save();
        }
    }

    /// <summary>
    /// A list of records.
    /// </summary>
    public class EntityList<T> where T : Entity
    {
        private List<T> fItems;

        internal EntityList(List<T> items)
        {
            fItems = items;
        }

        /// <summary>
        /// The number of records.
        /// </summary>
        public int Count
        {
            get { return fItems.Count; }
        }

        /// <summary>
        /// The record at a zero-based index.
        /// </summary>
        public T this[int index]
        {
            get { return fItems[index]; }
        }
    }
}

namespace Act.Framework.MutableEntities
{
    using Act.Framework.Entities;

    /// <summary>
    /// The base of the contact and company managers.
    /// </summary>
    public class MutableEntityManager
    {
        internal ActFramework fFramework;
        private RecordType fRecordType;

        internal MutableEntityManager(ActFramework framework, RecordType recordType)
        {
            fFramework = framework;
            fRecordType = recordType;
        }

        /// <summary>
        /// The fields of this manager's record type, in the order the database defines them.
        /// </summary>
        public DBFieldDescriptor[] GetFieldDescriptors()
        {
            return fFramework.FieldDefinitions(fRecordType).Select(f => new DBFieldDescriptor(f)).ToArray();
        }

        // The definition of this record type's field named TABLE.COLUMN, or null.
        internal XElement FindField(string name)
        {
            return ActFramework.FindField(fFramework.FieldDefinitions(fRecordType), name);
        }

        // The records of this type, in file order.
        internal IEnumerable<XElement> Records()
        {
            return fFramework.Elements(fRecordType == RecordType.Contact ? "contact" : "company");
        }
    }
}
