namespace ActD3Hlpr
{
	using System;
	using System.Text;
	using System.ComponentModel;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using Act.Framework;
	using Act.Framework.ComponentModel ;
	using Act.Framework.MutableEntities ;
	using Act.Framework.Companies;
	using Act.Framework.Contacts;
	using Act.Framework.Lookups;
	using Act.Shared.Collections;
	using System.Collections.Generic; 
	
	/// <summary>
	/// Convenience methods for common act tasks
	/// </summary>
	/// <remarks>Static Utility Class</remarks>
	[GuidAttribute("9E02B31D-1351-38FA-83D1-1B8D6E5D4745")]
    public class ActHelper
	{
		#region String Parsing (Pairs)
		/// <summary>
		/// returns the number of parsed parts from the aString that are seperated by the specified delimiter
		/// </summary>
		/// <param name="aString">the string to be parsed</param>
		/// <param name="aDelimiter">the delimiter used in the string</param>
		/// <returns>an integer giving the number of parts it could be parsed into. If no delimiters are found it returns 1</returns>
		public static int NumStringParts(string aString, string aDelimiter)
		{
			// Only the first character of aDelimiter is used, so it must hold at least one
			// character. The result equals the number of split parts: "a.b.c" gives 3, and a
			// string without the delimiter, including the empty string, gives 1.
			int numstrings = aString.Split(aDelimiter[0]).Length;
			return numstrings;
		}   

		/// <summary>
		/// Splits a string based on a delimiter and returns the string part at the index specified
		/// </summary>
		/// <param name="aString">the string to be parsed</param>
		/// <param name="aDelimiter">the delimiter used in the string</param>
		/// <param name="aNum">Which part of the string you would like returned</param>
		/// <returns>the part of the string specified</returns>
		public static string GetStringPart(string aString, string aDelimiter, int aNum)
		{
			string[] parts = aString.Split(aDelimiter[0]);
			string sResult = null;

			// aNum is one-based and must be 1 or more. A part number past the last part yields ""
			// rather than an exception: GetStringPart("a.b", ".", 3) returns "".
			if (parts.Length -1 < aNum - 1)
				sResult = "";
			else
				sResult = parts[aNum - 1];
			return sResult;
		}

		/// <summary>
		/// Splits a string such as tbl_contact.business_email into parts and returns the
		/// table name.
		/// </summary>
		/// <param name="sPair"></param>
		/// <returns></returns>
		public static string TableNameFromPair(string sPair)
		{
			// A name without a dot returns the whole string, so "business_email" comes back as
			// "business_email", not as a table.
			string tablename = GetStringPart(sPair, ".", 1);
			return tablename;
		}

		/// <summary>
		/// Splits a string such as tbl_contact.business_email into parts and returns the
		/// field name.
		/// </summary>
		/// <param name="sPair"></param>
		/// <returns></returns>
		public static string FieldNameFromPair(string sPair)
		{
			// A name without a dot has no second part, so this returns "".
			string fieldname = GetStringPart(sPair, ".", 2);
			return fieldname;
		}

		/// <summary>
		/// Splits a string such as tbl_contact.business_email into parts and returns the
		/// table name. Passing in business_email instead would not split it and would just return
		/// tbl_contact since it defaults to the contact table if no table is passed in.
		/// </summary>
		/// <param name="sPair"></param>
		/// <returns></returns>
		public static string ContactTableFromPair(string sPair)
		{
			string tablename;
			// More than one part means the name holds a dot. The table part keeps the caller's
			// case, while the default is upper case. FieldIsContactField compares case-sensitively
			// against "TBL_CONTACT", so only the default or an upper-case table name takes its
			// shortcut.
			if (NumStringParts( sPair, "." ) > 1)
				tablename = TableNameFromPair(sPair);
			else
				tablename = "TBL_CONTACT";
			return tablename;			
		}

