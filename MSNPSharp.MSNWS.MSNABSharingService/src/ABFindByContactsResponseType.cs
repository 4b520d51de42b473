/*
 * Holds the reply to a find-by-contacts request: the address book record in ab and the contacts
 * found. The XML serializer fills both from the response body.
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
    public class ABFindByContactsResponseType
    {
        private abType abField;
        private ContactType[] contactsField;

        /// <summary>
        /// Each entry of the array maps to one Contact element. When the wrapper element is absent
        /// from the reply, the array stays null, so readers should check for that.
        /// </summary>
        [XmlArrayItem("Contact")]
        public ContactType[] contacts
        {
            get
            {
                return this.contactsField;
            }
            set
            {
                this.contactsField = value;
            }
        }

        public abType ab
        {
            get
            {
                return this.abField;
            }
            set
            {
                this.abField = value;
            }
        }
    }
}
