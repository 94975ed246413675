/*
 * Checks the dotted-pair helpers: part counts, one-based part picks, and full field names, where a
 * bare name gets the TBL_CONTACT or TBL_COMPANY table and a name that already has a table, in any
 * case, is kept as given.
 */
using Xunit;

namespace ActD3Hlpr.Tests
{
    /// <summary>
    /// The pair parsing that field names rest on.
    /// </summary>
    public class ActHelperTests
    {
        [Fact]
        public void PairsSplitIntoTableAndFieldWithTheirDefaults()
        {
            Assert.Equal(3, ActHelper.NumStringParts("a.b.c", "."));
            // An empty string still counts as one part, and asking for part 3 of two parts gives
            // an empty string rather than an error.
            Assert.Equal(1, ActHelper.NumStringParts("", "."));
            Assert.Equal("b", ActHelper.GetStringPart("a.b", ".", 2));
            Assert.Equal("", ActHelper.GetStringPart("a.b", ".", 3));
            Assert.Equal("business_email", ActHelper.TableNameFromPair("business_email"));
            Assert.Equal("", ActHelper.FieldNameFromPair("business_email"));
            Assert.Equal("TBL_CONTACT.business_email", ActHelper.ContactFullFieldname("business_email"));
            Assert.Equal("tbl_contact.business_email", ActHelper.ContactFullFieldname("tbl_contact.business_email"));
            Assert.Equal("TBL_COMPANY.industry", ActHelper.CompanyFullFieldname("industry"));
            Assert.Equal("tbl_x.industry", ActHelper.CompanyFullFieldname("tbl_x.industry"));
        }
    }
}