		/// <summary>
		/// Checks to see if there is a '.' in the pair, and if there is it will call FieldNameFromPair 
		/// to return the name of the field.  If there is not a '.' in the pair, then it will return the
		/// entire name passed in that should be the field name.
		/// </summary>
		/// <param name="sPair"></param>
		/// <returns></returns>
		public static string ContactFieldFromPair(string sPair)
		{
			string fieldname;
			if (NumStringParts( sPair, "." ) > 1)
				fieldname = FieldNameFromPair(sPair);
			else
				fieldname = sPair;
			return fieldname;			
		}

		/// <summary>
		/// Splits a string such as tbl_company.business_email into parts and returns the
		/// table name. Passing in business_email instead would not split it and would just return
		/// tbl_company since it defaults to the company table if no table is passed in.
		/// </summary>
		/// <param name="sPair"></param>
		/// <returns></returns>
		public static string CompanyTableFromPair(string sPair)
		{
			string tablename;
			if (NumStringParts( sPair, "." ) > 1)
				tablename = TableNameFromPair(sPair);
			else
				tablename = "TBL_COMPANY";
			return tablename;			
		}

		/// <summary>
		/// Checks to see if there is a '.' in the pair, and if there is it will call FieldNameFromPair 
		/// to return the name of the field.  If there is not a '.' in the pair, then it will return the
		/// entire name passed in that should be the field name.
		/// </summary>
		/// <param name="sPair"></param>
		/// <returns></returns>
		public static string CompanyFieldFromPair(string sPair)
		{
			string fieldname;
			if (NumStringParts( sPair, "." ) > 1)
				fieldname = FieldNameFromPair(sPair);
			else
				fieldname = sPair;
			return fieldname;			
		}

		/// <summary>
		/// Checks to see if there is a '.' in the fieldname, and if not, returns tbl_contact.fieldname
		/// </summary>
		/// <param name="fieldname"></param>
		/// <returns></returns>
		public static string ContactFullFieldname(string fieldname)
		{
			StringBuilder sbResult = new StringBuilder();
			// "business_email" becomes "TBL_CONTACT.business_email". "tbl_contact.business_email"
			// keeps its table and becomes "tbl_contact.business_email".
			return sbResult.Append(ContactTableFromPair(fieldname)).Append('.').Append(ContactFieldFromPair(fieldname)).ToString();
		}

		/// <summary>
		/// Checks to see if there is a '.' in the fieldname, and if not, returns tbl_company.fieldname
		/// </summary>
		/// <param name="fieldname"></param>
		/// <returns></returns>
		public static string CompanyFullFieldname(string fieldname)
		{
			// This builds the same "table.field" shape as ContactFullFieldname, defaulting to
			// TBL_COMPANY. "industry" becomes "TBL_COMPANY.industry".
			return CompanyTableFromPair(fieldname) + "." + CompanyFieldFromPair( fieldname );
		}
		#endregion

		#region Field types

