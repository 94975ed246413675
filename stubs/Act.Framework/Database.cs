// Stand-in for the CRM host's Act.Framework SDK, which no registry serves: field definitions,
// read from the <field table column display type length> elements of the pad file.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Act.Framework.Entities;

namespace Act.Framework.Database
{
    /// <summary>
    /// The kinds of data a field holds.
    /// </summary>
    public enum FieldDataType
    {
        Character,
        Memo,
        Phone,
        Email,
        URL,
        InitialCaps,
        Lowercase,
        Uppercase,
        YesNo,
        Number,
        Currency,
        Decimal,
        Date,
        Time,
        DateTime,
        AnnualEvent
    }

    /// <summary>
    /// One field of a table, named TABLE.COLUMN; reads and writes its value on an entity.
    /// </summary>
    public class FieldDescriptor : PropertyDescriptor
    {
        private string fColumn;
        private string fDisplayName;
        private FieldDataType fDataType;
        private int fLength;

        internal FieldDescriptor(XElement definition)
            : base(ActFramework.FieldName(definition), null)
        {
            fColumn = (string)definition.Attribute("column");
            fDisplayName = (string)definition.Attribute("display");
            fDataType = Enum.Parse<FieldDataType>((string)definition.Attribute("type"));
            fLength = (int?)definition.Attribute("length") ?? 0;
        }

        /// <summary>
        /// The width of the field, 0 where it has none.
        /// </summary>
        public int GetLength()
        {
            return fLength;
        }

        internal string Column
        {
            get { return fColumn; }
        }

        internal FieldDataType DataType
        {
            get { return fDataType; }
        }

        /// <summary>
        /// The field's prompt.
        /// </summary>
        public override string DisplayName
        {
            get { return fDisplayName; }
        }

        /// <summary>
        /// The stored value in the field's type, or null when the entity has none.
        /// </summary>
        public override object GetValue(object component)
        {
            string text = (string)((Entity)component).Element.Attribute(fColumn);
            if (text == null)
                return null;
            switch (fDataType)
            {
                case FieldDataType.Date:
                case FieldDataType.Time:
                case FieldDataType.DateTime:
                case FieldDataType.AnnualEvent:
                    return System.DateTime.Parse(text, CultureInfo.InvariantCulture);
                case FieldDataType.YesNo:
                    return bool.Parse(text);
                case FieldDataType.Number:
                    return int.Parse(text, CultureInfo.InvariantCulture);
                case FieldDataType.Currency:
                case FieldDataType.Decimal:
                    return decimal.Parse(text, CultureInfo.InvariantCulture);
                default:
                    return text;
            }
        }

        /// <summary>
        /// Changes the value in memory; Entity.Update writes it to the pad file.
        /// </summary>
        public override void SetValue(object component, object value)
        {
            ((Entity)component).Element.SetAttributeValue(fColumn, Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        public override Type ComponentType
        {
            get { return typeof(Entity); }
        }

        public override bool IsReadOnly
        {
            get { return false; }
        }

        public override Type PropertyType
        {
            get { return typeof(object); }
        }

        public override bool CanResetValue(object component)
        {
            return false;
        }

        public override void ResetValue(object component)
        {
        }

        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }
    }

    /// <summary>
    /// The fields of one record type.
    /// </summary>
    public class FieldDescriptorCollection
    {
        private List<FieldDescriptor> fFields;

        internal FieldDescriptorCollection(List<FieldDescriptor> fields)
        {
            fFields = fields;
        }

        /// <summary>
        /// The field with the given column, or null when the record type has none.
        /// </summary>
        public FieldDescriptor FindByColumnName(string columnName)
        {
            return fFields.FirstOrDefault(f => string.Equals(f.Column, columnName, StringComparison.OrdinalIgnoreCase));
        }
    }

    /// <summary>
    /// Hands out the field definitions of the database.
    /// </summary>
    public class FieldManager
    {
        private ActFramework fFramework;

        internal FieldManager(ActFramework framework)
        {
            fFramework = framework;
        }

        /// <summary>
        /// The fields of a record type.
        /// </summary>
        public FieldDescriptorCollection GetFields(RecordType recordType)
        {
            return new FieldDescriptorCollection(fFramework.FieldDefinitions(recordType).Select(f => new FieldDescriptor(f)).ToList());
        }
    }
}
