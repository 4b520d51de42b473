/*
 * Carries the caller's public display name for CreateCircleRequestType.callerInfo, serialized as a
 * PublicDisplayName element in the AddressBook namespace. A null name leaves that element out.
 */
namespace MSNPSharp.MSNWS.MSNABSharingService
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [Serializable, XmlType(Namespace="http://www.msn.com/webservices/AddressBook"), GeneratedCode("System.Xml", "4.0.30319.233"), DesignerCategory("code"), DebuggerStepThrough]
    public class callerInfoType
    {
        private string publicDisplayNameField;

        public string PublicDisplayName
        {
            get
            {
                return this.publicDisplayNameField;
            }
            set
            {
                this.publicDisplayNameField = value;
            }
        }
    }
}