		/// <summary>
		/// Returns a string with a delimited field type (eg BOOLEAN,4,Name) based on the ACTFieldType property of the passed in field.
		/// </summary>
		/// <param name="Field">The field to return the string of its type for</param>
		/// <param name="Manager">The manager the field belongs to</param>
		/// <param name="framework">The framework needed to call another method</param>
		/// <returns></returns>
		public static string FieldToStringDef(DBFieldDescriptor Field, MutableEntityManager Manager, Act.Framework.ActFramework framework)
		{
			string sResult = null;
			switch (Field.ACTFieldType)
			{
				case ACTFieldType.BitEnum:
					sResult = "DATE,4," + Field.DisplayName;
					break;
				case ACTFieldType.CalcField:
					// String-like types take their width from L_GetStringFieldLength. Fixed-width
					// types use the constants below, and -1 marks MEMO and PICTURE as unbounded.
					sResult = "STRING," + L_GetStringFieldLength( framework, Manager, Field ) + "," + Field.DisplayName;
					break;
				case ACTFieldType.String:
					sResult = "STRING," + L_GetStringFieldLength( framework, Manager, Field ) + "," + Field.DisplayName;
					break;
				case ACTFieldType.Double:
					sResult = "FLOAT,25," + Field.DisplayName;
					break;
				case ACTFieldType.Date:
					sResult = "DATE,4," + Field.DisplayName;
					break;
				case ACTFieldType.DateTime:
					sResult = "DATETIME,25," + Field.DisplayName;
					break;
				case ACTFieldType.Int:
					sResult = "FLOAT,25," + Field.DisplayName ;
					break;
				case ACTFieldType.LVGMemo:
					sResult = "STRING,255," + Field.DisplayName;
					break;
				case ACTFieldType.Memo :
					sResult = "STRING," + L_GetStringFieldLength( framework, Manager, Field ) + "," + Field.DisplayName;
					break;
				case ACTFieldType.Multi:
					sResult = "STRING," + L_GetStringFieldLength( framework, Manager, Field ) + "," + Field.DisplayName;
					break;
				case ACTFieldType.Note:
					sResult = "MEMO,-1," + Field.DisplayName;
					break;
				case ACTFieldType.NumberExpire:
					sResult = "INTEGER,25," + Field.DisplayName;
					break;
				case ACTFieldType.PHONE :
					sResult = "STRING,25," + Field.DisplayName;
					break;
				case ACTFieldType.Picture:
					sResult = "PICTURE,-1," + Field.DisplayName;
					break;
				case ACTFieldType.Time:
					sResult = "TIME,25," + Field.DisplayName;
					break;
				case ACTFieldType.TypeList:
					sResult = "STRING," + L_GetStringFieldLength( framework, Manager, Field ) + "," + Field.DisplayName;
					break;
				case ACTFieldType.MemoList:
					sResult = "STRING," + L_GetStringFieldLength( framework, Manager, Field ) + "," + Field.DisplayName;
					break;
				case ACTFieldType.Boolean:
					sResult = "BOOLEAN,4," + Field.DisplayName;
					break;
			}
			// Field types without a case leave the result null, and callers receive null.
			return sResult;
		}

		/// <summary>
		/// The only method that can be used to get the size of the field
		/// is a select query against the passed in fields table.  This will
		/// attempt to do this, and will reset to 255 if it can not find the field.
		/// </summary>
		/// <param name="framework"></param>
		/// <param name="manager">The manager the field belongs to, which picks the fields table</param>
		/// <param name="field"></param>
		/// <returns></returns>
		private static string L_GetStringFieldLength( ActFramework framework, MutableEntityManager manager, Act.Framework.ComponentModel.DBFieldDescriptor field )
		{
			string sLength;
			try
			{
				Act.Framework.Database.FieldDescriptorCollection fields = framework.Fields.GetFields( manager == framework.Companies ? RecordType.Company : RecordType.Contact );
				Act.Framework.Database.FieldDescriptor col = fields.FindByColumnName( field.ColumnName );
				sLength = col.GetLength().ToString();
				// The length is compared as text, so only a stored value of exactly 0 is replaced.
				if ( sLength == "0" )
					sLength = "255";
			}
			catch (Exception){ sLength="255"; }
			return sLength;
		}

		#endregion
	}

	/// <summary>
	/// Lists the various search methods as a zero based list
	/// </summary>
	/// <remarks></remarks>
	[GuidAttribute ( "782C8318-8288-365F-804D-D02BF3CB75F5" )  ]
	[ComVisible(true)]
	public class QUAVIREXActSearchMethods : IRDIHelperListResults
	{
		/// <summary>
		/// Returns a count of how many search methods exist
		/// </summary>
		/// <returns></returns>
		public int Count()
		{
			// This must equal the number of cases in Item. Index 0 is "Begins With", index 1 is
			// "Contains", and any other index returns null.
			int Result = 2;
			return Result;
		}

