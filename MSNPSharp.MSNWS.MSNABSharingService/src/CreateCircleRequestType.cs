/*
 * Forms the body of a create-circle request: properties carries the content description and
 * callerInfo the caller's public display name. Both are serialized as child elements in the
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

    [Serializable, DebuggerStepThrough, XmlType(Namespace="http://www.msn.com/webservices/AddressBook"), DesignerCategory("code"), GeneratedCode("System.Xml", "4.0.30319.233")]
    public class CreateCircleRequestType
    {
        private ContentInfoType propertiesField;
        /// <summary>
        /// Either reference may be left null, and the serializer then writes no element for it.
        /// </summary>
        private callerInfoType callerInfoField;

        public ContentInfoType properties
        {
            get
            {
                return this.propertiesField;
            }
            set
            {
                this.propertiesField = value;
            }
        }

        public callerInfoType callerInfo
        {
            get
            {
                return this.callerInfoField;
            }
            set
            {
                this.callerInfoField = value;
            }
        }
    }
}
