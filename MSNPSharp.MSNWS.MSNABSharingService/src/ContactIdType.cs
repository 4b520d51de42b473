/*
 * Wraps a single contact id string as an XML type in the AddressBook namespace, serialized as an
 * element with one contactId child. A null id leaves that child out.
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

    [Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType(Namespace="http://www.msn.com/webservices/AddressBook"), GeneratedCode("System.Xml", "4.0.30319.233")]
    public class ContactIdType
    {
        private string contactIdField;

        public string contactId
        {
            get
            {
                return this.contactIdField;
            }
            set
            {
                this.contactIdField = value;
            }
        }
    }
}