		/// <summary>
		/// Returns the search method at the associated zero-based index value
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public string Item(int index)
		{
			string Result = null;
			switch (index)
			{		
				case 0:
					Result = "Begins With";
					break;
				case 1:
					Result = "Contains";
					break;
			}
			return Result;
		}
	}
	
	/// <summary>
	/// Returns a list of available fields and their QUAVIREXHelperDef definition which is:
	/// type, length, displayname
	///  
	/// Example definition: DATE,4,Date/Time
	/// 
	/// The following types can be used... 
	/// -------------------------------------------
	/// BOOLEAN,4,here
	/// FLOAT,25,here
	/// INTEGER,25,here 
	/// TIME,25,here
	/// DATE,4,here
	/// DATETIME,25,here 
	/// STRING,###,here   where ### is a numeric value represent the field width, and here represents your field display name 
	/// MEMO,-1,here
	/// PICTURE,-1,here
	/// 
	/// your rdihelpercategory property is an enumeration of this list 
	/// where 0 = HDRDIHelpers.QUAVIREXHelperTypes.HDMailOrder and 1 = HDRDIHelpers.QUAVIREXHelperTypes.HDSearch
	/// In my sample MO Import Wizard my definition is: HDRDIHelpers.QUAVIREXHelperTypes.HDMailOrder which equals as such
	/// <block>namespace HDRDIHelpers {public enum QUAVIREXHelperTypes 
	///   { 
	///     HDMailOrder,
	///     HDSearch
	///   }
	/// }</block>
	/// </summary>
	/// <remarks></remarks>
	[ComVisible(true)]
	public class QUAVIREXActFieldList : IRDIHelperListResults
	{
		internal ActFramework fFramework;
		internal ContactManager fContacts;
		internal CompanyManager fCompanies;
		internal DBFieldDescriptor[] fContactFields;
		internal DBFieldDescriptor[] fCompanyFields;
		internal System.Collections.SortedList fFieldList;
		
		/// <summary>
		/// Constructs a list of fields and their def available
		/// </summary>
		/// <param name="framework"></param>
		public QUAVIREXActFieldList(ActFramework framework)
		{
			fFramework = framework;
			fContacts = fFramework.Contacts;
			// Contact fields are added before company fields. The order of insertion does not
			// affect item order, since the list sorts by key.
			fContactFields = fContacts.GetFieldDescriptors();
			fFieldList = new System.Collections.SortedList();
			// SortedList.Add throws ArgumentException on a duplicate key, so a company field whose
			// Name equals a contact field's Name stops construction. Because the list is sorted by
			// key, an Item index follows name order, not descriptor order.
			foreach (DBFieldDescriptor field in fContactFields)
				fFieldList.Add(field.Name, ActHelper.FieldToStringDef(field, framework.Contacts, framework));
			fCompanies = fFramework.Companies;
			fCompanyFields = fCompanies.GetFieldDescriptors();
			foreach (DBFieldDescriptor field in fCompanyFields)
				fFieldList.Add(field.Name, ActHelper.FieldToStringDef(field, framework.Companies, framework));
		}

		/// <summary>
		/// Returns the number of fields available
		/// </summary>
		/// <returns></returns>
		public int Count()
		{
			int Result = fFieldList.Count;
			return Result;
		}

		/// <summary>
		/// Returns the field and its QUAVIREXHelperDef based on the zero based index
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public string Item(int index)
		{
			// Each item reads "Name=TYPE,length,DisplayName". A field whose type FieldToStringDef
			// does not map was stored with a null value, and ToString on it throws here. An index
			// outside 0..Count-1 throws ArgumentOutOfRangeException from the SortedList.
			string Result = fFieldList.GetKey(index).ToString() + "=" + fFieldList.GetByIndex(index).ToString();
			return Result;
		}

