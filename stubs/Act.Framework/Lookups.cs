// Stand-in for the CRM host's Act.Framework SDK, which no registry serves: contact lookups on
// field values.
using System;
using System.Linq;
using System.Xml.Linq;
using Act.Framework.Contacts;
using Act.Framework.Entities;

namespace Act.Framework.Lookups
{
    /// <summary>
    /// How a criterion joins the ones before it.
    /// </summary>
    public enum LogicalOperator
    {
        And
    }

    /// <summary>
    /// How a criterion compares a field's value with its search text.
    /// </summary>
    public enum OperatorEnum
    {
        BeginsWith,
        Contains
    }

    /// <summary>
    /// A column that lookups can search.
    /// </summary>
    public class CriteriaColumn
    {
        private string fColumn;

        internal CriteriaColumn(string column)
        {
            fColumn = column;
        }

        internal string Column
        {
            get { return fColumn; }
        }
    }

    /// <summary>
    /// One condition of a lookup: a column's value begins with, or contains, a text, ignoring case.
    /// </summary>
    public class Criteria
    {
        private CriteriaColumn fColumn;
        private OperatorEnum fOperator;
        private string fValue;

        /// <summary>
        /// The two numbers, which group criteria in the host, are not used by the stand-in.
        /// </summary>
        public Criteria(LogicalOperator logicalOperator, int groupStart, int groupEnd, CriteriaColumn column, OperatorEnum op, object value)
        {
            fColumn = column;
            fOperator = op;
            fValue = Convert.ToString(value);
        }

        internal bool Matches(Entity entity)
        {
            string text = (string)entity.Element.Attribute(fColumn.Column) ?? "";
            if (fOperator == OperatorEnum.BeginsWith)
                return text.StartsWith(fValue, StringComparison.OrdinalIgnoreCase);
            return text.Contains(fValue, StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>
    /// Runs lookups on the database.
    /// </summary>
    public class LookupManager
    {
        private ActFramework fFramework;

        internal LookupManager(ActFramework framework)
        {
            fFramework = framework;
        }

        /// <summary>
        /// The column of a table, found ignoring case; throws for a field the database lacks.
        /// </summary>
        public CriteriaColumn GetCriteriaColumn(string table, string column, bool useDisplayName)
        {
            XElement field = ActFramework.FindField(fFramework.Elements("field"), table + "." + column);
            if (field == null)
                throw new ArgumentException("The database has no field " + table + "." + column + ".");
            return new CriteriaColumn((string)field.Attribute("column"));
        }

        /// <summary>
        /// Finds the contacts that match every criterion.
        /// </summary>
        public ContactLookup LookupContactsReplace(Criteria[] criteria, bool replace, bool showResults)
        {
            return new ContactLookup(fFramework.Contacts.All().Where(c => criteria.All(k => k.Matches(c))).ToList());
        }
    }
}
