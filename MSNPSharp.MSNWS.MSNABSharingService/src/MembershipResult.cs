/*
 * Holds the result of a membership query: the list of services and the owner namespace. The XML
 * serializer reads both from the AddressBook namespace.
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

    [Serializable, XmlType(Namespace="http://www.msn.com/webservices/AddressBook"), GeneratedCode("System.Xml", "4.0.30319.233"), DebuggerStepThrough, DesignerCategory("code")]
    public class MembershipResult
    {
        private ServiceType[] servicesField;
        private OwnerNamespaceType ownerNamespaceField;

        /// <summary>
        /// Each service is a Service element. IsNullable=false means a null entry is skipped rather
        /// than written as a nil element.
        /// </summary>
        [XmlArrayItem("Service", IsNullable=false)]
        public ServiceType[] Services
        {
            get
            {
                return this.servicesField;
            }
            set
            {
                this.servicesField = value;
            }
        }

        public OwnerNamespaceType OwnerNamespace
        {
            get
            {
                return this.ownerNamespaceField;
            }
            set
            {
                this.ownerNamespaceField = value;
            }
        }
    }
}
