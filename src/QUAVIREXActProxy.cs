/*
 * Exposes ACT! contact and company data over COM to a caller that works with string IDs and field
 * names. The constructor creates an ActFramework that stays logged off until Login is called, and
 * Login uses the path stored by SetPadFile, so SetPadFile must be called first. A single field
 * list is built lazily and shared by the field-list, prompt and contact-or-company checks.
 * LoadContact and UpdateContact use that check to pick either the contact or the company branch,
 * cache the loaded entity, and convert values to and from strings. SetFieldValue does the
 * string-to-typed conversion for UpdateContact.
 */
using System;
using Act.Framework.Entities;
using Act.Framework.Database;
using Act.Shared.Collections;
using Act.Framework.Contacts;
using Act.Framework.Companies;
using System.Runtime.InteropServices;

/*
 * Proxy functions interfacing between Actd3lnk.dll and ACT!
 */

namespace ActD3Hlpr
{
    // Declare class interfaces
    [Guid("F39B6E09-8BEE-433B-992A-E2E06E57D344")]
    [ComVisible(true)]
    public partial class QUAVIREXActProxy : IRDIHelperConfig, IRDIModuleInfo, IRDIHelperLinkBasics
    {
        // Constructor
        public QUAVIREXActProxy()
        {
            // The framework exists from here on, but no data call can work until Login has logged
            // it on.
            framework = new Act.Framework.ActFramework();
            fModuleDescription = "HelpDesk CMLink for ACT! Helper for ACT! 2013+";
            fModuleName = "ACTD3HLPR";
            fModuleUpdateUrl = "http://www.vendor-site.example"; //update url for auto update not supported.
            fModuleVersion = "5.0.0.0";
            // Fields start as empty strings rather than null, so the getters and the cached-ID
            // comparisons never see null.
            fErrorStr = "";
            fPadFile = "";
            fCurContactId = "";
            fCurCompanyId = "";
        }

        #region "IRDIHelpConfig"
        /// <summary>
        /// The path is stored even when the file is missing. The caller learns this only from the
        /// File.Exists result.
        /// </summary>
        public bool SetPadFile(string sData)
        {
            fPadFile = sData;
            return System.IO.File.Exists(fPadFile);
        }

        public bool Login(string username, string password)
        {
            // A null password is passed to LogOn as an empty string.
            if (password == null)
                password = "";
            framework.LogOn(fPadFile, username, password);
            // True is returned whenever LogOn comes back. A failed logon surfaces as an exception
            // from the framework, not as false.
            return true;
        }

        public bool Logout()
        {
            framework.LogOff();
            return true;
        }

        public string ErrorResultString()
        {
            // Returns the stored error text, which the constructor sets to an empty string.
            return (fErrorStr);
        }
        #endregion

        #region "IRDIHelpLinkAssocBasics"
        /// <summary>
        /// The field list is created once and then reused by GetPrompt, FieldIsContactField and
        /// FieldIsCompanyField.
        /// </summary>
        public IRDIHelperListResults GetFieldList()
        {
            // Get a list of available data fields
            if (fFieldList == null)
                fFieldList = new QUAVIREXActFieldList(framework);

            return fFieldList;
        }

        public IRDIHelperListResults GetSearchResultFields()
        {
            // Get a list of available result fields for the search templates
            QUAVIREXActSearchResultFields lstResults = new QUAVIREXActSearchResultFields();


            return lstResults;
        }

        public IRDIHelperListResults GetSearchableFields()
        {
            // Get a list of available search fields for the search templates
            QUAVIREXActSearchableFields lstFields = new QUAVIREXActSearchableFields();

            return lstFields;
        }

        public IRDIHelperListResults GetSearchMethods()
        {
            // Get a list of search methods for the search templates
            QUAVIREXActSearchMethods lstMethods = new QUAVIREXActSearchMethods();

            return lstMethods;
        }

        public string GetMyRecordContactId()
        {
            string sResult;
            Contact contact;

            // GetMyRecord gives the contact that represents the logged-on user. Its Guid text can
            // be passed back to LoadContact, which parses it with new Guid.
            contact = framework.Contacts.GetMyRecord();
            sResult = contact.ID.ToString();
            return sResult;
        }

        public IRDIHelperListResults SearchContacts(string FieldToSearch, int MethodToSearch, string SearchValue)
        {
            IRDIHelperListResults lstResults;
            
            // Find contacts...
            if ((SearchValue == "") || (SearchValue == null))
            {
                lstResults = new QUAVIREXActListAllContacts(framework,ActHelper.ContactFullFieldname(FieldToSearch));
            }
            else
            {
                // Only 0 selects "begins with". Any other value, such as 2 or -1, selects
                // "contains".
                if (MethodToSearch == 0)
                {
                    lstResults = new QUAVIREXActListContactsBeginsWith(framework, ActHelper.ContactFullFieldname(FieldToSearch), SearchValue);
                }
                else
                {
                    lstResults = new QUAVIREXActListContactsContains(framework, ActHelper.ContactFullFieldname(FieldToSearch), SearchValue);
                }

            }
            return lstResults;
        }

