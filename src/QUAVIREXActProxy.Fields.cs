using Act.Framework.Contacts;
using Act.Framework.Companies;

namespace ActD3Hlpr
{
    // The fields of QUAVIREXActProxy, set by its constructor and used by its methods
    public partial class QUAVIREXActProxy
    {
        private Act.Framework.ActFramework framework;
        private string fModuleDescription;
        private string fModuleName;
        private string fModuleUpdateUrl;
        private string fModuleVersion;
        private string fErrorStr;
        private string fPadFile;
        private string fCurContactId;
        private string fCurCompanyId;
        private QUAVIREXActFieldList fFieldList;
        private Contact fCurContact;
        private Company fCurCompany;
    }
}
