/*
 * Identifies the owner namespace by id and CID, with a flag for whether the passport name is
 * hidden. It is nested anonymously inside OwnerNamespaceInfoType's schema.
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

    [Serializable, DebuggerStepThrough, XmlType(AnonymousType=true, Namespace="http://www.msn.com/webservices/AddressBook"), GeneratedCode("System.Xml", "4.0.30319.233"), DesignerCategory("code")]
    public class OwnerNamespaceInfoTypeHandle
    {
        private string idField;
        /// <summary>
        /// It has no Specified partner, so this element is always written, as false unless set.
        /// </summary>
        private bool isPassportNameHiddenField;
        private string cIDField;

        public string Id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        public bool IsPassportNameHidden
        {
            get
            {
                return this.isPassportNameHiddenField;
            }
            set
            {
                this.isPassportNameHiddenField = value;
            }
        }

        /// <summary>
        /// The CID stays a string typed as xs:integer, so no numeric parsing happens in either
        /// direction.
        /// </summary>
        [XmlElement(DataType="integer")]
        public string CID
        {
            get
            {
                return this.cIDField;
            }
            set
            {
                this.cIDField = value;
            }
        }
    }
}
