/*
 * Pairs an owner's info record with the namespace's change data: Changes, CreateDate and
 * LastChange. MembershipResult carries one of these next to its service list.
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

    [Serializable, XmlType(Namespace="http://www.msn.com/webservices/AddressBook"), DesignerCategory("code"), GeneratedCode("System.Xml", "4.0.30319.233"), DebuggerStepThrough]
    public class OwnerNamespaceType
    {
        private OwnerNamespaceInfoType infoField;
        /// <summary>
        /// These three values stay as text, so the serializer does no date parsing, and callers
        /// must parse them themselves.
        /// </summary>
        private string changesField;
        private string createDateField;
        private string lastChangeField;

        /// <summary>
        /// It stays null when the response has no Info element.
        /// </summary>
        public OwnerNamespaceInfoType Info
        {
            get
            {
                return this.infoField;
            }
            set
            {
                this.infoField = value;
            }
        }

        public string Changes
        {
            get
            {
                return this.changesField;
            }
            set
            {
                this.changesField = value;
            }
        }

        public string CreateDate
        {
            get
            {
                return this.createDateField;
            }
            set
            {
                this.createDateField = value;
            }
        }

        public string LastChange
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
