/*
 * Describes a namespace owner: its handle, the creator's puid, CID and passport name, circle
 * attributes, and whether the messenger application service was created. The XML serializer maps
 * each property to an element. A separate Specified flag decides whether
 * MessengerApplicationServiceCreated appears at all.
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

    [Serializable, GeneratedCode("System.Xml", "4.0.30319.233"), DesignerCategory("code"), DebuggerStepThrough, XmlType(Namespace="http://www.msn.com/webservices/AddressBook")]
    public class OwnerNamespaceInfoType
    {
        private OwnerNamespaceInfoTypeHandle handleField;
        private string creatorPuidField;
        private string creatorCIDField;
        private string creatorPassportNameField;
        private CircleAttributesType circleAttributesField;
        /// <summary>
        /// This value is written only when MessengerApplicationServiceCreatedSpecified is true.
        /// Otherwise the element is omitted, whatever this holds.
        /// </summary>
        private bool messengerApplicationServiceCreatedField;
        /// <summary>
        /// The serializer sets this when the element is present in incoming XML. So false here
        /// means the element was absent, not that the value was false.
        /// </summary>
        private bool messengerApplicationServiceCreatedFieldSpecified;

        public OwnerNamespaceInfoTypeHandle Handle
        {
            get
            {
                return this.handleField;
            }
            set
            {
                this.handleField = value;
            }
        }

        /// <summary>
        /// The number is kept as a string but typed as xs:integer in the XML, so values of any
        /// length round-trip without numeric conversion.
        /// </summary>
        [XmlElement(DataType="integer")]
        public string CreatorPuid
        {
            get
            {
                return this.creatorPuidField;
            }
            set
            {
                this.creatorPuidField = value;
            }
        }

        /// <summary>
        /// Uses the same integer-as-text mapping as CreatorPuid.
        /// </summary>
        [XmlElement(DataType="integer")]
        public string CreatorCID
        {
            get
            {
                return this.creatorCIDField;
            }
            set
            {
                this.creatorCIDField = value;
            }
        }

        public string CreatorPassportName
        {
            get
            {
                return this.creatorPassportNameField;
            }
            set
            {
                this.creatorPassportNameField = value;
            }
        }

        public CircleAttributesType CircleAttributes
        {
            get
            {
                return this.circleAttributesField;
            }
            set
            {
                this.circleAttributesField = value;
            }
        }

        public bool MessengerApplicationServiceCreated
        {
            get
            {
                return this.messengerApplicationServiceCreatedField;
            }
            set
            {
                this.messengerApplicationServiceCreatedField = value;
            }
        }

        /// <summary>
        /// This flag is kept out of the XML itself. Callers that set
        /// MessengerApplicationServiceCreated must also set this to true, or the value is dropped.
        /// </summary>
        [XmlIgnore]
        public bool MessengerApplicationServiceCreatedSpecified
        {
            get
            {
                return this.messengerApplicationServiceCreatedFieldSpecified;
            }
            set
            {
                this.messengerApplicationServiceCreatedFieldSpecified = value;
            }
        }
    }
}