		public bool FieldIsContactField( string fieldname )
		{
			// A qualified name whose table is not exactly "TBL_CONTACT" falls through to the loop.
			// The loop compares the whole string against descriptor names, so such a name matches
			// only if a descriptor's Name is spelled the same.
			if (ActHelper.TableNameFromPair( fieldname ) == "TBL_CONTACT")
				return true;
			bool bIsContactField = false;
			for ( int i = 0; i<=fContactFields.Length-1; i++) 
			{
				if (fContactFields[i].Name == fieldname)
					bIsContactField = true;
			}
			return bIsContactField;
		}

		/// <summary>
		/// This mirrors FieldIsContactField, with the exact comparison against "TBL_COMPANY".
		/// </summary>
		public bool FieldIsCompanyField( string fieldname )
		{
			if (ActHelper.TableNameFromPair( fieldname ) == "TBL_COMPANY")
				return true;
			bool bIsCompanyField = false;
			for ( int i = 0; i<=fCompanyFields.Length-1; i++) 
			{
				if (fCompanyFields[i].Name == fieldname)
					bIsCompanyField = true;
			}
			return bIsCompanyField;
		}

		/// <summary>
		/// Returns the prompt, or friendly name of the field when passed in the name of the field
		/// </summary>
		/// <param name="fieldname">The name of the field you would like to return the friendly display name of</param>
		/// <returns></returns>
		public string GetPrompt( string fieldname )
		{
			// The contact list is searched when the name qualifies as a contact field, and the
			// company list otherwise. An unknown name returns "". If several descriptors share the
			// name, the last match wins.
			string sPrompt = "";
			
			if (FieldIsContactField( fieldname ))
			{
				for ( int i = 0; i<=fContactFields.Length-1; i++) 
				{
					if (fContactFields[i].Name == fieldname)
						sPrompt = fContactFields[i].DisplayName;
				}
			}
			else
			{
				for ( int i = 0; i<=fCompanyFields.Length-1; i++) 
				{
					if (fCompanyFields[i].Name == fieldname)
						sPrompt = fCompanyFields[i].DisplayName;
				}
			}
			return sPrompt;
		}
	}
	
	/// <summary>
	/// Returns a list of available search results fields and their QUAVIREXHelperDef definition which is:
	/// type, length, displayname
	///  
	///  Example definition: DATE,4,Date/Time
	/// 
	/// The following types can be used... 
	/// -------------------------------------------
	/// BOOLEAN,4,here
	/// FLOAT,25,here
	/// INTEGER,25,here 
	/// TIME,25,here
	/// DATE,4,here
	/// DATETIME,25,here 
	/// STRING,###,here   where ### is a numeric value represent the field width, and here represents your field display name 
	/// MEMO,-1,here
	/// PICTURE,-1,here
	/// 
	/// your rdihelpercategory property is an enumeration of this list 
	/// where 0 = HDRDIHelpers.QUAVIREXHelperTypes.HDMailOrder and 1 = HDRDIHelpers.QUAVIREXHelperTypes.HDSearch
	/// In my sample MO Import Wizard my definition is: HDRDIHelpers.QUAVIREXHelperTypes.HDMailOrder which equals as such
	/// <block>namespace HDRDIHelpers {public enum QUAVIREXHelperTypes 
	///   { 
	///     HDMailOrder,
	///     HDSearch
	///   }
	/// }</block>
	/// </summary>
	/// <remarks></remarks>
	[GuidAttribute ( "1778F398-A017-3AF2-8DD4-125ACD38EED2" )  ]
	[ComVisible(true)]
	public class QUAVIREXActSearchResultFields : IRDIHelperListResults
	{
		public QUAVIREXActSearchResultFields()
		{
		}

		public int Count()
		{
			// "TEST" holds no dot, so this is always 1, which matches the single case in Item.
			int Result = ActHelper.NumStringParts("TEST", ".");
			return Result;
		}

		public string Item(int index)
		{
			string Result = null;
			switch (index)
			{
				case 0:
					// The bare name gets the contact table prefix, so the item reads
					// "contactid=TBL_CONTACT.CONTACT_ID".
					Result = "contactid=" + ActHelper.ContactFullFieldname("CONTACT_ID");
					break;
			}
			return Result;
		}
	}