        public string LoadContact(string ContactId, string FieldId)
        {
            string sResult;
            Guid gContactId;
            ContactFieldDescriptor contactField;
            CompanyFieldDescriptor companyField;

            sResult = "";
            // Any field name that is not recognised as a contact field, including an unknown name,
            // takes the company branch.
            if (FieldIsContactField(FieldId))
            {
                // Contact field
                if (fCurContactId != ContactId)
                {
                    // new Guid throws a FormatException if ContactId is not valid Guid text.
                    gContactId = new Guid(ContactId);
                    // The lookup asks for a single ID and takes element [0]. If no contact
                    // matches, the result is empty and the indexing throws.
                    fCurContact = framework.Contacts.GetContactsByID(null, new Guid[] { gContactId })[0];
                }

                contactField = framework.Contacts.GetContactFieldDescriptor(FieldId);
                // A date value's text holds the date followed by the time. Keeping the part before
                // the first space drops the time.
                if (contactField.ACTFieldType == FieldDataType.Date)
                {
                    // Keep the first part of the value only
                    if (contactField.GetValue(fCurContact) != null)
                        sResult = ActHelper.GetStringPart(contactField.GetValue(fCurContact).ToString(),
                            " ", 1);
                }
                else
                {
                    // Read direct value
                    if (contactField.GetValue(fCurContact) != null)
                        sResult = contactField.GetValue(fCurContact).ToString();
                }

            }
            else
            {
                // Company field
                if (fCurCompanyId != ContactId)
                {
                    gContactId = new Guid(ContactId);
                    // The company is looked up with the same ContactId parameter, read as a
                    // company Guid.
                    fCurCompany = framework.Companies.GetCompaniesByID(null, new Guid[] { gContactId })[0];
                }

                companyField = framework.Companies.GetCompanyFieldDescriptor(FieldId);
                if (companyField.ACTFieldType == FieldDataType.Date)
                {
                    // Keep the first part of the value only
                    if (companyField.GetValue(fCurCompany) != null)
                        sResult = ActHelper.GetStringPart(companyField.GetValue(fCurCompany).ToString(),
                            " ", 1);
                }
                else
                {
                    // Read direct value
                    if (companyField.GetValue(fCurCompany) != null)
                        sResult = companyField.GetValue(fCurCompany).ToString();
                }

            }
            // An empty string means either a null field value or an empty date text.
            return sResult;
        }

        public bool UpdateContact(string ContactId, string FieldId, string Value)
        {
            ContactFieldDescriptor contactField;
            CompanyFieldDescriptor companyField;
            Guid gContactId;

            // This uses the same contact-or-company routing and the same fetch-on-new-ID logic as
            // LoadContact.
            if (FieldIsContactField(FieldId))
            {
                // Contact Field...
                if (fCurContactId != ContactId)
                {
                    gContactId = new Guid(ContactId);
                    fCurContact = framework.Contacts.GetContactsByID(null, new Guid[] { gContactId })[0];
                }

                contactField = framework.Contacts.GetContactFieldDescriptor(FieldId);
                // Conversion happens before Update. If parsing Value throws, Update is never
                // reached and nothing is saved.
                SetFieldValue(fCurContact, contactField, contactField.ACTFieldType, Value);
                // Update writes the changed entity back. Without it, the new value would exist
                // only on the in-memory object.
                fCurContact.Update();
            }
            else
            {
                // Company Field...
                if (fCurCompanyId != ContactId)
                {
                    gContactId = new Guid(ContactId);
                    fCurCompany = framework.Companies.GetCompaniesByID(null, new Guid[] { gContactId })[0];
                }

                companyField = framework.Companies.GetCompanyFieldDescriptor(FieldId);
                SetFieldValue(fCurCompany, companyField, companyField.ACTFieldType, Value);
                fCurCompany.Update();
            }
            // True is returned whenever no step threw.
            return true;
        }
        #endregion


        #region "IRDIHelperConfig"
        public string HDConnect(int id, string Code)
        {
            // This interface is not implemented by ACT!
            return null;
        }
        #endregion

        #region "IRDIModuleInfo"
        public string ModuleDescription
        {
            get { return (fModuleDescription); }

        }
        public string ModuleName
        {
            get { return (fModuleName); }
        }
        public string ModuleUpdateUrl
        {
            get { return (fModuleUpdateUrl); }
        }
        public string ModuleVersion
        {
            get { return (fModuleVersion); }
        }
        #endregion

        #region "Additional support functions"
        public string GetLinkedCompanyList(string ContactId)
        {
            /** Get a list of companies matching the contact Id as a staff member.
            return a newline delimited list of company contact Ids
             */
            Contact staffContact;
            Guid gContactId;
            CompanyList lstCompanies;
            String sResult;

            // A malformed ContactId makes new Guid throw, and an unknown ID makes the [0] indexing
            // throw.
            gContactId = new Guid(ContactId);
            staffContact = framework.Contacts.GetContactsByID(null, new Guid[] { gContactId })[0];
            // This collects the companies that have the contact attached as a static member.
            lstCompanies = framework.Companies.GetCompaniesByStaticContact(staffContact, null);
            sResult = "";
            // The separator, "\n" followed by "\r", goes between IDs and never after the last one.
            // Two companies give "id1\n\rid2", one company gives just its ID, and none gives "".
            for (int i = 0; i <= lstCompanies.Count - 1; i++)
            {
                sResult = sResult + lstCompanies[i].ID.ToString();
                if (i != (lstCompanies.Count - 1))
                    sResult = sResult + "\n" + "\r";
            }
            return sResult;
        }

