// Stand-in for the CRM host's Act.Framework SDK, which no registry serves: contacts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Act.Framework.Database;
using Act.Framework.Entities;
using Act.Framework.MutableEntities;
using Act.Shared.Collections;

namespace Act.Framework.Contacts
{
    /// <summary>
    /// A contact record.
    /// </summary>
    public class Contact : Entity
    {
        internal Contact(ActFramework framework, XElement element)
            : base(framework, element)
        {
        }
    }

    /// <summary>
    /// A list of contacts.
    /// </summary>
    public class ContactList : EntityList<Contact>
    {
        internal ContactList(List<Contact> items)
            : base(items)
        {
        }
    }

    /// <summary>
    /// A contact field, with its data type.
    /// </summary>
    public class ContactFieldDescriptor : FieldDescriptor
    {
        internal ContactFieldDescriptor(XElement definition)
            : base(definition)
        {
        }

        /// <summary>
        /// The kind of data the field holds.
        /// </summary>
        public FieldDataType ACTFieldType
        {
            get { return DataType; }
        }
    }

    /// <summary>
    /// The contacts that a lookup found.
    /// </summary>
    public class ContactLookup
    {
        private List<Contact> fContacts;

        internal ContactLookup(List<Contact> contacts)
        {
            fContacts = contacts;
        }

        /// <summary>
        /// The contacts found, sorted by the given criteria.
        /// </summary>
        public ContactList GetContacts(SortCriteria[] sortCriteria)
        {
            return new ContactList(SortCriteria.Sort(fContacts, sortCriteria));
        }
    }

    /// <summary>
    /// Finds contacts and their fields.
    /// </summary>
    public class ContactManager : MutableEntityManager
    {
        internal ContactManager(ActFramework framework)
            : base(framework, RecordType.Contact)
        {
        }

        /// <summary>
        /// The contact field named TABLE.COLUMN, ignoring case, or null.
        /// </summary>
        public ContactFieldDescriptor GetContactFieldDescriptor(string name)
        {
            XElement field = FindField(name);
            return field == null ? null : new ContactFieldDescriptor(field);
        }

        /// <summary>
        /// All contacts, sorted by the given criteria.
        /// </summary>
        public ContactList GetContacts(SortCriteria[] sortCriteria)
        {
            return new ContactList(SortCriteria.Sort(All(), sortCriteria));
        }

        /// <summary>
        /// The contacts with the given ids, sorted by the given criteria.
        /// </summary>
        public ContactList GetContactsByID(SortCriteria[] sortCriteria, Guid[] ids)
        {
            return new ContactList(SortCriteria.Sort(All().Where(c => ids.Contains(c.ID)), sortCriteria));
        }

        /// <summary>
        /// The contact of the logged-on user.
        /// </summary>
        public Contact GetMyRecord()
        {
            return All().First(c => c.ID == fFramework.MyRecordId);
        }

        internal IEnumerable<Contact> All()
        {
            return Records().Select(e => new Contact(fFramework, e));
        }
    }
}