	/// <summary>
	/// These are the required to return values for the Lookup Contacts ExecuteCommand parameter as well as what will display
	/// in the search tab of the CRM Page when this item is selected to be searchable.
	/// </summary>
	/// <remarks></remarks>
	[GuidAttribute ( "C168E11F-192E-390E-8A57-8B9439F6A948" )  ]
	[ComVisible(true)]
	public class QUAVIREXActSearchableFields : IRDIHelperListResults
	{
		public QUAVIREXActSearchableFields()
		{
		}

		public int Count()
		{
			int Result = 1;
			return Result;
		}

		public string Item(int index)
		{
			string Result = null;
			switch (index)
			{
				case 0:
					// Only the first two parts of a pair are used. This gives
					// "tbl_contact_alt.somefieldname", and ".test" is dropped.
					Result = "field1=" + ActHelper.ContactFullFieldname("tbl_contact_alt.somefieldname.test");
					break;
			}
			return Result;
		}
	}

	/// <summary>
	/// Lists up to the first 101 contacts in the database sorted by the given field and
	/// returns their contact ids.
	/// </summary>
	/// <remarks></remarks>
	[ComVisible(true)]
	public class QUAVIREXActListAllContacts : IRDIHelperListResults
	{
		internal ActFramework fFramework;
		internal ContactManager fContacts;
		internal ContactList fResultList;

        public QUAVIREXActListAllContacts( ActFramework framework, string fieldtosort )
		{
			fFramework = framework;
			fContacts = framework.Contacts;
			// A bare sort field name is qualified with TBL_CONTACT before its descriptor is looked
			// up.
			SortCriteria sortCriteria = new SortCriteria(fContacts.GetContactFieldDescriptor( ActHelper.ContactFullFieldname( fieldtosort ) ), ListSortDirection.Ascending);
			fResultList = fFramework.Contacts.GetContacts(new SortCriteria[] {sortCriteria});
		}

		/// <summary>
		/// Returns the number of contacts that match our search criteria
		/// </summary>
		/// <returns></returns>
		public int Count()
		{
			// Results are capped at 101 for the caller. Item does not apply the cap, so callers
			// must keep their index below Count.
			int iReturn = Math.Min(fResultList.Count, 101);
			return iReturn;
		}

		/// <summary>
		/// Returns the contact id of the contact at the nth index
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public string Item(int index)
		{
			Contact oContact;
			string sReturn = "";
			// Each entry is reported by its contact ID as text, not by a field value.
			oContact = fResultList[index];
			sReturn = oContact.ID.ToString();
			return sReturn;
		}
	}

	/// <summary>
	/// A search using lookups.  This lists the contacts whose given field begins with the search value.
	/// </summary>
	[ComVisible(true)]
	public class QUAVIREXActListContactsBeginsWith : IRDIHelperListResults
	{
		internal ContactManager fContacts;
		internal ContactList fResultList;

		public QUAVIREXActListContactsBeginsWith( ActFramework framework, string fieldtosearch, string SearchValue )
		{
			fContacts = framework.Contacts;
			
			// Table and field are resolved separately, so a bare field name searches TBL_CONTACT.
			Act.Framework.Lookups.CriteriaColumn colSearch = framework.Lookups.GetCriteriaColumn( ActHelper.ContactTableFromPair( fieldtosearch ), ActHelper.ContactFieldFromPair( fieldtosearch ), true);
			Act.Framework.Lookups.Criteria critName = new Act.Framework.Lookups.Criteria(LogicalOperator.And, 0, 0, colSearch, OperatorEnum.BeginsWith, SearchValue);
			ContactLookup lookup = framework.Lookups.LookupContactsReplace(new Criteria[] {critName}, true, true);

			// Results are sorted ascending by the same field that was searched.
			SortCriteria sortCriteria = new SortCriteria(fContacts.GetContactFieldDescriptor( ActHelper.ContactFullFieldname( fieldtosearch ) ), ListSortDirection.Ascending);
			fResultList = lookup.GetContacts(new SortCriteria[] {sortCriteria});
		}