        public string GetPrompt(string fieldname)
        {
            if (fFieldList == null)
                fFieldList = new QUAVIREXActFieldList(framework);

            // The prompt lookup is handed to the shared field list, which is created here if no
            // earlier call has built it.
            return fFieldList.GetPrompt(fieldname);
        }

        public IRDIHelperListResults SearchEmail(string emailAddress)
        {
            QUAVIREXActListContactsEmail lstEmail;

            // The search is entirely up to the email list class. This method only passes it the
            // framework and the address.
            lstEmail = new QUAVIREXActListContactsEmail(framework, emailAddress);
            return lstEmail;
        }

        public bool FieldIsContactField(string fieldname)
        {
            if (fFieldList == null)
                fFieldList = new QUAVIREXActFieldList(framework);

            // The answer comes from the shared field list, and it decides which branch LoadContact
            // and UpdateContact take.
            return (fFieldList.FieldIsContactField(fieldname));
        }

        public bool FieldIsCompanyField(string fieldname)
        {
            if (fFieldList == null)
                fFieldList = new QUAVIREXActFieldList(framework);

            return (fFieldList.FieldIsCompanyField(fieldname));
        }
        #endregion

        #region "Private support functions"
        private bool GetTrueFalseValue(string S)
        {
            bool result;

            // Lower-casing makes the match case-insensitive. A null S throws here.
            S = S.ToLower();
            // Only these seven strings count as true. For example, "YES" becomes "yes" and gives
            // true, while "no", "0", "2" and "" give false.
            result = (S == "yes" | S == "true" | S == "-1" | S == "1" | S == "y" | S == "t" | S == "x");
            return result;
        }

        private void SetFieldValue(Entity Obj, System.ComponentModel.PropertyDescriptor Field, FieldDataType FieldType, string value)
        {
            // A field type that is not listed in the switch is left unchanged, with no error.
            switch (FieldType)
            {
                case FieldDataType.YesNo:
                    {
                        // The text is turned into a bool by GetTrueFalseValue before it is stored.
                        Field.SetValue(Obj, GetTrueFalseValue(value));
                        break;
                    }
                case FieldDataType.Character:
                    {
                        // Text-like types such as Character, Memo, Phone, Email, URL and
                        // InitialCaps store the string exactly as given.
                        Field.SetValue(Obj, value);
                        break;
                    }
                case FieldDataType.Memo:
                    {
                        Field.SetValue(Obj, value);
                        break;
                    }
                case FieldDataType.Phone:
                    {
                        Field.SetValue(Obj, value);
                        break;
                    }
                case FieldDataType.Email:
                    {
                        Field.SetValue(Obj, value);
                        break;
                    }
                case FieldDataType.URL:
                    {
                        Field.SetValue(Obj, value);
                        break;
                    }
                case FieldDataType.InitialCaps:
                    {
                        Field.SetValue(Obj, value);
                        break;
                    }
                case FieldDataType.Number:
                    {
                        // int.Parse accepts whole numbers only. Input such as "1.5" or "" throws a
                        // FormatException.
                        Field.SetValue(Obj, int.Parse(value));
                        break;
                    }
                case FieldDataType.Currency:
                    {
                        // decimal.Parse uses the current culture, so the decimal separator depends
                        // on the machine's settings.
                        Field.SetValue(Obj, decimal.Parse(value));
                        break;
                    }
                case FieldDataType.Decimal:
                    {
                        Field.SetValue(Obj, decimal.Parse(value));
                        break;
                    }
                case FieldDataType.Date:
                    {
                        // DateTime.Parse also uses the current culture, and Time, DateTime and
                        // AnnualEvent fields are parsed the same way.
                        Field.SetValue(Obj, DateTime.Parse(value));
                        break;
                    }
                case FieldDataType.Time:
                    {
                        Field.SetValue(Obj, DateTime.Parse(value));
                        break;
                    }
                case FieldDataType.DateTime:
                    {
                        Field.SetValue(Obj, DateTime.Parse(value));
                        break;
                    }
                case FieldDataType.AnnualEvent:
                    {
                        Field.SetValue(Obj, DateTime.Parse(value));
                        break;
                    }
                case FieldDataType.Lowercase:
                    {
                        // Lowercase and Uppercase fields are stored as given. No case change is
                        // applied here.
                        Field.SetValue(Obj, value);
                        break;
                    }
                case FieldDataType.Uppercase:
                    {
                        Field.SetValue(Obj, value);
                        break;
                    }
            }
        }

        #endregion


    }
}
