/*
 * A SOAP header element named WNAuthHeader holding one ticket token string. The serializer writes
 * it as a TicketToken child in the AddressBook namespace.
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

    [Serializable, XmlRoot("WNAuthHeader", Namespace="http://www.msn.com/webservices/AddressBook", IsNullable=false), GeneratedCode("System.Xml", "4.0.30319.233"), XmlType(Namespace="http://www.msn.com/webservices/AddressBook"), DebuggerStepThrough, DesignerCategory("code")]
    public class WNAuthHeaderType : SoapHeader
    {
        private string ticketTokenField;

        /// <summary>
        /// A null value leaves the TicketToken element out, giving an empty WNAuthHeader.
        /// </summary>
        public string TicketToken
        {
            get
            {
                return this.ticketTokenField;
            }
            set
            {
                this.ticketTokenField = value;
            }
        }
    }
}
