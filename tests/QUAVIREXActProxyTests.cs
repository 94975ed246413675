/*
 * Exercises the proxy end to end against the demo database: connecting, the field list, search
 * templates, contact and e-mail searches, reading and writing field values, the user's own record
 * with its companies, and field prompts and kinds. Each test copies demo.pad to a fresh temp file,
 * so values written by UpdateContact land in that copy and vanish on Dispose. Connect joins a
 * proxy in the order the host uses, SetPadFile before Login, and Items flattens a list result so
 * it can be compared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace ActD3Hlpr.Tests
{
    /// <summary>
    /// Each test works on its own copy of the demo database, through a proxy joined as the host
    /// joins it.
    /// </summary>
    public class QUAVIREXActProxyTests : IDisposable
    {
        /// <summary>
        /// Ids of the demo records, five contacts and then two companies, compared with the id
        /// strings the proxy returns.
        /// </summary>
        private const string Chris = "c0000000-0000-0000-0000-000000000001";
        private const string Anna = "c0000000-0000-0000-0000-000000000002";
        private const string Bob = "c0000000-0000-0000-0000-000000000003";
        private const string Dana = "c0000000-0000-0000-0000-000000000004";
        private const string Eve = "c0000000-0000-0000-0000-000000000005";
        private const string Northwind = "a0000000-0000-0000-0000-000000000001";
        private const string Contoso = "a0000000-0000-0000-0000-000000000002";

        private string fPadFile;

        public QUAVIREXActProxyTests()
        {
            // xUnit builds a new instance for each test and disposes it afterwards, so a new file
            // name per instance keeps one test's writes out of the others.
            fPadFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pad");
            File.Copy(Path.Combine(AppContext.BaseDirectory, "demo.pad"), fPadFile);
        }

        public void Dispose()
        {
            File.Delete(fPadFile);
        }

        private QUAVIREXActProxy Connect()
        {
            QUAVIREXActProxy proxy = new QUAVIREXActProxy();
            proxy.SetPadFile(fPadFile);
            // The pair chris and demo logs on as Chris, whose contact GetMyRecordContactId
            // returns.
            proxy.Login("chris", "demo");
            return proxy;
        }

        private static List<string> Items(IRDIHelperListResults list)
        {
            List<string> items = new List<string>();
            for (int i = 0; i <= list.Count() - 1; i++)
                items.Add(list.Item(i));
            return items;
        }

        [Fact]
        public void ConnectChecksThePadFileAndLogsOnAndOff()
        {
            QUAVIREXActProxy proxy = new QUAVIREXActProxy();
            Assert.False(proxy.SetPadFile(fPadFile + ".missing"));
            Assert.True(proxy.SetPadFile(fPadFile));
            // A wrong password throws rather than returning false; only a missing pad file is
            // reported through the return value.
            Assert.ThrowsAny<Exception>(() => proxy.Login("chris", "wrong"));
            Assert.True(proxy.Login("chris", "demo"));
            Assert.True(proxy.Logout());
        }

        [Fact]
        public void GetFieldListDefinesEveryFieldInNameOrder()
        {
            List<string> items = Items(Connect().GetFieldList());

            Assert.Equal(12, items.Count);
            // Entries sort by ordinal comparison of the whole string, so TBL_COMPANY names come
            // before TBL_CONTACT names, since M sorts before N.
            Assert.Equal(items.OrderBy(i => i, StringComparer.Ordinal), items);
            // Each entry reads NAME=KIND,LENGTH,PROMPT, with the kind in capitals.
            Assert.Contains("TBL_CONTACT.LASTNAME=STRING,50,Last Name", items);
            Assert.Contains("TBL_CONTACT.BIRTH_DATE=DATE,4,Birth Date", items);
            Assert.Contains("TBL_CONTACT.NEWSLETTER=BOOLEAN,4,Newsletter", items);
            Assert.Contains("TBL_COMPANY.NAME=STRING,100,Company", items);
        }

        [Fact]
        public void SearchTemplatesListTheirEntries()
        {
            QUAVIREXActProxy proxy = Connect();

            Assert.Equal(new[] { "Begins With", "Contains" }, Items(proxy.GetSearchMethods()));
            Assert.Equal(new[] { "contactid=TBL_CONTACT.CONTACT_ID" }, Items(proxy.GetSearchResultFields()));
            Assert.Equal(new[] { "field1=tbl_contact_alt.somefieldname" }, Items(proxy.GetSearchableFields()));
        }

        [Fact]
        public void SearchContactsByMethodAndValue()
        {
            QUAVIREXActProxy proxy = Connect();

            // Method 0 is Begins With and 1 is Contains, in the order GetSearchMethods lists them;
            // Smith with Begins With finds Chris and Anna, while Contains on lower-case smith also
            // finds Dana, since case is ignored.
            Assert.Equal(new[] { Chris, Anna }, Items(proxy.SearchContacts("TBL_CONTACT.LASTNAME", 0, "Smith")));
            Assert.Equal(new[] { Dana, Chris, Anna }, Items(proxy.SearchContacts("TBL_CONTACT.LASTNAME", 1, "smith")));
            // An empty value with Begins With matches every contact, and a bare column name
            // without its table still finds the contact field.
            Assert.Equal(new[] { Eve, Dana, Bob, Chris, Anna }, Items(proxy.SearchContacts("TBL_CONTACT.LASTNAME", 0, "")));
            Assert.Equal(new[] { Bob }, Items(proxy.SearchContacts("LASTNAME", 0, "Jo")));
        }

        [Fact]
        public void SearchEmailFindsPartOfTheAddress()
        {
            Assert.Equal(new[] { Bob, Chris }, Items(Connect().SearchEmail("northwind")));
        }

        [Fact]
        public void LoadContactReadsContactAndCompanyFields()
        {
            QUAVIREXActProxy proxy = Connect();

            Assert.Equal("Smith", proxy.LoadContact(Chris, "TBL_CONTACT.LASTNAME"));
            string birthDate = proxy.LoadContact(Chris, "TBL_CONTACT.BIRTH_DATE");
            // A date field comes back without a time part, so the text holds no space.
            Assert.DoesNotContain(" ", birthDate);
            Assert.Equal(new DateTime(1980, 3, 14), DateTime.Parse(birthDate));
            // A company id with a TBL_COMPANY field reads the company, and a field the contact has
            // no value for yields an empty string.
            Assert.Equal("Northwind Traders", proxy.LoadContact(Northwind, "TBL_COMPANY.NAME"));
            Assert.Equal("", proxy.LoadContact(Eve, "TBL_CONTACT.TITLE"));
        }

        [Fact]
        public void UpdateContactWritesTheValuesToThePadFile()
        {
            QUAVIREXActProxy proxy = Connect();
            Assert.True(proxy.UpdateContact(Bob, "TBL_CONTACT.TITLE", "Director"));
            Assert.True(proxy.UpdateContact(Bob, "TBL_CONTACT.NEWSLETTER", "no"));
            Assert.True(proxy.UpdateContact(Bob, "TBL_CONTACT.REFERRALS", "42"));
            Assert.True(proxy.UpdateContact(Bob, "TBL_CONTACT.BIRTH_DATE", "2001-02-03"));
            // REFERRALS takes 42 but rejects 1.5 with a FormatException.
            Assert.ThrowsAny<FormatException>(() => proxy.UpdateContact(Bob, "TBL_CONTACT.REFERRALS", "1.5"));

            // A second proxy logs in anew and reloads the pad file, so these reads show the writes
            // reached the file; no is read back as False.
            QUAVIREXActProxy reader = Connect();
            Assert.Equal("Director", reader.LoadContact(Bob, "TBL_CONTACT.TITLE"));
            Assert.Equal("False", reader.LoadContact(Bob, "TBL_CONTACT.NEWSLETTER"));
            Assert.Equal("42", reader.LoadContact(Bob, "TBL_CONTACT.REFERRALS"));
            Assert.Equal(new DateTime(2001, 2, 3), DateTime.Parse(reader.LoadContact(Bob, "TBL_CONTACT.BIRTH_DATE")));
        }

        [Fact]
        public void MyRecordAndItsLinkedCompanies()
        {
            QUAVIREXActProxy proxy = Connect();

            Assert.Equal(Chris, proxy.GetMyRecordContactId());
            // Linked company ids come joined by \n\r in this order, and a contact with no company
            // gives an empty string.
            Assert.Equal(Northwind + "\n\r" + Contoso, proxy.GetLinkedCompanyList(Chris));
            Assert.Equal("", proxy.GetLinkedCompanyList(Eve));
        }

        [Fact]
        public void PromptsAndFieldKinds()
        {
            QUAVIREXActProxy proxy = Connect();

            Assert.Equal("Last Name", proxy.GetPrompt("TBL_CONTACT.LASTNAME"));
            Assert.Equal("Industry", proxy.GetPrompt("TBL_COMPANY.INDUSTRY"));
            // An unknown name gives an empty prompt and counts as neither a contact nor a company
            // field.
            Assert.Equal("", proxy.GetPrompt("NOSUCH"));
            Assert.True(proxy.FieldIsContactField("TBL_CONTACT.LASTNAME"));
            Assert.False(proxy.FieldIsCompanyField("TBL_CONTACT.LASTNAME"));
            Assert.True(proxy.FieldIsCompanyField("TBL_COMPANY.INDUSTRY"));
            Assert.False(proxy.FieldIsContactField("TBL_COMPANY.INDUSTRY"));
            Assert.False(proxy.FieldIsContactField("NOSUCH"));
            Assert.False(proxy.FieldIsCompanyField("NOSUCH"));
        }

        [Fact]
        public void YesNoFieldsTakeOnlyTheTrueWordsAsTrue()
        {
            QUAVIREXActProxy proxy = Connect();
            foreach (string word in new[] { "yes", "TRUE", "-1", "1", "y", "t", "X", "no", "0", "" })
            {
                proxy.UpdateContact(Anna, "TBL_CONTACT.NEWSLETTER", word);
                // Only no, 0 and the empty string read back as False; every other word, even X,
                // reads back as True, so writing y and loading gives True.
                bool expected = Array.IndexOf(new[] { "no", "0", "" }, word) < 0;
                Assert.Equal(expected.ToString(), proxy.LoadContact(Anna, "TBL_CONTACT.NEWSLETTER"));
            }
        }
    }
}
