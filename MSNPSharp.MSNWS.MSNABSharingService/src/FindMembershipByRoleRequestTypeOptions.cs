/*
 * Holds the single option flag sent inside a find-membership-by-role request. AnonymousType makes
 * it a type nested in that request's schema rather than a named type.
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

    [Serializable, DebuggerStepThrough, XmlType(AnonymousType=true, Namespace="http://www.msn.com/webservices/AddressBook"), DesignerCategory("code"), GeneratedCode("System.Xml", "4.0.30319.233")]
    public class FindMembershipByRoleRequestTypeOptions
    {
        /// <summary>
        /// It is always serialized, so an unset flag goes out as false.
        /// </summary>
        private bool includeEmulatedMembershipsField;

        public bool IncludeEmulatedMemberships
        {
            get
            {
                return this.includeEmulatedMembershipsField;
            }
            set
            {
                this.includeEmulatedMembershipsField = value;
            }
        }
    }
}