		/// <summary>
		/// Returns the number of contacts that match our search criteria
		/// </summary>
		/// <returns></returns>
		public int Count()
		{
			int iReturn = Math.Min(fResultList.Count, 101);
			return iReturn;
		}

		/// <summary>
		/// Returns the contact id of the contact at the nth index
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public string Item(int index)
		{
			Contact oContact;
			string sReturn = "";
			oContact = fResultList[index];
			sReturn = oContact.ID.ToString();
			return sReturn;
		}
	}

	/// <summary>
	/// A search using lookups. This lists the contacts whose given field contains the search value.
	/// </summary>
	[ComVisible(true)]
	public class QUAVIREXActListContactsContains : IRDIHelperListResults
	{
		internal ContactManager fContacts;
		internal ContactList fResultList;

		public QUAVIREXActListContactsContains( ActFramework framework, string fieldtosearch, string SearchValue )
		{
			fContacts = framework.Contacts;
			
			Act.Framework.Lookups.CriteriaColumn colSearch = framework.Lookups.GetCriteriaColumn( ActHelper.ContactTableFromPair(fieldtosearch), ActHelper.ContactFieldFromPair(fieldtosearch), true);
			// This matches BeginsWith in every respect except the Contains operator.
			Act.Framework.Lookups.Criteria critName = new Act.Framework.Lookups.Criteria(LogicalOperator.And, 0, 0, colSearch, OperatorEnum.Contains, SearchValue);
			ContactLookup lookup = framework.Lookups.LookupContactsReplace(new Criteria[] {critName}, true, true);

			SortCriteria sortCriteria = new SortCriteria(fContacts.GetContactFieldDescriptor( ActHelper.ContactFullFieldname( fieldtosearch ) ), ListSortDirection.Ascending);
			fResultList = lookup.GetContacts(new SortCriteria[] {sortCriteria});
		}
		
		/// <summary>
		/// returns the number of contacts that match our search criteria
		/// </summary>
		/// <returns></returns>
		public int Count()
		{
			int iReturn = Math.Min(fResultList.Count, 101);
			return iReturn;
		}

		/// <summary>
		/// Returns the contact id of the contact at the nth index
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public string Item(int index)
		{
			Contact oContact;
			string sReturn = "";
			oContact = fResultList[index];
			sReturn = oContact.ID.ToString();
			return sReturn;
		}
	}
	
	/// <summary>
	/// A search using lookups. This lists the contacts found by their business e-mail address.
	/// </summary>
	[ComVisible(true)]
	public class QUAVIREXActListContactsEmail : IRDIHelperListResults
	{
		internal ContactManager fContacts;
		internal ContactList fResultList;

		public QUAVIREXActListContactsEmail( ActFramework framework, string EmailAddress )
		{
			fContacts = framework.Contacts;
			
			Act.Framework.Lookups.CriteriaColumn colSearch = framework.Lookups.GetCriteriaColumn("TBL_CONTACT", "BUSINESS_EMAIL", true);
			// Contains, not equality, is used, so a partial address returns every contact whose
			// business e-mail includes it.
			Act.Framework.Lookups.Criteria critName = new Act.Framework.Lookups.Criteria(LogicalOperator.And, 0, 0, colSearch, OperatorEnum.Contains, EmailAddress);
			ContactLookup lookup = framework.Lookups.LookupContactsReplace(new Criteria[] {critName}, true, true);

			// The name is already qualified, so ContactFullFieldname returns it unchanged.
			SortCriteria sortCriteria = new SortCriteria(fContacts.GetContactFieldDescriptor( ActHelper.ContactFullFieldname( "TBL_CONTACT.BUSINESS_EMAIL" ) ), ListSortDirection.Ascending);
			fResultList = lookup.GetContacts(new SortCriteria[] {sortCriteria});
		}
		
