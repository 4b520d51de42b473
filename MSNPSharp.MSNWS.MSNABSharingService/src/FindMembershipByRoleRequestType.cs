/*
 * Builds the body of a membership query filtered by role. serviceFilter picks the services,
 * includedRoles the roles, view and expandMembership shape the result, and options adds the
 * emulated-membership switch. The XML serializer writes each property as an element in the
 * AddressBook namespace.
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
    public class FindMembershipByRoleRequestType
    {
        private ServiceFilter serviceFilterField;
        /// <summary>
        /// With no XmlArrayItem attribute, each entry goes under its type's default item name
        /// inside an includedRoles wrapper.
        /// </summary>
        private RoleId[] includedRolesField;
        private string viewField;
        /// <summary>
        /// This is a plain bool with no Specified partner, so it is always written, as false unless
        /// set.
        /// </summary>
        private bool expandMembershipField;
        /// <summary>
        /// A null value leaves the options element out. Otherwise its one flag is written inside
        /// it.
        /// </summary>
        private FindMembershipByRoleRequestTypeOptions optionsField;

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

        public RoleId[] includedRoles
        {
            get
            {
                return this.includedRolesField;
            }
            set
            {
                this.includedRolesField = value;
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

        public FindMembershipByRoleRequestTypeOptions options
        {
            get
            {
                return this.optionsField;
            }
            set
            {
                this.optionsField = value;
            }
        }
    }
}
