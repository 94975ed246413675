// Stand-in for the CRM host's Act.Framework SDK, which no registry serves: companies, each
// with the ids of its staff contacts in its "staff" attribute.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Act.Framework.Contacts;
using Act.Framework.Database;
using Act.Framework.Entities;
using Act.Framework.MutableEntities;
using Act.Shared.Collections;

namespace Act.Framework.Companies
{
    /// <summary>
    /// A company record.
    /// </summary>
    public class Company : Entity
    {
        internal Company(ActFramework framework, XElement element)
            : base(framework, element)
        {
        }
    }

    /// <summary>
    /// A list of companies.
    /// </summary>
    public class CompanyList : EntityList<Company>
    {
        internal CompanyList(List<Company> items)
            : base(items)
        {
        }
    }

    /// <summary>
    /// A company field, with its data type.
    /// </summary>
    public class CompanyFieldDescriptor : FieldDescriptor
    {
        internal CompanyFieldDescriptor(XElement definition)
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
    /// Finds companies and their fields.
    /// </summary>
    public class CompanyManager : MutableEntityManager
    {
        internal CompanyManager(ActFramework framework)
            : base(framework, RecordType.Company)
        {
        }

        /// <summary>
        /// The company field named TABLE.COLUMN, ignoring case, or null.
        /// </summary>
        public CompanyFieldDescriptor GetCompanyFieldDescriptor(string name)
        {
            XElement field = FindField(name);
            return field == null ? null : new CompanyFieldDescriptor(field);
        }

        /// <summary>
        /// The companies with the given ids, sorted by the given criteria.
        /// </summary>
        public CompanyList GetCompaniesByID(SortCriteria[] sortCriteria, Guid[] ids)
        {
            return new CompanyList(SortCriteria.Sort(All().Where(c => ids.Contains(c.ID)), sortCriteria));
        }

        /// <summary>
        /// The companies whose staff holds the contact, sorted by the given criteria.
        /// </summary>
        public CompanyList GetCompaniesByStaticContact(Contact contact, SortCriteria[] sortCriteria)
        {
            return new CompanyList(SortCriteria.Sort(All().Where(c => ((string)c.Element.Attribute("staff") ?? "")
                .Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(Guid.Parse).Contains(contact.ID)), sortCriteria));
        }

        internal IEnumerable<Company> All()
        {
            return Records().Select(e => new Company(fFramework, e));
        }
    }
}