		/// <summary>
		/// returns the number of contacts that match our search criteria
		/// </summary>
		/// <returns></returns>
		public int Count()
		{
			int iReturn = Math.Min(fResultList.Count, 101);
			return iReturn;
		}

		/// <summary>
		/// Returns the contact id of the contact at the nth index
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public string Item(int index)
		{
			Contact oContact;
			string sReturn = "";
			oContact = fResultList[index];
			sReturn = oContact.ID.ToString();
			return sReturn;
		}
	}

	/// <summary>
	/// This configuration interface allows your module to set the entire
	/// block of module configuration data.
	///
	/// The block of module configuration data is a list of key=value strings,
	/// separated by a pipe "|" character. You can include as few or many of the
	/// configuration values as you wish in any order, in any case.
	///
	/// Example:
	///    wwwOptionView=Y|wwwHideActWeb=N
	/// </summary>
	/// <remarks>If your module does not need configurable options, do not use this interface</remarks>
	[ComVisible(true)]
	[Guid("D11DF39F-7B12-4F2F-9A11-0520E4CAB506")]
	public interface IRDIModuleConfiguration
	{
		// this module's defining data string
		string ModuleDataKey {get;}		

		/// <summary>
		/// Writes the configuration block.
		/// </summary>
		/// <param name="ConfigData"></param>
		[MethodImplAttribute(MethodImplOptions.InternalCall)]
		bool SetModuleConfiguration(string ConfigData);
	}

	/// <summary>
	/// IRDIModuleInfo.
	/// The base interface for the many plug-in modules.
	/// </summary>
	/// <remarks>IRDIModuleInfo</remarks>
	[ComVisible(true)]
	[Guid("78557919-E5F9-4BE3-84E5-215790E83545")]
	public interface IRDIModuleInfo
	{
		/// <summary>
		/// Returns a description of the current edit module.
		/// </summary>
		string ModuleDescription{get;}

		/// <summary>
		/// Returns the name of the current edit module.
		/// </summary>
		string ModuleName{get;}

		/// <summary>
		/// Returns the module's auto-update URL.
		/// </summary>
		string ModuleUpdateUrl{get;}

		/// <summary>
		/// Returns the version of the current edit module.
		/// </summary>
		string ModuleVersion{get;}
	}
	
	/// <summary>
	/// Base interface for link module
	/// </summary>
	/// <remarks></remarks>
	[ComVisible(true)]
	public interface IRDIHelperLinkBasics
	{
		/// <summary>
		/// Login use with user name and password.
		/// </summary>
		/// <param name="username"></param>
		/// <param name="password"></param>
		/// <returns></returns>
		bool Login( string username, string password );

		/// <summary>
		/// Release resources / close connection.
		/// </summary>
		bool Logout(); 

		string ErrorResultString(); 

		IRDIHelperListResults GetFieldList();

		IRDIHelperListResults GetSearchResultFields();

		IRDIHelperListResults GetSearchableFields();

		IRDIHelperListResults GetSearchMethods();

		IRDIHelperListResults SearchContacts( string FieldToSearch, int MethodToSearch, string SearchValue ); 

		string LoadContact( string ContactId, string FieldId ); 

		bool UpdateContact( string ContactId, string FieldId, string Value );

		string HDConnect( int id, string Code );
	}
	
	/// <summary>
	/// Interface for QUAVIREX list management system.
	/// </summary>
	/// <remarks></remarks>
	[ComVisible(true)]
	public interface IRDIHelperListResults
	{
		/// <summary>
		/// Indices are zero-based. Valid ones run from 0 to Count()-1.
		/// </summary>
		int Count();
		string Item(int index);
	}


	/// <summary>
	/// Interface used to set data for the app.
	/// </summary>
	/// <remarks></remarks>
	[ComVisible(true)]
	public interface IRDIHelperConfig
	{
		bool SetPadFile( string sData);
	}
	
}
