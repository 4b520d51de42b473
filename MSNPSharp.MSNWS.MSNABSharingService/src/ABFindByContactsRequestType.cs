/*
 * Carries the body of a request naming one address book, a view and a list of contact ids. The XML
 * serializer turns its three properties into elements in the AddressBook namespace, and
 * ABFindByContactsResponseType holds the matching reply.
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

    [Serializable, XmlType(Namespace="http://www.msn.com/webservices/AddressBook"), DebuggerStepThrough, DesignerCategory("code"), GeneratedCode("System.Xml", "4.0.30319.233")]
    public class ABFindByContactsRequestType
    {
        private string abIdField;
        private string abViewField;
        private string[] contactIdsField;

        public string abId
        {
            get
            {
                return this.abIdField;
            }
            set
            {
                this.abIdField = value;
            }
        }

        public string abView
        {
            get
            {
                return this.abViewField;
            }
            set
            {
                this.abViewField = value;
            }
        }

        /// <summary>
        /// Each id is written as its own guid element inside the contactIds wrapper. A null array
        /// leaves the wrapper out entirely.
        /// </summary>
        [XmlArrayItem("guid")]
        public string[] contactIds
        {
            get
            {
                return this.contactIdsField;
            }
            set
            {
                this.contactIdsField = value;
            }
        }
    }
}
