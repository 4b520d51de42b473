/*
 * Forms the body of a full or incremental membership query. serviceFilter chooses the services,
 * and view and expandMembership shape the result. deltasOnly and lastChange ask for only the
 * changes since a point in time. All five properties are written as elements in the AddressBook
 * namespace.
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

    [Serializable, DebuggerStepThrough, XmlType(Namespace="http://www.msn.com/webservices/AddressBook"), GeneratedCode("System.Xml", "4.0.30319.233"), DesignerCategory("code")]
    public class FindMembershipRequestType
    {
        private ServiceFilter serviceFilterField;
        private string viewField;
        private bool expandMembershipField;
        /// <summary>
        /// It is written on every request, true or false, because no Specified flag can suppress
        /// it.
        /// </summary>
        private bool deltasOnlyField;
        /// <summary>
        /// Starts as a text timestamp for the first day of year one at offset -08:00, so a request
        /// that never sets it still sends the earliest possible time. Being a string, whatever is
        /// assigned is sent unchecked.
        /// </summary>
        private string lastChangeField = "0001-01-01T00:00:00.0000000-08:00";

        public ServiceFilter serviceFilter
        {
            get
            {
                return this.serviceFilterField;
            }
            set
            {
                this.serviceFilterField = value;
            }
        }

        public string view
        {
            get
            {
                return this.viewField;
            }
            set
            {
                this.viewField = value;
            }
        }

        public bool expandMembership
        {
            get
            {
                return this.expandMembershipField;
            }
            set
            {
                this.expandMembershipField = value;
            }
        }

        public bool deltasOnly
        {
            get
            {
                return this.deltasOnlyField;
            }
            set
            {
                this.deltasOnlyField = value;
            }
        }

        public string lastChange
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
