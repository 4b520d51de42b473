/*
 * Narrows a membership query by service type names, service handles and a last-change time.
 * FindMembershipRequestType and FindMembershipByRoleRequestType each carry one.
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
    public class ServiceFilter
    {
        private ServiceName[] typesField;
        private HandleType[] handlesField;
        private DateTime lastChangeField;

        /// <summary>
        /// Each name is a ServiceType element, and null entries are skipped rather than written as
        /// nil.
        /// </summary>
        [XmlArrayItem("ServiceType", IsNullable=false)]
        public ServiceName[] Types
        {
            get
            {
                return this.typesField;
            }
            set
            {
                this.typesField = value;
            }
        }

        /// <summary>
        /// Each handle becomes a ServiceHandle element inside the Handles wrapper.
        /// </summary>
        [XmlArrayItem("ServiceHandle")]
        public HandleType[] Handles
        {
            get
            {
                return this.handlesField;
            }
            set
            {
                this.handlesField = value;
            }
        }

        /// <summary>
        /// DateTime is a value type, so it is always written. Left unset, it goes out as
        /// DateTime.MinValue.
        /// </summary>
        public DateTime LastChange
        {
            get
            {
                return this.lastChangeField;
            }
            set
            {
                this.lastChangeField = value;
            }
        }
    }
}
