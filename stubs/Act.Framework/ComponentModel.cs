// Stand-in for the CRM host's Act.Framework SDK, which no registry serves: the field
// descriptors that an entity manager lists.
using System.Xml.Linq;
using Act.Framework.Database;

namespace Act.Framework.ComponentModel
{
    /// <summary>
    /// The kinds of field that a field list reports.
    /// </summary>
    public enum ACTFieldType
    {
        BitEnum,
        Boolean,
        CalcField,
        Date,
        DateTime,
        Double,
        Int,
        LVGMemo,
        Memo,
        MemoList,
        Multi,
        Note,
        NumberExpire,
        PHONE,
        Picture,
        String,
        Time,
        TypeList
    }

    /// <summary>
    /// A field as an entity manager lists it.
    /// </summary>
    public class DBFieldDescriptor : FieldDescriptor
    {
        internal DBFieldDescriptor(XElement definition)
            : base(definition)
        {
        }

        /// <summary>
        /// The field's column in its table.
        /// </summary>
        public string ColumnName
        {
            get { return Column; }
        }

        /// <summary>
        /// The kind of field, which follows from its data type.
        /// </summary>
        public ACTFieldType ACTFieldType
        {
            get
            {
                switch (DataType)
                {
                    case FieldDataType.Phone:
                        return ACTFieldType.PHONE;
                    case FieldDataType.Number:
                        return ACTFieldType.Int;
                    case FieldDataType.Currency:
                    case FieldDataType.Decimal:
                        return ACTFieldType.Double;
                    case FieldDataType.YesNo:
                        return ACTFieldType.Boolean;
                    case FieldDataType.Date:
                    case FieldDataType.AnnualEvent:
                        return ACTFieldType.Date;
                    case FieldDataType.Time:
                        return ACTFieldType.Time;
                    case FieldDataType.DateTime:
                        return ACTFieldType.DateTime;
                    case FieldDataType.Memo:
                        return ACTFieldType.Memo;
                    default:
                        return ACTFieldType.String;
                }
            }
        }
    }
}
